/*
 * Base for map placement tools. A subclass fills the target fields. CreateHighlight builds a
 * footprint marker sized to the target's grid bounds, parents it under the target's live instance
 * and hands it to the dragger. SetEditObjectShader switches the instance's Clickable to the edit
 * shader. RemoveHighlight and SetDefaultObjectShader undo these two steps. The rotate action
 * cycles the target through four rotation steps, and MoveCameraToObject centres the camera on an
 * object's footprint.
 */
using UnityEngine;

/// <summary>
/// A tool that places a map object: it holds the target view, model and definition, drags it with
/// the dragger, shows the footprint highlight and the edit shader, and rotates it in four steps.
/// </summary>
public abstract class AMapToolBase : AToolBase
{
    protected readonly IMapObjectDragger _dragger;
    protected object _target;
    protected IMapObjectView _targetView;
    protected IMapObjectModel _targetModel;
    protected MapObjectDefinition _targetDefinition;
    private GameObject _highlight;

    protected AMapToolBase(IServiceContainer container, IMapObjectDragger dragger) : base(container)
    {
        _dragger = dragger;
    }

    public IMapObjectView TargetView
    {
        get { return _targetView; }
    }

    public override void AdditionalAction(AdditionalAction action)
    {
        // Rotation wraps modulo 4, so 3 + 1 gives 0 and the target cycles 0, 1, 2, 3, 0.
        if (action == global::AdditionalAction.ROTATE && _targetView != null)
            _targetView.SetRotation((_targetView.Rotation + 1) % 4);
    }

    protected void CreateHighlight()
    {
        // Runs at most once per highlight: a call while one exists does nothing. Nothing is made
        // until the view has a live instance to parent the marker to.
        if (_highlight != null || _targetView == null || _targetView.CurrentInstance == null)
            return;
        GameObject prefab = ResourceStorage.Instance.Get<Object>("DragHighlight") as GameObject;
        // Falls back to an empty GameObject when the resource is missing or is not a GameObject,
        // so the dragger always receives a highlight object.
        _highlight = prefab != null ? (GameObject)Object.Instantiate(prefab, _targetView.Position, Quaternion.identity) : new GameObject("DragHighlight");
        MapRect rect = _targetView.GetGridBounds();
        // The grid footprint becomes the X and Z scale, with Y left at 1; a 3 by 2 footprint gives
        // a scale of (3, 1, 2).
        _highlight.transform.localScale = new Vector3(rect.Width, 1, rect.Height);
        _highlight.transform.parent = _targetView.CurrentInstance.transform;
        _dragger.Highlight = _highlight;
    }

    protected void RemoveHighlight()
    {
        if (_highlight == null)
            return;
        // Detached before Destroy because Unity destroys objects at the end of the frame, and
        // until then the marker would stay under the instance.
        _highlight.transform.parent = null;
        Object.Destroy(_highlight);
        _highlight = null;
    }

    public void MoveCameraToObject(Vector3 position, MapObjectDefinition definition)
    {
        Vector2 center = _dragger.GetMapObjectCenter(definition);
        // The footprint centre is a 2D offset, applied on X and Z with the height unchanged.
        _container.Use<IGameCamera>().MoveTo(position + new Vector3(center.x, 0, center.y));
    }

    protected void SetEditObjectShader()
    {
        Clickable clickable = _targetView == null || _targetView.CurrentInstance == null ? null : _targetView.CurrentInstance.GetComponentInChildren<Clickable>();
        if (clickable == null)
            return;
        // The same shader name is used for both states, so selecting or deselecting the object
        // while editing does not change its look.
        clickable.mSelectedShaderName = "Mobile-SelectedBuildingZTested";
        clickable.mUnselectedShaderName = "Mobile-SelectedBuildingZTested";
        clickable.ResetShaders();
    }

    protected void SetDefaultObjectShader()
    {
        Clickable clickable = _targetView == null || _targetView.CurrentInstance == null ? null : _targetView.CurrentInstance.GetComponentInChildren<Clickable>();
        if (clickable != null)
            clickable.SetDefaultShaders();
    }
}
