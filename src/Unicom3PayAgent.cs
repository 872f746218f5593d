/*
 * Connects the Unicom3Pay channel's Android SDK to the game. Start disables the object on any
 * other channel and otherwise keeps it across scenes. PayMoneyByUnicomSdk asks the activity's
 * "payment" method to charge. The SDK answers through PayResult, GameBack and
 * ThreeSixtyLoginCallBack with strings, which become the static success, failure or cancel events,
 * or a login call. Subscribers to those events decide what a payment unlocks, and
 * GameData.currentCode carries the trimmed item code to them.
 */
using UnityEngine;
using VelteLix;
using System;

public class Unicom3PayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";	//支付成功
    private const string PHONE_PAYMENT_FAILURE = "4000";	//支付失败
    private const string PHONE_LOGIN_FAILURE = "3000";		//登陆失败
    private const string PHONE_LOGIN_SUCCESS = "3001";		//登陆成功
    private const string PHONE_PAUSE_SHOW = "true";			//暂停游戏

    //计数用的
    private int index = 0;

    /// <summary>
    /// 支付成功
    /// </summary>
    public static event OnAppPaySuccess OnUnicomSuccess;
    /// <summary>
    /// 支付失败
    /// </summary>
    public static event OnAppPayFaild OnUnicomFaild;
    /// <summary>
    /// 关闭sdk
    /// </summary>
    public static event OnAppPayCanceled OnUnicomCancel;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        // getMobilePhoneType has already run, whatever the channel.
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.Unicom3Pay)
        {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(this.gameObject);
		
		// The story module is shown only once the channel check has passed.
		VelteLix.StoryModule.instance.show();
    }

    /// <summary>
    /// 调用安卓原生的函数
    /// </summary>
    /// <param name="functionName">Function name.</param>
    /// <param name="values">Values.</param>
    private string CallAndroidMethod(string functionName, params string[] values)
    {
        // Lets non-Android runs go through without touching JNI; they get an empty string.
        if (!GameConstants.StartAndroid)
        {
            //不是在安卓平台上运行的
            return string.Empty;
        }

        Debug.Log("CallAndroidMethod : " + functionName + " values:" + values.Length);
        string returnValue = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Only the zero-argument call returns the Java string; calls with arguments return
                // empty, and more than three values call nothing.
                switch (values.Length)
                {
                    case 0:
                        Debug.Log("CallAndroidMethod 0: " + functionName);
                        returnValue = jo.Call<string>(functionName);
                        break;
                    case 1:
                        Debug.Log("CallAndroidMethod 1: " + functionName + " v0:" + values[0]);
                        jo.Call(functionName, new object[] { values[0] });
                        break;
                    case 2:
                        Debug.Log("CallAndroidMethod 2: " + functionName + " v0:" + values[0] + " v1:" + values[1]);
                        jo.Call(functionName, new object[] { values[0], values[1] });
                        break;
                    case 3:
                        Debug.Log("CallAndroidMethod 3: " + functionName + " v0:" + values[0] + " v1:" + values[1] + " v2:" + values[2]);
                        jo.Call(functionName, new object[] { values[0], values[1], values[2] });
                        break;
                }
            }
        }
        return returnValue;
    }


    //由安卓回调的函数
    public void ThreeSixtyLoginCallBack(string code)
    {
        Debug.Log("Unicom3PayAgent:" + code);
        // Cleared on every callback, even when the code is not "0".
        VelteLix.GameData.isNormalLogin = false;
        // Login continues only for code "0" and only when a start-scene handler is registered.
        if (VelteLix.GameData.startSenceEventHandle != null && code == "0")
        {
            VelteLix.GameData.startSenceEventHandle.loginGame();
        }
    }

    /// <summary>
    /// 调用Android计费点
    /// </summary>
    /// <param name="moneys">金钱数</param>
    /// <param name="intro">商品介绍</param>
    public void PayMoneyByUnicomSdk(string moneys, string intro)
    {
        // Amount and description are passed as given, with no conversion.
        CallAndroidMethod("payment", new string[] { moneys, intro });
    }

    /// <summary>
    /// 支付结果的回调
    /// </summary>
    /// <param name="code">Code.</param>
    public void PayResult(string code)
    {
        // For example "2000&xy123" splits into status "2000" and item "xy123".
        string[] data = code.Split('&');
        string itemCode = string.Empty;
        code = data[0];
        if (data.Length >= 2)
            itemCode = data[1];
        // Keeps only the last three characters, using an index taken from the length before
        // chgSpace; "xy123" gives "123" when chgSpace keeps the length.
        if (itemCode != string.Empty && itemCode.Length >= 3)
            itemCode = StringUtil.chgSpace(itemCode).Substring(itemCode.Length - 3);
        // Set before any event fires, so handlers can read the item code.
        GameData.currentCode = itemCode;
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        if (code.Equals(PHONE_PAYMENT_SUCCESS))
        {	//支付成功
            Debug.Log("PayResult=Pay Success");
            if (OnUnicomSuccess != null)
            {
                OnUnicomSuccess();
            }
            else
            {
                // With no success subscriber, a success is reported to cancel subscribers instead.
                if (OnUnicomCancel != null) OnUnicomCancel();
                Debug.Log("pay success  is  null ");
            }
        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {	//支付失败
            Debug.Log("PayResult= Pay Failure");
            if (OnUnicomFaild != null)
            {
                OnUnicomFaild();
            }
            else
            {
                // With no failure subscriber, a failure is also turned into a cancel.
                if (OnUnicomCancel != null) OnUnicomCancel();
                Debug.Log("pay faild is null");
            }
        }
        else if (code.Equals(PHONE_LOGIN_FAILURE))
        {	//登陆失败
            // Status 3000 is reported as a cancel; 3001 and other statuses only reach the earlier
            // log.
            if (OnUnicomCancel != null) OnUnicomCancel();
            Debug.Log("eorror  data=" + code);
        }
    }

    //退出
    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // Leaving the SDK is reported as a cancel.
        if (OnUnicomCancel != null)
        {
            OnUnicomCancel();
        }
    }

    public void ItsLog(string log)
    {
        // Counts log lines so each forwarded message gets a running number.
        index++;
        Debug.Log("log" + index + "=" + log);
    }
}
