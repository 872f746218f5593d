// Stand-in for Unity's PlayerPrefs: small key/value settings (strings) kept in the file
// "PlayerPrefs.json" in EngineHost.DataPath (written on every change).
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _values;
		static string _file;

		static Dictionary<string, string> Values
		{
			get
			{
				string file = Path.Combine(EngineHost.DataPath, "PlayerPrefs.json");
				if (_values != null && file == _file)
					return _values;
				_file = file;
				_values = new Dictionary<string, string>();
				if (File.Exists(file))
				{
					JObject json = JObject.Parse(File.ReadAllText(file));
					foreach (JProperty p in json.Properties())
						_values[p.Name] = (string)p.Value;
				}
				return _values;
			}
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
			Save();
		}

		public static string GetString(string key)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : "";
		}

		public static void Save()
		{
			JObject json = new JObject();
			foreach (KeyValuePair<string, string> pair in Values)
				json[pair.Key] = pair.Value;
			File.WriteAllText(_file, json.ToString(Formatting.Indented));
		}

		// Forgets what was read so the next call reads the file again (EngineHost.Reset, a new DataPath).
		internal static void Forget()
		{
			_values = null;
			_file = null;
		}
	}
}
