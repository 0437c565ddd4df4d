// The map's progress bar effect whose countdown part can be shown or hidden.
public class ProgressBarTimer : ViewStateEffectManager
{
    public bool mActiveOnStart;

    private void Start()
    {
        SetTimerVisible(mActiveOnStart);
    }

    public void SetTimerVisible(bool _visible)
    {
        gameObject.SetActive(_visible);
    }
}
