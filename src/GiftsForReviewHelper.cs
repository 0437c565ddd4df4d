// GiftsForReviewHelper: the login-time offer of a gift for a review, kept
// by the shared logic at player.gift_for_review.current. Status 5 (the offer is open) asks for a
// review, 3 (reviewed) hands out the gift, and the answers go back as gift_for_review_status_report.
using System;
using System.Collections.Generic;
using Assets.Scripts.Common.Managers;

public class GiftsForReviewHelper : IDisposable
{
    private const int GivenStatus = 2;
    private const int ReviewedStatus = 3;
    private const int DeclinedStatus = 4;
    private const int OfferedStatus = 5;

    private IPlayerModel mPlayer;
    private ICommonListener mListener;

    public GiftsForReviewHelper(IPlayerModel player, MapModel map, Definitions defs, ICommonListener listener)
    {
        mPlayer = player;
        mListener = listener;
    }

    public bool ShouldShowRateUsDialog()
    {
        return mPlayer != null && mPlayer.GiftForReview.Status == OfferedStatus;
    }

    public bool ShouldShowGiftDialog()
    {
        return mPlayer != null && mPlayer.GiftForReview.Status == ReviewedStatus;
    }

    /// <summary>Asks for a review; agreeing opens the platform's rate-us dialog.</summary>
    public void ShowRateUsDialog()
    {
        mListener.ShowYesNoDialog(Locale.Instance.GetString("rate_us_title"), Locale.Instance.GetString("rate_us_message"),
            Locale.Instance.GetString("rate_us_later"), Locale.Instance.GetString("rate_us_rate"), yes =>
            {
                if (mPlayer == null)
                    return;
                Report(yes ? ReviewedStatus : DeclinedStatus);
                if (yes)
                    mListener.ShowRateUsDialog();
            });
    }

    public void ShowGiftDialog()
    {
        mListener.ShowOkDialog(Locale.Instance.GetString("gift_for_review_title"), Locale.Instance.GetString("gift_for_review_message"), "OK", ok =>
        {
            if (mPlayer != null)
                Report(GivenStatus);
        });
    }

    private void Report(int status)
    {
        Locator.ActionDispatcher.OnAction("gift_for_review_status_report", new Dictionary<string, object>
        {
            { "status", status },
            { "time", TimeProvider.Instance.GetTime() }
        });
    }

    public void Dispose()
    {
        mPlayer = null;
    }
}
