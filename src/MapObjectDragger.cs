// Map object move service: drags a view over the map grid after the pointer, checks each spot with the shared logic's placement query and tells the tools whether it is free.
using System;
using UnityEngine;

public class MapObjectDragger : ServiceBase, IMapObjectDragger
{
	private readonly IGameCamera mGameCamera;
	private Vector3 mSelectionOffset;
	private bool mPaused;
	private int mItemId;

	public MapObjectDragger(IGameCamera gameCamera)
	{
		mGameCamera = gameCamera;
	}

	public event Action<bool> OnValidatePosition;
	public event Action<IMapObjectView> DragStarted;
	public event Action<IMapObjectView> DragStoped;

	public IMapObjectView DraggingView { get; private set; }

	public GameObject Highlight { get; set; }

	public bool IsValidPosition { get; private set; }

	public string PreviousMapObjectTypeId { get; set; }

	public void DestroyHighlights()
	{
		if (Highlight == null)
			return;
		Highlight.transform.parent = null;
		UnityEngine.Object.Destroy(Highlight);
		Highlight = null;
	}

	public void PauseDrag(bool _pause)
	{
		mPaused = _pause;
		if (!_pause)
			UpdateSelectionOffset();
	}

	/// <summary>The view follows the pointer from where it was taken: the offset from the pointer's cell to the view's corner stays.</summary>
	public void StartDrag(IMapObjectView view, int obstacleType, bool applyException = true, bool upgradeMode = false)
	{
		if (DraggingView == null)
			UpdateEventProvider.Add(OnUpdate);
		DraggingView = view;
		mItemId = view.Model.ItemId;
		mPaused = false;
		UpdateSelectionOffset();
		Validate(view.GetGridBounds());
		if (DragStarted != null)
			DragStarted(view);
	}

	public void UpdateSelectionOffset()
	{
		Vector3 pointer;
		if (DraggingView != null && PointerOnGround(UICamera.lastTouchPosition, out pointer))
			mSelectionOffset = DraggingView.TargetModelPosition - pointer;
	}

	public bool StopDrag()
	{
		IMapObjectView view = DraggingView;
		if (view != null)
		{
			UpdateEventProvider.Remove(OnUpdate);
			DraggingView = null;
			if (DragStoped != null)
				DragStoped(view);
		}
		return IsValidPosition;
	}

	public void ValidateInitialPosition(MapRect rect, int itemID = 0)
	{
		mItemId = itemID;
		Validate(rect);
	}

	public Vector3 PositionObjectInCenterOfScreen(MapObjectDefinition targetDefintion)
	{
		Vector3 center;
		if (!PointerOnGround(new Vector2(Screen.width / 2f, Screen.height / 2f), out center))
			return Vector3.zero;
		return Snap(center - targetDefintion.DefCenterOffset);
	}

	/// <summary>A free spot of the definition's size on the archipelago shown, or the screen's centre when there is none.</summary>
	public Vector3 GetValidPosition(MapObjectDefinition targetDefinition)
	{
		AJSValue rect = Use<ISharedController>().Query("map.findFreeSpaceForRect", Archipelago, targetDefinition.Width.GetValueOrDefault(), targetDefinition.Height.GetValueOrDefault());
		if (rect.IsNull)
			return PositionObjectInCenterOfScreen(targetDefinition);
		return new Vector3(rect["x"].AsInt, 0, rect["y"].AsInt);
	}

	public Vector2 GetMapObjectCenter(MapObjectDefinition targetDefintion)
	{
		Vector3 offset = targetDefintion.DefCenterOffset;
		return new Vector2(offset.x, offset.z);
	}

	private string Archipelago
	{
		get { return Use<INavigationService>().CurrentArchipelago; }
	}

	private void OnUpdate()
	{
		Vector3 pointer;
		if (DraggingView == null || mPaused || !PointerOnGround(UICamera.lastTouchPosition, out pointer))
			return;
		Vector3 position = Snap(pointer + mSelectionOffset);
		if (position == DraggingView.TargetModelPosition)
			return;
		DraggingView.SetPosition(position);
		Validate(DraggingView.GetGridBounds());
	}

	/// <summary>The rect is free when the shared logic allows it there (inside the islands, clear of every other item).</summary>
	private void Validate(MapRect rect)
	{
		AJSValue allowed = Use<ISharedController>().Query("map.placementAllowed", Archipelago,
			new System.Collections.Generic.Dictionary<string, object> { { "x", rect.X }, { "y", rect.Y }, { "w", rect.Width }, { "h", rect.Height } }, mItemId);
		IsValidPosition = !allowed.IsNull && allowed.AsBool;
		if (OnValidatePosition != null)
			OnValidatePosition(IsValidPosition);
	}

	private bool PointerOnGround(Vector2 screenPoint, out Vector3 point)
	{
		point = Vector3.zero;
		Camera camera = mGameCamera == null ? null : mGameCamera.Camera;
		if (camera == null)
			return false;
		Ray ray = camera.ScreenPointToRay(screenPoint);
		float enter;
		if (!new Plane(Vector3.up, Vector3.zero).Raycast(ray, out enter))
			return false;
		point = ray.GetPoint(enter);
		return true;
	}

	private static Vector3 Snap(Vector3 position)
	{
		return new Vector3(Mathf.Round(position.x), 0, Mathf.Round(position.z));
	}
}
