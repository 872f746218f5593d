/*
 * Keeps a zombie's skinned mesh hidden except while it attacks, dies, or is in front of the
 * player, and shows its health bar briefly after damage. State hooks toggle the renderer. A
 * coroutine started when birth ends rechecks the player's facing once a second while alive. Update
 * hides the health bar again once a second has passed since the last hit, unless the zombie is
 * attacking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InvisableZombie : MonoBehaviour
{
    private bool showHealthBar = false;
    /// <summary>
    /// Time of the last hit; starting at zero lets Update hide the bar right away.
    /// </summary>
    private float timeCounter = 0f;
    private EnemyStatus status;
    private ZombieAIStateController controller;

    private bool alive;
    private bool beLookedAt;
    private SkinnedMeshRenderer skinMeshRender;
    void Start()
    {
        status = GetComponent<EnemyStatus>();
        controller = GetComponent<ZombieAIStateController>();
        skinMeshRender = GetComponentInChildren<SkinnedMeshRenderer>();

        // Removed again in OnDestroy so the handler does not stay attached after this object goes.
        status.OnHurt += OnDamaged;
    }

    void OnDestroy()
    {
        if (status)
        {
            status.OnHurt -= OnDamaged;
        }
    }
    
    void Update()
    {
        if(Time.time - timeCounter > 1)
        {
            showHealthBar = false;

            if(controller.CurrentState != ZombieState.Attacking)
                status.ShowHealthBar = false;
        }

        // Re-shows the bar if something else hid it within the second after a hit.
        if(showHealthBar && !status.ShowHealthBar)
        {
            status.ShowHealthBar = true;
        }
    }

    public void OnDamaged(GameObject self, float currentHp, float maxHp)
    {
        timeCounter = Time.time;
        showHealthBar = true;
        status.ShowHealthBar = true;
    }

    public void OnEnterAttackState()
    {
        skinMeshRender.enabled = true;
        status.ShowHealthBar = true;
    }

    public void OnEndAttackState()
    {
        // Stays visible after an attack while the player is still facing it.
        if(!beLookedAt)
            skinMeshRender.enabled = false;
    }

    public void OnStartBirthState()
    {
        alive = true;
        skinMeshRender.enabled = false;
    }

    public void OnEndBirthState()
    {
        StartCoroutine(CheckPlayerDirection());
    }

    public void OnStartDying()
    {
        // Clearing alive ends the direction loop at its next check, and the mesh stays visible for
        // the death.
        alive = false;
        skinMeshRender.enabled = true;
    }

    IEnumerator CheckPlayerDirection()
    {
        while(alive)
        {
            GameObject player = CommonFunction.getMainPlayer(false);
            if (player != null)
            {
                Vector3 player2Zombie = transform.position - player.transform.position;
                player2Zombie.y = 0;
                // The offset has its height removed before normalizing; a dot above 0.5 means the
                // zombie lies within about 60 degrees of the player's forward direction.
                if(Vector3.Dot(player.transform.forward,player2Zombie.normalized) > 0.5f)
                {
                    beLookedAt = true;
                    skinMeshRender.enabled = true;
                }
                else
                {
                    // An attacking zombie stays visible even when the player turns away.
                    if(controller.CurrentState != ZombieState.Attacking)
                        skinMeshRender.enabled = false;

                    beLookedAt = false;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
