/*
 * Fills a web-only armor description dialog from a static ArmorDefinition: attack, defence, name,
 * rarity, elements and icon are written straight into widgets, with no bindings and no live armor
 * data.
 */
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Web, typeof(DialogArmorTransformMediator), "DialogArmorTransformation")]
public class DialogArmorTransformMediator : View<ViewModelBase>
{
    #region Fields
    [SerializeField] private UILabel mAttackLabel;
    [SerializeField] private UILabel mDefenceLabel;
    [SerializeField] private UILabel mArmorLabel;
    [SerializeField] private RarityRatingElement mRarityElement;
    [SerializeField] private CarouselElementList mCarouselElementList;
    [SerializeField] private TextureLoaderMediator mIcon;
    #endregion

    #region Methods

    public void initDescriptionMode(ArmorDefinition armorDef)
    {
        mAttackLabel.text = armorDef.Attack.ToString();
        mDefenceLabel.text = armorDef.Defense.ToString();
        // Appending "" turns a null Name into an empty string for the label.
        mArmorLabel.text = armorDef.Name + "";
        mRarityElement.ViewModel.SetRarity(armorDef.Rarity);
        mCarouselElementList.SetElements(armorDef.Elements, ElementIconType.MarketIcon);

        mIcon.LoadTexture(armorDef.IconId);
    }
    #endregion

    #region Overrides of Mediator

    public override ViewType ViewType
    {
        get { return global::ViewType.Dialog; }
    }
    #endregion
}
