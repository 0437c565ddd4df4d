/*
 * Hands out service calls from a factory, giving each service id one TaskQueue, created on first
 * request and shared by later calls. Completion passes the call's data to the server message
 * resolver, then unsubscribes and disposes the call, while cancellation goes straight to disposal.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// ServiceCenter is an object used for creating corresponding services.
/// It also handles cleanup after service call and OnComplete implementation.
/// </summary>
public class ServiceCenter : ServiceBase, IServiceCenter
{
	private readonly Dictionary<CustomService, TaskQueue> _taskQueues = new Dictionary<CustomService, TaskQueue>();

	#region IServiceCenter implementation
	public AServiceCall GetServiceCall(CustomService serviceId)
	{
		// The queue is added before the factory lookup, so an id with no handler still leaves an
		// empty queue.
		if (!_taskQueues.ContainsKey(serviceId))
		{
			_taskQueues.Add(serviceId, new TaskQueue());
		}

		var serviceCall = Use<IServiceFactory>().GetServiceCall(serviceId);

		if (serviceCall == null)
		{
			throw new Exception(String.Format("No handler for '{0}'", serviceId));
		}

		serviceCall.OnComplete += OnServiceSuccess;
		serviceCall.OnCancel += DestroyCall;
		serviceCall.Queue = _taskQueues[serviceId];

		return serviceCall;
	}
	#endregion

	#region private methods
	private void OnServiceSuccess(ATask task)
	{
		var call = task as AServiceCall;

		if (call != null)
		{
			Use<IServerMessageResolver>().ResolveMessage(call.Data, _b =>
			{
				DebugLogs.D.Log("Request", "Server message handling hasn't been implemented yet in ServiceCenter: " + call.ServiceId);
			});
		}

		// Runs for every completed task, and DestroyCall throws if the task is not an
		// AServiceCall.
		DestroyCall(task);
	}

	private void DestroyCall(ATask task)
	{
		var serviceCall = task as AServiceCall;

		if (serviceCall == null)
		{
			throw new Exception("serviceCall must be AServiceCall in DestroyCall");
		}

		// Removing both handlers means a disposed call no longer calls back into this center.
		serviceCall.OnComplete -= OnServiceSuccess;
		serviceCall.OnCancel -= DestroyCall;
		serviceCall.Dispose();
	}
	#endregion
}
