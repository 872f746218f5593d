/*
 * Static relay that forwards gameplay events to TaskModule, AchieveModule and DailyTaskModule. It
 * also tracks the single open scene between OnEnterScene and OnExitScene, so that each scene's
 * battle time reaches the achievement and daily modules once, on completion or else on exit. The
 * kill, hurt, destroy and gold events are coroutines delayed by 0.05 s, and they only run when
 * started through StartCoroutine on a MonoBehaviour.
 */
using VelteLix;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Counter
{
    /// <summary>
    /// Id of the open scene, where 0 means none; entering with id 0 therefore leaves the counter
    /// looking closed.
    /// </summary>
    private static int iSceneId = 0;
    /// <summary>
    /// Set by OnCompleteScene after it has passed battle time on, so that OnExitScene does not add
    /// the same time again.
    /// </summary>
    private static bool bTimeAdded = false;

    /// <summary>
    /// Returns false and changes nothing while another scene is open, so a scene must be exited
    /// before the next one is entered.
    /// </summary>
    public static bool OnEnterScene(int iScene)
    {
        if (iSceneId != 0)
        {
            return false;
        }
        iSceneId = iScene;
        bTimeAdded = false;
        TaskModule.Instance.OnEnterScene(iScene);
        return true;
    }

    /// <summary>
    /// Needs an open scene. Battle time is added here, and OnExitScene then does not add it again
    /// for the same scene.
    /// </summary>
    public static bool OnCompleteScene(float fTime, int iChar, float fHp)
    {
        if (iSceneId == 0)
        {
            return false;
        }

        // The id saved on entry, not a caller value, is passed on as the map id for map-specific
        // entries.
        TaskModule.Instance.OnCompleteScene(fTime, iChar, fHp);
        AchieveModule.Instance.OnAddBattleTime(fTime);
        AchieveModule.Instance.OnCompleteScene(iSceneId, fHp, fTime);
        DailyTaskModule.Instance.OnAddBattleTime(fTime);
        DailyTaskModule.Instance.OnCompleteScene(iSceneId, fHp, fTime);
        bTimeAdded = true;
        return true;
    }

    public static bool OnExitScene(float fTime)
    {
        if (iSceneId == 0)
        {
            return false;
        }
        // The scene is closed first. TaskModule always gets fTime, and the achievement and daily
        // modules get it only when completion has not already added it.
        iSceneId = 0;
        TaskModule.Instance.OnExitScene(fTime);
        if (!bTimeAdded)
        {
            AchieveModule.Instance.OnAddBattleTime(fTime);
            DailyTaskModule.Instance.OnAddBattleTime(fTime);
        }
        bTimeAdded = false;
        return true;
    }

    public static bool OnGetItem(int itemId)
    {
        TaskModule.Instance.OnGetItem(itemId);
        return true;
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so while Time.timeScale is 0 the forwarded call does not
    /// run.
    /// </summary>
    public static IEnumerator OnHurted(DamageSource eDmgSrc, int iArg = 0, float damageAmount = 0)
    {
        //避免killObj和hurted同时调的时候死循环
        yield return new WaitForSeconds(0.05f);
        TaskModule.Instance.OnHurted(eDmgSrc, iArg, damageAmount);
        yield break;
    }

    public static IEnumerator OnKillMonster(int monsterId, DamageType dmgType, int iArg = 0)
    {
        //避免killObj和hurted同时调的时候死循环
        yield return new WaitForSeconds(0.05f);
        TaskModule.Instance.OnKillMonster(monsterId, dmgType, iArg);
        AchieveModule.Instance.OnKillMonster(dmgType);
        DailyTaskModule.Instance.OnKillMonster(dmgType);
        yield break;
    }

    /// <summary>
    /// Each module is reached in its own 0.05 s step, so the last one runs about 0.15 s after the
    /// coroutine starts.
    /// </summary>
    public static IEnumerator OnDestoryObj(int objId)
    {
        //避免killObj和hurted同时调的时候死循环
        yield return new WaitForSeconds(0.05f);
        TaskModule.Instance.OnDestroyObj(objId);
        yield return new WaitForSeconds(0.05f);
        AchieveModule.Instance.OnDestoryObj();
        yield return new WaitForSeconds(0.05f);
        DailyTaskModule.Instance.OnDestoryObj();
        yield break;
    }

    /// <summary>
    /// AchieveModule gets the gold 0.05 s in, and DailyTaskModule 0.05 s after that.
    /// </summary>
    public static IEnumerator OnGetGold(int gold)
    {
        yield return new WaitForSeconds(0.05f);
        AchieveModule.Instance.OnGetGold(gold);
        yield return new WaitForSeconds(0.05f);
        DailyTaskModule.Instance.OnGetGold(gold);
        yield break;
    }

    /// <summary>
    /// Forwarded at once without the id, and the result is always true.
    /// </summary>
    public static bool OnUseItem(int objId)
    {
        AchieveModule.Instance.OnUseItem();
        DailyTaskModule.Instance.OnUseItem();
        return true;
    }

    public static bool OnUseSkill(int skillId)
    {
        AchieveModule.Instance.OnUseSkill();
        DailyTaskModule.Instance.OnUseSkill();
        return true;
    }

    /// <summary>
    /// Reaches only AchieveModule, with its default weapon id.
    /// </summary>
    public static bool OnGetWeapon()
    {
        AchieveModule.Instance.OnGetWeapon();
        return true;
    }

    public static bool OnUnlockChar(int charId)
    {
        AchieveModule.Instance.OnUnlockChar(charId);
        return true;
    }

    public static bool OnCharLvlup(int level)
    {
        AchieveModule.Instance.OnCharLvlup(level);
        return true;
    }

    public static bool OnWeaponLvlup()
    {
        AchieveModule.Instance.OnWeaponLvlup();
        return true;
    }

    public static bool OnInnateMaxlvl()
    {
        AchieveModule.Instance.OnInnateMaxlvl();
        return true;
    }

    public static bool OnSkillMaxlvl()
    {
        AchieveModule.Instance.OnSkillMaxlvl();
        return true;
    }

    public static bool OnFinishTask()
    {
        AchieveModule.Instance.OnFinishTask();
        DailyTaskModule.Instance.OnFinishTask();
        return true;
    }
}
