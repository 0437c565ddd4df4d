// Tournament battle result dialog: shown when a tournament battle ends; closing it ends the battle scene's battle.
using UnityEngine;

public class DLFScreenTournamentBattleResultMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        AddButtonAction(mCloseButton, Close);
    }
}
