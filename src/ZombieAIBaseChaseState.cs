/*
 * Drives a zombie toward its target. On entering, it snaps to the road, reads attack distance and
 * speed from EnemyStatus and picks a run or walk animation. It then starts two loops: one requests
 * an A* path every 1.5 seconds, the other computes a crowd correction every 0.4 seconds. Each
 * frame it blends the path or direct heading with that correction and smooths the result over
 * recent headings. It always moves forward and hands off to Attacking once the target is close and
 * in front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;
using Pathfinding;

/// <summary>
/// Ring buffer of recent headings with one slot more than its capacity, so front equal to rear
/// means empty.
/// </summary>
public class FaceDirQueue {
    private Vector3[] faceDirQueue;
    private int front;
    private int rear;

    public FaceDirQueue(int length = 4) {
        faceDirQueue = new Vector3[length + 1];
        Clear();
    }

    public void Clear() {
        front = 0;
        rear = 0;
    }

    public void AddDir(Vector3 dir) {
        faceDirQueue[rear] = dir;
        rear = (rear + 1) % faceDirQueue.Length;
        // When full, the oldest entry is dropped. With capacity 4 there are 5 slots; the fifth
        // AddDir brings rear back to 0, front moves to 1, and the four newest remain.
        if (front == rear)
            front = (front + 1) % faceDirQueue.Length;
    }

    public Vector3 AvgDir() {
        Vector3 avgDir = Vector3.zero;
        int count = 0;
        int i;
        for (i = front; i != rear; i = (i + 1) % faceDirQueue.Length) {
            avgDir += faceDirQueue[i];
            count++;
        }
        // The result is a plain average and is not normalised, so its length shrinks when the
        // stored headings disagree.
        return avgDir / count;
    }
}

public class ZombieAIBaseChaseState : ZombieAIState {

    public float avoidDist = 3;

    protected float chaseRange = 8;
    protected SceneTalkID sceneTalkID;

	// Use this for initialization
	protected virtual void Awake () {
		sceneTalkID= this.gameObject.GetComponent<SceneTalkID>();
		if(sceneTalkID!=null)
			sceneTalkID.enemyController=this.Controller;

        Init(ZombieState.Chasing);
        path = new List<Vector3>();
	}

    protected virtual void OnEnable() {
		sceneTalkID = this.gameObject.GetComponent<SceneTalkID>();
		if(sceneTalkID!=null)
			sceneTalkID.enemyController = this.Controller;

		this.gameObject.transform.position = CommonFunction.getRoadPosition(this.gameObject.transform.position);

        faceDirQueue.Clear();
        atkDist = GetComponent<EnemyStatus>().data.AtkRange;
        GetComponent<EnemyStatus>().TargetSpeed = GetComponent<EnemyStatus>().data.MSpeed;
        // Zombies faster than GameConstants.zombieRunSpeed use the run clip; the rest use the walk
        // clip.
        if (movementMoter != null && movementMoter.walkSpeed > GameConstants.zombieRunSpeed)
            this.animation.CrossFade(aiController.runAnim.name, 0.1f);
        else
            this.animation.CrossFade(aiController.walkAnim.name, 0.1f);
        StartCoroutine(RePath());
        StartCoroutine(PeerAlignment());
    }

    public float ChaseRange {
        set {
            chaseRange = value;
        }

        get {
            return chaseRange;
        }
    }

    public float attackDistance {
        set {
            atkDist = value;
        }

        get {
            return atkDist;
        }
    }

    public void resetAttackDistance() {
        atkDist = GetComponent<EnemyStatus>().data.AtkRange;
    }

    protected virtual void OnDisable() {
        this.animation.Blend(aiController.runAnim.name, 0);
    }

    protected override void OnStateDecision() {
        if (Controller.Target == null) {
            Controller.SetState(ZombieState.Wondering);
        }
        else if (atkDist > Controller.Target.Distance && Vector3.Dot(Controller.Target.toDir, transform.forward) > 0.9f) {
			bool canAttack = true;
			if(sceneTalkID!=null)
				canAttack = sceneTalkID.canAttack;
			if(canAttack){		
            	Controller.SetState(ZombieState.Attacking);
			}
        }
    }

	// Update is called once per frame
	protected void Update () {
        OnStateDecision();
        if (!avoidPeer && Controller.Target != null) {
            Vector3 faceDir = Controller.Target.toDir + alignmentAdjustDir;
            // Beyond 3 units the zombie steers by the path. It uses path[1] when that point lies
            // in front and path[2] otherwise, so it does not turn back toward a point behind it.
            if(path.Count > 1 && Controller.Target.Distance > 3) {
                // Don't walk backward
                if(Vector3.Dot((path[1] - transform.position).normalized, transform.forward) > 0) {
                    faceDir = new Vector3(path[1].x - transform.position.x, 0, path[1].z - transform.position.z) + alignmentAdjustDir;
                } else if(path.Count > 2){
                    faceDir =  new Vector3(path[2].x - transform.position.x, 0, path[2].z - transform.position.z) + alignmentAdjustDir;
                }
            }
            faceDirQueue.AddDir(faceDir);
            // Averaging the last four headings damps jitter from path updates and the crowd
            // correction.
            aiController.motionController.FaceDir = faceDirQueue.AvgDir();
        }
        // Movement is always along the current forward, so steering happens only through FaceDir.
        aiController.motionController.MoveDir = transform.forward;
	}

    IEnumerator RePath() {
        while (enabled) {
            // Within 3 units no path is requested, matching Update, which steers straight at the
            // target at that range.
            if (Controller.Target != null && Controller.Target.Distance > 3) {
                AStarManager.instance.findTerrainPath(transform.position, Controller.Target.targetTransform.position, findPathComplete);
            }
            yield return new WaitForSeconds(1.5f);
        }
    }

    void findPathComplete(VelteLix.Events evt) {
        if (evt == null) return;
        // Paths arrive through this callback; a null list keeps the previous path.
        List<Vector3> listTemp = (List<Vector3>)evt.data.get("list");
        if (listTemp == null) {
            Debug.Log("find Path list is null");
        }else {
            if (GameData.pathSmoothModifier != null)
                listTemp = GameData.pathSmoothModifier.SmoothSimple(listTemp);
            path = listTemp;
        }
		      
    }

    IEnumerator PeerAvoidance() {
        while (enabled) {
            avoidPeer = false;
            Vector3 avoidDir = Vector3.zero;
            for (int rayIdx = 0; rayIdx < 5; ++rayIdx) {
                Vector3 dir = transform.TransformDirection(-1 + 0.5f * rayIdx, 0, 1);

                RaycastHit hitInfo;
                if (Physics.Raycast(transform.position, dir, out hitInfo, avoidDist)) {
                    GameObject hitObj = hitInfo.transform.gameObject;
                    if (hitInfo.transform != transform &&
                        (hitObj.layer == gameObject.layer ||
                        hitObj.tag == "DynamicObstacle")) {
                        if (rayIdx == 3) {
                            avoidDir -= transform.forward * (avoidDist - 0.5f - hitInfo.distance);
						} else {
                            avoidDir -= transform.TransformDirection(-0.2f + 0.1f * rayIdx, 0, 0) * (avoidDist - hitInfo.distance);
                        }
                        avoidPeer = true;
                    }
                }
            }
            if (avoidPeer) {
                aiController.motionController.FaceDir = transform.forward + avoidDir;
            }
            yield return new WaitForSeconds(0.4f);
        } 
    }

    IEnumerator PeerAlignment() {
        while (enabled) {
            float localDisperseXDist = 0;
            Vector3 alignmentDir = transform.forward;
            int count = 1;
            foreach (GameObject zombieObj in FindTag.instance.finds("Zombie")) {
                if (zombieObj == gameObject || zombieObj == null) continue;
                ZombieAIStateController aiController = zombieObj.GetComponent<ZombieAIStateController>();
                if (aiController == null) continue;

                if (aiController.CurrentState == ZombieState.Chasing) {
                    float sqrDist = (transform.position - zombieObj.transform.position).sqrMagnitude;
                    // Neighbours with squared distance under 3 (about 1.73 units) push this zombie
                    // sideways, weighted by 1/sqrDist. One at local x = 1 with sqrDist 1 adds -1,
                    // a push to the left.
                    if (sqrDist < 3) {
                        Vector3 otherZombieLocalPos = transform.InverseTransformPoint(zombieObj.transform.position);
                        localDisperseXDist -= otherZombieLocalPos.x / sqrDist;
                    }
                    // Chasing neighbours within 3 units add their forward to an average that
                    // already includes this zombie's own forward, which is why count starts at 1.
                    if (sqrDist < 9) {
                        count++;
                        alignmentDir += zombieObj.transform.forward;
                    }
                }
            }
            alignmentDir /= count;
            Vector3 disperseDir = transform.TransformDirection(localDisperseXDist, 0, 0);
            // The correction is relative to the current heading. With own forward (0,0,1) and one
            // neighbour facing (1,0,0), the average is (0.5,0,0.5), so with no dispersion the
            // correction is (0.5,0,-0.5).
            alignmentAdjustDir = alignmentDir - transform.forward + disperseDir;

            yield return new WaitForSeconds(0.4f);
        }
    }

    protected Vector3 alignmentAdjustDir = Vector3.zero;
    /// <summary>
    /// A capacity of 4 sets how many recent headings Update averages.
    /// </summary>
    protected FaceDirQueue faceDirQueue = new FaceDirQueue(4);
    protected float atkDist;
    protected List<Vector3> path;
    protected bool avoidPeer;
}
