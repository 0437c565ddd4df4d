/// <summary>
/// Result a task reports: still running, succeeded or failed.
/// </summary>
public enum TaskExecuteResult { RUNNING, SUCCEDED, FAILED }
