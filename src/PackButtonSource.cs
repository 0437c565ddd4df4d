/*
 * Drives the special-offer button from the pack that is active for the player's current level.
 * Update shows the button only while such a pack exists, TimeLeft counts down to its expiry, and
 * OnClick opens the packs dialog when the pack has store purchases or the market otherwise.
 */
using System;
using System.Linq;
public class PackButtonSource : BaseButtonSource
{
    #region Methods

    
    public override string Title
    {
        get
        {
            // Uses the same locale key as the event button, so both show the same title.
            return Locale.Instance.GetString("pack_offer_button");
        }
    }
    
    public override string TimeLeft
    {
        get
        {
            double curTime = TimeProvider.Instance.GetTime();
            PackDefinition packDef = Locator.Def.PacksDefinition.GetActivePack(Locator.Player.Level);
            if (packDef != null)
            {
                return ToolHelper.StringifyTime(Convert.ToInt64(packDef.ExpiresDate - curTime), ToolHelper.SHORT_TIME_SCHEMA);
            }
            return null;
        }
    }

    public override void Update()
    {
        PackDefinition packDef = Locator.Def.PacksDefinition.GetActivePack(Locator.Player.Level);

        IsVisible = (packDef != null);

        // Concatenation gives the fixed key "icon_offers_0" on every Update.
        IconKey = "icon_offers_" + 0;
    }

    
    public override void OnClick()
    {
        PackDefinition packDef = Locator.Def.PacksDefinition.GetActivePack(Locator.Player.Level);
        // A pack with store purchase entries opens the packs dialog; one without them opens the
        // market at the type id of its first discount.
        if (packDef.IapInfos.Count > 0)
        {
            GuiManager.I.ShowDialog<DialogPacksMediator>().Init();
        }
        else
        {
            GuiManager.I.ShowDialog<DialogMarketMediator>().Init(null, null, packDef.GetDiscountTypeIds().First(), true);
        }
    }

    #endregion
}
