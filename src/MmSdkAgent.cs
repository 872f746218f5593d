/*
 * Connects the IAPPlugin.AndriodAppPay channel to the current Android activity. Start initialises
 * the Java side with initPay once the channel matches. PayMoneyByMMSdk sends "phonemePayment"
 * requests, and PayResult and GameBack turn returned strings into the static onMmSuccess,
 * onMmFailure and onMmPayCancel events. PayMoneyForEndless separately sets PlayerStoreData's
 * endless-mode unlock flag from a numeric code. Results with no subscriber, or with an unmatched
 * code, raise no event.
 */
using VelteLix;
using UnityEngine;
using System;

public class MmSdkAgent : MonoBehaviour
{
    /// <summary>
    /// Counts ItsLog calls to number each logged line.
    /// </summary>
    private int index=0;

    public static event OnAppPaySuccess onMmSuccess;
    public static event OnAppPayFaild onMmFailure;
    public static event OnAppPayCanceled onMmPayCancel;

    void Start()
    {

        CommonFunction.getMobilePhoneType();
        // Other channels deactivate the object, so initPay is not called and the object is not
        // kept across scenes.
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.AndriodAppPay)
        {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        Debug.Log("init MM  sdk START");
        // initPay goes through the zero-argument branch, which reads a string that is then
        // discarded. It runs after DontDestroyOnLoad and before the story module is shown.
        CallAndroidMethod("initPay");
        Debug.Log("init MM sdk END");
        Debug.Log("Init Scene start");
        
        StoryModule.instance.show();
        
        
    }

    private string CallAndroidMethod(string functionName, params string[] values)
    {
        if (!GameConstants.StartAndroid)
            return string.Empty;

        Debug.Log("CallAndroidMethod : " + functionName);
        string b = string.Empty;

        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Zero values return Java's string. One to three values call void methods. Four or
                // more make no call.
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
        Debug.Log("MmSdkAgent:" + code);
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
    /// MM短代支付功能
    /// </summary>
    public void PayMoneyByMMSdk(string value, string info)
    {
        Debug.Log("PayMoneyByMMSdk value=" + value);
        // The fixed "-1" makes this a three-argument Java call: value, info, "-1".
        CallAndroidMethod("phonemePayment", value, info, "-1");
    }

    /// <summary>
    /// MM支付回调
    /// </summary>
    public void PayResult(string code)
    {
        // Example: "2000&sku3" gives code "2000" and itemCode "sku3". A null code throws at Split.
        string[] data = code.Split('&');
        string itemCode = string.Empty;
        code = data[0];
        if (data.Length >= 2)
        {
            itemCode = data[1];
        }
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);

        GameData.currentCode = itemCode;
        if (code.Equals(PHONE_PAYMENT_SUCCESS))
        {
            Debug.Log("Pay Success");
            if (onMmSuccess != null)
            {
                onMmSuccess();
            }
        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("Pay Failure");
            if (onMmFailure != null)
            {
                onMmFailure();
            }
        }
        else
        {
            Debug.Log("eorror  data=" + code);
        }

    }

    /// <summary>
    /// Result codes matched by PayResult. C# allows these constants to be declared after their use.
    /// </summary>
    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";

    public void PayMoneyForEndless(string code)
    {
        try
        {
            // "2000" unlocks endless mode and "4000" locks it. Other numbers leave the flag
            // untouched. Null or non-numeric text throws, and the catch locks it, so "abc" gives
            // false.
            switch (Int32.Parse(code))
            {
                case 2000:
                    PlayerStoreData.Instance.EndlessHasUnlock = true;
                    break;
                case 4000:
                    PlayerStoreData.Instance.EndlessHasUnlock = false;
                    break;
                default:
                    break;
            }
        }
        catch
        {
            PlayerStoreData.Instance.EndlessHasUnlock = false;
        }        
    }

    public void PayForEndlessGameBack(string backcode)
    {
        if (backcode != "GameBack")
            return;
    }

    public void GameBack(string backcode)
    {
        // Cancel is raised only for the exact string "GameBack"; anything else returns without an
        // event.
        if (backcode != "GameBack")
            return;

        if (onMmPayCancel != null)
        {
            onMmPayCancel();
        }
    }

    public void ItsLog(string log)
    {
        index++;
        // Prefixes each message with the running call count.
        Debug.Log("log" + index + "=" + log);
    }
}
