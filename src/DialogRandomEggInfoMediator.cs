// Dialog: the info dialog of a random egg, as InfoType maps it; closed by its button.
using UnityEngine;

public class DialogRandomEggInfoMediator : GuiMediatorBaseViewModel<DialogViewModel>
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
