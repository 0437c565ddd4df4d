/*
 * Verifies a store purchase with the server. Call saves game data, takes the receipt plus optional
 * transaction and product ids, and adds player level and device identifiers. It posts them as a
 * JSON game request to the configured payment route and then queues itself. Start loads the
 * request. On success the response is stored as Data, completion is signalled and game data is
 * saved again with the flag true; on error the task is cancelled. Subclasses may extend completion
 * and read the stored transaction id.
 */
using System.Collections.Generic;
using UnityEngine;
using Garsatia.Core.Config;
using Network.WebRequestBridge;

public class PaymentServiceCall : AServiceCall
{
    private JSONLoader _loader;
    private AWebRequest _request;
    protected AJSValue _receivedData;
    /// <summary>
    /// Filled from the dictionary form of the argument; PaymentServiceCallWP reads it after
    /// completion.
    /// </summary>
    protected string transactionId;
    
	public PaymentServiceCall(IServiceContainer container) : base(container)
	{
	}
    
    public override void Call(object data)
    {
		_container.Use<IGameDataLoader>().SaveGameDataImmidiately(false);

        var config = _container.Use<IConfig>();
        string receipt;
	    string productId = null;

	    // A dictionary must contain a receipt key or the indexer throws, while transactionId and
	    // productId are optional; any other argument is cast to string and used as the receipt
	    // itself.
	    if (data is Dictionary<string, string>)
	    {
		    var paramDictionary = data as Dictionary<string, string>;

			receipt       = paramDictionary["receipt"];
			paramDictionary.TryGetValue("transactionId", out transactionId);
		    paramDictionary.TryGetValue("productId", out productId);
	    }
	    else
	    {
		    receipt = (string)data;
	    }

        var paramsPurchase = new Dictionary<string, string>
        {
            {"receipt", receipt},
            {"level", UserEventLog.Player != null ?  UserEventLog.Player.Level.ToString() : "0"}
        };

        paramsPurchase.Add("mac", _container.Use<IHardwareInfo>().ReturnMacAddress());

        paramsPurchase.Add("device_id", NativeAndroidProvider.AndroidDeviceId);
        // Amazon builds send no advertisement_id; every other platform does.
        if (_container.Use<IConfig>().PlatformId != Garsatia.Core.Config.RunPlatform.Amazon)
        {
            paramsPurchase.Add("advertisement_id", NativeAndroidProvider.AdvertisingId);
        }

        if (!string.IsNullOrEmpty(transactionId))
        {
            paramsPurchase.Add("transaction_id", transactionId);
        }

        // productId is sent only on Wp and Wp_INT builds, and only when one was given.
        if (config.BuildTypeId == Garsatia.Core.Config.BuildType.Wp_INT || config.BuildTypeId == Garsatia.Core.Config.BuildType.Wp)
        {
            if (!string.IsNullOrEmpty(productId))
            {
                paramsPurchase.Add("productId", productId);
            }
        }

	    var urlPurchase = config.GetRouteURL(config.PaymentRoute);

        //build request
        _request = new JsonGameRequest(urlPurchase, paramsPurchase, _container).ToWebRequest();

        base.Call(data);
    }

    public override CustomService ServiceId { get { return CustomService.Payment; } }
    
    public override void Start()
    {
        base.Start();
        _loader = new JSONLoader(_container.Use<IConfig>().Factory);
        _loader.OnComplete += OnLoaderComplete;
        _loader.OnError += OnLoaderError;
		// The loader gets a fixed message name here, not one derived from ServiceId.
		_loader.Load(_request, "ApplePaymentServiceCall");
    }

    public override AJSValue Data { get { return _receivedData; } }

    public override void Stop() { }
	  
	public override void Dispose()
    {
        // The guard covers a call disposed before Start created the loader.
        if (_loader == null)
        {
            return;
        }
        _loader.OnComplete -= OnLoaderComplete;
        _loader.OnError -= OnLoaderError;
    }

    /// <summary>
    /// Completion listeners run before the second save.
    /// </summary>
    protected virtual void OnLoaderComplete(RequestLoader loader)
    {
        _loader.OnComplete -= OnLoaderComplete;
        _loader.OnError -= OnLoaderError;
        _receivedData = _loader.Data;
        CallComplete();
		_container.Use<IGameDataLoader>().SaveGameDataImmidiately(true);
    }

    private void OnLoaderError(RequestLoader loader)
    {
        CallCancel();
    }
}
