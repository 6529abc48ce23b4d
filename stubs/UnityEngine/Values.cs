// Stand-in for Unity's engine (UnityEngine): value types, Random, audio and asset placeholders, and the editor's ContextMenu attribute.
namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y) : this(x, y, 0) { }
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>A named placeholder: this machine has no sound assets.</summary>
	public class AudioClip : Object { }

	public class TextAsset : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		/// <summary>Set once the source has played its clip.</summary>
		public bool isPlaying;

		public void Play()
		{
			if (clip == null) return;
			isPlaying = true;
			Debug.Log("Sound: " + clip.name + " at volume " + volume);
		}
	}

	[System.AttributeUsage(System.AttributeTargets.Method)]
	public class ContextMenuAttribute : System.Attribute
	{
		public ContextMenuAttribute(string itemName) { }
	}
}
