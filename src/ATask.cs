// Task base: a unit of work a TaskQueue runs. A plain ATask is done when
// Start returns; an AAsyncTask is done when it calls CallComplete or CallCancel.
using System;

public abstract class ATask
{
    public event Action<ATask> OnComplete;
    public event Action<ATask> OnCancel;

    public virtual int Priority
    {
        get { return 0; }
    }

    public bool IsRunning { get; private set; }

    public bool IsFinished { get; private set; }

    public bool IsCancelled { get; private set; }

    internal virtual bool CompletesOnStart
    {
        get { return true; }
    }

    public virtual void Start()
    {
        IsRunning = true;
    }

    public virtual void Stop()
    {
    }

    public void Cancel()
    {
        CallCancel();
        Stop();
    }

    protected void CallComplete()
    {
        if (IsFinished)
            return;
        IsRunning = false;
        IsFinished = true;
        Action<ATask> handler = OnComplete;
        if (handler != null)
            handler(this);
    }

    protected void CallCancel()
    {
        if (IsFinished)
            return;
        IsRunning = false;
        IsFinished = true;
        IsCancelled = true;
        Action<ATask> handler = OnCancel;
        if (handler != null)
            handler(this);
    }

    protected void ClearCallbacks()
    {
        OnComplete = null;
        OnCancel = null;
    }

    internal void CompleteFromQueue()
    {
        CallComplete();
    }
}
