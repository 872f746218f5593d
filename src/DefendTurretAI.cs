/*
 * Turret AI for defend mode whose per-bullet damage grows exponentially with map level and which
 * plays an attack clip when firing.
 */
using UnityEngine;

public class DefendTurretAI : AutoTurretAI {
	private float actualDmg;

	protected override float DmgPerBullet {
		get {
			if(actualDmg == 0){
				GlobalPlayerInfo tmpPlayerInfo = GlobalPlayerInfo.instance;
				// Level 10 multiplies dmgPerBullet by e^1.1, about 3.0; the result is cached
				// unless it comes out zero.
				actualDmg = dmgPerBullet * Mathf.Exp(StaticGameData.GetMapLevel(tmpPlayerInfo.currentMapID, tmpPlayerInfo.currentGameMode) * 0.11f);
			}
			return actualDmg;
		}
	}
	
	public AnimationClip atkAnim;
	
	void Start () {
		InitBulletSpawner();
	}
	
	protected override void OnOpenFire(){
		animation.Play(atkAnim.name);
	}
	
}
