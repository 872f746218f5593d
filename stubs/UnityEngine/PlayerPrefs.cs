// Stand-in for Unity's PlayerPrefs: small typed key/value settings kept in the file
// "PlayerPrefs.json" in EngineHost.DataPath (written on every change).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> _values;
		static string _file;

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");
				if (_values != null && file == _file)
					return _values;
				_file = file;
				_values = new Dictionary<string, object>();
				if (File.Exists(file))
				{
					JObject json = JObject.Parse(File.ReadAllText(file));
					foreach (JProperty p in json.Properties())
					{
						if (p.Value.Type == JTokenType.Integer)
							_values[p.Name] = (int)p.Value;
						else if (p.Value.Type == JTokenType.Float)
							_values[p.Name] = (float)p.Value;
						else
							_values[p.Name] = (string)p.Value;
					}
				}
				return _values;
			}
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		public static void Save()
		{
			JObject json = new JObject();
			foreach (KeyValuePair<string, object> pair in Values)
				json[pair.Key] = JToken.FromObject(pair.Value);
			File.WriteAllText(_file, json.ToString(Formatting.Indented));
		}

		static void Set(string key, object value)
		{
			Values[key] = value;
			Save();
		}

		// Forgets what was read so the next call reads the file again (EngineHost.Reset, a new DataPath).
		internal static void Forget()
		{
			_values = null;
			_file = null;
		}
	}
}
