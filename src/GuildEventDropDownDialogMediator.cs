/*
 * A drop-down dialog with one show button. Pressing it invokes OnSelect when anything has
 * subscribed, then closes the dialog, so subscribers run before Close.
 */
using System;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(GuildEventDropDownDialogMediator), "GuildEventDropDownDialog")]
public class GuildEventDropDownDialogMediator : DropDownDialogMediatorBase<GuildEventDropDownVM>
{
    [SerializeField]
    protected UIButton ShowButton;

    public event Action OnSelect;

    public void Awake()
    {
        Events.Map(ShowButton.onClick, () =>
        {
            if (OnSelect != null)
                OnSelect();
            Close();
        });
    }
}
