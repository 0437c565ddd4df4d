// Move tool: picks up a placed map object (or one brought from another archipelago), lets it be dragged and rotated, and sends "move" with its new coords and rotation.
using System;
using System.Collections.Generic;
using UnityEngine;

public class MoveTool : AMapToolBase
{
	private bool _createdView;

	public MoveTool(IServiceContainer container, IMapObjectDragger dragger) : base(container, dragger)
	{
		CancelAfterConfirmation = true;
	}

	public override string Name { get { return Constants.MOVE_TOOL; } }

	public override bool CancelsWhenDisabled { get { return true; } }

	public override bool CapturedDrag { get { return true; } }

	/// <summary>When set, a confirm ends the tool (back to the default one).</summary>
	protected bool CancelAfterConfirmation { get; set; }

	/// <summary>Obstacles and the immovable building kinds stay where they are.</summary>
	protected bool IsMovable(MapObjectDefinition def)
	{
		return def != null && !(def is ObstacleDefinition) && !(def is DragonObstacleDefinition) && !Constants.IMMOVABLE_BUILDING_TYPES.Contains(def.GetType());
	}

	/// <summary>A placed view, or the model of an object brought from another archipelago: it gets a view at a free spot here.</summary>
	public override void SetTarget(object target)
	{
		var view = target as IMapObjectView;
		if (view != null)
		{
			_createdView = false;
			SetTargetObjects(view);
			BeginEdit();
			return;
		}
		var model = target as IMapObjectModel;
		if (model == null)
			throw new Exception("_target for MoveTool must be a map object view or model");
		Vector3 position = _dragger.GetValidPosition(model.Definition);
		var newView = (IMapObjectView)_container.Use<IMapFactory>().CreateView(model);
		newView.Init(v =>
		{
			_createdView = true;
			_container.Use<IMapView>().AddObjectView(newView);
			newView.SetPosition(position);
			SetTargetObjects(newView);
			BeginEdit();
			MoveCameraToObject(position, _targetDefinition);
		});
	}

	protected void SetTargetObjects(IMapObjectView view)
	{
		_target = view;
		_targetView = view;
		_targetModel = view.Model;
		_targetDefinition = _targetModel.Definition;
	}

	private void BeginEdit()
	{
		SetEditObjectShader();
		CreateHighlight();
		_dragger.ValidateInitialPosition(_targetView.GetGridBounds(), _targetModel.ItemId);
	}

	public override void ResetTarget()
	{
	}

	public override void OnClick(MouseProxyEvent e)
	{
		if (_targetView != null && e.TargetView == _targetView)
			_dragger.StartDrag(_targetView, _targetDefinition.ObstacleType ?? 0, true, false);
	}

	public override void OnRelease(MouseProxyEvent e)
	{
		if (_targetView != null && e.TargetView == _targetView)
			_dragger.StopDrag();
	}

	public override void AdditionalAction(AdditionalAction action)
	{
		base.AdditionalAction(action);
		if (action == global::AdditionalAction.ROTATE && _targetView != null)
			_dragger.ValidateInitialPosition(_targetView.GetGridBounds(), _targetModel.ItemId);
	}

	/// <summary>False (and the object stays picked up) while the spot is taken or off the map.</summary>
	public override bool Confirm()
	{
		if (_targetView == null)
			return false;
		if (!_dragger.IsValidPosition)
		{
			FxSoundManager.Instance.SoundManager.Play("decline");
			return false;
		}
		Vector3 position = _targetView.TargetModelPosition;
		var args = new Dictionary<string, object>
		{
			{ "item_id", _targetModel.ItemId },
			{ "coords", new Dictionary<string, object> { { "x", (int)Math.Round(position.x) }, { "y", (int)Math.Round(position.z) } } },
			{ "rotation", _targetView.Rotation }
		};
		IObjectTransferService transfer = _container.IsRegistred<IObjectTransferService>() ? _container.Use<IObjectTransferService>() : null;
		bool transferred = transfer != null && transfer.TransferInProgress && transfer.IsArchipelagoChanged;
		if (transferred)
			args["archipelago_id"] = transfer.TargetArchipelagoId;

		_dragger.StopDrag();
		_dragger.DestroyHighlights();
		RemoveHighlight();
		SetDefaultObjectShader();
		FxSoundManager.Instance.SoundManager.Play("click");
		_container.Use<ISharedController>().OnAction(Name, args);
		if (transfer != null && transfer.TransferInProgress)
			transfer.ClearObject();

		_targetView = null;
		_targetModel = null;
		_createdView = false;
		if (CancelAfterConfirmation)
			ToolDone(true);
		return true;
	}

	/// <summary>Puts the object back where and as it was (a view made for a transfer goes away).</summary>
	public override void Cancel()
	{
		RemoveHighlight();
		SetDefaultObjectShader();
		if (_targetView == null)
			return;
		IMapObjectView view = _targetView;
		_targetView = null;
		_dragger.StopDrag();
		_dragger.DestroyHighlights();
		if (_createdView)
		{
			_container.Use<IMapView>().RemoveObjectView(view);
			view.Destroy();
		}
		else if (view.CurrentInstance != null)
		{
			view.SetRotation(view.Model.Rotation);
			view.SetPosition(((MapObjectModel)view.Model).Position);
		}
		_createdView = false;
		_targetModel = null;
	}
}
