// Stand-in for the Evsarix native bridge: the callback and message types that its handlers use.
using System;
using System.Collections;

namespace Evsarix
{
	public interface IEvsarixCallback { }

	public interface IEvsarixCallbackUnityMessageHandler
	{
		void HandleMessage(EvsarixCallbackUnityMessage evsarixUnityMessage, IEvsarixCallback evsarixCallback);
	}

	/// <summary>A message from the native side: the callback method's name and its parameters.</summary>
	public class EvsarixCallbackUnityMessage
	{
		public string Method;
		public Hashtable Params;
	}

	public static class HashTableUtilExtension
	{
		/// <summary>The value under the key when it is a string, else the fallback.</summary>
		public static string OptString(Hashtable ht, string key, string fallback)
		{
			return ht != null && ht[key] is string ? (string)ht[key] : fallback;
		}

		/// <summary>The value under the key when it is a table, else the fallback.</summary>
		public static Hashtable OptTable(Hashtable ht, string key, Hashtable fallback)
		{
			return ht != null && ht[key] is Hashtable ? (Hashtable)ht[key] : fallback;
		}
	}
}

namespace Evsarix.SinaWeibo
{
	public class SinaWeiboSessionException : Exception
	{
		public SinaWeiboSessionException(string reason) : base(reason) { }
	}

	public class SinaWeiboSessionCancelledException : SinaWeiboSessionException
	{
		public SinaWeiboSessionCancelledException(string reason) : base(reason) { }
	}

	public interface ISinaWeiboSessionCallback : IEvsarixCallback
	{
		void OnSinaWeiboLogin(SinaWeiboSessionException e);
		void OnSinaWeiboLogout(SinaWeiboSessionException e);
	}
}
