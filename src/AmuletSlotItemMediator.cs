// Amulet slot of the armour info dialog: the amulet's icon or the empty mark, and a button to pick the slot.
using System.Collections.Generic;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(AmuletSlotItemMediator), "AmuletSlotItem")]
public class AmuletSlotItemMediator : View<AmuletSlotItemViewModel>
{
    [SerializeField] private UIButton mButton;
    [SerializeField] private UISprite mIcon;
    [SerializeField] private GameObject mEmpty;

    public List<EventDelegate> ItemSelected
    {
        get { return mButton.onClick; }
    }

    public override ViewType ViewType
    {
        get { return ViewType.ChildComponent; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        bool inserted = ViewModel.Def != null;
        mIcon.gameObject.SetActive(inserted);
        mEmpty.SetActive(!inserted);
        if (inserted)
            mIcon.spriteName = ViewModel.Def.IconId;
    }
}
