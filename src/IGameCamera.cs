using UnityEngine;

using GameInput;

/// <summary>
/// View service wrapping the Unity Camera together with its input, collision and arc-move helpers.
/// </summary>
public interface IGameCamera : IViewService
{
    IInputListener Listener { get; }

    Camera Camera { get; }

    CollisionDisabler CameraCollisionDisabler { get; }

    ArcMover CameraArcMover { get; }

	/// <summary>
	/// Move camera to specified camera smoothely.
	/// </summary>
	/// <param name="position">Camera target position.</param>
    void MoveTo(Vector3 position);
	
	/// <summary>
	/// Moves camera to specified position with a given moving speed.
	/// </summary>
	/// <param name="position">Position.</param>
	/// <param name="speed">Speed.</param>
    void MoveTo(Vector3 position, float speed);

	/// <summary>
	/// Locates camera immediately without smoothing.
	/// </summary>
	/// <param name="position">Position.</param>
	void LocateTo(Vector3 position);
}
