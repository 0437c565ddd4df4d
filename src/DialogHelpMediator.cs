// Shared dialog: the help dialog of the info types, closed by its button.
using UnityEngine;

public class DialogHelpMediator : GuiMediatorBaseViewModel<DialogViewModel>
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
