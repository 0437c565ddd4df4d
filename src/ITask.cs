/*
 * A prioritised unit of work that is started and reports completion or cancellation, passing
 * itself.
 */
using System;

public interface ITask
{
	event Action<ITask> OnComplete;
	event Action<ITask> OnCancel;
	int Priority { get; }
	void Start();
}
