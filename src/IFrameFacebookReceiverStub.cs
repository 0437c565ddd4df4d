/*
 * Implements IiFrameFacebookReceiver on top of ServiceBase with two getters that return values and
 * every other property accessor and method throwing NotImplementedException. The FirstOrReturning
 * getter reads PlayerPreferences.AppFirstStart on each call. FrameStartSentTime reads as zero.
 * OnIFrameParams is a field-like event that no code in this class raises. Callers can subscribe to
 * that event and read those two getters, but any other call fails at run time, including assigning
 * a callback property.
 */
using System;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using UnityEngine;

public class IFrameFacebookReceiverStub : ServiceBase, IiFrameFacebookReceiver {

	/// <summary>
	/// Sets no fields, because no member of this class reads instance state.
	/// </summary>
	public IFrameFacebookReceiverStub() { }

	#region stub - invokable actions

	/// <summary>
	/// Adding and removing handlers works as for any field-like event. No method here invokes it,
	/// so handlers attached to this object are never called by it.
	/// </summary>
	public event Action<Dictionary<string, object>> OnIFrameParams;

	#endregion

	#region not supportaded yet

	/// <summary>
	/// Both accessors throw, so assigning a handler fails as well as reading one. The same holds
	/// for every callback property below.
	/// </summary>
	public Action<bool, bool> OnAuthenticatePlayerComplete {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public Action<List<IUserProfile>> OnFriendsLoaded {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public Action<CurrencyVO> OnCurrencyLoaded {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public Action<string> OnPurchaseCallback {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public Action<LoginData> OnLoginDataRecieved {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Throws before reading its argument, so a null, empty or malformed string gives the same
	/// result. This applies to every incoming-message method in this class.
	/// </summary>
	public void OnFriendsReceived (string _stringImplementationOfFriendsArray)
	{
		throw new NotImplementedException ();
	}

	public void InvokeFriendsLoaded (List<IUserProfile> _profiles)
	{
		throw new NotImplementedException ();
	}

	public void OnAuthenticationComplete (string _result)
	{
		throw new NotImplementedException ();
	}

	public void ParseFriends (string _inputString)
	{
		throw new NotImplementedException ();
	}

	public Action<string[]> OnFriendsInviteCallback {
		get {
			throw new NotImplementedException();
		}
		
		set {
			throw new System.NotImplementedException();
		}
	}
	
	#endregion

	#region stub - getters

	public Action<AdRewardData> OnAdRewardRecieved {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public Action<List<PricepointVO>> OnPricepointsLoaded {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public Action<string> OnStatusUrl {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}
	/// <summary>
	/// Has only a getter, and it throws, so the parameters that OnIFrameParams would carry cannot
	/// be read back through this property either.
	/// </summary>
	public Dictionary<string, object> IFrameParams {
		get {
			throw new NotImplementedException();
		}
	}

	public string UnityPlayerVersion {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public string BrowserName {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	public string BrowserVersion {
		get {
			throw new NotImplementedException();
		}
		set {
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Passes PlayerPreferences.AppFirstStart straight through on each read, so it reflects that
	/// setting at the moment of the call. Assigning throws.
	/// </summary>
	public string FirstOrReturning {
		get {
			return PlayerPreferences.AppFirstStart;
		}
		set {
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Always reads as 0. A caller that subtracts it from a current time gets that current time
	/// back unchanged, for example 12.5 - 0 = 12.5.
	/// </summary>
	public float FrameStartSentTime {
		get {
			return 0;
		}
		set {
			throw new NotImplementedException();
		}
	}

	#endregion

	#region stub - recieved from outside

	public void OnConvertionInfoReceived (string convertionInfo)
	{
		throw new NotImplementedException ();
	}

	public void OnCurrencyReceived (string currencyData)
	{
		throw new NotImplementedException ();
	}

	public void OnAdRewardReceived (string dataJson)
	{
		throw new NotImplementedException ();
	}

	public void OnPricepointsReceived (string dataJson)
	{
		throw new NotImplementedException ();
	}

	public void OnPurchaseReceived (string purchaseData)
	{
		throw new NotImplementedException ();
	}

	public void InvokeFriendsInviteCallback (string responseJson)
	{
		throw new NotImplementedException ();
	}

	
	public void OnFreeGiftClick (string argsJSON)
	{
		throw new NotImplementedException ();
	}
	
	public void OnReceiveFreeGiftClick (string argsJSON)
	{
		throw new NotImplementedException ();
	}
	
	public void OnInviteFriends (string argsJSON)
	{
		throw new NotImplementedException ();
	}

	public void OnAddCurrencyClick (string argsJSON)
	{
		throw new NotImplementedException ();
	}
	
	public void OnLanguageSelected (string locale)
	{
		throw new NotImplementedException ();
	}
	
	public void OnIFrameParamsReceived (string hashJSON)
	{
		throw new NotImplementedException ();
	}

	public void OnStatusUrlReceived (string url)
	{
		throw new NotImplementedException ();
	}

	public void OnVersionReceived (string str)
	{
		throw new NotImplementedException ();
	}

	public void RequestsAdded (string argsJSON)
	{
		throw new NotImplementedException ();
	}

	/// <summary>
	/// Throws before storing or calling callback, so the callback passed in is never invoked by
	/// this object.
	/// </summary>
	public void PrepareOnFriendsInviteCallback (string[] friendIds, Action<string[]> callback)
	{
		throw new NotImplementedException ();
	}

	#endregion
}
