// Stand-in for the game's ICameraPlaneMover: the service that knows where on the map plane the camera looks.
using UnityEngine;

public interface ICameraPlaneMover : IServiceBase
{
    Vector3 LookToPoint { get; }
}
