/*
 * Item skill that adds a GatherGoldBuff valued at BaseDmg. Until Duration runs out, it calls
 * AutoCollecting toward the main player every 1.5 seconds on each Gold-tagged object that has a
 * Gold component, and calls EndSkill when that loop finishes.
 */
using UnityEngine;
using System.Collections;

public class GatherGold2ItemSkill : ItemSkillBase 
{
	public GatherGold2ItemSkill(ItemData itemData, SpecialSkillsController controller):base(itemData, controller)
	{
	}

	protected override void InitialParameters()
    {
	}

	public override void StartSkill()
    {
        base.StartSkill();

        GatherGoldBuff buff = new GatherGoldBuff(controller.GetComponent<CharacterStatus>());
        buff.buffValue = itemData.BaseDmg;
        buff.duration = itemData.Duration;

        Debug.Log("buff.duration:" + buff.duration);
        controller.GetComponent<PlayerBuffManager>().AddBuff(buff);

        controller.StartCoroutine(WaitForBuffEnd());

        avaliable = false;

        controller.OnEndSkillAnimation();
    }
	
	public override void EndSkill()
    {
        avaliable = true;
    }

    IEnumerator WaitForBuffEnd()
    {
        float startTime = Time.time;
        float duration = itemData.Duration;
        // Elapsed time is measured with Time.time, so a 10 second duration gives sweeps at 0, 1.5,
        // and so on up to 9 seconds, seven in all; when there is no main player the skill ends at
        // once.
        while (Time.time - startTime < duration)
        {
            // C# forbids yield return inside a try that has a catch, so only the sweep itself is
            // guarded; an exception is logged and the loop goes on.
            try
            {
                GameObject[] golds = FindTag.instance.finds("Gold");
                GameObject player = CommonFunction.getMainPlayer();
                if (player == null)
                {
                    break;
                }

                Transform playerTrans = player.transform;
                foreach (GameObject g in golds)
                {
                    Gold goldScript = g.GetComponent<Gold>();
                    if (goldScript == null)
                    {
                        continue;
                    }
                    goldScript.AutoCollecting(playerTrans);
                }
            }
            catch
            {
                Debug.Log("gather gold error");
            }
            yield return new WaitForSeconds(1.5f);
        }
        EndSkill();
    }
}
