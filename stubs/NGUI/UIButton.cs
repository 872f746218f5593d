// Stand-in for NGUI's UIButton: a clickable object whose sprite shows the button's state
// (normal, pressed or selected, disabled while its collider is off).
using UnityEngine;

public class UIButton : MonoBehaviour
{
	[SerializeField] private string mNormalSprite;
	[SerializeField] private string mHoverSprite;
	[SerializeField] private string mPressedSprite;
	[SerializeField] private string mDisabledSprite;

	private bool mPressed;
	private bool mSelected;

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			UpdateSprite();
		}
	}

	// Kept for a pointer hovering over the button; the host's clicks never hover.
	public string hoverSprite
	{
		get { return mHoverSprite; }
		set { mHoverSprite = value; }
	}

	public string pressedSprite
	{
		get { return mPressedSprite; }
		set
		{
			mPressedSprite = value;
			UpdateSprite();
		}
	}

	public string disabledSprite
	{
		get { return mDisabledSprite; }
		set
		{
			mDisabledSprite = value;
			UpdateSprite();
		}
	}

	/// <summary>
	/// A selected button keeps showing its pressed sprite.
	/// </summary>
	public bool selected
	{
		get { return mSelected; }
		set
		{
			mSelected = value;
			UpdateSprite();
		}
	}

	private void OnEnable()
	{
		UpdateSprite();
	}

	private void OnPress(bool isPressed)
	{
		mPressed = isPressed;
		UpdateSprite();
	}

	private void UpdateSprite()
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite == null)
			return;
		string name;
		if (collider != null && !collider.enabled)
			name = mDisabledSprite;
		else if (mPressed || mSelected)
			name = mPressedSprite;
		else
			name = mNormalSprite;
		if (!string.IsNullOrEmpty(name))
			sprite.spriteName = name;
	}
}
