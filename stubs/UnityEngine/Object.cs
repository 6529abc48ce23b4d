// Stand-in for Unity's engine (UnityEngine): the object model, Object, Component, MonoBehaviour, GameObject and Transform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		/// <summary>Components of the given type on active objects, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(System.Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					found.AddRange(go.components.FindAll(c => type.IsInstanceOfType(c)));
			Object[] result = (Object[])System.Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		/// <summary>
		/// Unlike Unity, which keeps the object of a component passed here, this stub casts to
		/// GameObject and throws for a component.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).keptOnLoad = true;
		}

		/// <summary>Copies a GameObject with its components; the copy wakes when it is active.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject source = (GameObject)original;
			// Unlike Unity, which copies the whole hierarchy, the copy gets a new Transform
			// without the original's children, parent or position.
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.SetActive(source.activeSelf);
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component clone = (Component)c.MemberwiseClone();
					clone.awoken = clone.started = false;
					copy.Attach(clone);
				}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return gameObject.audio; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}
	}

	public class Transform : Component
	{
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}

		public Transform FindChild(string childName)
		{
			return children.Find(c => c.name == childName);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool keptOnLoad, destroyed;
		bool _activeSelf = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = new Transform();
			Attach(transform);
		}

		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return !destroyed && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public void SetActive(bool value)
		{
			_activeSelf = value;
			Wake();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Wake();
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)components.Find(c => c is T);
		}

		/// <summary>Calls the named method, private or public, on every component of this object.</summary>
		public void SendMessage(string methodName)
		{
			// A method that no component has is skipped in silence here, where Unity logs an error
			// by default.
			foreach (Component c in components.ToArray())
				Engine.Call(c, methodName);
		}

		/// <summary>Runs Awake, once, on components of this object and its children that are now active.</summary>
		void Wake()
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToArray())
				if (!c.awoken)
				{
					c.awoken = true;
					Engine.Call(c, "Awake");
				}
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Wake();
		}
	}
}
