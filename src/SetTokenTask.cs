// The game's push-token upload: sends the stored push notification token to the set_token route.
using System.Collections.Generic;
using Network.WebRequestBridge;

public class SetTokenTask : AAsyncTask
{
    private readonly JSONLoader mLoader;
    private AWebRequest mRequest;

    public SetTokenTask(JSONLoader loader)
    {
        mLoader = loader;
    }

    public void CreateSetTokenRequest(IServiceContainer container)
    {
        IConfig config = container.Use<IConfig>();
        Dictionary<string, string> args = new Dictionary<string, string>();
        // With no stored token, an empty string is sent.
        args["token"] = PlayerPreferences.PushNotificationsToken ?? string.Empty;
        // This must run before Start, because Start loads mRequest.
        mRequest = new JsonGameRequest(config.GetRouteURL(config.TokenRoute), args, container).ToWebRequest();
    }

    public override void Start()
    {
        base.Start();
        // Success and failure both finish the task; a failed upload is only logged.
        mLoader.OnComplete += Finish;
        mLoader.OnError += Finish;
        mLoader.Load(mRequest, "SetToken");
    }

    public override void Stop()
    {
        // Stop only closes the loader; this task's handlers stay attached to it.
        mLoader.Close();
    }

    private void Finish(RequestLoader loader)
    {
        // The handlers are removed first, so later loads on a shared loader do not call this task
        // again.
        mLoader.OnComplete -= Finish;
        mLoader.OnError -= Finish;
        if (!string.IsNullOrEmpty(loader.ErrorMessage))
            DebugLogs.D.LogWarning("Push", "SetToken failed: " + loader.ErrorMessage);
        CallComplete();
    }
}
