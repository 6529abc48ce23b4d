// Stand-in for Unity's engine (UnityEngine): AndroidJavaClass, for the one Java class of this game's Android build.
namespace UnityEngine
{
	public class AndroidJavaClass : System.IDisposable
	{
		/// <summary>The device's locale in Java's form ("zh_CN"); the host may set it. By default, this machine's.</summary>
		public static string deviceLocale = System.Globalization.CultureInfo.CurrentCulture.Name.Replace('-', '_');

		string className;

		public AndroidJavaClass(string className)
		{
			if (className != "com.test.test.DeviceLanguage")
				throw new System.Exception("java.lang.ClassNotFoundException: " + className);
			this.className = className;
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			if (methodName != "getDefaultLanguage")
				throw new System.Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
			return (T)(object)deviceLocale;
		}

		public void Dispose() { }
	}
}
