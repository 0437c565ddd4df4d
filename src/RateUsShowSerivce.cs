/*
 * Offers the rate-us dialog on level up once the player reaches level 8, spacing later offers by
 * an interval that doubles after each showing.
 */
using System;
using Assets.Scripts.Common.Services;

/// <summary>
/// Rate Us show serivce responses to RateUs feature. 
/// Timing, conditions etc.
/// </summary>
public class RateUsShowSerivce : ServiceBase, IRateUsShowSerivce
{
    /// <summary>
    /// Initialize.
    /// </summary>
    public RateUsShowSerivce()
    {
    }

    public override void OnContainerSet()
    {
        base.OnContainerSet();
        // Subscribed when the container is set and removed in OnDispose, so the check runs on
        // every level up in between.
        Use<IDataCenter>().PlayerModel.OnLevelUp += TryShowRateUsDialog;
    }

    public void TryShowRateUsDialog ()
    {
        var player = Use<IDataCenter> ().PlayerModel;
        if (player.Level >= 8) {
            int curUnix = (int)(ToolHelper.DateTimeToUnix (DateTime.Now) / 1000L);
            if (PlayerPreferences.DateForRateUsDialog < curUnix && player.GiftForReview.CanShowRateUsDialog) {
                ShowRateUsDialog ();
            }
        }
    }

    private void ShowRateUsDialog()
    {
        Use<INativeDialogManager>().ActionListener.ShowRateUsDialog();

        var curUnix = (int)(ToolHelper.DateTimeToUnix(DateTime.Now) / 1000L);
        // Times are whole seconds; the next allowed time is now plus DaysIntervalForRateUs days of
        // 86400 seconds, and doubling afterwards gives gaps such as 3, 6, then 12 days.
        PlayerPreferences.DateForRateUsDialog = curUnix + PlayerPreferences.DaysIntervalForRateUs * 86400;

        PlayerPreferences.DaysIntervalForRateUs *= 2;
    }

    protected override void OnDispose()
    {
        base.OnDispose();
        if (Use<IDataCenter>() != null)
        {
            Use<IDataCenter>().PlayerModel.OnLevelUp -= TryShowRateUsDialog;
        }
    }

}
