/*
 * Shared zombie attack behaviour. On entering, it reads attack range and damage from EnemyStatus,
 * stops walking and idles. Each frame it decides whether to leave for Chasing or Wondering, turns
 * toward toTargetDir and starts an attack once the cooldown has passed and the zombie faces the
 * target. Subclasses fill toTargetDir through PredictFaceDir or DirectFaceDir. They must clear
 * animateAtk when their attack ends, which re-enables turning and state changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

public class ZombieAIBaseAtkState : ZombieAIState {

    public float atkCd;
    public float shakeCameraAmount;

    protected Vector3 toTargetDir;
    protected Vector3 lastTargetPos;
    private InvisableZombie _invisableZombie;

    protected float atkRange = 1.0f;
    protected float atkDmg = 5;
    protected float timeCounter;
    protected bool animateAtk;

    public float AtkDmg {
        set {
            atkDmg = value;
            OnAtkDmgSet();
        }

        get {
            return atkDmg;
        }
    }

    public float AtkRange {
        set {
            atkRange = value;
        }

        get {
            return atkRange;
        }
    }

    protected virtual void OnAtkDmgSet() {

    }

	// Use this for initialization
	protected virtual void Awake () {
        _invisableZombie = this.GetComponent<InvisableZombie>();
        Init(ZombieState.Attacking);
	}

    protected virtual void OnEnable() {
        // Clearing the target here makes the next OnStateDecision send the zombie to Wondering.
        if(CommonFunction.isBattleFinished){
            Controller.Target = null;
        }else{
            if(_invisableZombie!=null){
				_invisableZombie.OnEnterAttackState();
			}
			
	        this.animation.CrossFade(aiController.idleAnim.name);
			EnemyStatus status=GetComponent<EnemyStatus>();
			AtkRange = status.data.AtkRange;
			AtkDmg=status.AtkDmg;
	        animateAtk = false;
	        // With zero here, the first attack can start as soon as Time.time reaches atkCd.
	        timeCounter = 0;
			
            aiController.motionController.WalkSpeed = 0;
			if(Controller.Target!=null)
				lastTargetPos = Controller.Target.targetTransform.position;
        }
    }

    protected virtual void OnDisable() {
        animateAtk = false;
        this.animation.Blend(aiController.idleAnim.name, 0);
		if(_invisableZombie!=null){
			_invisableZombie.OnEndAttackState();
		}
	}

    protected override void OnStateDecision() {
        if(CommonFunction.isBattleFinished){
            Controller.Target = null;
        }
        if (Controller.Target == null) {
            if (Controller != null)
                Controller.SetState(ZombieState.Wondering);
            return;
        }
        else if (!animateAtk && AtkRange < Controller.Target.Distance) {
            if (Controller != null)
                Controller.SetState(ZombieState.Chasing);
        }
    }

	// Update is called once per frame
	protected virtual void Update () {
        OnStateDecision();
        if(enabled && Controller.Target != null && !animateAtk) {
            aiController.motionController.FaceDir = toTargetDir;
            // A dot product above 0.9 means the facing is within about 26 degrees of the target
            // direction.
            if(Time.time - timeCounter >= atkCd && Vector3.Dot(toTargetDir, transform.forward) > 0.9f) {
                OnStartAttack();
            }
        }
	}

    protected virtual void OnStartAttack() {
        timeCounter = Time.time;
        animateAtk = true;
		
		if(shakeCameraAmount > 0){
			StartCoroutine(attackShakeCameraDelay());
		}
    }

    IEnumerator attackShakeCameraDelay()
    {
        float aniLen = aiController.attackAnim.length;
		// The shake comes 30% into the attack clip, for example 0.3 s for a 1 s clip, and only if
		// the zombie is on screen.
		yield return new WaitForSeconds(aniLen*0.3f);
		if(GameUtil.isInScreen(transform)){
			GameUtil.attackShakeCamera(shakeCameraAmount);
		}
    }
	
    protected void PredictFaceDir() {
        if (Controller.Target != null) {
            Vector3 targetPos = Controller.Target.targetTransform.position;
            // Extrapolates the target's movement by adding four times its displacement since the
            // last call; a 0.5 unit step aims 2 units ahead.
            Vector3 targetVel = (targetPos - lastTargetPos) * 4;
            toTargetDir = targetPos + targetVel - transform.position;
            lastTargetPos = targetPos;
            // Flattened to the ground plane so facing only turns the zombie horizontally.
            toTargetDir.y = 0;
            toTargetDir.Normalize();
        }
    }

    protected void DirectFaceDir() {
        if (Controller.Target != null) {
            toTargetDir = Controller.Target.targetTransform.position - transform.position;
            toTargetDir.y = 0;
            toTargetDir.Normalize();
        }
    }
}
