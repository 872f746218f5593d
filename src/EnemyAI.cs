/*
 * Classifies an enemy's relation to the player each frame as Wondering, Chasing or Attacking by
 * comparing squared distance with the squared alert and attack ranges, and other code reads the
 * result through GetAction. The state stays UnderGround until Update first runs with a target.
 */
using UnityEngine;

public enum EnemyActiveState {
    UnderGround,
    Wondering,
    Chasing,
    Attacking,
}

[RequireComponent(typeof(ZombieAnimController))]
public class EnemyAI : MonoBehaviour {
    public Transform target;
    public float alertRange;
    public float attackRange;
    private float sqrAlertRange;
    private float sqrAttackRange;
    private ZombieAnimController animController;
    EnemyActiveState state = EnemyActiveState.UnderGround;

    public EnemyActiveState GetAction() {
        return state;
    }

    float SqrDist() {
        // Uses only x and z, so height differences are ignored, and it stays squared to skip a
        // square root.
        return new Vector2((target.position.x - transform.position.x), (target.position.z - transform.position.z)).sqrMagnitude;
    }

    // Use this for initialization
    void Start() {
        target = GameObject.FindWithTag("Player").transform;
        sqrAttackRange = attackRange * attackRange;
        sqrAlertRange = alertRange * alertRange;
    }

    // Update is called once per frame
    void Update() {
        if (null == target) {
            return;
        }
        float sqrDist = SqrDist();
        if (sqrDist > sqrAlertRange) {
            state = EnemyActiveState.Wondering;
        }
        else if (sqrDist < sqrAttackRange) {
            state = EnemyActiveState.Attacking;
        }
        else {
            state = EnemyActiveState.Chasing;
        }
    }
}
