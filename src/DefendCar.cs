/*
 * A defend-mode car that only zombies can damage. It tints and catches fire below 60 percent of
 * MaxLife and switches to its destroyed clip and texture below zero. On destruction it hides its
 * health bar, spawns an explosion with no damage layers and notifies the observer.
 */
using UnityEngine;
using System.Collections;

//范围伤害之后爆炸的效果
public class DefendCar : DamagableItem {
	public AnimationClip damagedAnim;
	public AnimationClip destroyAnim;
	public Texture2D destroyTex;
	
	public GameObject brokenFirePrefab;
	public GameObject explosionPrefab;

	public GameObject observer;

	private int stage = 0;
	public override float Life {
		get {
			return base.Life;
		} 
		set {
			base.Life = value;
			if(stage == 0 && Life < MaxLife*0.6f){
				stage = 1;
				mainColor = DamagedColor;
				mainRender.material.color = DamagedColor;
				if(brokenFirePrefab)VelteLix.GamePool.spawn(brokenFirePrefab, transform.position, Quaternion.identity,true);
				animation.Play(damagedAnim.name);
			}
			// The checks are sequential, so a hit from full to below zero runs both branches and
			// the destroy clip replaces the damaged one.
			if(stage == 1 && Life < 0){
				animation.Play(destroyAnim.name);
				mainRender.material.mainTexture = destroyTex;
			}
		}
	}

	protected override int CalculateMaxLife (int level) {
		return CsConst.CalculateDefendBarrelHP(baseLife, level);
	}
	
	public override void OnDamageApplying (int dmg, GameObject applier) {
		if(applier.tag != "Zombie")
			return;
		if(Life < 0)
			return;
		Life -= dmg;
		if(Life < 0) {
			SendMessage("OnItemDestroyed", applier, SendMessageOptions.DontRequireReceiver);
		
		} else
			StartCoroutine(OnHitChangeColor());
	}
	
	protected void OnItemDestroyed (GameObject applier) {
		VelteLix.GameUtil.damagableItemDestoryShakeCamera();
		alive = false;
		//playfx
		animation.Play(destroyAnim.name);
		PlayDestroySound ();
		
		healthBar.gameObject.SetActive(false);
		
		if(explosionPrefab){
			PlayDestroySound();
			GameObject explosion = VelteLix.GamePool.spawn(explosionPrefab, transform.position, Quaternion.identity,true);
			ExplosionDmg script = explosion.GetComponent<ExplosionDmg>();
			if(script == null) script = explosion.AddComponent<ExplosionDmg>();
			// Layer mask 0 selects no layers, and the damage value passed is 0.
			script.dmgObjectLayer = 0;
			script.dmgInfo = new BuffDmgInfo(0, BuffTypes.HIT_BACK, applier, DamageType.SceneObj, 0);
		}
		if(observer){
			observer.SendMessage("OnDefendObjectDestroyed");
		}
		StartCoroutine (WaitAnimationComplete());
	}
	
	private IEnumerator WaitAnimationComplete () {
		// The one-second wait gives the destroy clip time to play before the Animation component
		// is turned off.
		yield return new WaitForSeconds(1);
		animation.enabled = false;
	}
}
