using System;
using UnityEngine;

/// <summary>
/// MapObjectDragger's interface. map object move service.
/// </summary>
public interface IMapObjectDragger : IServiceBase
{
    event Action<bool> OnValidatePosition;
    event Action<IMapObjectView> DragStarted;
    /// <summary>
    /// DragStarted and DragStoped both pass the dragged view.
    /// </summary>
    event Action<IMapObjectView> DragStoped;

    IMapObjectView DraggingView { get; }
    GameObject Highlight { get; set; }

    void DestroyHighlights();

    void PauseDrag(bool _pause);

    bool IsValidPosition { get; }

    string PreviousMapObjectTypeId { get; set; }

    /// <summary>
    /// applyException defaults to true and upgradeMode to false.
    /// </summary>
    void StartDrag(IMapObjectView view, int obstacleType, bool applyException = true, bool upgradeMode = false);

    void UpdateSelectionOffset();

    /// <summary>
    /// Stop drag on the mouse up
    /// </summary>
    /// <returns><c>True</c> if position is valid; otherwise false.</returns>
    bool StopDrag();

    /// <summary>
    /// Fake initial drag for already placed objects.
    /// </summary>
    void ValidateInitialPosition(MapRect rect, int itemID = 0);

    /// <summary>
    /// These three take a definition, not a placed view.
    /// </summary>
    Vector3 PositionObjectInCenterOfScreen(MapObjectDefinition targetDefintion);

    Vector3 GetValidPosition(MapObjectDefinition targetDefinition);

    Vector2 GetMapObjectCenter(MapObjectDefinition targetDefintion);
}
