using UnityEngine;

/// <summary>
/// One symbol cell of a slot machine reel. Slot 0 is the top of the reel; cells are 90 UI pixels
/// apart, from y = 270 down to y = -270.
/// </summary>
public class Tile : MonoBehaviour
{
	public int idx;
	public UISprite icon;
	/// <summary>
	/// Seconds one step of the reel takes.
	/// </summary>
	public float stepTime = 0.1f;

	[HideInInspector]
	public SlotMachineController slotMachine;
	[HideInInspector]
	public Line lineScript;

	private int _tileType;

	/// <summary>
	/// Sets the symbol, one of PayData.itemName, and shows its sprite.
	/// </summary>
	public void SetTileType(int type)
	{
		_tileType = type;
		if (icon == null)
		{
			icon = GetComponentInChildren<UISprite>();
		}
		if (icon != null && type >= 0 && type < PayData.itemName.Length)
		{
			icon.spriteName = PayData.itemName[type];
		}
	}

	public int GetTileType()
	{
		return _tileType;
	}

	/// <summary>
	/// Puts the cell at a slot at once.
	/// </summary>
	public void MoveTo(int slot)
	{
		transform.localPosition = SlotPosition(slot);
	}

	/// <summary>
	/// Slides the cell to a slot in one step; the last step of a spin (isLinear false) bounces in.
	/// </summary>
	public void TweenMoveTo(int slot, bool isLinear)
	{
		TweenPosition tween = TweenPosition.Begin(gameObject, stepTime, SlotPosition(slot));
		if (!isLinear)
		{
			tween.method = UITweener.Method.BounceIn;
		}
	}

	private Vector3 SlotPosition(int slot)
	{
		return new Vector3(transform.localPosition.x, 270 - slot * 90, transform.localPosition.z);
	}
}
