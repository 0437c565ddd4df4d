/*
 * Generic service call for a fixed service id and URL. Call wraps the caller's object, if any, as
 * one JSON field named params on a game request, then queues itself. Start loads that request with
 * a JSONLoader whose message name comes from the service id's MessageAttribute. On success the
 * response is stored as Data and completion is signalled. On error the URL and the serialized
 * params are logged and the task is cancelled.
 */
using System;
using Network.WebRequestBridge;

public class CommonServiceCall : AServiceCall
{
    private JSONLoader _loader;
    private AWebRequest _request;
    private AJSValue _receivedData;
    private readonly CustomService _serviceId;
    private readonly string _serviceUrl;
    /// <summary>
    /// Kept after Call so the error log can serialize exactly what was sent.
    /// </summary>
    private object _params = null;

    public CommonServiceCall(CustomService serviceId, string serviceUrl, IServiceContainer container):base(container)
    {
        _serviceId = serviceId;
        _serviceUrl = serviceUrl;
    }

    public override void Call(object data)
    {
        //build request
        var request = new JsonGameRequest(_serviceUrl, null, _container);
        _params = data;
        // A null argument sends the request with no params field at all.
        if (_params != null)
        {
            request.AddField(new HTTPJson("params", _params));
        }
        _request = request.ToWebRequest();

        base.Call(data);
    }

    public override CustomService ServiceId{get{return _serviceId;}}

    public override void Start()
    {
        base.Start();
        _loader = new JSONLoader(_container.Use<IConfig>().Factory);
        _loader.OnComplete += OnLoaderComplete;
        _loader.OnError += OnLoaderError;
        _loader.Load(_request, MessageAttribute.GetMessageByEnum(_serviceId));
    }

    public override AJSValue Data{get{return _receivedData;}}

    public override void Stop(){}

    public override void Dispose()
    {
        _loader.OnComplete -= OnLoaderComplete;
        _loader.OnError -= OnLoaderError;
    }

    private void OnLoaderComplete(RequestLoader loader)
    {
        // Handlers are detached before the response is stored, so a late loader event cannot run
        // these callbacks again.
        _loader.OnComplete -= OnLoaderComplete;
        _loader.OnError -= OnLoaderError;
        _receivedData = _loader.Data;
        CallComplete();
    }
    /// <summary>
    /// Logs message, code, URL and params before cancelling, which gives the queue's cancel
    /// listeners the logged context.
    /// </summary>
    private void OnLoaderError(RequestLoader loader)
    {
        DebugLogs.D.LogError("Request",String.Format("Message: {0}. ErrorCode: {1}. Ulr: {2} " + "Params:{3}", loader.ErrorMessage, loader.ErrorCode, _serviceUrl, Utils.JsonUtils.Serialize(_params)));
        CallCancel();
    }
}
