/// <summary>
/// Base for synchronous queued tasks that resolve services from a container; priority is zero, and
/// subclasses may override the Default queue type.
/// </summary>
public abstract class ContainerTask : ATask, IContainerTask
{
    protected ContainerTask()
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

    public virtual QueueType QueueType
    {
        get { return global::QueueType.Default; }
    }
}
