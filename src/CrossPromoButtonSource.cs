/*
 * Supplies the cross-promo menu button. It is shown while the service has offers, its timer shows
 * the service's shortest remaining offer time, and a click queues the promo offers dialog.
 */
using System;
using Assets.Scripts.Gui.CrossPromo;
using Assets.Scripts.Infrastracture.Services;
using UnityEngine;

public class CrossPromoButtonSource : BaseButtonSource
{
    private readonly ICrossPromo _service;
    /// <summary>
    /// Fixed timer text color, returned by TimeColor.
    /// </summary>
    private readonly Color _color = new Color(0.37254903f, 0.14117648f, 0.08627451f);

    public CrossPromoButtonSource(ICrossPromo service)
    {
        _service = service;
    }

    public override string Title { get { return Locale.Get("cross_promo_button"); } }
    public override Color TimeColor { get { return _color; } }
    public override UILabel.Effect EffectStyle { get { return UILabel.Effect.None; } }

    public override string TimeLeft
    {
        get
        {
            var timeleft = _service.MinimumTimeLeft;
            // Zero or negative time gives an empty string, unlike the claw button, which returns
            // null when it has no time.
            if (timeleft > 0)
            {
                return ToolHelper.StringifyTime(Convert.ToInt64(timeleft), ToolHelper.SHORT_TIME_SCHEMA);
            }
            return string.Empty;
        }
    }

    public override void Update()
    {
        IsVisible = _service.HasOffersToShow;
        IconKey = "icon_cross_promo";
        LayoutSpriteName = "icon_gift_lent_yellow";
        BackgroundSpriteName = "icon_cross_promo_bg";
    }

    public override void OnClick()
    {
        GuiManager.I.ShowDialog<PromoOffersDialogMediator>(null, null, ShowMethod.Queued);
    }
}
