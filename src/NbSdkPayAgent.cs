/*
 * Runs a login-then-pay flow for the IAPPlugin.NbPay channel through the current Android activity.
 * PayMoneyBy91Sdk only stores the amount and description and asks Java to log in. When PayResult
 * later receives "3001" outside BeginScene, it raises cancel, sets IsBuyToken and sends the stored
 * request as a "payment" call. IsBuyToken and StartBattleGame steer OnPauseShowPage between asking
 * Java to pause and locking the screen to landscape, and GameBack clears IsBuyToken. The remaining
 * public methods forward toolbar, exit, pause and foreground requests to Java by method name.
 */
using VelteLix;
using UnityEngine;
using System;

public class NbSdkPayAgent : MonoBehaviour
{
    public static event OnAppPaySuccess OnNbPaySuccess;
    public static event OnAppPayFaild OnNbPayFaild;
    public static event OnAppPayCanceled OnNbPayCancel;

    /// <summary>
    /// Set when a login success starts a payment, and cleared by GameBack. While it is set,
    /// OnPauseShowPage makes no ndPause call.
    /// </summary>
    public bool IsBuyToken = false;
    /// <summary>
    /// Read only by OnPauseShowPage, for the "true" code; nothing in this class assigns it.
    /// </summary>
    public bool StartBattleGame = false;  //开始战斗就显示91暂停面板 

    private const string PHONE_PAYMENT_SUCCESS = "2000";
    private const string PHONE_PAYMENT_FAILURE = "4000";
    private const string PHONE_LOGIN_FAILURE = "3000";
    private const string PHONE_LOGIN_SUCCESS = "3001";
    private const string PHONE_PAUSE_SHOW = "true";
    private bool IsShowPause91Page = false;
    private int index = 0;

    /// <summary>
    /// Hold the last PayMoneyBy91Sdk request until login success sends it. They are still empty if
    /// login succeeds before any request.
    /// </summary>
    private string value = string.Empty;
    private string info = string.Empty;

