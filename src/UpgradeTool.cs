/*
 * Places the upgraded version of an existing map object. SetTarget requires a view with a model, a
 * definition and an upgrade definition, throwing otherwise, and starts loading the upgrade view.
 * If the upgraded size equals the current one, it confirms at once without any dragging. A valid
 * Confirm sends an "upgrade" action with the item id, rounded coordinates and BuyForRealBalance,
 * logs an upgrade event and finishes the tool; an invalid one cancels and shows a cannot-place
 * dialog. Cancel unloads the upgrade view and puts the object back at its model rotation and
 * position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeTool : AMapToolBase
{
	private MapObjectDefinition _upgradeDefinition;

	public UpgradeTool(IServiceContainer container, IMapObjectDragger dragger)
		: base(container, dragger)
	{
	}

	public override string Name { get { return "upgrade"; } }

	public override bool CancelsWhenDisabled { get { return true; } }

	/// <summary>
	/// Is sent as buy_for_real_balance and is reset to false on every path out of Confirm and
	/// Cancel, so each upgrade must set it again.
	/// </summary>
	public bool BuyForRealBalance { get; set; }

	public override bool CapturedDrag { get { return true; } }

	public override void SetTarget(object target)
	{
		_targetView = target as IMapObjectView;
		if (_targetView == null)
			throw new Exception("_target for UpgradeTool must be MapObjectView");
		_targetModel = _targetView.Model;
		if (_targetModel == null)
			throw new Exception("_target model in UpgradeTool is not MapObjectModel");

		_targetDefinition = _targetModel.Definition;
		if (_targetDefinition == null)
			throw new Exception("_target def in UpgradeTool is not MapObjectDefinition");

		_upgradeDefinition = _targetDefinition.UpgradeTypeDef;
		if (_upgradeDefinition == null)
			throw new Exception("No upgrade type def found");

		_targetView.LoadUpgradeView(delegate()
						{
							if (_targetView == null)
								// When 'instant upgrade' is used, the _targetView can become null
								return;

							SetEditObjectShader();

							// The highlight is removed before it is recreated, so only one
							// highlight exists after the upgrade view loads.
							RemoveHighlight();

							CreateHighlight();

							_dragger.ValidateInitialPosition(_targetView.GetGridBounds(), _targetModel.ItemId);
						});

		// This setup runs straight away for the current view; the callback above repeats it once
		// the upgrade view has loaded.
		SetEditObjectShader();

		CreateHighlight();

		_dragger.ValidateInitialPosition(_targetView.GetGridBounds(), _targetModel.ItemId);

		if (_targetView.IsUpgradedSizeSame())
		{
			Confirm();
		}
	}

	public override void ResetTarget()
	{
	}

	public override void OnClick(MouseProxyEvent e)
	{
		if (_targetView != e.TargetView)
			return;

		_dragger.StartDrag(_targetView, _targetModel.Definition.ObstacleType ?? 0, true, true);
	}

	public override void OnRelease(MouseProxyEvent e)
	{
		if (e.TargetView == _targetView)
		{
			_dragger.StopDrag();
		}
	}

	public override bool Confirm()
	{
		RemoveHighlight();

		SetDefaultObjectShader();

		if (_dragger.IsValidPosition && _targetView != null)
		{
            // The map y coordinate comes from the z component of TargetModelPosition.
            var x = _targetView.TargetModelPosition.x;
            var y = _targetView.TargetModelPosition.z;

            // Math.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
            var args = new Dictionary<string, object>
			               {
                                {
                                    "item_id", _targetView.Model.ItemId
                                },
                                {
                                    "coords", new Dictionary<string, object>
                                                  {
                                                      {
                                                          "x", (int) Math.Round(x)
                                                      },
                                                      {
                                                          "y", (int) Math.Round(y)
                                                      }
                                                  }
                                },
                                {
                                    "buy_for_real_balance", BuyForRealBalance
                                }
			               };

			_dragger.StopDrag();
			_dragger.DestroyHighlights();
            FxSoundManager.Instance.SoundManager.Play("click");

		    // PrepareForUpgrade runs before the action is sent, and ResetUpgradeViewLoaded runs
		    // after it.
		    _targetView.PrepareForUpgrade();
            _container.Use<ISharedController>().OnAction(Name, args);
            _targetView.ResetUpgradeViewLoaded();

            UserEventLog.LogEvent(UserEventType.upgrade, null, _targetDefinition.TypeId);

		    // _targetView is cleared before ToolDone, so a load callback that arrives later
		    // returns early.
		    _targetView = null;
		    ToolDone(true);
		}
		else
		{
			// misplaced or collides with other objects
			Cancel();

			var title = Locale.Instance.GetString("upgrade_title");
			var message = Locale.Instance.GetString("cant_place_here");
			var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
			dialog.InitOK(title, message, "close");
		}

		BuyForRealBalance = false;

		return true;
	}

	public override void Cancel()
	{
		FxSoundManager.Instance.SoundManager.Play("decline");

		RemoveHighlight();

		SetDefaultObjectShader();

		// With no view there is nothing to unload or restore; only the purchase flag is reset.
		if (_targetView == null)
		{
			BuyForRealBalance = false;
			return;
		}

		_targetView.UnloadUpgradeView();

		_dragger.StopDrag();
		_dragger.DestroyHighlights();

		// The saved rotation and position are only reapplied while the view has a live instance.
		if (_targetView.CurrentInstance != null)
		{
			_targetView.SetRotation(_targetView.Model.Rotation);
			_targetView.SetPosition(((MapObjectModel)_targetView.Model).Position);
		}

		BuyForRealBalance = false;
		_targetView = null;

		_container.Use<IGuiManager>().Screen.ShowMainScreen();
	}
}
