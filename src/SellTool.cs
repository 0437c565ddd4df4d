/*
 * Sells one map object. SetTarget keeps the model from a view or model target, and Confirm sells
 * it by item and type id, clears it and shows the main screen.
 */
using Common.Models;

public class SellTool : AToolBase
{
	protected IObjectModel _targetModel;

	public SellTool(IServiceContainer container)
		: base(container)
	{
	}

	public override string Name { get { return "sell"; } }

	public override bool CancelsWhenDisabled { get { return true; } }

	public override bool CapturedDrag { get { return false; } }

	public override void SetTarget(object target)
	{
		// Any other target type leaves the previous model unchanged.
		if (target is IObjectView)
			_targetModel = (target as IObjectView).Model;
		else if (target is IObjectModel)
			_targetModel = target as IObjectModel;
	}

	public override void ResetTarget()
	{
	}

	public override bool Confirm()
	{
		SharedLogicCommands.SellItem(_targetModel.ItemId, _targetModel.TypeId);
		_targetModel = null;

		_container.Use<IGuiManager>().Screen.ShowMainScreen();

		return true;
	}

	public override void Cancel()
	{
		_targetModel = null;
	}

	public override void OnClick(MouseProxyEvent e)
	{
	}

	public override void OnRelease(MouseProxyEvent e)
	{
	}
}
