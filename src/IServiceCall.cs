/*
 * A disposable, stoppable task that calls a service with data and exposes the reply.
 */
using System;

public interface IServiceCall : IDisposable, ITask, IAsyncTask
{
	void Call(object _data);
	IJSValue Data { get; }
	string ServiceId { get; }
}
