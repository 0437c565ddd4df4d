// The game's call to its own server (init, batch, switch): loads one request through a JSONLoader.
// A reply calls CompleteHandler (success when the reply is a JSON value) and completes the task;
// a failed request cancels it.
using System;
using Network.WebRequestBridge;

public class ServerLoaderTask : AAsyncTask
{
    private readonly JSONLoader mLoader;
    private readonly AWebRequest mRequest;
    private readonly string mName;

    public Action<ServerLoaderTask, bool> CompleteHandler;

    public ServerLoaderTask(JSONLoader loader, AWebRequest request, string name)
    {
        mLoader = loader;
        mRequest = request;
        mName = name;
    }

    public JSONLoader Loader
    {
        get { return mLoader; }
    }

    public override void Start()
    {
        base.Start();
        mLoader.OnComplete += Finish;
        mLoader.OnError += OnError;
        mLoader.Load(mRequest, mName);
    }

    public override void Stop()
    {
        mLoader.Close();
        UnInit();
    }

    /// <summary>True when the reply is an object carrying "error_code" (its errorType) or "error".</summary>
    public bool HasErrors(out string description, out string errorType)
    {
        description = null;
        errorType = null;
        AJSValue data = mLoader.Data;
        if (data == null || !data.IsObject)
            return false;
        if (data.HasProperty("error_code"))
            errorType = data.GetProperty("error_code").AsString;
        if (data.HasProperty("message"))
            description = data.GetProperty("message").AsString;
        else if (data.HasProperty("error"))
            description = data.GetProperty("error").AsString;
        if (errorType != null || description != null)
            DebugLogs.D.LogWarning("Common", mName + " error: " + errorType + " " + description);
        return errorType != null || description != null;
    }

    private void UnInit()
    {
        mLoader.OnComplete -= Finish;
        mLoader.OnError -= OnError;
    }

    private void Finish(RequestLoader loader)
    {
        UnInit();
        Action<ServerLoaderTask, bool> handler = CompleteHandler;
        if (handler != null)
            handler(this, mLoader.Data != null && !mLoader.Data.IsNull);
        CallComplete();
    }

    private void OnError(RequestLoader loader)
    {
        DebugLogs.D.LogWarning("Common", string.Format("{0} failed: {1}", mName, mLoader.ErrorMessage));
        UnInit();
        CallCancel();
    }
}
