// ICameraMoverSwitcher: switches the map camera's movement and the map's own input (taps and drags on map objects) off while a tutorial step or a full screen holds the map still, and on again.
public interface ICameraMoverSwitcher : IViewService
{
    bool CurrentCameraMoverEnable { set; }
    bool CurrentScreenInputEnable { set; }
}
