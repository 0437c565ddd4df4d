// DialogSmelteryAugmentMediator: the smeltery's armour enchanting dialog, for the smeltery and the armour chosen (if any); closed by its button.
using System.Globalization;
using UnityEngine;

public class DialogSmelteryAugmentMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mArmorLabel;
    [SerializeField] private UILabel mLevelLabel;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
    }

    /// <summary>
    /// armor is optional. Without it, the armour label shows the select_armor locale text and the
    /// level label is empty.
    /// </summary>
    public void Init(SmelteryMapObjectModel smeltery, ArmorModel armor = null)
    {
        mTitleLabel.text = smeltery.Name;
        mArmorLabel.text = armor != null ? armor.Definition.Name : Locale.Instance.GetString("select_armor");
        // Invariant culture keeps the digits independent of the device locale. Level 3 of MaxLevel
        // 10 shows "3/10".
        mLevelLabel.text = armor != null ? armor.Level.ToString(CultureInfo.InvariantCulture) + "/" + armor.MaxLevel.ToString(CultureInfo.InvariantCulture) : string.Empty;
    }
}
