/*
 * Derives the endless-mode diamond award from the played wave count, which is read from the
 * scene's BattleSceneManager and cached until OnReset.
 */
using UnityEngine;


/// <summary>
/// 修尸奖励 & 无尽奖励获取
/// </summary>
public static class EndlessModeAward 
{
    private static int awardDiamond;
    public static int AwardDiamond
    {
        get
        {
            awardDiamond = CsConst.AwardDiamond(BerNumber);
            return awardDiamond;
        }
    }

    private static int berNumber;
    public static int BerNumber
    {
        get
        {
            // Zero also means not yet read, so while no waves are played each access searches the
            // scene again.
            if (berNumber == 0) 
            {
                berNumber = GameObject.Find("BattleSceneManager").GetComponent<BattleSceneManager>().endlessSpawner.playedWaveCount;
            }

            return berNumber;
        }
    }

    public static void OnReset()
    {
        berNumber = 0;
        awardDiamond = 0;
    }
}
