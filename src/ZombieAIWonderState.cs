/*
 * Each frame, this state switches the controller to Chasing once a target is closer than the alert
 * range. Otherwise it turns along the wander direction and feeds the transform's forward vector to
 * the motion controller. On enable it takes the alert range from the enemy's status data. It plays
 * idle when sceneTalkID is set and forbids movement, and walk otherwise.
 */
using UnityEngine;

public class ZombieAIWonderState : ZombieAIState {

    public float walkSpeed = 1f;
    public float alertDist = 6f;
    public float minTurnTime = 4f;
    public float maxTurnTime = 3f;

    public float AlertRange {
        get { return alertDist; }
        set { alertDist = value; }
    }

    private void Awake() {
        Init(ZombieState.Wondering);
    }

    void OnEnable() {
        if(aiController.motionController.sceneTalkID != null&&!aiController.motionController.sceneTalkID.canMove){
            animation.CrossFade(aiController.idleAnim.name);
        }
		else{
        	animation.CrossFade(aiController.walkAnim.name);
		}
        EnemyStatus enemyStatus = GetComponent<EnemyStatus>();
        enemyStatus.TargetSpeed = 1;
        AlertRange = enemyStatus.data.AlertRange;
    }

    void OnDisable() {
        if(aiController.motionController.sceneTalkID != null&&!aiController.motionController.sceneTalkID.canMove){
            animation.Blend(aiController.idleAnim.name, 0);
        }
		else{
        	animation.Blend(aiController.walkAnim.name, 0);
		}
    }

    protected override void OnStateDecision() {
        if (null != Controller.Target && AlertRange > Controller.Target.Distance) {
            Controller.SetState(ZombieState.Chasing);
        }
    }
    void Update() {
        OnStateDecision();
        Controller.SetWonderDir();
        aiController.motionController.MoveDir = transform.forward;
    }

   
}
