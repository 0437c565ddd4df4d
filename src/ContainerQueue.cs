// Container task queue: a TaskQueue that hands each container task the
// service container and itself before the task runs.
public class ContainerQueue : TaskQueue
{
    private readonly IServiceContainer _container;

    public ContainerQueue(IServiceContainer container, int simultaneouslyRunningTasks = 1)
        : base(simultaneouslyRunningTasks)
    {
        _container = container;
    }

    /// <summary>Stops at once: the running tasks are stopped and the waiting ones dropped.</summary>
    public void ForceStop()
    {
        Clear();
    }

    public override void AddTask(ATask task, bool _start = false)
    {
        ContainerTask containerTask = task as ContainerTask;
        if (containerTask != null)
        {
            containerTask.Container = _container;
            containerTask.Queue = this;
        }
        ContainerAsyncTask asyncTask = task as ContainerAsyncTask;
        if (asyncTask != null)
        {
            asyncTask.Container = _container;
            asyncTask.Queue = this;
        }
        base.AddTask(task, _start);
    }
}
