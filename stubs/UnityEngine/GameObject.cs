// Stand-in for Unity's GameObject: a named node of the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		internal bool _isAsset;
		internal bool _dontDestroyOnLoad;
		Transform _transform;
		string _tag = "Untagged";

		/// <summary>
		/// Any int is kept as the layer in this stub, unlike Unity, which takes only layers 0 to 31
		/// and reports an error for any other value.
		/// </summary>
		public int layer;

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_isAsset = EngineHost._buildingAsset > 0;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			EngineHost.Register(this);
		}

		public GameObject(string name, params Type[] components)
			: this(name)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return _tag; }
			// Any string is accepted as a tag here, and null becomes "Untagged". Unity instead
			// rejects a tag the project does not define.
			set { _tag = value ?? "Untagged"; }
		}

		public bool CompareTag(string tag)
		{
			return _tag == tag;
		}

		public bool activeSelf
		{
			get { return _activeSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || !_activeSelf)
					return false;
				Transform parent = _transform._parent;
				return parent == null || parent.gameObject.activeInHierarchy;
			}
		}

		// Unity 3's name for the object's own switch.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (_activeSelf == value)
				return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			EngineHost.OnHierarchyActiveChanged(this, was);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(string className)
		{
			Type type = EngineHost.FindType(className);
			if (type == null)
			{
				Debug.LogError("AddComponent: no script named '" + className + "'");
				return null;
			}
			return AddComponent(type);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return _transform;
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c._gameObject = this;
			_components.Add(c);
			foreach (RequireComponent req in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (needed != null && GetComponent(needed) == null)
						AddComponent(needed);
			EngineHost.OnComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components)
				if (!c._destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in _components)
				if (!c._destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
					return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in _components)
				if (!c._destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			return found.ToArray();
		}

		public T[] GetComponents<T>()
		{
			return Cast<T>(GetComponents(typeof(T)));
		}

		// Searches this object and then its children depth first; only active objects.
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy)
				return null;
			Component[] found = GetComponentsInChildren(type, false);
			return found.Length > 0 ? found[0] : null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T));
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> found = new List<Component>();
			Collect(this, type, includeInactive, found);
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = _transform; t != null; t = t._parent)
			{
				if (!t.gameObject.activeInHierarchy)
					continue;
				Component c = t.gameObject.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !go.activeInHierarchy)
				return;
			foreach (Component c in go._components)
				if (!c._destroyed && type.IsInstanceOfType(c))
					found.Add(c);
			foreach (Transform child in go._transform._children.ToArray())
				Collect(child.gameObject, type, includeInactive, found);
		}

		static T[] Cast<T>(Component[] all)
		{
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				result[i] = (T)(object)all[i];
			return result;
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = EngineHost.Deliver(this, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			SendMessageUpwards(methodName, null, options);
		}

		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			for (Transform t = _transform; t != null; t = t._parent)
				received |= EngineHost.Deliver(t.gameObject, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options)
		{
			BroadcastMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = Broadcast(this, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		static bool Broadcast(GameObject go, string methodName, object parameter)
		{
			if (!go.activeInHierarchy)
				return false;
			bool received = EngineHost.Deliver(go, methodName, parameter);
			foreach (Transform child in go._transform._children.ToArray())
				received |= Broadcast(child.gameObject, methodName, parameter);
			return received;
		}

		// Finds an active object by name, or by a path "a/b" ("/a/b" starts at a root object).
		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (go.name != first || !go.activeInHierarchy)
					continue;
				if (fromRoot && go._transform._parent != null)
					continue;
				if (slash < 0)
					return go;
				Transform t = go._transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// A tag that no object carries, whether defined or not, gives an empty array in this stub,
		/// so FindWithTag gives null. Unity instead throws a UnityException for a tag the project
		/// does not define.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in EngineHost.SceneObjects())
				if (go._tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}
}
