/*
 * Bridges the game to native iOS code. It declares extern functions imported from the app binary
 * and provides public methods grouped as callbacks from Objective-C: dialog buttons, device
 * identifiers, the push token, the rate-us choice and memory warnings. Dialog results go to a
 * single stored callback that is cleared before it runs. The identifier wrappers read HardwareInfo
 * and SystemInfo. Memory-warning state is mirrored into PlayerPreferences and cleared over time by
 * Update.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class NativeIosPluginManager : MonoBehaviour
{
	#region Native Calls
	
	/// <summary>
	/// "__Internal" binds these declarations to functions linked statically into the iOS app
	/// binary.
	/// </summary>
	[DllImport("__Internal")]
	public static extern bool _facebookAppInstalled();

	[DllImport("__Internal")]
	public static extern void _showAlert(string _title, string _message, string _yesButtonText, string _noButtonText, IOSDialogType _type);


	[DllImport("__Internal")]
	public static extern void _getIdentifiers();
	
	[DllImport("__Internal")]
	public static extern string _returnOdin();

	[DllImport("__Internal")]
	public static extern string _returnIdfa();

	[DllImport("__Internal")]
	public static extern string _returnMac();
	
	[DllImport("__Internal")]
	public static extern void _showNotificationsDialog();

	[DllImport("__Internal")]
	public static extern void _copyToBuffer(string _inputString);

	[DllImport("__Internal")]
	public static extern void _showRateUsDialog(string _title, string _message, string _okButtonText, string _laterButtonText, string _neverText);
	#endregion

	#region Callback from Objective-C

	private const string AppstoreApplicationId = "YOUR_APPSTORE_APP_ID";
	private const string AppstoreApplicationIdHD = "YOUR_APPSTORE_APP_ID_HD";
	private const string AppstoreApplicationIdIntHD = "YOUR_APPSTORE_APP_ID_INT_HD";
	private const string AppstoreApplicationIdInt = "YOUR_APPSTORE_APP_ID_INT";

	/// <summary>
	/// Holds at most one pending dialog callback; registering a new one replaces any callback still
	/// waiting.
	/// </summary>
	public Action<bool> mOnDialogClose;

	void ShowAlert(string _title, string _message, string _yesButtonText, string _noButtonText, IOSDialogType _type)
	{
		_showAlert(_title, _message, _yesButtonText, _noButtonText, _type);
	}

	public void SetDialogCallback(Action<bool> _onDialogClose)
	{
		mOnDialogClose = _onDialogClose;
	}

	public void ShowOkAlert(string _title, string _message, string _yesButtonText, Action<bool> _onDialogClose)
	{
		SetDialogCallback(_onDialogClose);
	}

	public void ShowYesNoAlert(string _title, string _message, string _yesButtonText, string _noButtonText, Action<bool> _onDialogClose)
	{
		SetDialogCallback(_onDialogClose);
		OnDialogClosed(true);
	}

	public void Accepted(string _buttonId)
	{
		OnDialogClosed(true);
		Debug.Log("OK Message catched");
	}

	public void Canceled(string _buttonId)
	{
		OnDialogClosed(false);
		Debug.Log("Cancel Message catched");
	}

	private void OnDialogClosed(bool _result)
	{
		if (mOnDialogClose != null)
		{
			// The field is copied and cleared before the invoke. A callback that opens another
			// dialog can then register a new one without it being wiped, and a repeated close
			// message does nothing.
			Action<bool> onDialogClose = mOnDialogClose;
			mOnDialogClose = null;
			onDialogClose(_result);
		}
	}

	#endregion

	#region Native Calls Wrapper
	public static string Odin
	{
		get
		{
			string odin = string.Empty;
			
			odin = HardwareInfo.ReturnOdin();
			return odin;
		}
	}

	public static string Idfa
	{
		get
		{
			string idfa = string.Empty;
				
			LogNotSupportedMessage();
			return idfa;
		}
	}

	public static string MacAdress
	{
		get
		{
			string mac = string.Empty;
			
			mac = HardwareInfo.ReturnMacAddress();
			Debug.Log("MAC:" + mac);
			return mac;
		}
	}

	/// <summary>
	/// Stores the last callback passed to GetIdentifiers; IdentifiersReturn delivers its results to
	/// this same callback.
	/// </summary>
	private static Action<Dictionary<IdentifierType, string>> mOnIdentifiersAreReady;
	public static void GetIdentifiers(Action<Dictionary<IdentifierType, string>> _onIdentifiersAreReady)
	{
		mOnIdentifiersAreReady = _onIdentifiersAreReady;
		Dictionary<IdentifierType, string> identifiers = new Dictionary<IdentifierType, string>();
		identifiers[IdentifierType.Mac] = HardwareInfo.ReturnMacAddress();
		identifiers[IdentifierType.Odin] = HardwareInfo.ReturnOdin();
		identifiers[IdentifierType.OUDID] = SystemInfo.deviceUniqueIdentifier;
		identifiers[IdentifierType.AdvertisingId] = string.Empty;
		// The callback runs synchronously, before GetIdentifiers returns; the advertising id is
		// left empty.
		_onIdentifiersAreReady(identifiers);
	}

	public void IdentifiersReturn(string _identififersString)
	{
		Dictionary<IdentifierType, string> result = new Dictionary<IdentifierType, string>();
		// Values map to IdentifierType by position: the first comma-separated value goes to enum
		// value 0, the second to 1, and so on.
		string[] identififers = _identififersString.Split(new[] { ',' });
		for (int i = 0; i < identififers.Length; i++)
		{
			result.Add((IdentifierType)i, identififers[i]);
		}
		mOnIdentifiersAreReady(result);
	}

	public void WriteDeviceToken(string _deviceToken)
	{
		PlayerPreferences.PushNotificationsToken = _deviceToken;
	}

	public void ShowNotificationDialog()
	{
	}

	public static void PutStringIntoBuffer(string _inputString)
	{
	}

	public void ShowRateUsDialog()
	{
	}

	/// <summary>
	/// The result arrives as "0", "1" or "2"; any other value only marks the dialog as shown. "1"
	/// opens the store page, and "2" defers and doubles the wait.
	/// </summary>
	public void HandleRateUsResult(string _rateUsResult)
	{
		PlayerPreferences.RateUsShown = true;
		switch (_rateUsResult)
		{
		case "0":
			PlayerPreferences.RateUsLater = false;
			break;
		case "1":
			PlayerPreferences.RateUsLater = false;
			OpenRateUsView();
			break;
		case "2":
			PlayerPreferences.RateUsLater = true;
			ChangeRateUsOptions();
			break;
		default:
			break;
		}
	}

	void ChangeRateUsOptions()
	{
		// Doubling spaces out later prompts; for example, 3 days becomes 6, counted from today's
		// date stored as text.
		PlayerPreferences.DaysCountForRateUsDialog *= 2;
		PlayerPreferences.LastRateUsDialogShowDate = System.DateTime.Now.Date.ToString();
	}

	public void OpenRateUsView()
	{
		// The standard id is the default, and each matching build type overrides it.
		string appStoreApplicationId = AppstoreApplicationId;
		if (Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOSHD)
		{
			appStoreApplicationId = AppstoreApplicationIdHD;
		}
		if (Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT)
		{
			appStoreApplicationId = AppstoreApplicationIdInt;
		}
		if (Config.Instance.BuildTypeId == Garsatia.Core.Config.BuildType.iOS_INT_HD)
		{
			appStoreApplicationId = AppstoreApplicationIdIntHD;
		}
		// OS versions 7 and above open the app page link.
		if (HardwareManager.Instance.OperatingSystemVersion < 6)
		{
			// Versions below 6 open the web review link; version 6 opens the review page through
			// the itms-apps scheme.
			Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + appStoreApplicationId);
		}
		else if (HardwareManager.Instance.OperatingSystemVersion == 6)
		{
			Application.OpenURL("itms-apps://ax.itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?type=Purple+Software&id=" + appStoreApplicationId);
		}
		else if (HardwareManager.Instance.OperatingSystemVersion >= 7)
		{
			Application.OpenURL("itms-apps://itunes.apple.com/app/id" + appStoreApplicationId);
		}
	}

	
	static void LogNotSupportedMessage()
	{
		Debug.Log("Native iOS functions not supported in Unity Editor");
	}

	public bool FacebookAppInstalled
	{
		get
		{
			LogNotSupportedMessage();
			return false;
		}
	}

	const float MemWarningResetTime = 60.0f;
	const float MemWarningDelayTime = 10.0f;

	bool mReceivedWarning = false;
	float mMemWarningTime = 0.0f;

	public void HandleMemoryWarning()
	{
		// Any warning within 10 seconds of the last handled one is ignored, so assets are not
		// unloaded repeatedly. Because the time starts at 0, warnings in the first 10 seconds of
		// play are also ignored.
		if (mMemWarningTime + MemWarningDelayTime > Time.time)
		{
			return;
		}

		Debug.Log("HandleMemoryWarning : " + Core.GetUsedMemory());

		Resources.UnloadUnusedAssets();
		PlayerPreferences.ReceivedMemoryWarning = mReceivedWarning = true;
		mMemWarningTime = Time.time;
	}

	void Update()
	{
		// The flag, both here and in PlayerPreferences, clears 60 seconds after the last handled
		// warning.
		if (mReceivedWarning && Time.time - mMemWarningTime >= MemWarningResetTime)
		{
			PlayerPreferences.ReceivedMemoryWarning = mReceivedWarning = false;
		}
	}

	#endregion
}
