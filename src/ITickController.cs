/*
 * Declares a tick service that registers and unregisters ITimeRanged and ITickable objects and
 * accepts state-change notices for time-ranged ones. The time-ranged methods take params arrays,
 * so several objects can be passed in one call. Its scheduler is started, stopped and initialised
 * by explicit calls.
 */
using Assets.Scripts.GameData.Definitions;

public interface ITickController : IServiceBase, IResettable, IModelService {
    void RegisterTimeRanged(params ITimeRanged[] timeRanged);

    void UnregisterTimeRanged(params ITimeRanged[] timeRanged);

    void NotifyStateChanged(ITimeRanged timeRanged);

    void RegisterTickable(ITickable tickable);

    void UnregisterTickable(ITickable tickable);

    void StartScheduler();

    void StopScheduler();

    void Init();
}
