// DialogQuestNpcMediator: an NPC's portrait with its lines shown one at a time; the button shows the next line and closes the dialog after the last.
using Assets.Scripts.Common.Managers;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DialogQuestNpcMediator), "DialogQuestNpc")]
public class DialogQuestNpcMediator : View<ViewModelBase>
{
    public UIButton mButton;
    [SerializeField] private UISprite mIcon;
    [SerializeField] private UILabel mText;

    private string[] mDialogs = new string[0];
    private int mIndex;

    public override ViewType ViewType
    {
        get { return ViewType.Dialog; }
    }

    public void Init(INpcData data)
    {
        mIcon.spriteName = data.BigIcon;
        mDialogs = data.NpcDialogs;
        mIndex = 0;
        ShowLine();
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mButton.onClick, OnButtonClick);
    }

    private void OnButtonClick()
    {
        mIndex++;
        if (mIndex < mDialogs.Length)
            ShowLine();
        else
            Close();
    }

    private void ShowLine()
    {
        mText.text = mIndex < mDialogs.Length ? Locale.Get(mDialogs[mIndex]) : string.Empty;
    }
}
