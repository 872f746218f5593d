/*
 * Plays a damage animation for each Life threshold a barrel falls below and, once destroyed,
 * returns it to the pool. Awake turns the phase fractions into absolute thresholds that the Life
 * setter compares against. The destroy handler waits for the third damage clip or the destroy
 * sound, whichever is longer, before despawning.
 */
using UnityEngine;
using System.Collections;

public class DamagableBarrel : DamagableItem {
	public AnimationClip[] damageAnimations;
	public float[] phaseLifePercentage = new float[]{0.7f, 0.40f};
	protected float[] phaseLife;
	protected int stage = 0;

	public override float Life {
		get {
			return base.Life;
		} 
		set {
			base.Life = value;
			if (Life <= 0) {
				stage = phaseLife.Length+1;
				animation.Play(damageAnimations[phaseLife.Length].name);
				alive = false;
				return;
			}
			// Thresholds are scanned from the lowest up, so the deepest one crossed wins: with
			// MaxLife 100 and fractions 0.7 and 0.4, Life 50 fails 40 but passes 70, giving stage
			// 1 and damageAnimations[0].
			for(int i = phaseLife.Length-1; i >= 0; i--){
				if(Life < phaseLife[i]){
					stage = i+1;
					animation.Play(damageAnimations[i].name);
					return;
				}
			}
			stage = 0;
			animation[damageAnimations[0].name].weight = 0;
			animation.Stop();
		}
	}

	protected override void Awake() {
		base.Awake ();
		phaseLife = new float[phaseLifePercentage.Length];
		for(int i = 0; i < phaseLife.Length; i++){
			phaseLife[i] = MaxLife * phaseLifePercentage[i];
		}
	}

	protected virtual void OnItemDestroyed(GameObject applier) {
		VelteLix.GameUtil.damagableItemDestoryShakeCamera();
		this.collider.enabled = false;
		PlayDestroySound ();
		//destroy health bar
		if (healthBar != null) {
			VelteLix.GamePool.despawn(healthBar.gameObject);
			healthBarGo = null;
		}
		TaskModule.Instance.OnDestroyObj(objId);
		StartCoroutine (WaitForDestroyObject ());
	}

	private IEnumerator WaitForDestroyObject () {
		yield return new WaitForSeconds(Mathf.Max(damageAnimations[2].length, (destroySound!=null? destroySound.length : 0)));
		VelteLix.GamePool.despawn (this.gameObject);
	}
}
