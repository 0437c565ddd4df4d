/*
 * A drop-down dialog for a guild list entry. Its show button passes the view model's guild info to
 * OnSelect subscribers, then closes the dialog. Init places the dialog beside a base widget.
 */
using System;
using Guilds.Models;
using Garsatia.Gui;
using UnityEngine;
using Garsatia.Core.Config;

[PlatformSpecificView(RunPlatform.All, typeof(GuildScrollItemDropDownDialogMediator), "GuildScrollItemDropDownDialog")]
public class GuildScrollItemDropDownDialogMediator : DropDownDialogMediatorBase<GuildScrollItemVM>
{
    [SerializeField]
    protected UIButton ShowButton;

    public event Action<IGuildInfo> OnSelect;

    public void Awake()
    {
        Events.Map(ShowButton.onClick, () =>
        {
            if (OnSelect != null)
            {
                OnSelect(ViewModel.data);
            }
            Close();
        });
    }

    public void Init(UIWidget baseWidget, DropDownSide dropDownSide = DropDownSide.Right,  ArrowAlign arrowAlign = ArrowAlign.Top)
    {
        switch (dropDownSide)
        {
            case DropDownSide.Right:
                // Only Right is handled; other sides leave the position as it is. The position
                // becomes the world-space vector from the arrow's left-edge midpoint to the base
                // widget's right-edge midpoint.
                Vector2 p1 = new Vector2(BackgroundArrow.worldCorners[0].x, BackgroundArrow.worldCenter.y); 
                Vector2 p2 = new Vector2(baseWidget.worldCorners[2].x, baseWidget.worldCenter.y);
                Vector2 p3 = p2 - p1;
                transform.position = new Vector3(p3.x, p3.y, 0);
                break;
        }
    }
}
