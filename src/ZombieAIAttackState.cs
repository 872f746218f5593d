/*
 * Runs a zombie melee attack on top of the shared attack state. Each attack the base class starts
 * lifts the zombie slightly and blends in the attack animation. It turns the hit effects and
 * collider on between startFXTime and endFXTime, then lowers the zombie again. While the state is
 * enabled, the facing direction is refreshed every 0.1 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VelteLix;

public class ZombieAIAttackState : ZombieAIBaseAtkState {

    public ZombieAttackFX fxScript;
    public ZombieAttackFX fxScriptExtra;

    public float startFXTime = 0.35f;
    public float endFXTime = 0.6f;
    public float offset = 0.06f;

    protected override void OnAtkDmgSet() {
        if(fxScript)
            fxScript.AtkDmg = AtkDmg;
    }

    protected override void Awake() {
        base.Awake();
        if (fxScript)
            fxScript.enabled = false;
        if (fxScriptExtra)
            fxScriptExtra.enabled = false;
    }

    protected override void OnEnable() {
        base.OnEnable();
        // Keeps toTargetDir current, which the base Update uses for turning and for its 0.9 facing
        // check.
        this.InvokeRepeating("DirectFaceDir", 0.0f, 0.1f);
    }

    protected override void OnDisable() {
        if (fxScript)
            fxScript.enabled = false;
        if (fxScriptExtra)
            fxScriptExtra.enabled = false;

        this.animation.Stop(aiController.attackAnim.name);
        this.CancelInvoke("DirectFaceDir");

        base.OnDisable();
    }

    protected override void OnStartAttack() {
        base.OnStartAttack();
        StartCoroutine(ApplyMeleeAttack());
    }

    IEnumerator ApplyMeleeAttack() {
        if(fxScript.collider != null)
            fxScript.collider.enabled = true;

        // The zombie is raised by offset for the hit window, then put back to this recorded
        // position at endFXTime.
        Vector3 pos = this.transform.position;
        pos.y += offset;
        this.transform.position = pos;
        this.animation.Blend(aiController.attackAnim.name, 1, 0.1f);

        float animTime = aiController.attackAnim.length;

        yield return new WaitForSeconds(startFXTime);
        // Each wait rechecks enabled, so a state disabled mid-attack does not turn effects back on
        // or clear animateAtk.
        if (!this.enabled) yield break;
        fxScript.enabled = true;
        if (fxScriptExtra)
            fxScriptExtra.enabled = true;
        aiController.PlayZombieSound(aiController.attackSound);

        yield return new WaitForSeconds(endFXTime - startFXTime);
        if (!this.enabled) yield break;
        fxScript.enabled = false;
        if (fxScriptExtra)
            fxScriptExtra.enabled = false;
        if (fxScript.collider != null)
            fxScript.collider.enabled = false;

        pos.y -= offset;
        this.transform.position = pos;

        yield return new WaitForSeconds(animTime - endFXTime);
        if (!this.enabled) yield break;
        // Clearing animateAtk after the full clip length lets the base Update face the target
        // again and start the next attack.
        animateAtk = false;
    }
}
