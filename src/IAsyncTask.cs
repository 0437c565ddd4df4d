/// <summary>
/// A task that can also be stopped after being started.
/// </summary>
public interface IAsyncTask : ITask
{
	void Stop();
}
