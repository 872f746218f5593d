// Stand-in for Unity's immediate-mode GUI: draws nothing, keeps what this frame's OnGUI showed
// (labels' and buttons' text in `shown`), and a button reports a click when a touch is lifted inside it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static GUISkin _skin;
		static int _shownFrame = -1;
		static readonly List<string> _shown = new List<string>();

		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static GUISkin skin
		{
			get
			{
				if (_skin == null)
					_skin = new GUISkin();
				return _skin;
			}
			set { _skin = value; }
		}

		// The texts this frame's GUI calls showed, in order.
		public static List<string> shown
		{
			get
			{
				NewFrame();
				return _shown;
			}
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Show(text);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, skin.button);
		}

		// True in the frame a touch is lifted inside the button (GUI rectangles count y from the top).
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Show(text);
			foreach (Touch t in Input.touches)
			{
				if (t.phase != TouchPhase.Ended)
					continue;
				if (position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
					return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			if (image != null)
				Show("[" + image.name + "]");
		}

		static void Show(string text)
		{
			NewFrame();
			if (!string.IsNullOrEmpty(text))
				_shown.Add(text);
		}

		static void NewFrame()
		{
			if (_shownFrame == Time.frameCount)
				return;
			_shownFrame = Time.frameCount;
			_shown.Clear();
		}
	}
}
