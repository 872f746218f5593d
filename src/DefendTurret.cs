/*
 * A defend-mode turret that zombies can destroy and that a player carrying a battery switches on
 * for a limited time. Entering the trigger with the CarryBatery buff consumes the buff, disables
 * the trigger and makes the turret AI run ActiveUpdate repeatedly. A timer, or destruction, then
 * turns it off again and re-enables the trigger.
 */
using UnityEngine;
using System.Collections;

public class DefendTurret : DamagableItem {
	public AnimationClip destroyAnim;
	
	public float activeLength;
	public GameObject onActiveFxPrefab;
	public GameObject activeFX;
	public Collider activeTrigger;

	private bool isActive = false;
	
	public bool turretCurrState = false;
	public DefendTurretAI turretAI;
	
	public GameObject observer;

	protected override int CalculateMaxLife (int level) {
		Debug.Log("Barrel Max Life " + CsConst.CalculateDefendBarrelHP(baseLife, level) + " | baselife : " + baseLife + " | level : " + level);
		return CsConst.CalculateDefendBarrelHP(baseLife, level);
	}
	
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
		
		Life -= dmg;
        // The flash starts before the destroy check, so the final hit flashes as well.
        StartCoroutine(OnHitChangeColor());
		
		if(Life < 0)
		{
			SendMessage("OnItemDestroyed", applier, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	protected void OnItemDestroyed (GameObject applier) {
		VelteLix.GameUtil.damagableItemDestoryShakeCamera();
		alive = false;
		//play fx
		animation.Play(destroyAnim.name);
		PlayDestroySound ();
		
		healthBar.gameObject.SetActive(false);
		if(isActive)
		{
			// Stopping by name works because OnActive started the timer by name; destruction ends
			// the active period at once.
			StopCoroutine("WaitForDisactive");
			OnDisactive();
		}

		if(observer){
			observer.SendMessage("OnDefendObjectDestroyed");
		}
	}
	
	// 激活事件
	private void OnActive()
	{

		isActive = true;

		activeTrigger.enabled = false;
		turretCurrState = true;

		if(onActiveFxPrefab)VelteLix.GamePool.spawn(onActiveFxPrefab, transform.position + new Vector3(0,0.1f,0), onActiveFxPrefab.transform.rotation,true);
		
		// Runs every 0.04 seconds, 25 times a second, starting immediately.
		turretAI.InvokeRepeating("ActiveUpdate",0,0.04f);
		
		StartCoroutine("WaitForDisactive");
	}
	
	private void OnDisactive ()
	{
		isActive = false;
		turretCurrState = false;
		string content = StaticGameScripts.GetSceneScript("LoadingDescribe").GetScript("defendTurretWarn01");
		
		//重置trigger
		activeTrigger.enabled =true;
		
		//停止AI
		turretAI.CancelInvoke("ActiveUpdate");
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			// Assumes every Player-tagged collider carries a PlayerBuffManager.
			PlayerBuffManager buffManager = other.GetComponent<PlayerBuffManager>();
			//拥有
			if(buffManager.HasBuff(PlayerBuff.CarryBatery))
			{
				//去除道具
				buffManager.RemoveBuff(PlayerBuff.CarryBatery);
				//激活
				OnActive();
			}
		}
	}
	
	IEnumerator WaitForDisactive () {
		yield return new WaitForSeconds(activeLength);
		// Skipped if destruction already ended the active period.
		if(isActive)
		{
			OnDisactive();
		}
	}
}
