using System;

/// <summary>
/// A map tool the tool manager switches between: it takes a target, gets the clicks on map objects
/// and is confirmed or cancelled.
/// </summary>
public abstract class AToolBase
{
    protected readonly IServiceContainer _container;

    protected AToolBase(IServiceContainer container)
    {
        _container = container;
    }

    public event Action<bool> OnToolDone;

    public abstract string Name { get; }
    public abstract bool CancelsWhenDisabled { get; }
    public abstract bool CapturedDrag { get; }
    public virtual bool IsConfirmReady { get { return true; } }

    public abstract void SetTarget(object target);
    public abstract void ResetTarget();
    public abstract void OnClick(MouseProxyEvent e);
    public abstract void OnRelease(MouseProxyEvent e);
    public abstract bool Confirm();
    public abstract void Cancel();

    public virtual void AdditionalAction(AdditionalAction action)
    {
    }

    protected void ToolDone(bool value)
    {
        if (OnToolDone != null)
            OnToolDone(value);
    }
}
