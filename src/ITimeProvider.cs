/// <summary>
/// Declares a clock that returns time as a double, can be synced from a server time, and reports
/// whether its time is valid.
/// </summary>
public interface ITimeProvider : IModelService {
    bool IsValidTime { get; }

    double GetTime();

    void SyncTime(double serverTimeNow);
}
