// Stand-in for Unity's engine (UnityEngine): the host's side of the player loop, which the start and the tests call to run frames.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static float time;
		/// <summary>The texts that GUI.Label drew in the last frame.</summary>
		public static List<string> labels = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static KeyCode? keyDown;
		internal static string clickedButton;

		/// <summary>One frame: Start once, then Update, due Invoke calls and OnGUI, on active objects.</summary>
		public static void Frame(float deltaTime = 0.1f)
		{
			time += deltaTime;
			labels.Clear();
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					Call(b, "Start");
				}
			CallStarted("Update");
			foreach (var due in invokes.FindAll(x => x.due <= time))
			{
				invokes.Remove(due);
				if (due.target.gameObject.activeInHierarchy)
					Call(due.target, due.method);
			}
			CallStarted("OnGUI");
			keyDown = null;
			clickedButton = null;
		}

		/// <summary>Holds a key down for one frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keyDown = key;
			Frame();
		}

		/// <summary>Clicks the GUI.Button with this caption in one frame.</summary>
		public static void ClickButton(string caption)
		{
			clickedButton = caption;
			Frame();
		}

		/// <summary>Unloads every object and clears PlayerPrefs and time: a fresh start of the game.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				Destroy(go);
			invokes.Clear();
			PlayerPrefs.prefs.Clear();
			time = 0;
			Application.loadedLevelName = null;
		}

		internal static void Destroy(GameObject go)
		{
			objects.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components)
				if (c.awoken)
					Call(c, "OnDestroy");
		}

		internal static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			try
			{
				if (m != null)
					m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
			}
			catch (System.Exception e)
			{
				// As Unity does: the exception goes to the log, and the frame goes on.
				Debug.LogError(e);
			}
		}

		static void CallStarted(string method)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.gameObject.activeInHierarchy)
					Call(b, method);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list;
		}
	}
}
