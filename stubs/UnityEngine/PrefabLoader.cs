// Stand-in for Unity's prefab assets: builds a GameObject tree from a ".prefab" JSON description.
//
// A node:  { "name": "Enemy", "active": true, "tag": "Enemy", "layer": 8,
//            "position": [0, 0, 0], "rotation": [0, 90, 0], "scale": [1, 1, 1],      (local; rotation in degrees)
//            "components": [ { "type": "EnemyStatus", "enabled": true, "fields": { "hp": 100 } } ],
//            "children": [ { ...node... } ] }
// Component types are found by name (or full name) in every loaded assembly, Assembly-CSharp included.
// Field (or settable property) values: numbers, strings, bools, arrays (for arrays and List<T>),
// an array of numbers for Vector2/3/4, Quaternion, Color, Rect (their constructor's order), an object
// for a [Serializable] class or struct, enum names or numbers, and for references:
//   "@"             the prefab's root object,
//   "@Body/Head"    the object at that path below the root (a component of the field's type on it),
//   "prefab:Path"   another prefab (Resources path),
//   "Some/Path"     any other string in an Object-typed field is loaded with Resources.Load (art, text).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	internal static class PrefabLoader
	{
		static readonly HashSet<string> _loading = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		sealed class Context
		{
			public string Path;
			public GameObject Root;
			public readonly List<KeyValuePair<Component, JObject>> Fields = new List<KeyValuePair<Component, JObject>>();
		}

		internal static GameObject Load(string file, string path)
		{
			if (!_loading.Add(path))
			{
				Debug.LogError("Prefab " + path + " refers to itself.");
				return null;
			}
			JObject json;
			try
			{
				json = JObject.Parse(File.ReadAllText(file));
			}
			catch (JsonException e)
			{
				_loading.Remove(path);
				Debug.LogError("Prefab " + path + ": " + e.Message);
				return null;
			}
			Context ctx = new Context { Path = path };
			EngineHost._buildingAsset++;
			EngineHost.BeginDefer();
			try
			{
				ctx.Root = BuildNode(json, null, ctx);
				if (json["name"] == null)
					ctx.Root.name = System.IO.Path.GetFileName(path);
				foreach (KeyValuePair<Component, JObject> pair in ctx.Fields)
					SetMembers(pair.Key, pair.Value, ctx);
			}
			finally
			{
				EngineHost.EndDefer(false);
				EngineHost._buildingAsset--;
				_loading.Remove(path);
			}
			return ctx.Root;
		}

		static GameObject BuildNode(JObject node, Transform parent, Context ctx)
		{
			GameObject go = new GameObject((string)node["name"] ?? "GameObject");
			if (parent != null)
			{
				go.transform._parent = parent;
				parent._children.Add(go.transform);
			}
			go._activeSelf = node["active"] == null || (bool)node["active"];
			if (node["tag"] != null)
				go.tag = (string)node["tag"];
			if (node["layer"] != null)
				go.layer = (int)node["layer"];
			if (node["position"] != null)
				go.transform.localPosition = (Vector3)Convert(node["position"], typeof(Vector3), ctx);
			if (node["rotation"] != null)
				go.transform.localEulerAngles = (Vector3)Convert(node["rotation"], typeof(Vector3), ctx);
			if (node["scale"] != null)
				go.transform.localScale = (Vector3)Convert(node["scale"], typeof(Vector3), ctx);
			JArray components = node["components"] as JArray;
			if (components != null)
			{
				foreach (JObject entry in components.OfType<JObject>())
				{
					string typeName = (string)entry["type"];
					Type type = typeName == null ? null : EngineHost.FindType(typeName);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogError("Prefab " + ctx.Path + ": no component type '" + typeName + "'");
						continue;
					}
					Component c = type == typeof(Transform) ? go.transform : Attach(go, type);
					if (c is Behaviour && entry["enabled"] != null)
						((Behaviour)c)._enabled = (bool)entry["enabled"];
					JObject fields = entry["fields"] as JObject;
					if (fields != null)
						ctx.Fields.Add(new KeyValuePair<Component, JObject>(c, fields));
				}
			}
			JArray children = node["children"] as JArray;
			if (children != null)
				foreach (JObject child in children.OfType<JObject>())
					BuildNode(child, go.transform, ctx);
			return go;
		}

		static Component Attach(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c._gameObject = go;
			go._components.Add(c);
			EngineHost.OnComponentAdded(c);
			return c;
		}

		static void SetMembers(object target, JObject values, Context ctx)
		{
			foreach (JProperty prop in values.Properties())
			{
				Type type = target.GetType();
				// Any instance field that is not readonly or const can match here, private ones
				// without [SerializeField] included, and FindField falls back to a match that
				// ignores letter case; Unity's serializer fills only public or [SerializeField]
				// fields, and only by exact name.
				FieldInfo f = FindField(type, prop.Name);
				try
				{
					if (f != null)
					{
						f.SetValue(target, Convert(prop.Value, f.FieldType, ctx));
						continue;
					}
					// When no field matches, a settable property of that name is set instead.
					// Unity's prefab serialization never writes properties.
					PropertyInfo p = FindProperty(type, prop.Name);
					if (p != null)
					{
						p.SetValue(target, Convert(prop.Value, p.PropertyType, ctx), null);
						continue;
					}
				}
				catch (Exception e)
				{
					Debug.LogError("Prefab " + ctx.Path + ": " + type.Name + "." + prop.Name + ": " + (e.InnerException ?? e).Message);
					continue;
				}
				Debug.LogError("Prefab " + ctx.Path + ": " + type.Name + " has no field '" + prop.Name + "'");
			}
		}

		static FieldInfo FindField(Type type, string name)
		{
			for (int pass = 0; pass < 2; pass++)
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsLiteral && (pass == 0 ? f.Name == name : string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase)))
							return f;
			return null;
		}

		static PropertyInfo FindProperty(Type type, string name)
		{
			PropertyInfo[] all = type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return all.FirstOrDefault(p => p.Name == name && p.CanWrite && p.GetIndexParameters().Length == 0)
				?? all.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase) && p.CanWrite && p.GetIndexParameters().Length == 0);
		}

		static object Convert(JToken token, Type target, Context ctx)
		{
			if (token == null || token.Type == JTokenType.Null)
				return target.IsValueType ? Activator.CreateInstance(target) : null;
			if (typeof(Object).IsAssignableFrom(target))
				return token.Type == JTokenType.String ? Reference((string)token, target, ctx) : null;
			if (target.IsEnum)
				return token.Type == JTokenType.String ? Enum.Parse(target, (string)token, true) : Enum.ToObject(target, (long)token);
			if (target == typeof(string))
				return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
			if (target.IsPrimitive || target == typeof(decimal))
				return token.ToObject(target);
			Type element = target.IsArray ? target.GetElementType()
				: target.IsGenericType && target.GetGenericTypeDefinition() == typeof(List<>) ? target.GetGenericArguments()[0] : null;
			JArray array = token as JArray;
			if (element != null && array != null)
			{
				if (target.IsArray)
				{
					Array result = Array.CreateInstance(element, array.Count);
					for (int i = 0; i < array.Count; i++)
						result.SetValue(Convert(array[i], element, ctx), i);
					return result;
				}
				IList list = (IList)Activator.CreateInstance(target);
				foreach (JToken item in array)
					list.Add(Convert(item, element, ctx));
				return list;
			}
			if (array != null && target.IsValueType)
				return FromNumbers(array, target, ctx);
			JObject obj = token as JObject;
			if (obj != null)
			{
				object value = target.IsValueType ? Activator.CreateInstance(target) : Cloner.New(target);
				SetMembers(value, obj, ctx);
				return value;
			}
			return token.ToObject(target);
		}

		// [1, 2, 3] for a struct: its constructor taking that many numbers, else its fields in order.
		static object FromNumbers(JArray array, Type target, Context ctx)
		{
			foreach (ConstructorInfo ctor in target.GetConstructors())
			{
				ParameterInfo[] ps = ctor.GetParameters();
				if (ps.Length != array.Count || !ps.All(p => p.ParameterType.IsPrimitive))
					continue;
				object[] args = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					args[i] = array[i].ToObject(ps[i].ParameterType);
				return ctor.Invoke(args);
			}
			object value = Activator.CreateInstance(target);
			FieldInfo[] fields = target.GetFields(BindingFlags.Instance | BindingFlags.Public);
			for (int i = 0; i < fields.Length && i < array.Count; i++)
				fields[i].SetValue(value, Convert(array[i], fields[i].FieldType, ctx));
			return value;
		}

		static Object Reference(string text, Type target, Context ctx)
		{
			if (text.StartsWith("@"))
			{
				string rel = text.Substring(1).Trim('/');
				Transform t = rel.Length == 0 || rel == "." ? ctx.Root.transform : ctx.Root.transform.Find(rel);
				if (t == null)
				{
					Debug.LogError("Prefab " + ctx.Path + ": no object at '" + text + "'");
					return null;
				}
				return As(t.gameObject, target);
			}
			if (text.StartsWith("prefab:"))
				return As(Resources.Load(text.Substring("prefab:".Length), typeof(GameObject)) as GameObject, target);
			Object loaded = Resources.Load(text, target);
			if (loaded == null)
				Debug.LogError("Prefab " + ctx.Path + ": nothing at Resources path '" + text + "'");
			return loaded;
		}

		static Object As(GameObject go, Type target)
		{
			if (go == null)
				return null;
			if (target.IsAssignableFrom(typeof(GameObject)))
				return go;
			if (typeof(Component).IsAssignableFrom(target))
				return go.GetComponent(target);
			return null;
		}
	}
}
