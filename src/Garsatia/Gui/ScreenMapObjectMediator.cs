// GUI framework: the map-object screen bound to the plain movable-object
// view model, the base of the smeltery, obstacle and nursery screens.
namespace Garsatia.Gui
{
    public class ScreenMapObjectMediator : ScreenMapObjectMediatorViewModel<MovableViewModel>
    {
    }
}
