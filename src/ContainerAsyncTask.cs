/*
 * Base for queued tasks that finish asynchronously and resolve services from a container; priority
 * is zero and queue type is fixed.
 */
using System.Collections;
using System.Collections.Generic;

public abstract class ContainerAsyncTask : AAsyncTask, IContainerTask
{
    protected ContainerAsyncTask()
    {

    }

    public IServiceContainer Container
    {
        get;
        internal set;
    }

    public ContainerQueue Queue
    {
        get;
        internal set;
    }

    public override int Priority
    {
        get { return 0; }
    }

    public override void Stop()
    {
        // Cancel is raised before the callbacks are cleared.
        CallCancel();

        ClearCallbacks();
    }
    /// <summary>
    /// Not virtual, unlike ContainerTask, so async tasks stay Default.
    /// </summary>
    public QueueType QueueType
    {
        get { return global::QueueType.Default; }
    }
}
