// Stand-in for Unity's Object: the base of everything the engine owns (objects, components, assets).
// A destroyed object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Numbers each object from a static counter and keeps a _destroyed flag that makes ==, != and
	/// the bool conversion treat it as null; destroying, cloning and scene lookups go through
	/// EngineHost.
	/// </summary>
	public class Object
	{
		static int _nextId;

		internal bool _destroyed;
		internal int _instanceId = ++_nextId;
		string _name = "";

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		public int GetInstanceID()
		{
			return _instanceId;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return this == (other as Object) && (other == null || other is Object);
		}

		public override int GetHashCode()
		{
			return _instanceId;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aDead = ReferenceEquals(a, null) || a._destroyed;
			bool bDead = ReferenceEquals(b, null) || b._destroyed;
			if (aDead || bDead)
				return aDead && bDead;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o._destroyed;
		}

		// Removes the object at the end of the frame (or after t seconds of game time).
		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed)
				return;
			EngineHost.QueueDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			DestroyImmediate(obj, false);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if (ReferenceEquals(obj, null) || obj._destroyed)
				return;
			EngineHost.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
				go = ((Component)target).gameObject;
			if (go != null)
				go.transform.root.gameObject._dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return EngineHost.Clone(original, null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineHost.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)EngineHost.Clone(original, null, null);
		}

		// Objects of the type on active GameObjects of the scene.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.SceneObjects())
			{
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go._components)
					if (type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			Object[] all = FindObjectsOfType(typeof(T));
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++)
				result[i] = (T)all[i];
			return result;
		}

		internal static int NewId()
		{
			return ++_nextId;
		}

		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			// The copy gets a fresh id, so GetHashCode and the trigger-pair keys built from
			// instance ids keep it apart from its source.
			copy._instanceId = ++_nextId;
			copy._destroyed = false;
			return copy;
		}
	}
}
