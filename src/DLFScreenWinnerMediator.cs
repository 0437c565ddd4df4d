// Battle victory screen: shown when a league battle ends; closing it ends the battle scene's battle.
using UnityEngine;

public class DLFScreenWinnerMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        AddButtonAction(mCloseButton, Close);
    }
}
