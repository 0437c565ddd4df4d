// The habitat's screen: the standard map-object screen (name, action buttons, speed-up) for a selected habitat.
public class ScreenHabitatMediator : ScreenMapObjectMediatorViewModel<MovableViewModel>
{
}
