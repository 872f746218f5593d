// Stand-in for Boomlagoon JSON's JSONObject: a parsed JSON object read by key. The parsing is
// handed on to Newtonsoft.Json.
using Newtonsoft.Json.Linq;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		private readonly JObject _values;

		private JSONObject(JObject values)
		{
			_values = values;
		}

		/// <summary>
		/// Null when the text is not a JSON object, as the library answers.
		/// </summary>
		public static JSONObject Parse(string jsonString)
		{
			if (string.IsNullOrEmpty(jsonString))
				return null;
			try
			{
				JObject values = JToken.Parse(jsonString) as JObject;
				return values == null ? null : new JSONObject(values);
			}
			catch (Newtonsoft.Json.JsonException)
			{
				return null;
			}
		}

		public string GetString(string key)
		{
			JToken value = _values[key];
			return value == null ? string.Empty : value.ToString();
		}

		public double GetNumber(string key)
		{
			JToken value = _values[key];
			return value == null || (value.Type != JTokenType.Integer && value.Type != JTokenType.Float) ? double.NaN : (double)value;
		}
	}
}
