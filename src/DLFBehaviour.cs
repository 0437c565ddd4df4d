/*
 * Base behaviour that disposes itself when the app reloads: Awake subscribes to OnReloadApp, and
 * disposal unsubscribes through the overridable DisposeBehaviour hook.
 */
using System;

public class DLFBehaviour : ServiceBaseMonoBehaviour
{
    protected virtual void Awake()
    {
        Locator.Updater.OnReloadApp += OnReloadApp;
    }

    private void OnReloadApp(object o, EventArgs e)
    {
        if (!IsDisposed)
            Dispose();
    }

    protected override void OnDispose()
    {
        DisposeBehaviour();
        base.OnDispose();
    }

    protected virtual void DisposeBehaviour()
    {
        if (Locator.Updater != null)
            Locator.Updater.OnReloadApp -= OnReloadApp;
    }
}
