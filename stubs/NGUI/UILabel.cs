// Stand-in for NGUI's UILabel: a widget showing text. It keeps the text and the settings it is given.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] private string mText = "";
	[SerializeField] private int mFontSize = 16;
	// Most lines the text may wrap to; 0 for no limit.
	[SerializeField] private int mMaxLineCount = 0;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	// NGUI 2's name for the width the text wraps at.
	public int lineWidth
	{
		get { return width; }
		set { width = value; }
	}

	// NGUI 2's switch between one line and wrapping onto as many as needed.
	public bool multiLine
	{
		get { return mMaxLineCount != 1; }
		set
		{
			if ((mMaxLineCount != 1) != value)
				mMaxLineCount = value ? 0 : 1;
		}
	}
}
