/*
 * Item skill that throws a decoy object forward and stays unavailable until the decoy's duration
 * has passed. StartSkill plays the grenade clip, hides the guns and freezes the character.
 * WaitForThrowAnimation then spawns and launches the decoy after 0.264 seconds, restores the guns
 * and movement 0.367 seconds later, and calls EndSkill after the duration.
 */
using UnityEngine;
using System.Collections;

//小熊诱饵
public class TeddyDecoyItemSkill : ItemSkillBase
{
    float duration;
    UnityEngine.GameObject teddyPrefab;
    float timeLeft;

    public TeddyDecoyItemSkill(ItemData itemData, SpecialSkillsController controller) : base(itemData, controller)
    {
    }

    protected override void InitialParameters()
    {
        duration = itemData.Duration;
        teddyPrefab = SceneTools.LoadResources("Skill/TeddyBearDecoy") as GameObject;
    }

    public override void StartSkill()
    {
        // The clip runs on layer 8 from its start with a 0.1 second blend; without the clip, the
        // throw still follows the fixed timings below.
        AnimationState state = controller.animation["grenade"];
        if (state != null)
        {
            state.layer = 8;
            state.time = 0;
            controller.animation.Blend("grenade", 1f, 0.1f);
        }

        foreach (Transform t in controller.GetComponent<Weapon>().gunTransforms)
        {
            if (t)
            {
                foreach (Renderer r in t.GetComponentsInChildren<Renderer>())
                {
                    r.enabled = false;
                }
            }
        }

        controller.rigidbody.isKinematic = true;
        controller.GetComponent<PlayerMovementMoter>().IsActive = false;
        timeLeft = duration + 0.3f;
        controller.StartCoroutine(WaitForThrowAnimation());
        active = true;
        avaliable = false;
    }

    public override void EndSkill()
    {
        active = false;
        avaliable = true;
    }

    IEnumerator WaitForThrowAnimation()
    {
        yield return new WaitForSeconds(0.264f);
        
        GameObject mine = VelteLix.GamePool.spawn(teddyPrefab);
        // The decoy starts 0.2 units in front of the character with a fixed world yaw of 180
        // degrees, then gets an impulse of 5 along the character's forward direction.
        mine.transform.position = controller.transform.TransformPoint(new Vector3(0, 0, 0.2f));
        mine.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        mine.rigidbody.AddForce(controller.transform.TransformDirection(0, 0, 5), ForceMode.Impulse);

        mine.GetComponent<TeddyBear>().duration = duration;


        yield return new WaitForSeconds(0.367f);
        
        controller.OnEndSkillAnimation();
        foreach (Transform t in controller.GetComponent<Weapon>().gunTransforms)
        {
            if (t)
            {
                foreach (Renderer r in t.GetComponentsInChildren<Renderer>())
                {
                    if (r.name != "MuzzleFlash")
                    {
                        r.enabled = true;
                    }
                }
            }
        }

        // Physics and movement come back only for a living character; with a 10 second duration,
        // EndSkill runs about 10.63 seconds after StartSkill.
        if (controller.GetComponent<CharacterStatus>().alive)
        {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        

        yield return new WaitForSeconds(duration);

        EndSkill();
    }
}
