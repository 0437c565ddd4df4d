// The game's player group lookup: asks the get_group route once for the player's test group and
// hands its id to every GetId caller; a failed request falls back to the default group "0".
using System;
using System.Collections.Generic;

public class UserGroup
{
    private const string DefaultGroup = "0";

    private readonly string mSessionId;
    private readonly string mHybridId;
    private JSONLoader mLoader;
    private string mGroupId;
    /// <summary>
    /// Multicast list of callers waiting for the answer.
    /// </summary>
    private Action<string> mCallbacks;

    public UserGroup(string sessionId, string hybridId)
    {
        mSessionId = sessionId;
        mHybridId = hybridId;
    }

    public void GetId(Action<string> callback)
    {
        // Once known, the id is handed back synchronously without a request.
        if (mGroupId != null)
        {
            callback(mGroupId);
            return;
        }
        mCallbacks += callback;
        // A request is already in flight, so the callback only joins the waiting list.
        if (mLoader != null)
            return;
        IServiceContainer container = Locator.Container;
        IConfig config = container.Use<IConfig>();
        Dictionary<string, string> args = new Dictionary<string, string>();
        // Missing ids are sent as empty strings.
        args["sq_session_id"] = mSessionId ?? string.Empty;
        args["user_id"] = mHybridId ?? string.Empty;
        mLoader = new JSONLoader(config.Factory);
        mLoader.OnComplete += OnLoaded;
        // Success and error share one handler, which tells them apart by the returned data.
        mLoader.OnError += OnLoaded;
        mLoader.Load(new JsonGameRequest(config.GetRouteURL(config.GroupRoute), args, container).ToWebRequest(), "GetGroup");
    }

    public void Uninit()
    {
        // Cancels any request in flight and drops the waiting callbacks without calling them; a
        // cached mGroupId is kept, so a later GetId returns it, or starts a new request if none
        // was cached.
        if (mLoader != null)
        {
            mLoader.OnComplete -= OnLoaded;
            mLoader.OnError -= OnLoaded;
            mLoader.Close();
            mLoader = null;
        }
        mCallbacks = null;
    }

    private void OnLoaded(RequestLoader loader)
    {
        // Reads the loader field rather than the loader argument.
        AJSValue data = mLoader.Data;
        if (data != null && data.IsObject && data.HasProperty("group"))
            mGroupId = data.GetProperty("group").IsString ? data.GetProperty("group").AsString : data.GetProperty("group").AsInt.ToString();
        else
        {
            DebugLogs.D.LogWarning("Common", "get_group failed, default group: " + mLoader.ErrorMessage);
            mGroupId = DefaultGroup;
        }
        // The callbacks are copied before Uninit clears them; Uninit also detaches and closes the
        // loader, so a callback that calls GetId gets the cached id.
        Action<string> callbacks = mCallbacks;
        Uninit();
        if (callbacks != null)
            callbacks(mGroupId);
    }
}
