// Buy tool: shows a bought map object as a fake one at a free spot, lets it be dragged and rotated, and on confirm sends "buy_map_item" with its coords and rotation.
using System;
using System.Collections.Generic;
using Scripts.Common.Helpers;
using UnityEngine;

public class BuyTool : AMapToolBase
{
	private const int FakeItemId = -1;

	public BuyTool(IServiceContainer container, IMapObjectDragger dragger) : base(container, dragger)
	{
	}

	public override string Name { get { return Constants.BUY_TOOL; } }

	public override bool CancelsWhenDisabled { get { return true; } }

	public override bool CapturedDrag { get { return true; } }

	public bool BuyForRealBalance { get; set; }

	/// <summary>The type of the building cloned from the map object screen, if the purchase is a clone.</summary>
	public string TargetTypeId { get; set; }

	/// <summary>The definition of the map object to buy: a fake model and view at a free spot, the camera brought to it.</summary>
	public override void SetTarget(object target)
	{
		_targetDefinition = target as MapObjectDefinition;
		if (_targetDefinition == null)
			throw new Exception("_target for BuyTool must be MapObjectDefinition");
		Vector3 position = _dragger.GetValidPosition(_targetDefinition);
		IFactory factory = _container.Use<IConfig>().Factory;
		AJSValue value = factory.JSValueUtil().ConvertToJsValue(new Dictionary<string, object>
		{
			{ "type_id", _targetDefinition.TypeId },
			{ "item_id", FakeItemId },
			{ "coords", new Dictionary<string, float> { { "x", position.x }, { "y", position.z } } },
			{ "state", new Dictionary<string, int> { { "state_id", 0 } } }
		});
		_targetModel = (IMapObjectModel)_container.Use<IObjectModelFactory>().Create(_targetDefinition, value);
		factory.ReleaseObject(value);
		if (_targetModel == null)
			throw new Exception("Can't create model in BuyTool");
		var view = (IMapObjectView)_container.Use<IMapFactory>().CreateView(_targetModel);
		view.Init(v =>
		{
			_targetView = view;
			_target = view;
			_container.Use<IMapView>().AddObjectView(_targetView);
			SelectTarget();
			MoveCameraToObject(position, _targetDefinition);
		});
	}

	protected virtual void SelectTarget()
	{
		SetEditObjectShader();
		CreateHighlight();
		_dragger.ValidateInitialPosition(_targetView.GetGridBounds(), FakeItemId);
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
			_dragger.ValidateInitialPosition(_targetView.GetGridBounds(), FakeItemId);
	}

	/// <summary>False (the fake object stays) while the spot is taken or off the map.</summary>
	public override bool Confirm()
	{
		if (_targetView == null || !_dragger.IsValidPosition)
		{
			FxSoundManager.Instance.SoundManager.Play("decline");
			return false;
		}
		_dragger.StopDrag();
		PlaceTarget();
		DeleteFakeObject();
		BuyForRealBalance = false;
		ToolDone(true);
		return true;
	}

	/// <summary>Sends the purchase at the fake object's spot, on the archipelago shown.</summary>
	protected void PlaceTarget()
	{
		if (_targetView == null)
			return;
		Vector3 position = _targetView.TargetModelPosition;
		var args = new Dictionary<string, object>
		{
			{ "type_id", _targetDefinition.TypeId },
			{ "coords", new Dictionary<string, object> { { "x", (int)Math.Round(position.x) }, { "y", (int)Math.Round(position.z) } } },
			{ "rotation", _targetView.Rotation },
			{ "buy_for_real_balance", BuyForRealBalance }
		};
		if (_container.IsRegistred<INavigationService>())
			args["archipelago_id"] = _container.Use<INavigationService>().CurrentArchipelago;
		FxSoundManager.Instance.SoundManager.Play("click");
		_container.Use<ISharedController>().OnAction("buy_map_item", args);
		UserEventLog.LogEvent(UserEventType.buy_item, null, _targetDefinition.TypeId);
		TargetTypeId = null;
	}

	/// <summary>Takes the fake view off the map; the bought one comes from the map state.</summary>
	protected void DeleteFakeObject()
	{
		RemoveHighlight();
		_dragger.DestroyHighlights();
		if (_targetView == null)
			return;
		IMapObjectView view = _targetView;
		_targetView = null;
		_targetModel = null;
		_container.Use<IMapView>().RemoveObjectView(view);
		view.Destroy();
	}

	public override void Cancel()
	{
		if (_targetView != null)
		{
			FxSoundManager.Instance.SoundManager.Play("decline");
			_dragger.StopDrag();
		}
		DeleteFakeObject();
		BuyForRealBalance = false;
		TargetTypeId = null;
	}
}
