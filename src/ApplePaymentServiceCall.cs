/*
 * Sends a purchase receipt and the player's level as a POST form to the payment service URL, then
 * exposes the parsed JSON reply through Data. Call must run before Start, because Start reads the
 * URL and form that Call stores in mRequest. When loading finishes, the reply is stored and
 * completion is signalled; a load error signals cancel instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ApplePaymentServiceCall : AServiceCall
{
	private JSONLoader mLoader;
	private RequestParams mRequest;
	private IJSValue mReceivedData;

	public ApplePaymentServiceCall()
	{
	}

	public override void Call(object _data)
	{
		// _data is cast straight to string as the receipt. Level is sent as "0" when no player is
		// known yet.
		Dictionary<string, string> postData = new Dictionary<string, string>
		{
			{"receipt", (string)_data},
			{"level", UserEventLog.Player == null? "0" : UserEventLog.Player.Level.ToString()}
		};
		mRequest = new JsonGameRequest(Config.Instance.SERVICE_PAYMENT_URL, postData).ToWebRequest();
		
		base.Call(_data);
	}

	public override string ServiceId
	{
		get
		{
			return "payment";
		}
	}

	public override void Start()
	{
		mLoader = new JSONLoader();
		mLoader.OnComplete += OnLoaderComplete;
		mLoader.OnError += OnLoaderError;

		mLoader.Load(new WWW(mRequest.mURL, mRequest.mForm));
	}

	public override IJSValue Data
	{
		get
		{
			return mReceivedData;
		}
	}

	public override void Stop()
	{
	}

	public override void Dispose()
	{
		mLoader.OnComplete -= OnLoaderComplete;
		mLoader.OnError -= OnLoaderError;
	}

	private void OnLoaderComplete()
	{
		mLoader.OnComplete -= OnLoaderComplete;
		mLoader.OnError -= OnLoaderError;
		mReceivedData = mLoader.Data;
		SendComplete();
	}

	private void OnLoaderError()
	{
		SendCancel();
	}
}
