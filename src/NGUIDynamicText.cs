using UnityEngine;

/// <summary>
/// A text made at run time on the NGUI layer: it hands its text and colour to the UILabel on the
/// same object and keeps the size, alignment and anchor it was given.
/// </summary>
public class NGUIDynamicText : MonoBehaviour
{
	public TextAlignment alignment = TextAlignment.Left;
	public TextAnchor anchor = TextAnchor.UpperLeft;

	private string _text = string.Empty;
	private Color _color = Color.white;
	private int _fontSize = 20;
	private UILabel _label;

	private UILabel Label
	{
		get {
			if (_label == null)
			{
				_label = GetComponent<UILabel>();
			}
			return _label;
		}
	}

	public string Text
	{
		get { return _text; }
		set {
			_text = value;
			if (Label != null)
			{
				Label.text = value;
			}
		}
	}

	public Color color
	{
		get { return _color; }
		set {
			_color = value;
			if (Label != null)
			{
				Label.color = value;
			}
		}
	}

	public int FontSize
	{
		get { return _fontSize; }
		set { _fontSize = value; }
	}
}
