/*
 * Fills the tournament tab's summary panel from the player's tournament config and model: end
 * date, rating, progress toward the next battle-points reward, win-streak count and a preview of
 * that reward. Update redraws the countdown every frame from the view model's TimeLeft. Awake
 * subscribes Refresh to the win-streak timer's reset event, so the panel is rebuilt when the
 * streak drops to zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Garsatia.Gui;
using Garsatia.Core.Config;
using Assets.Scripts.Rewards;

[PlatformSpecificView(RunPlatform.All, typeof(DLFTournamentTabElementMediator), "DLFTournamentTabElement")]
public class DLFTournamentTabElementMediator : DLFTournamentTabBase<DLFTournamentVM>
{
    [SerializeField]
    private UILabel mTournamentTimerLabel;
    [SerializeField]
    private UILabel mTournamentDateLabel;
    [SerializeField]
    private UILabel mRatingLabel;
    [SerializeField]
    private UILabel mBattleRewardLabel;
    [SerializeField]
    private UILabel mNextBattleRewardLabel;
    [SerializeField]
    private UILabel mLastBattleRewardLabel;
    [SerializeField]
    private UILabel mAllBattleRewardsReseivedLabel;
    [SerializeField]
    private ClippedProgressbar mBattleRewardSlider;
    [SerializeField]
    private UILabel mWinStreakCounterLabel;
    [SerializeField]
    private UILabel mWinStreakCounterTimerLabel;
    [SerializeField]
    private GameObject mWinStreakZeroCountPanel;
    [SerializeField]
    private GameObject mWinStreakNoZeroCountPanel;
    [SerializeField]
    private DLFWinStreakTimer mWinStreakTimer;
    [SerializeField]
    private RewardElementMediator mRewardElement;

    private void Awake()
    {
        mRatingLabel.text = Locale.Instance.GetString( "dlf_tournament_default_battle_points_label" );
        mWinStreakTimer.OnWinStreakReset += Refresh;
    }

    public override void Refresh()
    {
        // The end moment is start plus duration in milliseconds after the 1970 epoch. ToLocalTime
        // treats the unspecified-kind date as UTC, so a sum of 86,400,000 lands one day after the
        // epoch before the local offset is applied.
        long diffTime = Locator.Player.Tournament.Config.TournamentStartDateMS + Locator.Player.Tournament.Config.TournamentDurationMS;
        System.DateTime startdate = new System.DateTime( 1970, 1, 1 );
        System.DateTime endDate = startdate.AddMilliseconds( (double)diffTime ).ToLocalTime();
        mTournamentDateLabel.text = endDate.ToString( "dd.MM.yyyy" );

        mRatingLabel.text = ToolHelper.StringifyValue( Locator.Player.Tournament.Model.Rank );

        DLFTournamentReward reward = Locator.Player.Tournament.Config.GetNextReward( EDLFTournamentRewardType.BATTLE_POINTS, Locator.Player.Tournament.Model.BattlePoints );

        // When no next reward is returned, the else branch shows the last-reward and all-received
        // labels and fills the bar.
        if ( reward != null )
        {
            mBattleRewardLabel.text = ToolHelper.StringifyValue( reward.RequiredCount );
            HintManager.Instance.BindHint( mBattleRewardSlider, Locale.Instance.GetString( "dlf_battle_scores_rewards_hint_web", ToolHelper.StringifyValue( reward.RequiredCount - Locator.Player.Tournament.Model.BattlePoints ) ), TextHintData.Align.Auto, null );
            // InverseLerp clamps to 0..1, so with 200 required and 50 points the bar shows 0.25
            // and the hint says 150 remain.
            mBattleRewardSlider.Progress = Mathf.InverseLerp( 0, reward.RequiredCount, Locator.Player.Tournament.Model.BattlePoints );
        }
        else
        {
            NGUITools.SetActive( mNextBattleRewardLabel.gameObject, false );
            NGUITools.SetActive( mLastBattleRewardLabel.gameObject, true );
            NGUITools.SetActive( mAllBattleRewardsReseivedLabel.gameObject, true );
            // The label then shows the highest battle-points threshold.
            mBattleRewardLabel.text = ToolHelper.StringifyValue( Locator.Player.Tournament.Config.GetMaxReward( EDLFTournamentRewardType.BATTLE_POINTS ).RequiredCount );
            mBattleRewardSlider.Progress = 1f;
        }

        // duels in a row
        mWinStreakCounterLabel.text = Locator.Player.Tournament.Model.WinningStreakCount.ToString();
        // A zero count activates only the zero panel, and a positive count only the other panel.
        NGUITools.SetActive( mWinStreakNoZeroCountPanel, Locator.Player.Tournament.Model.WinningStreakCount > 0 );
        NGUITools.SetActive( mWinStreakZeroCountPanel, Locator.Player.Tournament.Model.WinningStreakCount == 0 );

        // next reward
        DLFTournamentReward nextReward = Locator.Player.Tournament.Config.GetNextReward( EDLFTournamentRewardType.BATTLE_POINTS, Locator.Player.Tournament.Model.BattlePoints );

        if ( nextReward != null )
        {
            // Only the first converted reward is previewed. If conversion yields none, or there is
            // no next reward, the element is hidden.
            List<RecievedReward> rewards = new List<RecievedReward>( this.Use<IRewardsHelper>().ConvertRewards( nextReward ).GetAllRewards() );

            if ( rewards.Count > 0 )
            {
                mRewardElement.Init( rewards[ 0 ], false, true );
            }
            else
            {
                mRewardElement.gameObject.SetActive( false );
            }
        }
        else
        {
            mRewardElement.gameObject.SetActive( false );
        }
    }

    public override void Update()
    {
        base.Update();
        // A non-positive TimeLeft prints a plain zero instead of a formatted negative time.
        if ( ViewModel.TimeLeft > 0 )
        {
            mTournamentTimerLabel.text = ToolHelper.StringifyTime(ViewModel.TimeLeft, ToolHelper.SHORT_TIME_SCHEMA, 2, false);
        }
        else
        {
            mTournamentTimerLabel.text = "0";
        }
    }
}
