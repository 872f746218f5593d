/*
 * Ranged attack state that, when an attack starts, plays the attack animation and after half a
 * second launches a pooled bomb toward the target. While enabled, the body is kinematic and
 * PredictFaceDir repeats every 0.1 seconds. Disabling stops that call and the coroutine, fades the
 * animation out and clears animateAtk.
 */
using System.Collections;
using UnityEngine;

public class ZombieAIThrowAttackState : ZombieAIBaseAtkState {
    public GameObject bombPrefab;

    protected override void OnEnable() {
        base.OnEnable();
        rigidbody.isKinematic = true;
        InvokeRepeating("PredictFaceDir", 0.0f, 0.1f);
    }

    protected override void OnDisable() {
        animation.Blend(aiController.attackAnim.name, 0f);
        rigidbody.isKinematic = false;
        CancelInvoke("PredictFaceDir");
        StopCoroutine("ThrowBomb");
        animateAtk = false;
        base.OnDisable();
    }

    protected override void OnStartAttack() {
        base.OnStartAttack();
        StartCoroutine("ThrowBomb");
    }

    IEnumerator ThrowBomb() {
        animation.CrossFade(aiController.attackAnim.name, 0.1f);
        yield return new WaitForSeconds(0.5f);
        if (Controller.Target == null) {
            yield break;
        }
        aiController.PlayZombieSound(aiController.attackSound);

        GameObject bomb = VelteLix.GamePool.spawn(bombPrefab, transform.TransformPoint(0.186f, 2.9f, 1.42f), transform.rotation, true);

        //! HACK target distance to time available
        float time = Controller.Target.Distance / 8;
        // Vertical speed is 4t − 2.9/t with t = distance/8, so a distance of 16 gives t = 2 and an
        // upward speed of 6.55, while the horizontal speed is random between 6 and 8.
        bomb.rigidbody.velocity = Controller.Target.toDir * Random.Range(6.0f, 8.0f) + Vector3.up * (4 * time - 2.9f / time);
        ZombieBomb script = bomb.GetComponent<ZombieBomb>();
        script.dmg = AtkDmg;
        if (Controller.Target != null) {
            script.target = Controller.Target.targetTransform.gameObject;
        }
        script.applier = gameObject;
        yield return new WaitForSeconds(aiController.attackAnim.length - 0.5f);
        animateAtk = false;
    }
}
