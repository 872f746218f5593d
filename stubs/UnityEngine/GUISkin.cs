// Stand-in for Unity's GUISkin: a set of named GUIStyles (the built-in ones).
namespace UnityEngine
{
	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
		public GUIStyle box = new GUIStyle { name = "box" };

		// The style of that name (case ignored); a missing one is reported and an empty style given, as in Unity.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle found = FindStyle(styleName);
			if (found != null)
				return found;
			Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return new GUIStyle();
		}

		GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new GUIStyle[] { label, button, box })
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
					return s;
			return null;
		}
	}
}
