/*
 * Handles the XiaoMi channel. Start logs in through miLogin when that channel is selected and
 * otherwise deactivates the object. PayMoneyByXiaoMiSDK starts a payment tagged with a fresh order
 * GUID. PayResult acts only on a result whose status is followed by that same GUID, then raises
 * the static success, failure or cancel event. OddNum links a request to its result, so starting a
 * new payment makes results for any earlier one be ignored.
 */
using UnityEngine;
using VelteLix;
using System;

public class XiaoMiPayAgent : MonoBehaviour
{
    private const string PHONE_PAYMENT_SUCCESS = "2000";	//支付成功
    private const string PHONE_PAYMENT_FAILURE = "4000";	//支付失败
    private const string PHONE_LOGIN_FAILURE = "3000";		//登陆失败
    private const string PHONE_LOGIN_SUCCESS = "3001";		//登陆成功
    private const string PHONE_PAUSE_SHOW = "true";			//暂停游戏
    //计数用的
    private int index = 0;
    /// <summary>
    /// GUID of the latest payment; it is null until the first payment, so results arriving before
    /// one are dropped.
    /// </summary>
    private string OddNum;

    public static event OnAppPaySuccess OnXMPaySuccess;

    public static event OnAppPayFaild OnXMPayFaild;

    public static event OnAppPayCanceled OnXMPayCancel;


    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.XiaoMiPay)
        {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        // With no arguments this goes through the string-returning call, and the result is
        // discarded.
        CallAndroidMethod("miLogin", new string[] { });
        VelteLix.StoryModule.instance.show();
    }

    /// <summary>
    /// 调用安卓原生的函数
    /// </summary>
    /// <param name="functionName">Function name.</param>
    /// <param name="values">Values.</param>
    private string CallAndroidMethod(string functionName, params string[] values)
    {
        if (!GameConstants.StartAndroid)
        {
            //不是在安卓平台上运行的
            return string.Empty;
        }

        Debug.Log("CallAndroidMethod : " + functionName);
        string returnValue = string.Empty;
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                switch (values.Length)
                {
                    case 0:
                        // Only this zero-argument branch returns a Java string.
                        returnValue = jo.Call<string>(functionName);
                        break;
                    case 1:
                        jo.Call(functionName, new object[] { values[0] });
                        break;
                    case 2:
                        jo.Call(functionName, new object[] { values[0], values[1] });
                        break;
                    case 3:
                        jo.Call(functionName, new object[] { values[0], values[1], values[2] });
                        break;
                }
            }
        }
        return returnValue;
    }

    /// <summary>
    /// 调用小米支付
    /// </summary>
    /// <param name="moneys">金钱数</param>
    public void PayMoneyByXiaoMiSDK(string moneys)
    {
        // Each payment gets a new GUID, which replaces the previous one.
        OddNum = Guid.NewGuid().ToString();
        // Sent as amount, order GUID and "-1".
        CallAndroidMethod("miPayment", new string[] { moneys, OddNum, "-1" });
    }

    public void PayResult(string code)
    {
        // For example "2000<guid>&item" splits into the combined status-and-GUID part and the
        // item.
        string[] data = code.Split('&');
        string itemCode = string.Empty;
        code = data[0];
        if (data.Length >= 2)
            itemCode = data[1];
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);
        // Set before the GUID check, so even an ignored result updates currentCode.
        GameData.currentCode = itemCode;
        // The first four characters are the status and the rest must be the order GUID.
        string type = code.Substring(0, 4);
        string uniCode = code.Substring(4);
        Debug.Log("OddCode=" + uniCode);
        // A result for any other order raises no event.
        if (!uniCode.Equals(OddNum))
            return;
        Debug.Log("PayResult=" + code);
        if (type.Equals(PHONE_PAYMENT_SUCCESS))
        {	//支付成功
            Debug.Log("PayResult=Pay Success");
            if (OnXMPaySuccess != null)
            {
                OnXMPaySuccess();
            }
            else
            {
                // A success with no success subscriber is reported as a cancel.
                if (OnXMPayCancel != null) OnXMPayCancel();
                Debug.Log("pay success  is  null ");
            }
        }
        else if (type.Equals(PHONE_PAYMENT_FAILURE))
        {	//支付失败
            Debug.Log("PayResult= Pay Failure");
            if (OnXMPayFaild != null)
            {
                OnXMPayFaild();
            }
            else
            {
                // A failure with no failure subscriber is reported as a cancel.
                if (OnXMPayCancel != null) OnXMPayCancel();
                Debug.Log("pay faild is null");
            }
        }
        else if (type.Equals(PHONE_LOGIN_FAILURE))
        {	//登陆失败
            // Status 3000 raises cancel; any other status ends after this point with no event.
            if (OnXMPayCancel != null) OnXMPayCancel();
            Debug.Log("eorror  data=" + type);
        }
    }

    //返回游戏
    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // Going back from the SDK is reported as a cancel.
        if (OnXMPayCancel != null)
        {
            OnXMPayCancel();
        }
    }

    public void ItsLog(string log)
    {
        // Numbers each forwarded log line in order.
        index++;
        Debug.Log("log" + index + "=" + log);
    }
}
