/*
 * Item skill that adds a GatherGoldBuff and, for the item's Duration, keeps calling AutoCollecting
 * toward the main player on every Gold-tagged object that has a Gold component. The skill stays
 * unavailable until the sweep loop in WaitForBuffEnd ends and calls EndSkill.
 */
using UnityEngine;
using System.Collections;

//钞能力
public class GatherGold1ItemSkill : ItemSkillBase 
{
	public GatherGold1ItemSkill(ItemData itemData, SpecialSkillsController controller):base(itemData, controller)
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
        // Sweeps every 0.3 seconds, so a 10 second duration gives about 34 sweeps; when there is
        // no main player the loop, and with it the skill, ends early.
        while (Time.time - startTime < duration)
        {
            // The yield sits outside the try because C# forbids yield return inside a try that has
            // a catch; a failed sweep is logged and the next sweep still runs.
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
            yield return new WaitForSeconds(0.3f);
        }
        EndSkill();
    }
}
