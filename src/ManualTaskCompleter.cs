// Hand-completed task: stays in its queue until its owner calls Stop (a Stop
// that comes before the queue starts it completes it on its start).
public class ManualTaskCompleter : AAsyncTask
{
    private bool mStopped;

    public override void Start()
    {
        base.Start();
        if (mStopped)
            CallComplete();
    }

    public override void Stop()
    {
        mStopped = true;
        if (IsRunning)
            CallComplete();
    }
}
