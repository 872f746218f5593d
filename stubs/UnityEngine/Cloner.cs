// Stand-in for Unity's object copying behind Object.Instantiate: copies a GameObject tree with its
// components and their saved field values; references into the copied tree point to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const int MaxDepth = 10;

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcRoot = original as GameObject;
			if (srcRoot == null && original is Component)
				srcRoot = ((Component)original)._gameObject;
			if (srcRoot == null)
				return CloneAsset(original);

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			EngineHost.BeginDefer();
			GameObject clone;
			try
			{
				clone = CloneTree(srcRoot, null, map, pairs);
				clone.name = srcRoot.name + "(Clone)";
				Transform src = srcRoot.transform;
				clone.transform.localScale = src.localScale;
				clone.transform.position = position ?? src.position;
				clone.transform.rotation = rotation ?? src.rotation;
				foreach (KeyValuePair<Component, Component> pair in pairs)
					CopyFields(pair.Key, pair.Value, map);
			}
			finally
			{
				EngineHost.EndDefer(true);
			}
			Object result;
			return map.TryGetValue(original, out result) ? result : clone;
		}

		// A copy of an asset (material, texture...): its own collections, the rest shared as values.
		static Object CloneAsset(Object original)
		{
			// Only top-level arrays, lists and dictionaries get new containers here: the objects
			// inside them and in other fields stay shared with the original, and fields Unity does
			// not save keep their values. Unity copies an asset through serialization, so nested
			// serializable objects come out as separate copies and unsaved fields are not carried
			// over.
			Object copy = original.ShallowCopy();
			for (Type t = copy.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(copy);
					if (value is Array)
						f.SetValue(copy, ((Array)value).Clone());
					else if (value is IDictionary)
					{
						IDictionary fresh = (IDictionary)Activator.CreateInstance(value.GetType());
						foreach (DictionaryEntry entry in (IDictionary)value)
							fresh.Add(entry.Key, entry.Value);
						f.SetValue(copy, fresh);
					}
					else if (value is IList)
					{
						IList fresh = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in (IList)value)
							fresh.Add(item);
						f.SetValue(copy, fresh);
					}
				}
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject dst = new GameObject(src.name);
			dst._activeSelf = src._activeSelf;
			dst.tag = src.tag;
			dst.layer = src.layer;
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (parent != null)
			{
				dst.transform._parent = parent;
				parent._children.Add(dst.transform);
			}
			foreach (Component c in src._components.ToArray())
			{
				if (c is Transform || c._destroyed)
					continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy._gameObject = dst;
				if (c is Behaviour)
					((Behaviour)copy)._enabled = ((Behaviour)c)._enabled;
				dst._components.Add(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
				EngineHost.OnComponentAdded(copy);
			}
			foreach (Transform child in src.transform._children.ToArray())
				CloneTree(child.gameObject, dst.transform, map, pairs);
			return dst;
		}

		// Copies the fields Unity saves: public ones and [SerializeField] ones of the game's scripts;
		// for the stand-ins' own components (which stand for native state) their private fields too.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			CopyFields(src, dst, map, 0);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			bool standIn = src.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = src.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!Saved(f, standIn))
						continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}

		internal static bool Saved(FieldInfo f, bool standIn)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
				return false;
			if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				return false;
			return SavedType(f.FieldType);
		}

		static bool SavedType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (typeof(Delegate).IsAssignableFrom(t))
				return false;
			if (t.IsValueType)
				return true;
			Type element = ElementType(t);
			if (element != null)
				return ElementType(element) == null && SavedType(element);
			return IsSavedClass(t);
		}

		static bool IsSavedClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType
				&& (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray && t.GetArrayRank() == 1)
				return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return t.GetGenericArguments()[0];
			return null;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				return null;
			Object obj = value as Object;
			if (obj != null || value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type t = value.GetType();
			if (t.IsValueType || t == typeof(string))
				return value;
			if (t.IsArray)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
					dst.SetValue(CopyValue(src.GetValue(i), map, depth), i);
				return dst;
			}
			if (value is IList && ElementType(t) != null)
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object item in (IList)value)
					dst.Add(CopyValue(item, map, depth));
				return dst;
			}
			if (depth >= MaxDepth || !IsSavedClass(t))
				return value;
			object copy = New(t);
			CopyFields(value, copy, map, depth + 1);
			return copy;
		}

		internal static object New(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}
	}
}
