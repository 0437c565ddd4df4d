// Boot placeholder task: holds a loading step open until Stop (done) or
// Cancel.
public class InitializingTask : AAsyncTask
{
    public override void Stop()
    {
        CallComplete();
    }
}
