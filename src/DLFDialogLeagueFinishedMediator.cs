// League-finished dialog: the league stage is won; collecting the reward
// moves the league on to its next stage and closes the dialog.
using UnityEngine;

public class DLFDialogLeagueFinishedMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mCollectButton;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        mEvents.Map(mCollectButton.onClick, CollectReward);
    }

    public void CollectReward()
    {
        DLFSharedLogicCommands.UpdateLeague();
        Close();
    }
}
