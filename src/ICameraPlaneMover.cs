// ICameraPlaneMover: the map camera service; LookToPoint is the point on the map plane the camera looks at.
using UnityEngine;

public interface ICameraPlaneMover : IViewService, IServiceBase
{
    Vector3 LookToPoint { get; }
}
