// Stand-in for Unity's GUIStyle: how GUI text looks (kept, nothing is drawn). A string names a style of GUI.skin.
namespace UnityEngine
{
	/// <summary>
	/// Keeps style settings only; copies get their own state and padding, and strings convert via
	/// GUI.skin.GetStyle.
	/// </summary>
	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle = FontStyle.Normal;
		public TextAnchor alignment = TextAnchor.UpperLeft;
		public bool richText;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			richText = other.richText;
			wordWrap = other.wordWrap;
			normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
			padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
		}

		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}
	}
}
