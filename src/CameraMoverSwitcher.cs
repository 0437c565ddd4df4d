// Camera mover switcher: takes the game camera's mover out of the input manager and puts it back; silences the map view's input by its Enabled flag.
public class CameraMoverSwitcher : ServiceBase, ICameraMoverSwitcher
{
    public bool CurrentCameraMoverEnable
    {
        set
        {
            IInputListener mover = Use<IGameCamera>().Listener;
            if (value)
                InputManager.Instance.AddListener(mover);
            else
                InputManager.Instance.RemoveListener(mover);
        }
    }

    public bool CurrentScreenInputEnable
    {
        set { Use<IViewInput>().Listener.Enabled = value; }
    }
}
