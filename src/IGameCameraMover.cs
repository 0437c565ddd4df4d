/// <summary>
/// IGameCameraMover
/// </summary>
public interface IGameCameraMover
{
    /// <summary>
    /// Moves the camera to IGameCamera
    /// </summary>
    void MoveCamera(IGameCamera gameCamera);
}
