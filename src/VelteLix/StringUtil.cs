using System.Globalization;

namespace VelteLix
{
	/// <summary>
	/// 字符串转换: turns table cells into values. An empty or unreadable cell gives 0, false or
	/// an empty string.
	/// </summary>
	public class StringUtil
	{
		public static int chgInt(object value)
		{
			string text = chgSpace(chgString(value));
			int result;
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			// Cells such as "12.0" are read as numbers and cut to whole ones.
			float f;
			if (float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
			{
				return (int)f;
			}
			return 0;
		}

		public static float chgFloat(object value)
		{
			float result;
			if (float.TryParse(chgSpace(chgString(value)), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			return 0f;
		}

		/// <summary>
		/// "true" in any case or a non-zero number is true.
		/// </summary>
		public static bool chgBool(object value)
		{
			string text = chgSpace(chgString(value)).ToLower();
			if (text == "true")
			{
				return true;
			}
			return chgFloat(text) != 0f;
		}

		public static string chgString(object value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value.ToString();
		}

		/// <summary>
		/// The text without its leading and trailing spaces, tabs and line breaks.
		/// </summary>
		public static string chgSpace(string value)
		{
			if (value == null)
			{
				return string.Empty;
			}
			return value.Trim();
		}
	}
}
