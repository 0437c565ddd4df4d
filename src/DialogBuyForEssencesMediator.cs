// DialogBuyForEssencesMediator: the essences (resources) an obstacle's cleaning costs against those the player has; its button pays through the shop controller's price check (the not-enough dialog when short) and then raises OnBuySuccess.
using System;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogBuyForEssencesMediator), "DialogBuyForEssences")]
public class DialogBuyForEssencesMediator : View<ViewModelBase>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UILabel mCostLabel;
    [SerializeField] private UIButton mBuyButton;
    [SerializeField] private UIButton mCloseButton;

    private ObstacleDefinition mDefinition;

    public event Action OnBuySuccess;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mBuyButton.onClick, OnBuyClick);
        Events.Map(mCloseButton.onClick, Close);
    }

    public void Init(ObstacleDefinition definition)
    {
        mDefinition = definition;
        mTitle.text = definition.Name;
        var resources = DataCenter.PlayerModel.Resources;
        mCostLabel.text = string.Join("\n", definition.CleanCost.Resources
            .Select(r => ((ObjectDefinition)DataCenter.Definitions.GetDefinition(r.Key)).Name + " " + resources.Get(r.Key) + "/" + r.Value).ToArray());
    }

    private void OnBuyClick()
    {
        MarketController.I.CheckPrice(mDefinition.CleanCost, () =>
        {
            Close();
            if (OnBuySuccess != null)
                OnBuySuccess();
        }, Close, null);
    }
}
