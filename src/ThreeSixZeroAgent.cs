/*
 * Bridges the 360 channel SDK on Android. When that channel is active, Start keeps the object
 * across scenes and logs in. ThreeSixZeroPay and QuitSdk call into the current activity. PayResult
 * turns a "status&item" string into one of three static events and stores the item in
 * GameData.currentCode. On any other channel the object deactivates itself.
 */
using System;
using System.Collections.Generic;
using VelteLix;
using UnityEngine;

public class ThreeSixZeroAgent : MonoBehaviour
{
	private int index;
	
	public static event OnAppPaySuccess OnTSZPaySuccess;
	public static event OnAppPayFaild OnTSZPayFaild;
	public static event OnAppPayCanceled OnTSZPayCancel;
	
	private static Dictionary<string, int> pl;
	
	private void Start()
	{
		CommonFunction.getMobilePhoneType();
		// getMobilePhoneType runs before this check, so it runs on every channel.
		if (GlobalPlayerInfo.instance.payChannel != IAPPlugin.ThreehundredAndSixty)
		{
			gameObject.SetActive(false);
			return;
		}
		DontDestroyOnLoad(gameObject);
		LoginSdk();
		VelteLix.StoryModule.instance.show();
	}

	private string CallAndroidMethod(string functionName, params string[] values)
	{
		// Off Android nothing is called and an empty string is returned.
		if (!VelteLix.GameConstants.StartAndroid)
		{
			return string.Empty;
		}
		Debug.Log("CallAndroidMethod : " + functionName);
		string text = string.Empty;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// Only the zero-argument call reads a string result; calls with arguments return
				// empty, and more than three values call nothing.
				switch (values.Length)
				{
				case 0:
					text = androidJavaObject.Call<string>(functionName, new object[]
					{
					});
					break;
				case 1:
					androidJavaObject.Call(functionName, new object[]
					{
						values[0]
					});
					break;
				case 2:
					androidJavaObject.Call(functionName, new object[]
					{
						values[0],
						values[1]
					});
					break;
				case 3:
					androidJavaObject.Call(functionName, new object[]
					{
						values[0],
						values[1],
						values[2]
					});
					break;
				}
			}
		}
		return text;
	}

	public void ThreeSixZeroPay(string moneys)
	{
		// For example "5" becomes "500", sent with "-1" as the second argument; a non-numeric
		// amount throws here.
		string value = (int.Parse(moneys) * 100).ToString();
		CallAndroidMethod("unityCallSdkPayment", new string[] { value, "-1" });
	}

	public void LoginSdk()
	{
		CallAndroidMethod("unityCallSdkLogin", new string[0]);
	}

	public void QuitSdk()
	{
		CallAndroidMethod("unityCallSdkQuit", new string[0]);
	}

	private void GameQuit(string code)
	{
		// The code argument is ignored.
		Application.Quit();
	}

	private void PayResult(string code)
	{
		// "2000&item" gives code "2000" and item "item". Without an '&' the item stays empty, and
		// codes other than 2000, 4000 and 3000 are only logged.
		string[] array = code.Split('&');
		string text = string.Empty;
		code = array[0];
		if (array.Length >= 2)
		{
			text = array[1];
		}
		Debug.Log("PayResult: code:" + code + " itemCode:" + text);
		VelteLix.GameData.currentCode = text;
		switch (code)
		{
		case "2000":
			if (OnTSZPaySuccess != null)
			{
				OnTSZPaySuccess();
			}
			break;
		case "4000":
			if (OnTSZPayFaild != null)
			{
				OnTSZPayFaild();
			}
			break;
		case "3000":
			if (OnTSZPayCancel != null)
			{
				OnTSZPayCancel();
			}
			break;
		}
	}

	private void GameBack(string game)
	{
		// Returning from the SDK is reported to subscribers as a cancel.
		if (OnTSZPayCancel != null)
		{
			OnTSZPayCancel();
		}
	}

	public void ItsLog(string log)
	{
		// The counter numbers each forwarded log line in order.
		this.index++;
		Debug.Log("log" + this.index + "=" + log);
	}
}
