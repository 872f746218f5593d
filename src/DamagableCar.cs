/*
 * Breaks a car through three looks as its Life drops and, on destruction, broadcasts OnDropItem
 * and sets off a level-scaled explosion.
 */
using UnityEngine;

//会送金币
public class DamagableCar : DamagableItem {

	public LayerMask dmgMask;
	public Texture2D brokenTex;
	public Texture2D destroyTex;

	public GameObject brokenFirePrefab;
	public GameObject explosionPrefab;
	private int stage = 0;
	public override float Life {
		get {
			return base.Life;
		} 
		set {
			base.Life = value;
			// The stage checks run one after another in a single assignment, so one large hit can
			// jump stages: from Life 100 of 100 down to 40, stage 0 becomes 1 and then 2, and
			// damage2 replaces damage1 at once.
			if(stage == 0 && Life < MaxLife * 0.9f){
				stage = 1;
				animation.Play("damage1");
			}
			if(stage == 1 && Life < MaxLife*0.5f){
				animation.Play("damage2");
				if(brokenFirePrefab)VelteLix.GamePool.spawn(brokenFirePrefab, transform.position, Quaternion.identity,true);
				mainRender.material.mainTexture = brokenTex;
				
				stage = 2;
			}
			if(stage == 2 && Life < 0){
				animation.Play("destroy");
				mainRender.material.mainTexture = destroyTex;
				// Setting mainColor too keeps the hit flash returning to the damaged tint instead
				// of the original color.
				mainColor = DamagedColor;
				mainRender.material.color = DamagedColor;
			}
		}
	}

	void OnItemDestroyed(GameObject applier) {
		VelteLix.GameUtil.damagableItemDestoryShakeCamera();
		StartCoroutine(Counter.OnDestoryObj(objId));
		SendMessage("OnDropItem",SendMessageOptions.DontRequireReceiver);
		if(explosionPrefab){
			PlayDestroySound();
			GameObject explosion = VelteLix.GamePool.spawn(explosionPrefab, transform.position, Quaternion.identity,true);
			ExplosionDmg script = explosion.GetComponent<ExplosionDmg>();
			if(script == null) script = explosion.AddComponent<ExplosionDmg>();
			script.dmgObjectLayer = dmgMask;
			script.dmgInfo = new BuffDmgInfo(CsConst.CalculateZombieHealth(dmg, StaticGameData.GetMapLevel(playerInfo.currentMapID, playerInfo.currentGameMode), 0.8f), BuffTypes.HIT_BACK, applier, DamageType.SceneObj, 0);
		}
		this.enabled = false;
	}
}
