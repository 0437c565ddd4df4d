/*
 * Sends the ad-reward request. Call turns a string dictionary into a JSON game request for the
 * configured ad-reward route and queues itself. When the queue starts the task, a JSONLoader loads
 * that request. On success the response is stored as Data and completion is signalled; on error
 * the task is cancelled.
 */
using System.Collections.Generic;
using Network.WebRequestBridge;
using UnityEngine;
using Garsatia.Core.Config;

public class AdRewardServiceCall : AServiceCall
{
    private JSONLoader _loader;
    private AWebRequest _request;
    private AJSValue _receivedData;
    
    public AdRewardServiceCall(IServiceContainer container) : base(container) { }
    
    public override void Call(object data)
    {
        // The argument must be a Dictionary<string, string>; any other type makes this cast throw
        // before a request exists.
        var paramsAdReward = (Dictionary<string, string>)data;

        var config = _container.Use<IConfig>();
        var routeVariable = _container.Use<IConfig>().AdRewardRoute;
        var urlAdReward = config.GetRouteURL(routeVariable);

        //build request
	    _request = new JsonGameRequest(urlAdReward, paramsAdReward, _container).ToWebRequest();

        base.Call(data);
    }
    
    public override CustomService ServiceId { get { return CustomService.AdReward; } }

    public override void Start()
    {
        base.Start();

        _loader = new JSONLoader(_container.Use<IConfig>().Factory);
        _loader.OnComplete += OnLoaderComplete;
        _loader.OnError += OnLoaderError;
        _loader.Load(_request, MessageAttribute.GetMessageByEnum(CustomService.AdReward));
    }

    public override AJSValue Data { get { return _receivedData; } }

    public override void Stop() { }

    public override void Dispose()
    {
        _loader.OnComplete -= OnLoaderComplete;
        _loader.OnError -= OnLoaderError;
    }

    /// <summary>
    /// Handlers are detached here as well as in Dispose, and Data is set before CallComplete so
    /// listeners can read the response.
    /// </summary>
    private void OnLoaderComplete(RequestLoader loader)
    {
        _loader.OnComplete -= OnLoaderComplete;
        _loader.OnError -= OnLoaderError;
        _receivedData = _loader.Data;
        CallComplete();
    }

    private void OnLoaderError(RequestLoader loader)
    {
        CallCancel();
    }
}
