// DialogNewsMediator: the news - the active news banners one after another, or one event's page; the button shows the next banner and closes the dialog after the last.
using System.Collections.Generic;
using System.Linq;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogNewsMediator), "DialogNews")]
public class DialogNewsMediator : View<DialogViewModel>
{
    [SerializeField] private UILabel mTitle;
    [SerializeField] private UILabel mText;
    [SerializeField] private UISprite mIcon;
    [SerializeField] private UIButton mOkButton;

    private List<ObjectDefinition> mBanners = new List<ObjectDefinition>();
    private int mIndex;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mOkButton.onClick, OnOkClick);
    }

    /// <summary>The active news banners.</summary>
    public void Init()
    {
        mBanners = Locator.Container.Use<INewsHelper>().GetActiveNews().Cast<ObjectDefinition>().ToList();
        mIndex = 0;
        ShowBanner();
    }

    /// <summary>The page of one event (its type id): its name and icon.</summary>
    public void Init(string eventTypeId)
    {
        EventDefinition eventDefinition = Locator.Def.GetEvents().Values.First(e => e.TypeId == eventTypeId);
        mBanners.Clear();
        mTitle.text = Locale.Get(eventDefinition.EventId);
        mText.text = string.Empty;
        mIcon.spriteName = eventDefinition.IconId;
    }

    private void OnOkClick()
    {
        mIndex++;
        if (mIndex < mBanners.Count)
            ShowBanner();
        else
            Close();
    }

    private void ShowBanner()
    {
        if (mIndex >= mBanners.Count)
            return;
        mTitle.text = mBanners[mIndex].Name;
        mText.text = mBanners[mIndex].Description;
        mIcon.spriteName = mBanners[mIndex].IconId;
    }
}
