/*
 * Routes an unlock purchase to the payment channel stored in GlobalPlayerInfo and records the
 * outcome in PlayerStoreData. PayMoneyForUnlockScene grants the unlock at once on the None and
 * Test channels. On other channels it calls a Java method on the current Android activity, passing
 * the amount, a description and an item flag ("0" for endless, "1" for the assign scene).
 * EndlessPayResult and AssignPayResult take a status string, set or clear the matching unlock
 * flag, save, and despawn the panel named PayForUnlcokPanel. CheckEndlessTask decides whether
 * unlocking endless mode must also add a random task for the endless map.
 */
using UnityEngine;
using VelteLix;
using System;

public class IPayForUnlockAgent : MonoBehaviour
{
    void Start()
    {
        // Keeps the agent across scene loads, so PayForUnlockBasis can still find it by name after
        // a scene change.
        DontDestroyOnLoad(gameObject);
    }

    //Use unity to call java
    void CallJavaMethod(string methodName, params string[] payInfo)
    {
        // The using blocks dispose the JNI wrappers for the player class and the activity after
        // each call.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Each Java argument is passed as a separate object, up to three. More than three
                // strings calls nothing, and no return value is read.
                switch (payInfo.Length)
                {
                    case 0:
                        jo.Call(methodName);
                        break;
                    case 1:
                        jo.Call(methodName, new object[] { payInfo[0] });
                        break;
                    case 2:
                        jo.Call(methodName, new object[] { payInfo[0], payInfo[1] });
                        break;
                    case 3:
                        jo.Call(methodName, new object[] { payInfo[0], payInfo[1], payInfo[2] });
                        break;

                }
            }
        }
    }

    public void PayMoneyForUnlockScene(string value, string info, string unlockItem)
    {
        // Stays true for every channel whose payment goes through Java; None and Test clear it
        // because they grant the unlock locally.
        bool isPayForAndroid = true;
        string PayMethodName = string.Empty;
        switch (GlobalPlayerInfo.instance.payChannel)
        {
            case IAPPlugin.AndriodAppPay:
                PayMethodName = "phonemePayment";
                break;
            case IAPPlugin.NbPay:
                PayMethodName = string.Empty;
                break;
            // Unlocks without payment. Item "0" unlocks endless mode, adds endless-map tasks when
            // fewer than three exist, and saves. Item "1" sets AssignSceneUnLock.
            case IAPPlugin.None:
                if (unlockItem.Equals("0"))
                {
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    if (!CheckEndlessTask())
                    {
                        TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
                    }

                    PlayerStoreData.Instance.SaveData();
                }
                if (unlockItem.Equals("1"))
                {
                    PlayerStoreData.Instance.AssignSceneUnLock = true;
                }
                Debug.Log("无尽模式解锁成功");
                isPayForAndroid = false;
                break;
            // Test follows the same steps as None.
            case IAPPlugin.Test:

                if (unlockItem.Equals("0"))
                {
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    if (!CheckEndlessTask())
                    {
                        TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
                    }
                    PlayerStoreData.Instance.SaveData();
                }
                if (unlockItem.Equals("1"))
                {
                    PlayerStoreData.Instance.AssignSceneUnLock = true;
                }
                Debug.Log("无尽模式解锁成功");
                isPayForAndroid = false;
                break;
            case IAPPlugin.UnicomPay:
                PayMethodName = "payment";
                break;
            case IAPPlugin.Unicom3Pay:
                PayMethodName = "payment";
                break;
            case IAPPlugin.EgamePay:
                PayMethodName = "payment";
                break;
            case IAPPlugin.MobileMMPay:
                PayMethodName = "payment";
                break;
            case IAPPlugin.MobileJDPay:
                PayMethodName = "payment";
                break;
            case IAPPlugin.XiaoMiPay:
                PayMethodName = "miPayment";
                break;
            case IAPPlugin.ThreehundredAndSixty:
                PayMethodName = "unityCallSdkPayment";
                // The 360 channel sends the amount multiplied by 100, so "5" becomes "500".
                // int.Parse throws on a non-numeric amount before any Java call.
                value = (int.Parse(value) * 100).ToString();
                break;
        }
        // Most Java channels get three arguments (amount, info, item), while 360 gets only amount
        // and item. None and Test reach neither call, because their flag is false and they are not
        // the 360 channel.
        if (isPayForAndroid && GlobalPlayerInfo.instance.payChannel != IAPPlugin.ThreehundredAndSixty)
        {
            CallJavaMethod(PayMethodName, new string[] { value, info, unlockItem });
        }
        else if (GlobalPlayerInfo.instance.payChannel == IAPPlugin.ThreehundredAndSixty)
        {
            CallJavaMethod(PayMethodName, new string[] { value, unlockItem });
        }
    }

    /// <summary>
    /// Applies an endless-unlock status. 2000 unlocks, 4000 or a non-numeric status locks, and any
    /// other number leaves the flag as it was.
    /// </summary>
    private void EndlessPayResult(string code)
    {
    	string type = code;
        // On XiaoMi only the first four characters are the status, so "2000" is taken from a
        // longer string that starts with "2000".
        if (GlobalPlayerInfo.instance.payChannel == VelteLix.IAPPlugin.XiaoMiPay)
        {
            type = code.Substring(0, 4);
        }
        try
        {
            switch (int.Parse(type))
            {
                case 2000:
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    // New endless tasks are added only while fewer than three exist (see
                    // CheckEndlessTask).
                    if (!CheckEndlessTask())
                    {
                        TaskModule.Instance.RandomTaskByMapId(CsConst.ENDLESS_MAPID);
                    }
                    // The gift is granted only when both PrizeHaveOrNo and AddUpGetPrizeStates are
                    // false at the JiHuoWuJinQingJi index, so it is given at most once per saved
                    // state.
                    if (!PlayerStoreData.Instance.PrizeHaveOrNo[(int)ChongZhiId.JiHuoWuJinQingJi] && !PlayerStoreData.Instance.AddUpGetPrizeStates[(int)ChongZhiId.JiHuoWuJinQingJi])
                    {
                        CommonFunction.getChongZhiGift((int)ChongZhiId.JiHuoWuJinQingJi);
                    }
                    PlayerStoreData.Instance.SaveData();
                    break;
                case 4000:
                    PlayerStoreData.Instance.EndlessHasUnlock = false;
                    break;
            }
        }
        catch
        {
            // A status that is not numeric counts as a failed payment.
            PlayerStoreData.Instance.EndlessHasUnlock = false;
        }
        // Runs after the switch whatever the status was, so a failure is also saved.
        PlayerStoreData.Instance.SaveData();
        // The panel is found by the name PayForUnlcokPanel; if none exists, nothing is despawned.
        GameObject payPanel = GameObject.Find("PayForUnlcokPanel");
        if (payPanel != null)
            VelteLix.GamePool.despawn(payPanel);
    }

    /// <summary>
    /// Same flow as EndlessPayResult but for AssignSceneUnLock. It runs no task check and uses the
    /// same gift index as the endless path.
    /// </summary>
    private void AssignPayResult(string code)
    {
		string type = code;
		if (GlobalPlayerInfo.instance.payChannel == VelteLix.IAPPlugin.XiaoMiPay)
		{
			type = code.Substring(0,4);
		}
        try
        {
            switch (int.Parse(type))
            {
                case 2000:
					PlayerStoreData.Instance.AssignSceneUnLock = true;	
					if (!PlayerStoreData.Instance.PrizeHaveOrNo[(int)ChongZhiId.JiHuoWuJinQingJi] && !PlayerStoreData.Instance.AddUpGetPrizeStates[(int)ChongZhiId.JiHuoWuJinQingJi])
					{
						CommonFunction.getChongZhiGift((int)ChongZhiId.JiHuoWuJinQingJi);		
					}	
					break;
                case 4000:
                    PlayerStoreData.Instance.AssignSceneUnLock = false;
                    break;
            }
        }
        catch
        {
            PlayerStoreData.Instance.AssignSceneUnLock = false;
        }
        PlayerStoreData.Instance.SaveData();
        GameObject payPanel = GameObject.Find("PayForUnlcokPanel");
        if (payPanel != null)
            VelteLix.GamePool.despawn(payPanel);
    }

    /// <summary>
    /// Counts stored tasks for the endless map and returns true at three or more. For example, two
    /// tasks give false, so the caller adds a random one; an empty list also gives false.
    /// </summary>
    private bool CheckEndlessTask()
    {
        var taskDatas = PlayerStoreData.Instance.taskData.taskData;
        int taskCount = 0;
        for (int i = 0; i < taskDatas.Count; i++)
        {
            if (taskDatas[i].MapId == CsConst.ENDLESS_MAPID)
            {
                taskCount++;
            }
        }
        if (taskCount >= 3)
        {
            return true;
        }
        return false;
    }
}
