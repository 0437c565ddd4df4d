// DialogAmuletInsertMediator: the smeltery's dialog for putting an amulet into an armour, opened empty, for an armour or for an amulet; closed by its button.
using UnityEngine;

public class DialogAmuletInsertMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mTitleLabel;
    [SerializeField] private UILabel mHintLabel;
    [SerializeField] private UIButton mCloseButton;

    private int? mArmorId;
    private int? mAmuletId;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCloseButton.onClick, Close);
        mTitleLabel.text = Locale.Instance.GetString("amulet_label");
    }

    public void InitEmpty()
    {
        mArmorId = null;
        mAmuletId = null;
        ShowHint();
    }

    public void InitWithArmor(int armorItemId)
    {
        mArmorId = armorItemId;
        ShowHint();
    }

    public void InitWithAmulet(int amuletItemId)
    {
        mAmuletId = amuletItemId;
        ShowHint();
    }

    /// <summary>The hint asks for the part not chosen yet: the armour first, then the amulet.</summary>
    private void ShowHint()
    {
        mHintLabel.text = Locale.Instance.GetString(!mArmorId.HasValue ? "amulet_insert_select_armor"
            : !mAmuletId.HasValue ? "amulet_insert_select_amulet" : "amulet_insert_ready");
    }
}
