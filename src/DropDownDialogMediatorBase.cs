/*
 * Base for drop-down dialog views: it gives subclasses the three background sprites, reports the
 * DropDownDialog view type and closes on the back button.
 */
using Garsatia.Gui;
using UnityEngine;

public class DropDownDialogMediatorBase<T> : View<T>, IBackButtonHandler where T : DropDownDialogViewModel
{
    [SerializeField] protected UISprite BackgroundTop;
    [SerializeField] protected UISprite BackgroundBottom;
    [SerializeField] protected UISprite BackgroundArrow;

    public override ViewType ViewType
    {
        get { return ViewType.DropDownDialog; }
    }

    public virtual void OnBackButton()
    {
        Close();
    }
}
