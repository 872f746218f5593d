/*
 * Handles damage, death drops and target choice for a locally controlled enemy. Bullet and buff
 * damage both go through EnemyStatus, and a killing hit counts the kill, gives exp to a
 * Player-tagged hitter and starts dying. Entering Wondering starts CheckTarget, which builds the
 * target list once and then reruns DetermineTarget every second, and schedules UpdateTarget every
 * 0.1 s; Dying or DieBlasting stops both. DetermineTarget prefers an active decoy, then the live
 * target with the highest hate whose priority is not below the best found so far.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class LocalEnemyController : EnemyController {
	private ZombieAIStateController aiController;
	
	//雷蒙攻击的目标
	private AvaliableTarget decoyTarget;
	
	/// <summary>
	/// Building and player targets, cleared and rebuilt each time CheckTarget starts.
	/// </summary>
	private List<AvaliableTarget> targetList;

    /// <summary>
    /// Source of the latest damage; it receives the exp when that damage kills.
    /// </summary>
    private GameObject lastHitter;

	private DropItem dropScript;
    private EnemyStatus status;
    private string expText;

    private void Awake()
    {
        status = GetComponent<EnemyStatus>();
        aiController = GetComponent<ZombieAIStateController>();
        dropScript = GetComponent<DropItem>();
        // The drop method is set here so that Start only has to fill in the drop data from the
        // monster's status.
        dropScript.dropMethod = new SingleDropItemImp(dropScript);
        expText = StaticGameScripts.GetSceneScript("BattleScene").GetScript("Exp");
	}

    private void Start()
    {
		
        // For example, MonsterID 12 gives the item name "Zombie12".
        dropScript.itemName = "Zombie" + status.data.MonsterID;        
        dropScript.goldProb = status.data.DropOdds;
        dropScript.goldItemMutual = false;
        dropScript.ActualDropGold = status.DropGold;
    }

    public float currentHealth {
        get {
            return status.currentHealth;
        }
    }

    public override void ApplyDamage(BulletInfo bullet)
    {
        float damage = status.CalculateActualDamage(bullet.dmg);

        // The health check keeps a dead enemy from being killed again, which would count the kill
        // and grant exp twice.
        if(status.currentHealth > 0) {

            lastHitter = bullet.shooter;

            //使僵尸有遍体鳞伤的效果
            status.InvokeOnHurtEvent();

            // A true result is taken as the killing hit.
            if(status.ApplyBulletDamage(damage, bullet.direction, bullet.boom))
            {    
				StartCoroutine(Counter.OnKillMonster(status.data.MonsterID, DamageType.Weapon, status.Point));
				
                // A shooter that no longer exists or is not tagged Player gets no exp, but the
                // kill is still counted and the enemy still dies.
                if (lastHitter != null && lastHitter.tag == "Player") {
                    lastHitter.GetComponent<PlayerController>().OnKilledEnemy(status.Exp);
					                                              
                }
                status.StartDying(true);
            }
			
        }
    }

    public override void ApplyDamage(BuffDmgInfo dmgInfo) {

        // A hit with a duration is spread into ticks: dmg is the damage per second, and a 0.2 s
        // share of it is applied every 0.2 s. For example, 10 per second over 3 s gives ticks of 2
        // each, 15 in all.
        if(dmgInfo.duration > 0) {
            // The tick info has a duration of 0, so each tick takes the immediate branch below
            // instead of starting more ticks.
            StartCoroutine(ApplyContinueDamage(new BuffDmgInfo(dmgInfo.dmg*0.2f, BuffTypes.DMG, dmgInfo.applier, dmgInfo.dmgType, 0), dmgInfo.duration));
            return;
        }
        
        // Buff damage has no direction, so the direction is cleared; SetState later hands it to
        // the AI controller.
        damagerDirection = Vector3.zero;

        float damage = status.CalculateActualDamage(dmgInfo.dmg);

        if(status.currentHealth > 0) {

        lastHitter = dmgInfo.applier;

        status.InvokeOnHurtEvent();
		
        if(status.ApplyBuffDamage(damage, dmgInfo.buff, dmgInfo.boom))
			 
        {
			StartCoroutine(Counter.OnKillMonster(status.data.MonsterID, dmgInfo.dmgType, status.Point));
			
            if (lastHitter != null && lastHitter.tag == "Player") {
                    lastHitter.GetComponent<PlayerController>().OnKilledEnemy(status.Exp);
            }
            status.StartDying(true);
        }
        }
    }

    private IEnumerator ApplyContinueDamage(BuffDmgInfo dmgInfo, float duration) {

        // Ticks run while remaining duration is positive, the first one 0.2 s after the hit.
        while(duration > 0) {
            yield return new WaitForSeconds(0.2f);
            ApplyDamage(dmgInfo);
            duration -= 0.2f;
        }
    }

    //=====================================================================
    //  死亡掉落
    //=====================================================================
    public override void OnDeadDrop()
    {
        dropScript.OnDropItem();
    }

	public override bool HasState(ZombieState checkState)
	{
		return aiController.HasState(checkState);
	}

	//=====================================================================
	//  状态设置
	//=====================================================================
	public override ZombieAIState SetState(ZombieState state) {
		base.SetState(state);
		if (state == ZombieState.Wondering)
		{
			// Started by name so that the StopCoroutine("CheckTarget") call below can stop it.
			StartCoroutine("CheckTarget");
            InvokeRepeating("UpdateTarget", 0.1f, 0.1f);
		}
		else if (state == ZombieState.Dying || state == ZombieState.DieBlasting)
		{
			StopCoroutine("CheckTarget");
			CancelInvoke("UpdateTarget");
		}
		
		aiController.damagerDirection = damagerDirection;
		return aiController.SetState(state);
	}
	
	public override void SetWonderDir()
	{
		aiController.motionController.FaceDir = RandomFaceDir();
	}

	private IEnumerator CheckTarget()
	{
		if (targetList == null) {
			targetList = new List<AvaliableTarget>();
		}
		else {
			targetList.Clear();
		}
		
		if (CommonFunction.isBattleFinished) {
			Target = null;
		}
		
		GameObject[] targetBuildings = FindTag.instance.finds("ZombieTarget");
		GameObject[] players = FindTag.instance.finds("Player");

        PlayerController playerController = null;
        DamagableObject targetInfo = null;


        AvaliableTarget aTarget = null;
        AvaliableTarget mainATarget = null;
        List<AvaliableTarget> npcATargetList = new List<AvaliableTarget>();
		int count = targetBuildings.Length;
        for (int i = 0; i < count; i++) {
            GameObject building = targetBuildings[i];
			if (building == null) {
                continue;
            }

			aTarget = new AvaliableTarget(building, transform);
			targetList.Add(aTarget);	
        }

        float mainBaseHate = 0f;
        float mainHateCoeff = 1f;

        // The main player's hate values are found first, because the next loop copies them onto
        // the other players.
        count = players.Length;
        for (int i = 0; i < count; i++) {
            GameObject player = players[i];
			if (player == null) {
                continue;
            }

            playerController = player.GetComponent<PlayerController>();
            if (playerController != null && playerController.isMain)
            {
                targetInfo = player.GetComponent<DamagableObject>(); 
                mainBaseHate = targetInfo.baseHate;
                mainHateCoeff = targetInfo.hateCoeff;
            }
        }

		count = players.Length;
		for (int i = 0; i < count; i++) {
            GameObject player = players[i];
			if (player == null) {
                continue;
            }

            playerController = player.GetComponent<PlayerController>();
            // Helper players get the main player's coefficient and a base hate 2 higher, for
            // example 5 becomes 7; with no main player found they get 2 and 1.
            if(playerController != null && !playerController.isMain && CommonFunction.IsHelpDeadExistBattle()) {
                targetInfo = player.GetComponent<DamagableObject>();
                targetInfo.baseHate = mainBaseHate + 2;
                targetInfo.hateCoeff = mainHateCoeff;
                
            }

            aTarget = new AvaliableTarget(player, transform);
            targetList.Add(aTarget);                
		}

        // The list is not rebuilt here, so targets appearing later are only added when CheckTarget
        // starts again.
        while(enabled) {
            DetermineTarget();
            yield return new WaitForSeconds(1f);
        }
	}
	
	private void DetermineTarget() {
		
		if (CommonFunction.isBattleFinished) {
			Target = null;
			return;
		}
		
		// A decoy is searched for only while none is held; a destroyed or inactive one is dropped,
		// and the next call searches again.
		if (decoyTarget == null) {
			GameObject decoy = FindTag.instance.find("Decoy");
			if (decoy != null) {
				decoyTarget = new AvaliableTarget(decoy, transform);
			}
		}
		if (decoyTarget != null) {
			if (decoyTarget.targetTransform == null || decoyTarget.targetTransform.gameObject.activeSelf == false ) {
				decoyTarget = null;
			}else{
				Target = decoyTarget;
				return;
			}
		}
		
		Target = null;
		AvaliableTarget aTarget;
		
        // A target must beat the best hate and match or exceed the best priority, so the order
        // matters: hate 5 priority 1 followed by hate 8 priority 0 keeps the first, and the
        // reverse order keeps hate 8. If no target is alive, Target stays null.
        float maxHate = -100;
        float maxPriority = 0;
        int count2 = targetList.Count;
        for (int i = 0; i < count2; i++) {
			aTarget = targetList[i];
			if (aTarget == null) {
                continue;
            }
			aTarget.UpdateValue();
            if(aTarget.targetInfo.alive && aTarget.HateValue > maxHate && aTarget.targetInfo.priority >= maxPriority) {
                Target = aTarget;
				maxHate = aTarget.HateValue;
				maxPriority = aTarget.targetInfo.priority;
            }
        }
	}
}
