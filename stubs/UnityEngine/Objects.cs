// Stand-in for the game engine's object tree (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour): names, tags, active state, components and children, with no renderer and no physics.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0);
		}

		public static void Destroy(Object obj, float t)
		{
			EngineHost.DestroyLater(obj, t);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return EngineHost.ActiveObjects().SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.roots.Add(transform);
		}

		public string tag { get; set; } = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			active = value;
			if (value)
				EngineHost.AwakeReady();
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			EngineHost.AwakeReady();
			return component;
		}

		void Attach(Component component)
		{
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			if (component is MonoBehaviour behaviour)
				EngineHost.behaviours.Add(behaviour);
		}

		public static GameObject Find(string name)
		{
			return EngineHost.ActiveObjects().FirstOrDefault(o => o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return EngineHost.ActiveObjects().FirstOrDefault(o => o.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.ActiveObjects().Where(o => o.tag == tag).ToArray();
		}

		/// <summary>Host: calls the named method, public or not, on each script of this object, as the
		/// engine's physics does with OnTriggerEnter and OnTriggerExit.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				EngineHost.Call(behaviour, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>Each transform holds its own world position; a parent's move does not carry its children.</summary>
	public class Transform : Component
	{
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
			set { rotation = Quaternion.LookRotation(value, Vector3.up); }
		}

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			return children.FirstOrDefault(c => c.name == name);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
		}

		/// <summary>Host: moves this object under another; children keep the order they were given in.</summary>
		public void SetParent(Transform newParent)
		{
			(parent == null ? EngineHost.roots : parent.children).Remove(this);
			parent = newParent;
			(parent == null ? EngineHost.roots : parent.children).Add(this);
			EngineHost.AwakeReady();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
