/*
 * Item skill that drops a bombing zone object near the character and stays unavailable for the
 * item's duration. StartSkill freezes the character and starts WaitForThrowAnimation.
 * StartCoroutine runs the coroutine body up to its first yield at once, so the zone is spawned and
 * configured, and the character released, before StartSkill returns. EndSkill follows once the
 * duration has passed.
 */
using UnityEngine;
using System.Collections;

//轰炸区
public class BombingZoneItemSkill : ItemSkillBase 
{
	public BombingZoneItemSkill(ItemData itemData, SpecialSkillsController controller):base(itemData, controller)
	{
	}

    UnityEngine.GameObject bombZonePrefab;
    float timeLeft;

    float dmgPerMissle;
    float duration;
	protected override void InitialParameters()
	{
        // The prefab, duration and damage per missile are read here and handed to each spawned
        // zone.
        bombZonePrefab = SceneTools.LoadResources("Skill/BombingZone") as GameObject;
        duration = itemData.Duration;
        dmgPerMissle = itemData.BaseDmg;
	}

	public override void StartSkill()
	{
        Debug.Log("BombingZoneSkill start " + duration);
        controller.rigidbody.isKinematic = true;
        controller.GetComponent<PlayerMovementMoter>().IsActive = false;
        controller.StartCoroutine(WaitForThrowAnimation());
        active = true;
        avaliable = false;

        timeLeft = duration;
	}
	
	public override void EndSkill()
	{
        active = false;
        avaliable = true;
	}


    IEnumerator WaitForThrowAnimation()
    {
        GameObject bombZone = VelteLix.GamePool.spawn(bombZonePrefab);
        // The offset is rotated into world space by the camera and subtracted, so the zone lands
        // 2.5 units to the camera's left, 5 units up and 5 units back toward the camera from the
        // character.
        bombZone.transform.position = controller.transform.position - Camera.mainCamera.transform.TransformDirection(new Vector3(2.5f, -5, 5));

        bombZone.GetComponent<BombingZone>().setter = controller.gameObject;
        bombZone.GetComponent<BombingZone>().duration = duration;
        bombZone.GetComponent<BombingZone>().dmgPerMissle = dmgPerMissle;
        bombZone.GetComponent<BombingZone>().areaSize = 3;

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

        if (controller.GetComponent<CharacterStatus>().alive)
        {
            controller.rigidbody.isKinematic = false;
            controller.GetComponent<PlayerMovementMoter>().IsActive = true;
        }
        

        controller.OnEndSkillAnimation();

        yield return new WaitForSeconds(duration);

        EndSkill();
    }
}
