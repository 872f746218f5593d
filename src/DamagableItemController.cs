/*
 * Lets a damagable item hand off how incoming damage reaches it: the base controller ignores every
 * call, while the single-item version forwards each hit to the item's OnDamageApplying.
 */
using UnityEngine;

/// <summary>
/// 对DamagableItem的控制器．
/// </summary>
public class DamagableItemController {
	protected DamagableItem damagableItem;
	
	public DamagableItemController (DamagableItem script) {
		this.damagableItem = script;
	}
	
	public virtual void ApplyDamage (BuffDmgInfo buffDmg) {}
	
	public virtual void ApplyDamage (BulletInfo bulletHit) {}
	
	public virtual void SendDamageInfo () {}
}

public class SingleDamagableItemController : DamagableItemController {
	
	public SingleDamagableItemController (DamagableItem script) : base (script) {}
	
	public override void ApplyDamage (BuffDmgInfo buffDmg) {
		// The cast truncates, so 12.9 damage counts as 12; bullets report their shooter as the
		// applier.
		damagableItem.OnDamageApplying((int)buffDmg.dmg, buffDmg.applier);
	}
	
	public override void ApplyDamage (BulletInfo bulletHit) {
		damagableItem.OnDamageApplying((int)bulletHit.dmg, bulletHit.shooter);
	}
}
