// Music player as IFxSoundManager hands it out: stop all (ShowLoadingDialogTask).
public interface IMusicManager
{
    void StopAll();
}
