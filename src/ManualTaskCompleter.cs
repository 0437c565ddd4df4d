// Stand-in for the game's hand-completed task: stays in its queue until its owner calls Stop.
public class ManualTaskCompleter : AAsyncTask
{
    public override void Stop()
    {
        CallComplete();
    }
}
