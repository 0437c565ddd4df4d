// Dialog: the dialog of an amulet being crafted, as InfoType maps it; closed by its button.
using UnityEngine;

public class DialogAmuletCraftProcessMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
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
}
