// Stand-in for the Unity player itself: what the native engine does around the scripts.
// The host program (or a test) drives it: it registers scene builders, loads scenes and runs frames
// with a fixed time step. It keeps the live objects, calls the MonoBehaviour messages by name,
// runs invokes and coroutines and carries out destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		// ---- host settings ----

		// Where Application.persistentDataPath and PlayerPrefs keep their files.
		public static string DataPath
		{
			get
			{
				Directory.CreateDirectory(_dataPath);
				return _dataPath;
			}
			set { _dataPath = value; }
		}

		// The folder that Resources.Load reads.
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		// Game time a frame takes (before Time.timeScale).
		public static float DeltaTime = 1f / 30f;

		// Where Debug.Log and its kin write.
		public static Action<string> Log = Console.WriteLine;

		// Run once each frame, after the coroutines and before LateUpdate (physics triggers, tweens, animation time).
		public static readonly List<Action> FrameHooks = new List<Action>();

		// Run by Reset() so other stand-ins drop what they hold.
		public static readonly List<Action> ResetHooks = new List<Action>();

		/// <summary>
		/// These are fixed values the host may set, whereas the Unity player takes reachability,
		/// language and platform from the device it runs on.
		/// </summary>
		public static NetworkReachability InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static SystemLanguage SystemLanguage = SystemLanguage.Chinese;
		public static RuntimePlatform Platform = RuntimePlatform.Android;

		// What the game asked the host for.
		public static readonly List<string> OpenedUrls = new List<string>();
		public static bool QuitRequested;

		// ---- state ----

		static string _dataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");
		static readonly List<string> _sceneNames = new List<string>();
		static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> _objects = new List<GameObject>();
		static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> _pendingStarts = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> _invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> _destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly Stack<List<MonoBehaviour>> _deferStack = new Stack<List<MonoBehaviour>>();
		static readonly Dictionary<string, Type> _typeCache = new Dictionary<string, Type>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> _methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static string _pendingLevel;
		static readonly List<KeyValuePair<string, AsyncOperation>> _pendingAsync = new List<KeyValuePair<string, AsyncOperation>>();
		static bool _inStep;
		static int _loadingDepth;
		static float _fixedAccumulator;
		internal static int _buildingAsset;
		internal static int _fixedStepCount;
		internal static int _endOfFrameCount;

		internal static string _loadedLevelName = "";

		sealed class InvokeEntry
		{
			public MonoBehaviour Target;
			public string Method;
			public float Due;
			public float Repeat;
			public bool Cancelled;
		}

		// ---- host API ----

		public static void RegisterScene(string name, Action build)
		{
			if (!_scenes.ContainsKey(name))
				_sceneNames.Add(name);
			_scenes[name] = build;
		}

		public static IList<string> SceneNames
		{
			get { return _sceneNames.AsReadOnly(); }
		}

		// Loads a scene now: destroys what DontDestroyOnLoad did not keep and builds the new one.
		public static void LoadScene(string name)
		{
			LoadSceneNow(name);
		}

		// Runs one frame.
		public static void Step()
		{
			_inStep = true;
			try
			{
				// Each frame adds the fixed DeltaTime, scaled by Time.timeScale, to game time,
				// whereas Unity measures the real time since the previous frame. Example:
				// DeltaTime 1/30 and timeScale 0.5 give Time.deltaTime of about 0.0167, while
				// unscaled time still gains 1/30.
				float dt = DeltaTime;
				Time._frameCount++;
				Time._unscaledDeltaTime = dt;
				Time._unscaledTime += dt;
				Time._deltaTime = dt * Time.timeScale;
				Time._time += Time._deltaTime;

				RunAsyncLoads();
				RunStarts();

				_fixedAccumulator += Time._deltaTime;
				// The loop runs as many fixed steps as the accumulated time holds, with no upper
				// bound, whereas Unity caps the time a frame may feed in with
				// Time.maximumDeltaTime. Example: Time.deltaTime 1/30 and fixedDeltaTime 0.02 give
				// one step and leave about 0.0133, so the next frame holds about 0.0467 and runs
				// two.
				while (Time.fixedDeltaTime > 0f && _fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
				{
					_fixedAccumulator -= Time.fixedDeltaTime;
					Time._fixedTime += Time.fixedDeltaTime;
					Time._inFixedStep = true;
					try
					{
						Broadcast("FixedUpdate");
						_fixedStepCount++;
						RunCoroutines(Coroutine.Phase.FixedUpdate);
					}
					finally
					{
						Time._inFixedStep = false;
					}
				}

				Broadcast("Update");
				RunInvokes();
				RunCoroutines(Coroutine.Phase.Update);
				foreach (Action hook in FrameHooks.ToArray())
				{
					try
					{
						hook();
					}
					catch (Exception e)
					{
						ReportException(e);
					}
				}
				Broadcast("LateUpdate");
				// OnGUI is called once per frame here, with no event behind it, whereas Unity
				// calls it once for each GUI event, so at least twice a frame (layout and
				// repaint).
				Broadcast("OnGUI");
				_endOfFrameCount++;
				RunCoroutines(Coroutine.Phase.EndOfFrame);
				// Destroys queued this frame happen after the end-of-frame coroutines, whereas
				// Unity carries them out before rendering, so Unity's WaitForEndOfFrame code no
				// longer sees those objects.
				RunDestroys();
				Purge();
			}
			finally
			{
				_inStep = false;
			}
			if (_pendingLevel != null)
			{
				string level = _pendingLevel;
				_pendingLevel = null;
				RunAsyncLoads();
				LoadSceneNow(level);
			}
		}

		public static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++)
				Step();
		}

		// A tap at a screen point (pixels from the bottom left), seen by Input from the next frame.
		public static void Touch(float x, float y)
		{
			Input.HostTouch(x, y);
		}

		// A key press by KeyCode name ("Escape"), seen by Input from the next frame.
		public static void Key(string name)
		{
			Input.HostKey(name);
		}

		// The live root objects of the scene, in the order they were made.
		public static GameObject[] RootObjects
		{
			get { return _objects.Where(go => !go._destroyed && go.transform._parent == null).ToArray(); }
		}

		// Drops every object, coroutine, invoke and pending load, and sets the clock back to zero.
		public static void Reset()
		{
			foreach (GameObject go in _objects)
			{
				foreach (Component c in go._components)
					c._destroyed = true;
				go._destroyed = true;
			}
			_objects.Clear();
			_behaviours.Clear();
			_pendingStarts.Clear();
			_coroutines.Clear();
			_invokes.Clear();
			_destroyQueue.Clear();
			_deferStack.Clear();
			_pendingAsync.Clear();
			_pendingLevel = null;
			_loadingDepth = 0;
			_buildingAsset = 0;
			_fixedAccumulator = 0f;
			_fixedStepCount = 0;
			_endOfFrameCount = 0;
			_loadedLevelName = "";
			Time._time = Time._deltaTime = Time._unscaledTime = Time._unscaledDeltaTime = Time._fixedTime = 0f;
			Time._frameCount = 0;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			QuitRequested = false;
			OpenedUrls.Clear();
			Resources.ClearCache();
			PlayerPrefs.Forget();
			// The generator restarts from the same seed on every reset, so runs repeat, whereas
			// Unity seeds it differently each time the player starts.
			Random.InitState(0);
			foreach (Action hook in ResetHooks.ToArray())
				hook();
		}

		// ---- objects ----

		internal static void Register(GameObject go)
		{
			if (!go._isAsset)
				_objects.Add(go);
		}

		internal static GameObject[] SceneObjects()
		{
			return _objects.Where(go => !go._destroyed).ToArray();
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (_typeCache.TryGetValue(name, out found) && found != null)
				return found;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				found = asm.GetType(name, false);
				if (found != null)
					break;
			}
			if (found == null)
			{
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try
					{
						types = asm.GetTypes();
					}
					catch (ReflectionTypeLoadException e)
					{
						types = e.Types.Where(t => t != null).ToArray();
					}
					found = types.FirstOrDefault(t => t.Name == name && typeof(Object).IsAssignableFrom(t))
						?? types.FirstOrDefault(t => t.Name == name);
					if (found != null)
						break;
				}
			}
			_typeCache[name] = found;
			return found;
		}

		internal static void OnComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || c._gameObject._isAsset)
				return;
			_behaviours.Add(mb);
			if (_deferStack.Count > 0)
			{
				mb._deferred = true;
				_deferStack.Peek().Add(mb);
			}
			else
				Activate(mb);
		}

		// Holds back Awake/OnEnable of the components added until EndDefer, as Unity does while it
		// loads a scene or copies a prefab (fields are set first, then the scripts wake).
		internal static void BeginDefer()
		{
			_deferStack.Push(new List<MonoBehaviour>());
		}

		internal static void EndDefer(bool wake)
		{
			List<MonoBehaviour> list = _deferStack.Pop();
			foreach (MonoBehaviour mb in list)
				mb._deferred = false;
			if (!wake)
				return;
			foreach (MonoBehaviour mb in list)
				Activate(mb);
		}

		// Awake once, then OnEnable, when the behaviour is in an active object.
		static void Activate(MonoBehaviour mb)
		{
			GameObject go = mb._gameObject;
			if (mb._destroyed || mb._deferred || go == null || go._isAsset || !go.activeInHierarchy)
				return;
			if (!mb._awoken)
			{
				mb._awoken = true;
				Call(mb, "Awake", null, false);
				if (mb._destroyed || !go.activeInHierarchy)
					return;
			}
			if (mb._enabled && !mb._onEnableCalled)
			{
				mb._onEnableCalled = true;
				Call(mb, "OnEnable", null, false);
				if (!mb._started && !mb._startQueued)
				{
					mb._startQueued = true;
					_pendingStarts.Add(mb);
				}
			}
		}

		static void Deactivate(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb._onEnableCalled)
			{
				mb._onEnableCalled = false;
				Call(mb, "OnDisable", null, false);
			}
			if (stopCoroutines)
				StopCoroutines(mb, null);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || mb._deferred || mb._destroyed || mb._gameObject == null || mb._gameObject._isAsset)
				return;
			if (!mb._gameObject.activeInHierarchy)
				return;
			if (mb._enabled)
				Activate(mb);
			else
				Deactivate(mb, false);
		}

		// Called when an object was switched or moved in the tree: wakes or puts to sleep what changed.
		internal static void OnHierarchyActiveChanged(GameObject go, bool wasActive)
		{
			if (go._isAsset || go._destroyed)
				return;
			bool now = go.activeInHierarchy;
			if (now == wasActive)
				return;
			List<GameObject> changed = new List<GameObject>();
			CollectChanged(go, changed);
			foreach (GameObject g in changed)
			{
				foreach (Component c in g._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null)
						continue;
					if (now)
						Activate(mb);
					else
						Deactivate(mb, true);
				}
			}
		}

		static void CollectChanged(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform._children.ToArray())
				if (child.gameObject._activeSelf)
					CollectChanged(child.gameObject, list);
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			if (obj is GameObject && ((GameObject)obj)._isAsset || obj is Component && ((Component)obj)._gameObject != null && ((Component)obj)._gameObject._isAsset)
			{
				Debug.LogError("Destroying assets is not permitted to avoid data loss.");
				return;
			}
			_destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj._destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			if (obj is Transform)
			{
				Debug.LogError("Destroying the transform component is not permitted.");
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					Deactivate(mb, true);
					if (mb._awoken)
						Call(mb, "OnDestroy", null, false);
					CancelInvokes(mb, null);
				}
				c._destroyed = true;
				if (c._gameObject != null)
					c._gameObject._components.RemoveAll(x => ReferenceEquals(x, c));
				return;
			}
			obj._destroyed = true;
		}

		static void DestroyGameObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			CollectTree(go, tree);
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray())
					if (c is MonoBehaviour)
						Deactivate((MonoBehaviour)c, true);
			foreach (GameObject g in tree)
				foreach (Component c in g._components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb._awoken && !mb._destroyed)
						Call(mb, "OnDestroy", null, false);
				}
			foreach (GameObject g in tree)
			{
				foreach (Component c in g._components)
				{
					c._destroyed = true;
					if (c is MonoBehaviour)
						CancelInvokes((MonoBehaviour)c, null);
				}
				g._destroyed = true;
			}
			Transform parent = go.transform._parent;
			if (parent != null)
				parent._children.RemoveAll(x => ReferenceEquals(x, go.transform));
		}

		static void CollectTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform._children.ToArray())
				CollectTree(child.gameObject, list);
		}

		static void RunDestroys()
		{
			float now = Time.time;
			List<Object> due = new List<Object>();
			for (int i = 0; i < _destroyQueue.Count; i++)
			{
				if (_destroyQueue[i].Value <= now + Coroutine.Slack)
				{
					due.Add(_destroyQueue[i].Key);
					_destroyQueue.RemoveAt(i);
					i--;
				}
			}
			foreach (Object obj in due)
				DestroyNow(obj);
		}

		static void Purge()
		{
			_objects.RemoveAll(go => go._destroyed);
			_behaviours.RemoveAll(mb => mb._destroyed);
			_coroutines.RemoveAll(c => c._done);
			_invokes.RemoveAll(i => i.Cancelled);
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (ReferenceEquals(original, null) || original._destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original, position, rotation);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> methods;
			if (!_methodCache.TryGetValue(type, out methods))
				_methodCache[type] = methods = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (methods.TryGetValue(name, out found))
				return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
						continue;
					if (found == null || m.GetParameters().Length > found.GetParameters().Length)
						found = m;
				}
				if (found != null)
					break;
			}
			methods[name] = found;
			return found;
		}

		// Calls a message on a behaviour. A method that returns IEnumerator is started as a coroutine,
		// unless asEnumerator asks for the enumerator itself.
		internal static object Call(MonoBehaviour mb, string name, object arg, bool asEnumerator)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null)
				return null;
			// Of overloads taking one argument, the one that takes the value sent.
			if (arg != null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
				m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(o => o.Name == name
					&& o.GetParameters().Length == 1 && o.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) ?? m;
			object[] args;
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				args = new object[0];
			else
			{
				object value = arg;
				Type pt = ps[0].ParameterType;
				if (value == null && pt.IsValueType)
					value = Activator.CreateInstance(pt);
				args = new object[] { value };
			}
			object result;
			try
			{
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				ReportException(e.InnerException ?? e);
				return null;
			}
			catch (ArgumentException e)
			{
				ReportException(e);
				return null;
			}
			// Any message whose method returns an IEnumerator becomes a coroutine here, Awake and
			// Update included, whereas Unity does not run Awake or Update as coroutines.
			IEnumerator routine = result as IEnumerator;
			if (routine != null && !asEnumerator)
			{
				StartCoroutine(mb, routine, name);
				return null;
			}
			return result;
		}

		internal static bool HasMethod(MonoBehaviour mb, string name)
		{
			return FindMethod(mb.GetType(), name) != null;
		}

		internal static void ReportException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Debug.LogException(e);
		}

		// SendMessage to one object: every script on it that has the method gets it. Inactive objects get nothing.
		internal static bool Deliver(GameObject go, string name, object value)
		{
			if (go._destroyed || go._isAsset || !go.activeInHierarchy)
				return false;
			bool received = false;
			foreach (Component c in go._components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb._destroyed || !HasMethod(mb, name))
					continue;
				received = true;
				Call(mb, name, value, false);
			}
			return received;
		}

		// Calls a message on every live, started, enabled script of an active object.
		static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
			{
				if (mb._destroyed || !mb._started || !mb._enabled || !HasMethod(mb, name))
					continue;
				if (!mb._gameObject.activeInHierarchy)
					continue;
				Call(mb, name, null, false);
			}
		}

		// Sends a message to every live script of the scene (OnApplicationQuit, OnLevelWasLoaded...).
		internal static void SendToAll(string name, object arg)
		{
			foreach (MonoBehaviour mb in _behaviours.ToArray())
				if (!mb._destroyed && mb._awoken && mb._gameObject.activeInHierarchy && HasMethod(mb, name))
					Call(mb, name, arg, false);
		}

		internal static void RunStarts()
		{
			while (_pendingStarts.Count > 0)
			{
				MonoBehaviour[] batch = _pendingStarts.ToArray();
				_pendingStarts.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb._startQueued = false;
					if (mb._destroyed || mb._started || !mb.isActiveAndEnabled)
						continue;
					mb._started = true;
					Call(mb, "Start", null, false);
				}
			}
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			if (!HasMethod(mb, method))
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + method + " couldn't be called.");
				return;
			}
			_invokes.Add(new InvokeEntry { Target = mb, Method = method, Due = Time.time + time, Repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string method)
		{
			foreach (InvokeEntry e in _invokes)
				if (e.Target == (object)mb && (method == null || e.Method == method))
					e.Cancelled = true;
		}

		static void RunInvokes()
		{
			float now = Time.time;
			foreach (InvokeEntry e in _invokes.ToArray())
			{
				while (!e.Cancelled && e.Due <= now + Coroutine.Slack)
				{
					if (e.Target._destroyed)
					{
						e.Cancelled = true;
						break;
					}
					if (e.Repeat < 0f)
						e.Cancelled = true;
					else
						e.Due = e.Repeat > 0f ? e.Due + e.Repeat : now + 1e-4f;
					Call(e.Target, e.Method, null, false);
				}
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null)
				return null;
			if (mb._destroyed || mb._gameObject == null || !mb._gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(mb, routine, methodName);
			_coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, string methodName)
		{
			foreach (Coroutine c in _coroutines)
			{
				if (c._owner != (object)mb)
					continue;
				if (methodName != null && c._methodName != methodName)
					continue;
				c.Stop();
			}
		}

		// A coroutine that waited for one that just ended goes on at once, as in Unity.
		internal static void ResumeWaiters(Coroutine finished)
		{
			foreach (Coroutine c in _coroutines.ToArray())
				if (c.WaitsFor(finished))
					c.Advance();
		}

		static void RunCoroutines(Coroutine.Phase phase)
		{
			foreach (Coroutine c in _coroutines.ToArray())
			{
				if (c._done)
					continue;
				if (c._owner._destroyed || !c._owner._gameObject.activeInHierarchy)
				{
					c.Stop();
					continue;
				}
				if (c.Ready(phase))
					c.Advance();
			}
		}

		// ---- levels ----

		// As in Unity, a level load waits for the async loads asked for before it.
		internal static void RequestLoadLevel(string name)
		{
			if (_inStep || _loadingDepth > 0)
				_pendingLevel = name;
			else
			{
				RunAsyncLoads();
				LoadSceneNow(name);
			}
		}

		internal static AsyncOperation RequestLoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			_pendingAsync.Add(new KeyValuePair<string, AsyncOperation>(name, op));
			return op;
		}

		static void RunAsyncLoads()
		{
			if (_pendingAsync.Count == 0)
				return;
			KeyValuePair<string, AsyncOperation>[] loads = _pendingAsync.ToArray();
			_pendingAsync.Clear();
			foreach (KeyValuePair<string, AsyncOperation> load in loads)
			{
				// An async load finishes whole in one go, at the start of the next Step or before
				// a pending LoadLevel, and its done flag is set with nothing in between, whereas
				// Unity spreads the load over several frames.
				LoadSceneNow(load.Key);
				load.Value._isDone = true;
			}
		}

		static void LoadSceneNow(string name)
		{
			Action build;
			if (name == null || !_scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject root in RootObjects)
				if (!root._dontDestroyOnLoad)
					DestroyGameObject(root);
			Purge();
			_loadedLevelName = name;
			_loadingDepth++;
			try
			{
				BeginDefer();
				try
				{
					build();
				}
				catch (Exception e)
				{
					ReportException(e);
				}
				finally
				{
					EndDefer(true);
				}
				SendToAll("OnLevelWasLoaded", _sceneNames.IndexOf(name));
			}
			finally
			{
				_loadingDepth--;
			}
		}
	}
}
