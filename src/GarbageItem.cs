/*
 * Damageable scenery that plays "damage" while hurt. When its life reaches zero it plays "broken",
 * takes DamagedColor and disables itself. OnItemDestroyed shakes the camera.
 */
using VelteLix;
using UnityEngine;

public class GarbageItem : DamagableItem {
	private void OnItemDestroyed(GameObject applier)
	{
		GameUtil.damagableItemDestoryShakeCamera();
	}
	
	public override float Life {
		get
		{
			return base.Life;
		}
		set
		{
			base.Life = value;
			if (Life <= 0)
			{
				animation.Play("broken");
				mainRender.material.color = DamagedColor;
				enabled = false;
			}
			else if (Life < MaxLife)
				animation.Play("damage");
		}
	}
}
