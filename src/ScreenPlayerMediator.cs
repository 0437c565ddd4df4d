// Player panel: the player's level, experience, food and balances, shown
// under the other screens (the boot opens it permanent) and redrawn when the player's values change.
using UnityEngine;

public class ScreenPlayerMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UILabel mLevelLabel;
    [SerializeField] private UILabel mExperienceLabel;
    [SerializeField] private UILabel mFoodLabel;
    [SerializeField] private UILabel mGameBalanceLabel;
    [SerializeField] private UILabel mRealBalanceLabel;

    private IPlayerModel mPlayer;

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    public void Init()
    {
        mPlayer = mDataCenter.PlayerModel;
        mPlayer.OnValueChanged += OnPlayerValueChanged;
        Redraw();
    }

    private void OnPlayerValueChanged(PlayerModelEvent _event)
    {
        Redraw();
    }

    private void Redraw()
    {
        mLevelLabel.text = mPlayer.Level.ToString();
        mExperienceLabel.text = mPlayer.Experience.ToString();
        mFoodLabel.text = mPlayer.Food.ToString();
        mGameBalanceLabel.text = mPlayer.GameBalance.ToString();
        mRealBalanceLabel.text = mPlayer.RealBalance.ToString();
    }

    protected override void OnDispose()
    {
        if (mPlayer != null)
            mPlayer.OnValueChanged -= OnPlayerValueChanged;
        base.OnDispose();
    }
}
