/*
 * Supplies the claw event's menu button. It is visible whenever the holder's active hidden models
 * include a ClawEventModel, its timer counts down to that model's ExpiresDate, and a click opens
 * the market at the treasures category filtered to reals.
 */
using Common.Models;
using System;
using System.Linq;

public class ClawButtonSource : BaseButtonSource
{
    private readonly IActiveEnentHolder _holder;

    public ClawButtonSource(IActiveEnentHolder holder)
    {
        _holder = holder;
    }

    public override string Title
    {
        get
        {
            return Locale.Instance.GetString("claw_offer_title");
        }
    }

    public override string TimeLeft
    {
        get
        {
            // Returns null rather than an empty string when there are no hidden models or none of
            // them is a claw event; the first claw model found sets the remaining time.
            if (_holder.ActiveHiddenModels != null && _holder.ActiveHiddenModels.Count > 0)
            {
                double currentTime = TimeProvider.Instance.GetTime();
                ClawEventModel model = _holder.ActiveHiddenModels.OfType<ClawEventModel>().FirstOrDefault();
                if (model != null)
                    return ToolHelper.StringifyTime(Convert.ToInt64(model.ExpiresDate - currentTime), ToolHelper.SHORT_TIME_SCHEMA);
            }

            return null;
        }
    }

    public override void Update()
    {
        ClawEventModel model = _holder.ActiveHiddenModels.OfType<ClawEventModel>().FirstOrDefault();
        IsVisible = (model != null);

        IconKey = "icon_actions_clow";
    }

    public override void OnClick()
    {
        GuiManager.I.ShowDialog<DialogMarketMediator>()
            .Init(MarketCategories.Treasures, MarketCategoriesFilters.Reals);
    }
}
