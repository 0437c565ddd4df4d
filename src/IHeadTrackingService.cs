/// <summary>
/// IHeadTrackingService
/// </summary>
public interface IHeadTrackingService : IServiceBase
{
    /// <summary>
    /// Cameras the mover head tracking.
    /// </summary>
    void CameraMoverHeadTracking (CameraMover cam);
    /// <summary>
    /// Gets a value indicating whether this instance is device with headtracking.
    /// </summary>
    /// <value><c>true</c> if this instance is device with headtracking; otherwise, <c>false</c>.</value>
    bool IsDeviceWithHeadtracking { get; }
    /// <summary>
    /// Sphere mover head tracking.
    /// </summary>
    void CameraSphereMoverHeadTracking ();
}
