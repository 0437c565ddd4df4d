// Asynchronous task base: stays running after Start until it calls
// CallComplete or CallCancel.
public abstract class AAsyncTask : ATask
{
    internal override bool CompletesOnStart
    {
        get { return false; }
    }
}
