using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Reads the server status: GETs the config's status URL, hands the reply to Config.Initialize
/// (routes, CDN and batch settings) and reports whether the server can be played on. Core builds
/// it with the dialog manager and listens to ServerStateChecked; the container task builds it bare
/// and listens to OnServerStateChecked. A failed request or an unreadable reply raises OnError.
/// </summary>
public class ServerAndVersionChecker : IServiceBase
{
    private Runner mRunner;

    public event Action<string> OnError;
    public event Action<bool> ServerStateChecked;

    public event Action<bool> OnServerStateChecked
    {
        add { ServerStateChecked += value; }
        remove { ServerStateChecked -= value; }
    }

    public ServerAndVersionChecker()
    {
    }

    /// <summary>The old form: the dialogs go through Locator, so the manager is not kept.</summary>
    public ServerAndVersionChecker(INativeDialogManager dialogManager)
    {
    }

    public bool IsDisposed { get; private set; }

    public void SetContainer(IServiceContainer container)
    {
    }

    public void OnContainerSet()
    {
    }

    public void Check()
    {
        Uninit();
        mRunner = new GameObject("ServerAndVersionChecker").AddComponent<Runner>();
        mRunner.StartCoroutine(Request(Config.Instance.SERVER_STATUS_API_URL));
    }

    public void Uninit()
    {
        if (mRunner != null)
            UnityEngine.Object.Destroy(mRunner.gameObject);
        mRunner = null;
    }

    private IEnumerator Request(string url)
    {
        DebugLogs.D.Log("Loading", "Server check: " + url);
        WWW www = new WWW(url);
        yield return www;
        Uninit();
        if (!string.IsNullOrEmpty(www.error))
        {
            Fail("Server check failed: " + www.error);
            yield break;
        }
        AJSValue status;
        try
        {
            status = new JSCoreFactory.JSON().ToValue(www.text);
            Config.Instance.Initialize(status);
        }
        catch (Exception e)
        {
            Fail("Server status unreadable: " + e.Message);
            yield break;
        }
        DebugLogs.D.Log("Loading", "Server check done: " + Config.Instance.AppURL);
        if (ServerStateChecked != null)
            ServerStateChecked(true);
    }

    private void Fail(string message)
    {
        DebugLogs.D.LogError("Loading", message);
        if (OnError != null)
            OnError(message);
    }

    /// <summary>Hosts the request's coroutine.</summary>
    private class Runner : MonoBehaviour
    {
    }
}
