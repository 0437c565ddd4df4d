// Daily reward dialog: the day of the month reward the player has just taken.
using UnityEngine;

public class DialogDailyRewardMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mDayLabel;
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

    public void Init()
    {
        int _day = ((PlayerModel)mDataCenter.PlayerModel).CurrentDailyRewardIndex + 1;
        mDayLabel.text = Locale.Get("daily_reward_day", _day);
    }
}
