/*
 * Base for service calls run as async tasks: a subclass builds its request in its Call override
 * and then calls this base Call, which adds the task to the assigned TaskQueue and starts the
 * queue if it is not running.
 */
using System;
using System.Collections.Generic;


public abstract class AServiceCall : AAsyncTask, IDisposable
{
	protected readonly IServiceContainer _container;
	private TaskQueue _queue;

	protected AServiceCall(IServiceContainer container)
	{
		_container = container;
	}

	public virtual void Call(object data)
	{
		_queue.AddTask(this, false);
		if (!_queue.IsRunning)
			_queue.Start();
	}

	public abstract CustomService ServiceId { get; }
	public abstract AJSValue Data { get; }

	public override int Priority
	{
		get { return 0; }
	}

    /// <summary>
    /// Must be assigned before Call, which uses the queue with no null check.
    /// </summary>
    public TaskQueue Queue
    {
	    set { _queue = value; }
    }

    public abstract void Dispose();
}
