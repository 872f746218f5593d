/*
 * Breakable box. When destroyed it shakes the camera, plays its animation, reports the destruction
 * through Counter and asks components on the object to drop an item. It also tints every child
 * renderer with DamagedColor and turns off its collider. A hit flashes onHitColor for 0.1 s,
 * restores mainColor and then disables the animation.
 */
using System;
using VelteLix;
using UnityEngine;
using System.Collections;
using Object = UnityEngine.Object;

public class WoodenBoxItem : DamagableItem{
	
	private void OnItemDestroyed()
	{
		GameUtil.damagableItemDestoryShakeCamera();
	    animation.Play();
        // Counter.OnDestoryObj returns an enumerator, so it runs as a coroutine on this box.
        StartCoroutine(Counter.OnDestoryObj(this.objId));
		// Any component with OnDropItem handles the drop, and none is required.
		SendMessage("OnDropItem", SendMessageOptions.DontRequireReceiver);
		SetMainColor(DamagedColor);
		collider.enabled = false;
	}

    protected override IEnumerator OnHitChangeColor()
    {
        SetMainColor(onHitColor);
        yield return new WaitForSeconds(0.1f);
        SetMainColor(mainColor);
        yield return new WaitForSeconds(0.1f);
        animation.enabled = false;
    }

    private void SetMainColor(Color color)
    {
        // Using material rather than sharedMaterial tints only this box's renderers.
        Renderer[] rds = gameObject.GetComponentsInChildren<Renderer>();
        foreach (Renderer rd in rds)
        {
            rd.material.color = color;
        }
    }
}