    void Start()
    {
        CommonFunction.getMobilePhoneType();
        if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.NbPay)
        {
            this.gameObject.SetActive(false);
            return;
        }
        DontDestroyOnLoad(gameObject);
        // SDK init and the toolbar run only when this component starts in BeginScene.
        if (Application.loadedLevelName == "BeginScene")
        {
            CallAndroidMethod("initSDK");
            CallAndroidMethod("ndShowToolbar");
        }
        
    }

    void OnApplicationQuit()
    {
        // Asks Java to recycle the toolbar as the application quits.
        CallAndroidMethod("recycleToolbar");
    }

    public void GetDeviceId(string deviceId)
    {
        Debug.Log("deviceId=" + deviceId);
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

    public void PayMoneyBy91Sdk(string value, string info)
    {

        // The values must be stored before ndLogin, because the payment itself is sent from
        // PayResult once the login result arrives.
        this.value = value;
        this.info = info;
        CallAndroidMethod("ndLogin");

    }

    private void StartPayment(string value, string info, string PayType)
    {
        Debug.Log("PayMoneyByMmSdk value=" + value);
        // PayType becomes the third Java argument; the only caller here passes "-1".
        CallAndroidMethod("payment", value, info, PayType);
    }

    public void OnPauseShowPage(string code)
    {
        Debug.Log("OnPauseShowPage=" + code);
        // For any code but "true", ndPause is called unless a purchase is under way. For "true",
        // ndPause is called only in battle with no purchase; otherwise the screen is forced to
        // landscape-right without portrait autorotation. For example, "true" with StartBattleGame
        // false locks landscape.
        if (!code.Equals(PHONE_PAUSE_SHOW))
        {
            IsShowPause91Page = false;
            if (!IsBuyToken)
            {
                CallAndroidMethod("ndPause");
            }
        }
        else if (code.Equals(PHONE_PAUSE_SHOW))
        {

            if (StartBattleGame && !IsBuyToken)
            {
                CallAndroidMethod("ndPause");
            }
            else
            {

                Screen.orientation = ScreenOrientation.LandscapeRight;
                Screen.autorotateToPortrait = false;

            }
        }
        IsShowPause91Page = true;

    }

    public void PayResult(string code)
    {
        // A null code throws at Split. "3001&x" gives code "3001" and itemCode "x". This PayResult
        // does not write GameData.currentCode; itemCode is only logged.
        string[] data = code.Split('&');
        string itemCode = string.Empty;
        code = data[0];
        if (data.Length >= 2)
        {
            itemCode = data[1];
        }
        Debug.Log("PayResult: code:" + code + " itemCode:" + itemCode);

        if (code.Equals(PHONE_PAYMENT_SUCCESS))
        {
            Debug.Log("PayResult=Pay Success");
            if (OnNbPaySuccess != null)
            {
                OnNbPaySuccess();
            }
            else
            {
                //////91购买成功后并没有赋值初始化
                if (OnNbPayCancel != null) OnNbPayCancel();
                Debug.Log("pay success  is  null ");
            }

        }
        else if (code.Equals(PHONE_PAYMENT_FAILURE))
        {
            Debug.Log("PayResult= Pay Failure");
            if (OnNbPayFaild != null)
            {
                OnNbPayFaild();
            }
            else
            {
                if (OnNbPayCancel != null) OnNbPayCancel();
                Debug.Log("pay faild is null");
            }
        }
        else if (code.Equals(PHONE_LOGIN_FAILURE))
        {
            if (OnNbPayCancel != null) OnNbPayCancel();
            Debug.Log("eorror  data=" + code);
        }
        else if (code.Equals(PHONE_LOGIN_SUCCESS))
        {
            // Outside BeginScene, login success raises cancel first, then sets IsBuyToken before
            // sending the stored request, so pause codes during payment skip ndPause.
            if (Application.loadedLevelName != "BeginScene")
            {
                if (OnNbPayCancel != null) OnNbPayCancel();
                IsBuyToken = true;
                StartPayment(value, info, "-1");
            }


            Debug.Log("login SUCCESS ");
            // In BeginScene, login success shows the story module only if a handler is attached to
            // OnNbPayCancel.
            if (OnNbPayCancel != null && Application.loadedLevelName == "BeginScene")
            {
                StoryModule.instance.show();
            }
        }
        else if (code.Equals(PHONE_LOGIN_FAILURE))
        {
            OnNbPayCancel();
        }
    }

    public void AutoRotateScreen(string str)
    {
        // Re-enables portrait autorotation, which GameBack and OnPauseShowPage turn off; the
        // string is ignored.
        Screen.autorotateToPortrait = true;
    }

    public void GameBack(string game)
    {
        Debug.Log("GameBack=" + game);
        // Clearing IsBuyToken lets later pause codes call ndPause again. The screen is locked to
        // landscape-right before cancel is raised.
        IsBuyToken = false;
        Screen.orientation = ScreenOrientation.LandscapeRight;
        Screen.autorotateToPortrait = false;
        if (OnNbPayCancel != null)
        {
            OnNbPayCancel();
        }
    }

    public void CloseGame(string str)
    {
        // Quits whatever the string holds.
        Application.Quit();
    }

    public void CanBeginScene(string str)
    {
        Debug.Log("91 sdk callback   beginScene");
        // Starts a Java login and shows the story module at once, without waiting for the login
        // result.
        CallAndroidMethod("ndLogin");
        VelteLix.StoryModule.instance.show();
    }

    public void ShowExitZHGame()
    {
        // Each of these wrappers makes a zero-argument Java call. Any string Java returns is
        // discarded.
        CallAndroidMethod("ndExit");
    }

    public void ShowNbToolBar()
    {
        CallAndroidMethod("ndShowToolbar");
    }

    public void HideNbToolBar()
    {
        CallAndroidMethod("ndHideToolbar");
    }

    public void RecycleToolBar()
    {
        CallAndroidMethod("recycleToolbar");
    }

    public void UIPause91UIPage()
    {
        // The foreground check's string result is read by CallAndroidMethod but not used here.
        CallAndroidMethod("isAppOnForeground");
    }

    public void PauseShow91PageOnGame(string str)
    {
        CallAndroidMethod("ndPause");
    }

    public void ItsLog(string log)
    {
        // Numbers each forwarded log line with the running call count.
        index++;
        Debug.Log("log" + index + "=" + log);
    }
}
