/*
 * A defend-mode fence that only zombies can damage and that the player repairs by standing in its
 * trigger. When destroyed it stays in place with its collider off, so healing above zero can bring
 * back its collider and health bar. The first zombie hit shows a mission message once and marks
 * every ZombieTarget named DefendModeFence as already warned.
 */
using UnityEngine;
using System.Collections;

public class DefendBarrel : DamagableBarrel {
    public float healHpPercentPerSec = 0.1f;
	private float healHpPerSec;
	private GameObject repairFx;
	
	protected override int CalculateMaxLife (int level) {
		return CsConst.CalculateDefendBarrelHP(baseLife, level);
	}
	
	protected override void Awake () {
		base.Awake();
		isFrist = true;
		// Heals a fixed share of MaxLife per second: MaxLife 500 at 0.1 gives 50 per second, ten
		// seconds from empty to full.
		healHpPerSec = MaxLife * healHpPercentPerSec;
		repairFx = VelteLix.GamePool.spawn("Item/fx_repair fence", healthBarAnchor.position + new Vector3(0, 1.0f, 0), Quaternion.identity, true);
		repairFx.particleSystem.Stop();
	}
	
	bool isFrist = false;
	int n =0;
	public override void OnDamageApplying (int dmg, GameObject applier) {
		if(applier == null)
		{
			Debug.Log("OnDamageApplying error!! applier is null");
			return;
		}
		if(applier.tag != "Zombie")
			return;
		if(Life < 0)
			return;
		
		// The first hit shows the message and clears the flag on every fence named
		// DefendModeFence, so no other fence repeats it.
		if(isFrist)
		{
			n++;
			if(n == 1)
			{
				string content = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("defendRoadBlock");
				VelteLix.GameData.battleSceneNGUI.ShowMissionInfo(content, 3.0f);
				isFrist = false;
				GameObject[] objList = FindTag.instance.finds("ZombieTarget");
				foreach (GameObject obj in objList)
				{
					if (obj.name == "DefendModeFence")
					{
						obj.GetComponent<DefendBarrel>().FristBruiseDone();
					}
				}
			}
		}
		
		Life -= dmg;
		
		if(Life < 0) {
			SendMessage("OnItemDestroyed", applier, SendMessageOptions.DontRequireReceiver);
		}
		
		// The flash runs on the destroying hit too.
		StartCoroutine(OnHitChangeColor());
	}
	
	protected override void OnItemDestroyed (GameObject applier) {
		VelteLix.GameUtil.damagableItemDestoryShakeCamera();
		this.collider.enabled = false;
		animation.Play(damageAnimations[2].name);
		PlayDestroySound ();
	}
	
	//repair fence
	void OnTriggerStay (Collider other) {
		if (other.gameObject.tag == "Player") {
			if (!repairFx.particleSystem.isPlaying) {
				repairFx.particleSystem.Play();
			}
			// Each frame adds the per-second rate times the frame time, clamped to MaxLife; every
			// assignment runs the barrel stage logic, so the damage clips step back as Life rises.
			Life += healHpPerSec * Time.deltaTime;
			if (Life > MaxLife) {
				Life = MaxLife;
			}
			// A destroyed fence only had its collider disabled, so lifting Life above zero
			// restores the collider and the health bar.
			if (!alive && Life > 0) {
				//toggle fence healthbar
				if (healthBar != null) {
					Debug.Log("~~~~~~~~~~~~~~~~~修复栅栏！");
					healthBar.gameObject.SetActive(true);
				} else {
					Debug.Log("healthBar is null~");
				}
				alive = true;
				this.collider.enabled = true;
			}
		}
	}
	
	void OnTriggerExit (Collider other){
		if (other.gameObject.tag == "Player") {
			if (repairFx.particleSystem.isPlaying) {
				repairFx.particleSystem.Stop();
			}
		}
	}
	
	void OnInitializeInstructor () {
        StartCoroutine(InstructorShow());
		InstructedHealthObject instructor = VelteLix.GameData.battleSceneNGUI.AddHealthInstructor(transform.Find("Header"), "bg_Zombie_instructions_targ");
		if (instructor != null) {
			instructor.permanent = true;
			HealthChange += instructor.SetHealthPercentage;
		}
	}
	
	private IEnumerator InstructorShow () {
        CameraAnimationManager animationManager = Camera.mainCamera.GetComponent<CameraAnimationManager>();
        if (animationManager != null) {
		    if (animationManager.length != 0) {
		        yield return new WaitForSeconds(animationManager.length);
		    }
		} else {
		    yield return null;
		}
	}

	public void FristBruiseDone () {
		isFrist = false;
	}
}
