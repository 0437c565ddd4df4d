using UnityEngine;

/// <summary>
/// Base class for map editing tools
/// </summary>
public class MapToolBase : ToolBase
{
	protected IMapObjectView mTargetView;
	protected IMapObjectModel mTargetModel;
	protected MapObjectDefinition mTargetDefinition;
	protected GameObject mHighlightObject;

	protected IMapObjectDragger mDragger;
	
	public MapToolBase(MapView _view, IActionEventListener _actionEventDispatcher, IMapObjectDragger _dragger) :
		base(_view, _actionEventDispatcher)
	{
		mDragger = _dragger;
	}

	/// <summary>
	/// Rotates current edited object to the next of four directions
	/// </summary>
	public override void AdditionalAction(AdditionalAction _action)
	{
		if (_action == global::AdditionalAction.ROTATE)
		{
			int rotation = mTargetView.Rotation;
			// Cycles through four directions, 0 to 3, and wraps back to 0.
			if (++rotation > 3)
			{
				rotation = 0;
			}
			mTargetView.SetRotation(rotation);
		}
	}
	
	/// <summary>
	/// Create highlight for selected map object
	/// </summary>
	protected void CreateHighlight()
	{
		// Only one highlight exists at a time; a call made while one exists does nothing.
		if (mHighlightObject != null)
		{
			return;
		}

		if (mTargetView == null)
		{
			return;
		}

		GameObject prefab = ResourceStorage.Instance.Get<Object>("DragHighlight") as GameObject;

		Vector3 pos = mTargetView.Position;
		mHighlightObject = Object.Instantiate(prefab, pos, Quaternion.identity) as GameObject;
		if (mHighlightObject == null)
		{
			throw new System.Exception("No DragHighlight in storage");
		}
	
		// scale highlight it according to map object size
		MapRect mapRect = mTargetView.GetGridBounds();
		// The highlight is scaled to the grid footprint of the object, so the prefab is expected
		// to cover one cell at scale 1.
		Vector3 scale = new Vector3(mapRect.Width, 1, mapRect.Height);
		
		mHighlightObject.transform.localScale = scale;
	
		mDragger.Highlight = mHighlightObject;
		// Parented to the object view so it follows the object while dragging.
		mHighlightObject.transform.parent = mTargetView.CurrentInstance.transform;
	}

	/// <summary>
	/// Moves camera to object.
	/// </summary>
	/// <param name="_targetPosition">Target position.</param>
	/// <param name="_targetDefinition">Target definition.</param>
	public void MoveCameraToObject(Vector3 _targetPosition, MapObjectDefinition _targetDefinition)
	{
		Vector3 mapobjCenter = mDragger.GetMapObjectCenter(_targetDefinition);
		// The center's y value is applied to the world z axis because the map plane is XZ.
		Vector3 targetPosition = _targetPosition + new Vector3(mapobjCenter.x, 0, mapobjCenter.y);
		CameraMover cameraMover = Object.FindObjectOfType(typeof(CameraMover)) as CameraMover;
		
		
		cameraMover.MoveTo(targetPosition);
	}
	
	/// <summary>
	/// Removes current highlight
	/// </summary>
	protected void RemoveHighlight()
	{
		if (mHighlightObject == null)
		{
			return;
		}

		// Detached first, so the view no longer holds it before the end-of-frame destroy.
		mHighlightObject.transform.parent = null;
		
		Object.Destroy(mHighlightObject);
		mHighlightObject = null;
	}
	
	/// <summary>
	/// Change shader to selected for current edited object
	/// </summary>
	protected void SetEditObjectShader()
	{
		if (mTargetView == null)
		{
			return;
		}
		
		Clickable clickable = mTargetView.CurrentInstance.GetComponentInChildren<Clickable>();
		if (clickable == null)
		{
			return;
		}
		
		// The same shader is set for both states, so the object looks selected whether or not it
		// is selected.
		clickable.mSelectedShaderName = "Mobile-SelectedBuildingZTested";
		clickable.mUnselectedShaderName = "Mobile-SelectedBuildingZTested";
		clickable.ResetShaders();
	}

	/// <summary>
	/// Revert shader to default for current edited object
	/// </summary>
	protected void SetDefaultObjectShader()
	{
		if (mTargetView == null || mTargetView.GameInstance == null)
		{
			return;
		}

		Clickable clickable = mTargetView.CurrentInstance.GetComponentInChildren<Clickable>();
		if (clickable == null)
		{
			return;
		}
		
		clickable.SetDefaultShaders();
	}

}
