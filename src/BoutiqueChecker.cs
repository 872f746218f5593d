/*
 * Answers yes/no questions for the boutique screen by reading the shared PlayerStoreData
 * singleton, the network flag, scene objects and file paths taken from a sibling
 * ProductionBoutiques component. CheckEndBoutique is the dispatcher: it picks one of the
 * per-category checks from a TempItem's MainType and passes the item's Type as the id. None of the
 * methods change state. The two lottery checks also return the count through an out parameter.
 */
using System;
using System.IO;
using NetTime;
using UnityEngine;

public class BoutiqueChecker : MonoBehaviour
{
    public bool CheckCurrorDFI(int dfi)
    {
        // True when the balance covers the cost exactly or more. For example, Diamond 50 and dfi
        // 50 leaves 0, so the result is true.
        if ((PlayerStoreData.Instance.Diamond - dfi) >= 0)
        {
            return true;
        }

        return false;
    }

    public bool CheckCurrorMoney(int money)
    {
        if (PlayerStoreData.Instance.Gold - money >= 0)
        {
            return true;
        }

        return false;
    }

    public bool CheckSkillIsMax(int skillNum)
    {
        // A skill the selected character does not own counts as not maxed, so the result is false.
        if (PlayerStoreData.Instance.SelectedChar.HasSkill(skillNum))
        {
            if (PlayerStoreData.Instance.SelectedChar.GetSkill(skillNum).IsMaxLvl())
            {
                return true;
            }
        }

        return false;
    }

    public bool CheckHasWeapon(int Weapon)
    {
        if (PlayerStoreData.Instance.HasGun(Weapon))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true when the character is unlocked.
    /// </summary>
    public bool CheckCharacterUnLock(int characterID)
    {
        // characterID is 1-based, so id 1 reads charData[0].
        if (!PlayerStoreData.Instance.charData[characterID - 1].isLocked)
        {
            return true;
        }
        return false;
    }

    public bool CheckCharacterLevel()
    {
        if (PlayerStoreData.Instance.Level >=60)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 判断上次更新时间
    /// </summary>
    /// <returns></returns>
    public bool CheckUpdateTime()
    {
        if (!CheckNetwork.Instance.Available)
        {
            return false;
        }
        try
        {
            // lastSignTime must parse with the current culture; any parse or internet-time failure
            // lands in the catch and returns false.
            DateTime saveTime = DateTime.Parse(PlayerStoreData.Instance.lastSignTime);

            DateTime nowTime = NTPTimeClient.GetInternetTime();
            // Trace: saved 23:00 on day 10, now 05:00 on day 11. The day gap is 1, saved plus 3
            // hours is 02:00, and 5 - 2 = 3, so true; at 01:00 the difference is -1, so false.
            // Only DayOfYear is compared, not the year.
            if (Mathf.Abs(saveTime.DayOfYear - nowTime.DayOfYear) >= 1)
            {
                if (nowTime.Hour - saveTime.AddHours(3).Hour >= 0)
                {
                    return true;
                }
            }
        }
        catch
        {
            Debug.Log("nohasTime");
            return false;
        }
        return false;
    }

    public bool IsCheckShield()
    {
        // GameObject.Find only searches active objects by name.
        bool open = GameObject.Find("Tu_Sure").GetComponent<UITexture>().enabled;

        if (open)
        {
            return true;
        }

        return false;
    }

    public bool IsHasSaveList()
    {
        // Both file checks need a ProductionBoutiques component on this same GameObject.
        if (File.Exists(this.GetComponent<ProductionBoutiques>().FliePath))
        {
            return true;
        }

        return false;
    }

    public bool IsHasSettlmentNeedData()
    {
        if (File.Exists(this.GetComponent<ProductionBoutiques>().SettlementDataPath))
        {
            return true;
        }
        return false;
    }

    public bool CheckInnateIsMax(int innateId)
    {
        return PlayerStoreData.Instance.GetInnate(innateId).IsMaxLevel();
    }

    public bool CheckEndBoutique(TempItem eItem)
    {
        // MainType is an int compared with BuyMainType values; any other value falls through to
        // true.
        switch (eItem.MainType)
        {
            case (int)BuyMainType.Character:
                 // Character items ignore eItem.Type and test only whether the player's Level is
                 // at least 60.
                 return CheckCharacterLevel();
            case (int)BuyMainType.Weapon:
                 return CheckHasWeapon(eItem.Type);
            case (int)BuyMainType.Skill:
                 return CheckSkillIsMax(eItem.Type);
            case (int)BuyMainType.Innate:
                 return CheckInnateIsMax(eItem.Type);
            case (int)BuyMainType.Role:
                 return CheckCharacterUnLock(eItem.Type);
        }
        return true;
    }

    public bool CheckFreeLotteyNum(SettlementNeedData needData, out int num)
    {
        // num is set before the test, so callers get it even when the result is false; any
        // non-zero count, negative included, gives true.
        num = needData.FreeLotteryNumber;
        if (needData.FreeLotteryNumber != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool CheckExtraLotteryNum(SettlementNeedData needData, out int num)
    {
        num = needData.ExtraLotteryNumber;
        if (needData.ExtraLotteryNumber != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
