/*
 * Keeps a zombie hidden below ground while this state is enabled. Entering clears buffs, makes the
 * body kinematic, and turns off the collider, animation, motion and its skinned renderers. A
 * coroutine then pins it at y = -2 once a second. Disabling restores the collider, animation,
 * physics, motion and renderers, but freezes all rigidbody constraints and leaves walk speed at
 * zero.
 */
using UnityEngine;
using System.Collections;

public class ZombieAIUnderGroundState : ZombieAIState {
    SkinnedMeshRenderer[] renderArray;

    void Awake() {
        renderArray = GetComponentsInChildren<SkinnedMeshRenderer>();
        Init(ZombieState.UnderGround);
    }

    void OnEnable() {
        if (null == renderArray || renderArray.Length == 0) {
            renderArray = GetComponentsInChildren<SkinnedMeshRenderer>();
            Debug.Log("Error UnderGround Get SkinnedMeshRenderers");
        }
        if(buffManager != null)
        {
            buffManager.RemoveAll();
        }
        rigidbody.isKinematic = true;
        this.collider.enabled = false;
        animation.enabled = false;
        aiController.motionController.enabled = false;
        aiController.motionController.WalkSpeed = 0;
        foreach (SkinnedMeshRenderer r in renderArray) {
            if(r == null)
                continue;
            r.enabled = false;
        }
        StartCoroutine(underGroundTick());
    }

    IEnumerator underGroundTick() {
        // x and z are captured once, so each tick also snaps the zombie back to where it stood on
        // entry.
        Vector3 pos = transform.position;
        // The enabled check ends the loop once the state is disabled, since disabling a component
        // alone does not stop its coroutines.
        while (enabled) {

            pos.y = -2;
            transform.position = pos;
            rigidbody.isKinematic = true;
            this.collider.enabled = false;
            for(int i = 0; i < renderArray.Length; i++) {
                SkinnedMeshRenderer r = renderArray[i];
                if(r == null)
                    continue;
                r.enabled = false;
            }
            yield return new WaitForSeconds(1);
        }
    }

    void OnDisable() {
        this.collider.enabled = true;
        animation.enabled = true;
        rigidbody.isKinematic = false;
        rigidbody.constraints = RigidbodyConstraints.FreezeAll;
        aiController.motionController.enabled = true;
        aiController.motionController.WalkSpeed = 0;
        foreach (SkinnedMeshRenderer r in renderArray) {
            if(r == null)
                continue;
            r.enabled = true;
        }
    }
}
