// DLFLeagueIslandMediator: one island of the league map - the league member's (or the player's) name, avatar or blank icon, social network icon; each change of who it stands for is reported through OnMediatorRefresh, a tap through OnClick.
using System;
using Garsatia.Gui;
using UnityEngine;

public class DLFLeagueIslandMediator : View<DLFLeagueIslandViewModel>
{
    [SerializeField] private UILabel mName;
    [SerializeField] private UISprite mSocialIcon;
    [SerializeField] private UITexture mUserIcon;
    [SerializeField] private UISprite mNoIcon;
    [SerializeField] private UISprite mLoadLable;
    [SerializeField] private UIButton mButton;

    public event Action<DLFLeagueIslandMediator> OnMediatorRefresh;
    /// <summary>The island is tapped (the league map shows its member's popup).</summary>
    public event Action<DLFLeagueIslandMediator> OnClick;

    public UISprite SocialIcon { get { return mSocialIcon; } }
    public UITexture UserIcon { get { return mUserIcon; } }
    public UISprite NoIcon { get { return mNoIcon; } }
    public UISprite LoadLable { get { return mLoadLable; } }

    public override ViewType ViewType
    {
        get { return ViewType.ChildComponent; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Events.Map(mButton.onClick, () => OnClick(this));
    }

    protected override void PrepareBindings()
    {
        Bind(() => Enemy, x => x.Enemy);
        Bind(() => Player, x => x.Player);
    }

    private DLFEnemyModel Enemy
    {
        get { return ViewModel.Enemy; }
        set
        {
            if (value != null)
                mName.text = value.Name;
            Refresh();
        }
    }

    private IPlayerModel Player
    {
        get { return ViewModel.Player; }
        set
        {
            if (value != null && ViewModel.IsPlayerIsland)
                mName.text = value.Name;
            Refresh();
        }
    }

    /// <summary>Shows or hides the island (a member popup stands in for it while open).</summary>
    public void Activate(bool active)
    {
        NGUITools.SetActive(gameObject, active);
    }

    private void Refresh()
    {
        NGUITools.SetActive(mUserIcon.gameObject, mUserIcon.mainTexture != null);
        NGUITools.SetActive(mNoIcon.gameObject, mUserIcon.mainTexture == null);
        if (OnMediatorRefresh != null)
            OnMediatorRefresh(this);
    }

    protected override void OnDispose()
    {
        OnMediatorRefresh = null;
        OnClick = null;
        base.OnDispose();
    }
}
