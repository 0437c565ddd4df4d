/// <summary>
/// Declares the scheduler's callback for when a zeppelin journey on a given route type finishes.
/// </summary>
public interface IZeppelinScheduler : IServiceBase {
    void OnJourneyComplete(ZeppelinRouteType mCurrentZeppelinRouteType);
}
