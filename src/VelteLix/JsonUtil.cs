using System;
using System.Text.Json;

namespace VelteLix
{
	/// <summary>
	/// JSON工具: turns objects, with their public fields, into JSON text and back.
	/// </summary>
	public class JsonUtil
	{
		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true };

		public static string toJson(object obj)
		{
			if (obj == null)
			{
				return "null";
			}
			return JsonSerializer.Serialize(obj, obj.GetType(), Options);
		}

		public static object toObject(string json, Type type)
		{
			return JsonSerializer.Deserialize(json, type, Options);
		}
	}
}
