/*
 * Connects the IAPPlugin.MobileMMPay channel to the current Android activity. When that channel is
 * active, the object survives scene loads, and PayMoneyByEgameSdk forwards requests as Java
 * "payment" calls. PayResult splits each result at '&', stores the item part in
 * GameData.currentCode, and raises OnMobileMMSuccess, OnMobileMMFaild or OnMobileMMCancel. Cancel
 * also stands in when the matching success or failure event has no subscriber.
 */
using VelteLix;
using UnityEngine;
using System;

public class MobileMMPayAgent : MonoBehaviour
{
    public static event OnAppPaySuccess OnMobileMMSuccess;
    public static event OnAppPayFaild OnMobileMMFaild;
    public static event OnAppPayCanceled OnMobileMMCancel;


    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    /// <summary>
    /// Running count used to number ItsLog output.
    /// </summary>
    private int index=0;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        // On a different channel the object is switched off, and the remaining Start steps are
        // skipped.
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.MobileMMPay)
        {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        StoryModule.instance.show();
    }

    private string CallAndroidMethod(string functionName, params string[] values)
    {
        // Returns empty with no Java call when StartAndroid is false.
        if (!GameConstants.StartAndroid)
            return string.Empty;

        Debug.Log("CallAndroidMethod : " + functionName);
        Debug.Log("values : " + values.Length);
        string b = string.Empty;

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Zero values read a string result. One to three call void Java methods. Four or
                // more values skip the call and return empty.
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
        Debug.Log("MobileMMPayAgent:" + code);
        // Clearing happens for every code. Only "0" with a start-scene handle present triggers
        // loginGame.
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

        // Sends moneys then intro as the two Java arguments; nothing is returned.
        CallAndroidMethod("payment", moneys, intro);
    }

    /// <summary>
    /// 易接回调
    /// </summary>
    public void PayResult(string code)
    {
        // A null code throws at Split. "2000&vip" gives code "2000" and itemCode "vip".
        string[] data = code.Split('&');
        string itemCode = string.Empty;
        code = data[0];
        if (data.Length >= 2)
        {
            itemCode = data[1];
        }
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        // Stored before the branches, so unmatched codes also replace the previous currentCode.
        GameData.currentCode = itemCode;

        if (code.Equals(PHONE_PAYMENT_SUCCESS))
        {
            Debug.Log("PayResult=Pay Success");
            if (OnMobileMMSuccess != null)
            {
                Debug.Log("PayResult=Pay Success1");
                OnMobileMMSuccess();
            }
            else
            {
                Debug.Log("PayResult=Pay Success2");
                if (OnMobileMMCancel != null) OnMobileMMCancel();
                Debug.Log("pay success  is  null ");
            }

        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("PayResult= Pay Failure");
            if (OnMobileMMFaild != null)
            {
                OnMobileMMFaild();
            }
            else
            {
                if (OnMobileMMCancel != null) OnMobileMMCancel();
                Debug.Log("pay faild is null");
            }
        }
        else if (code.Equals(PHONE_LOGIN_FAILURE))
        {
            if (OnMobileMMCancel != null) OnMobileMMCancel();
            Debug.Log("eorror  data=" + code);
        }

    }

    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // Any GameBack string raises cancel.
        if (OnMobileMMCancel != null)
        {
            OnMobileMMCancel();
        }
    }

    public void ItsLog(string log)
    {
        index++;
        Debug.Log("log" + index + "=" + log);
    }
}
