/*
 * A SellTool that asks before selling. A click on a sellable object shows one of two dialogs. If
 * the object is not blocked, the tool targets it and shows a yes/no dialog with the sell cost,
 * where yes confirms and no cancels. If it is blocked, it shows an OK dialog built from the
 * object's blocked message. The overload that takes onComplete calls that callback once, after the
 * next Confirm or Cancel.
 */
using System;
using System.Text;
using Common.Models;

public class WebSellTool : SellTool
{
    private Action _onComplete;

    public WebSellTool(IServiceContainer container) : base(container)
    {

    }

    public override void OnClick(MouseProxyEvent e)
    {
        // The target view is cast to IMapObjectView. A click on an object that is not sellable
        // shows no dialog.
        var model = ((IMapObjectView)e.TargetView).Model;

        if (model.Definition.Sellable)
        {
            var sell = !model.IsBlocked;
            if (sell)
                SetTarget(model);
            ShowActionDialog(sell, model);
        }
    }

    public void OnClick(MouseProxyEvent e, Action onComplete)
    {
        _onComplete = onComplete;
        OnClick(e);
    }

    private void ShowActionDialog(bool canSell, IObjectModel model)
    {
        var title = Locale.Instance.GetString("sell_map_object_title");
        var definition = model.DefinitionBase;
        var itemName = definition.Name;

        if (canSell)
        {
           ShowSellDialog(title, itemName);
        }
        else 
        {
            ShowCantSellDialog(title, itemName, model.BlockedMessage);
        }
    }

    private void ShowSellDialog(string title, string name)
    {
            // The cost comes from _targetModel, which only the unblocked path sets before this
            // dialog is shown.
            var cost = _targetModel.DefinitionBase.SellCost;
            var firstMessage = string.Format(Locale.Instance.GetString("sell_map_object_1"), name);
            var secondMessage = Locale.Instance.GetString("sell_map_object_2");
	        var dialog = MarketController.CreateYesNoDialog(() => Confirm(), Cancel, false);
			dialog.InitYesNo(title, firstMessage, secondMessage, cost, null, false, "yes", "no");
    }

    private void ShowCantSellDialog(string title, string name, string blockedMesssage)
    {

        // BlockedMessage is used as a locale key, and its {0} receives the item name.
        var message = string.Format(Locale.Instance.GetString(blockedMesssage), name);
		var dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
		dialog.InitOK(title, message, "close");
    }

    public override bool Confirm()
    {
        base.Confirm();
        // The callback is cleared after it runs, so a later Confirm or Cancel does not call it
        // again.
        if (_onComplete != null)
        {
            _onComplete();
        }
        _onComplete = null;
        return true;
    }

    public override void Cancel()
    {
        base.Cancel();
        if (_onComplete != null)
        {
            _onComplete();
        }
        _onComplete = null;
    }

    public override void ResetTarget()
    {
        // Resetting the target goes through Cancel, so a pending onComplete still runs.
        Cancel();
    }
}
