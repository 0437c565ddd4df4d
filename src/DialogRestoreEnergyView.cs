// Energy restore dialog: shows the battle energy; its buy button opens the market's treasures (reals).
using Common.Models;
using UnityEngine;

public class DialogRestoreEnergyView : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mEnergyLabel;
    [SerializeField] private UIButton mBuyButton;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // Buy and close are wired once, when the view is created.
        AddButtonAction(mBuyButton, OnBuyPress);
        AddButtonAction(mCloseButton, Close);
    }

    public override void Update()
    {
        // The label is rebuilt every frame, so it follows energy changes while the dialog is open,
        // for example "7/20".
        base.Update();
        DLFEnergyModel energy = Locator.Player.EnergyModel;
        mEnergyLabel.text = energy.Energy + "/" + energy.MaxEnergy;
    }

    private void OnBuyPress()
    {
        // This dialog closes first, then the market opens on the treasures category filtered to
        // reals.
        Close();
        GuiManager.I.ShowDialog<DialogMarketMediatorBase>().Init(MarketCategories.Treasures, MarketCategoriesFilters.Reals);
    }
}
