/// <summary>
/// Declares starting and stopping the scheduler, plus scheduling ATask items at an expiry time
/// given as a double, cancelling them and checking whether one is scheduled.
/// </summary>
public interface ITaskScheduler : IServiceBase {
	void StartScheduler();
    void StopScheduler();

    void Schedule(ATask _task, double _expiredTime);
    void CancelTask(ATask _task);
    bool isSheduled(ATask _task);
}
