/// <summary>
/// Event carrying a task; Clone returns a new event sharing the same task, and ToString names the
/// task's type.
/// </summary>
public class TaskQueueEvent : IClonable<TaskQueueEvent>
{
	public TaskQueueEvent(ITask _task)
	{
		mTask = _task;
	}

	public TaskQueueEvent Clone()
	{
		return new TaskQueueEvent(mTask);
	}

	ITask mTask;
	public ITask Task { get { return mTask; } }

	public override string ToString()
	{
		return string.Format("TaskQueueEvent type:{0}", mTask.GetType());
	}
}
