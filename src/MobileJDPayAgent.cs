/*
 * Connects the IAPPlugin.MobileJDPay channel to the current Android activity. When that channel is
 * selected, the object survives scene loads and sends Java "payment" calls. PayResult stores the
 * item part of each result in GameData.currentCode and raises OnMobileJDSuccess, OnMobileJDFaild
 * or OnMobileJDCancel. Cancel covers both missing subscribers and every unrecognised code.
 * exitGameCancel separately clears GameData.exitGameFlag.
 */
using VelteLix;
using UnityEngine;
using System;

public class MobileJDPayAgent : MonoBehaviour
{
    public static event OnAppPaySuccess OnMobileJDSuccess;
    public static event OnAppPayFaild OnMobileJDFaild;
    public static event OnAppPayCanceled OnMobileJDCancel;


    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    /// <summary>
    /// Numbers ItsLog lines, starting at 1.
    /// </summary>
    private int index=0;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        // Any other channel deactivates the object before it is kept or the story module is shown.
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.MobileJDPay)
        {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    private string CallAndroidMethod(string functionName, params string[] values)
    {
        // When StartAndroid is false, the method returns empty without creating any Java objects.
        if (!GameConstants.StartAndroid)
            return string.Empty;

        Debug.Log("CallAndroidMethod : " + functionName);
        Debug.Log("values : "+values.Length);
        string b = string.Empty;

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only the zero-argument branch returns Java's string. One to three values call
                // void methods, and four or more make no call.
                switch (values.Length)
                {
                    case 0:
                        b = jo.Call<string>(functionName);
                        break;
                    case 1:
                        jo.Call(functionName, values[0]);
                        break;
                    case 2:
                        jo.Call(functionName, values[0], values[1]);
                        break;
                    case 3:
                        jo.Call(functionName, values[0], values[1], values[2]);
                        break;
                }
            }
        }
        return b;
    }

    public void ThreeSixtyLoginCallBack(string code)
    {
        Debug.Log("MobileJDPayAgent:" + code);
        // Cleared for every code. loginGame runs only for "0" with a non-null start-scene handle.
        GameData.isNormalLogin = false;
        if (GameData.startSenceEventHandle != null)
        {
            if (code == "0")
            {
                GameData.startSenceEventHandle.loginGame();
            }
        }
    }

    /// <summary>
    /// 易接短代支付功能
    /// </summary>
    public void PayMoneyByEgameSdk(string moneys, string intro)
    {

        // moneys and intro are passed to Java "payment" in that order.
        CallAndroidMethod("payment", moneys, intro);
    }

    /// <summary>
    /// 易接回调
    /// </summary>
    public void PayResult(string code)
    {
        // "2000&pack1" gives code "2000" and itemCode "pack1". Without an '&', itemCode stays
        // empty.
        string[] data = code.Split('&');
        string itemCode = string.Empty;
        code=data[0];
        if (data.Length >= 2)
        {
            itemCode = data[1];
        }
        // currentCode is written before dispatch, so it reflects this result whichever event
        // fires.
        GameData.currentCode = itemCode;
        Debug.Log("PayResult: code:" + code+" itemCode:"+itemCode);

        if (code.Equals(PHONE_PAYMENT_SUCCESS))
        {
            if (OnMobileJDSuccess != null)
            {
                OnMobileJDSuccess();
            }
            else
            {
                Debug.Log("pay success  is  null ");
                if (OnMobileJDCancel != null) OnMobileJDCancel();
            }
            
        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("PayResult= Pay Failure");
            if (OnMobileJDFaild != null)
            {
                OnMobileJDFaild();
            }
            else
            {
                Debug.Log("pay faild is null");
                if (OnMobileJDCancel != null) OnMobileJDCancel();
            }
        }
        else
        {
            if (OnMobileJDCancel != null) OnMobileJDCancel();
            Debug.Log("eorror  data=" + code);
        }

    }

    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // Cancel fires for any GameBack string; the string is only logged.
        if (OnMobileJDCancel != null)
        {
            OnMobileJDCancel();
        }
    }
    /// <summary>
    /// 取消退出游戏标识符
    /// </summary>
    public void exitGameCancel()
    {
        Debug.Log("取消退出游戏回调~");
        // Only the flag is cleared; no event is raised and no Java call is made.
        GameData.exitGameFlag = false;
    }

    public void ItsLog(string log)
    {
        index++;
        Debug.Log("log" + index + "=" + log);
    }
}
