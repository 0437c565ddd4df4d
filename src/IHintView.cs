using UnityEngine;

/// <summary>
/// Interface for hint view object, should be placed on hint display object
/// </summary>
public interface IHintView
{
    /// <summary>
    /// Sets the hint data to display
    /// </summary>
    void SetData(HintData _data, Component clickedObject);

    /// <summary>
    /// Sets the position on screen.
    /// 
    /// <para>Position should be set in pixels, (0, 0) point lower left corner, right upper (Screen.width, Screen.height)</para>
    /// </summary>
    void SetPosition(Vector2 _position);

    /// <summary>
    /// Gets the <see cref="GameObject"/> which should be placed under hint displays' canvas.
    /// Can be NULL
    /// </summary>
    GameObject Content { get; }

    /// <summary>
    /// Part of the interface, so callers may drive it directly rather than rely on MonoBehaviour
    /// Update.
    /// </summary>
    void Update();
}
