/*
 * Shows a popup about the owner of a league island, either the local player or an enemy, placed
 * over the tapped island and paired with a drop-down action menu. Each Refresh overload clears the
 * view model, fills the labels, social icon and guild block, binds to the island, positions the
 * dialog and then starts a drop-down scenario. The bound island is deactivated and its refresh
 * event is mirrored into this popup until another island or Deactivate takes over. Menu choices
 * come back through AcceptDropDownResult, which closes the popup and routes Visit, Fight and
 * GoHome to the view model or to OnFightSelected.
 */
using Assets.Scripts.GameData.ViewModels;
using Garsatia.Core.Config;
using Garsatia.Gui;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using Guilds.Models;


[PlatformSpecificView(RunPlatform.All, typeof(DLFMemberInfoMediator), "DLFMemberInfo")]
public class DLFMemberInfoMediator : View<DLFMemberInfoViewModel>, IDropDownButtonScenarioAcceptor
{
    [Serializable]
    public enum EArrowDirection
    {
        TOP,
        BUTTOM,
        LEFT,
        RIGHT,
        NONE
    };

    [Serializable]
    public class Arrow
    {
        public EArrowDirection mDirection;
        public UISprite mSprite;
    };


    [SerializeField]
    List<Arrow> mArrows = new List<Arrow>();
    
    [SerializeField]
    UIWidget _avatarSprite;

    [SerializeField]
    private UISprite _socialIcon;
    [SerializeField]
    private GuildEmblemSpriteMediator   _guildEmblem;
    [SerializeField]
    private UILabel                     _guildNameLabel;
    
    [SerializeField]
    UIPanel mMainPanel;
    [SerializeField]
    UILabel mNameLable;
    [SerializeField]
    UILabel mLevelLable;
    [SerializeField]
    UISprite mNoIcon;
    [SerializeField]
    UITexture UserTexture;
    [SerializeField]
    UISprite mLoadLable;
    [SerializeField]
    UISprite mBackground;
    [SerializeField]
    UIEventListener mListenerBackgroundClick;

    /// <summary>
    /// Background heights: the full one leaves room for the guild emblem and name, the cropped one
    /// is used when either is missing.
    /// </summary>
    private int _fullHeight     = 275;
    private int _croppedHeight  = 217;
    
    DLFLeagueIslandMediator mIlandMediator;
    AsyncOperation loadLevelAsync;
    public Action<string, BattlePlayerInfo> OnFightSelected;
    private Vector3 rotTmp;
    private const int LOADER_ROTATION_ANGLE = -30;
    private const int LOADER_ROTATION_SPEED = 10;
    DLFLeagueIslandMediator _dropDownParentIsland;
    DropDownGuildsScenario scenario;

    public DLFLeagueIslandMediator getIsland() {
        return mIlandMediator;
    }

    public override void OnCreate()
    {
        
    }

    public override ViewType ViewType
    {
        get { return ViewType.ChildComponent; }
    }

    public override void Update()
    {
        base.Update();
        if (NGUITools.GetActive(mLoadLable.gameObject))
        {
            rotTmp = mLoadLable.transform.localRotation.eulerAngles;
            // The loader turns in 30-degree steps, ten per second: at Time.time 1.26, 12.6 rounds
            // to 13 and z becomes -390.
            rotTmp.z = LOADER_ROTATION_ANGLE * Mathf.RoundToInt(Time.time * LOADER_ROTATION_SPEED);
            mLoadLable.transform.localRotation = Quaternion.Euler(rotTmp);
        }
    }

    public void Refresh(IPlayerModel playerModel, Transform dialogTransform, DLFLeagueIslandMediator island)
    {
        // Clearing first keeps player or enemy data from an earlier popup out of this one.
        ViewModel.Clear();
        ViewModel.PlayerModel = playerModel;
        NGUITools.SetActive(gameObject, true);
        NGUITools.AdjustDepth(gameObject, 10);
        mLevelLable.text = playerModel.Level.ToString();
        mNameLable.text = SocialFriendNameValidator.RemoveSurrogateSymbols(playerModel.Name);
        // This texture may be replaced at once, because SetCurrentIsland calls RefreshIlands,
        // which copies the island's own icon, icon visibility and social icon.
        UserTexture.mainTexture = _container.Use<ISocialUser>().image;
        OnLoadedUserIcon();
        RefreshSocial(island.SocialIcon.spriteName);
        RefreshGuildInfo(ViewModel.GuildEmblem, ViewModel.GuildName);
        SetCurrentIsland(island);
        SetDialogPosition(dialogTransform);
        CreateDropDown(island);
    }
    private void CreateDropDown(DLFLeagueIslandMediator island)
    {
        var viewmodel = ViewModel.CreateDropDownScenarioViewModel();
        scenario = this.Use<IGuiManager>().CreateView<DropDownGuildsScenario>(viewModel: viewmodel);
        // The menu is anchored to the avatar widget, reports back to this acceptor and is tagged
        // with the island's instance id.
        scenario.Initialize(_avatarSprite, this, island.GetInstanceID());
        this.Use<IScenarioService>().StartScenario(scenario);
        // Remembered so AcceptDropDownResult can tell whether the popup has since moved to another
        // island.
        _dropDownParentIsland = island;
    }

    private void OnLoadedUserIcon()
    {
        NGUITools.SetActive(UserTexture.gameObject, UserTexture.mainTexture != null);
        NGUITools.SetActive(mNoIcon.gameObject, UserTexture.mainTexture == null);
    }

    private void SetCurrentIsland(DLFLeagueIslandMediator island)
    {
        // The previous island is reactivated and unsubscribed first, so only the current island is
        // deactivated and feeds RefreshIlands.
        if (mIlandMediator != null)
        {
            mIlandMediator.Activate(true);
            mIlandMediator.OnMediatorRefresh -= RefreshIlands;
        }

        mIlandMediator = island;
        mIlandMediator.OnMediatorRefresh += RefreshIlands;
        RefreshIlands(island);
        mIlandMediator.Activate(false);
    }

    public void Refresh(DLFEnemyModel enemy, Transform dialogTransform, DLFLeagueIslandMediator island)
    {
        ViewModel.Clear();
        NGUITools.SetActive(gameObject, true);
        NGUITools.AdjustDepth(gameObject, 10);
        ViewModel.EnemyModel = enemy;
        mLevelLable.text = enemy.Level.ToString();
        // The hybrid id is shown here, but RefreshIlands overwrites the label with the enemy's
        // Name.
        mNameLable.text = enemy.PlayerID.HybridId;
        SetCurrentIsland(island);
        RefreshSocial(enemy.SocialSpriteName);
        RefreshGuildInfo(enemy.GuildEmblem, enemy.Guild == null ? null : enemy.Guild.Name);
        SetDialogPosition(dialogTransform);
        CreateDropDown(island);
    }

    private void RefreshSocial(string social)
    {
        // The icon is hidden for null or empty names, yet an empty name is still assigned.
        NGUITools.SetActive(_socialIcon.gameObject, !string.IsNullOrEmpty(social));
        if (social != null)
            _socialIcon.spriteName = social;
    }


    private void RefreshGuildInfo(Emblem guildEmblem, string guildName)
    {
        NGUITools.SetActive(_guildEmblem.gameObject, guildEmblem != null);
        NGUITools.SetActive(_guildNameLabel.gameObject, guildEmblem != null);
        // Visibility follows only the emblem, while the height needs both values: an emblem with a
        // null name stays visible over the 217 cropped background.
        if (guildEmblem == null || guildName == null)
        {
            mBackground.height = _croppedHeight;
        }
        else
        {
            mBackground.height = _fullHeight;
            _guildEmblem.ViewModel.Emblem = guildEmblem;
            _guildNameLabel.text = guildName;
        }
    }

    public void RefreshIlands(DLFLeagueIslandMediator islandMediator)
    {
        UserTexture.mainTexture = islandMediator.UserIcon.mainTexture;
    
        // For an enemy island the model and name label follow the island's enemy; for the player's
        // island only the player model is replaced.
        if (!islandMediator.ViewModel.IsPlayerIsland)
        {
            ViewModel.EnemyModel = islandMediator.ViewModel.Enemy;
            mNameLable.text = ViewModel.EnemyModel.Name;
        }
        else
        {
            ViewModel.PlayerModel = islandMediator.ViewModel.Player;
        }
        
        _socialIcon.spriteName  = islandMediator.SocialIcon.spriteName;
     
        // Visibility of the icon, placeholder and loader copies the island's matching widgets, so
        // Update spins the loader exactly while the island shows one.
        NGUITools.SetActive(_socialIcon.gameObject, NGUITools.GetActive(islandMediator.SocialIcon.gameObject));
        NGUITools.SetActive(UserTexture.gameObject, NGUITools.GetActive(islandMediator.UserIcon.gameObject));
        NGUITools.SetActive(mNoIcon.gameObject, NGUITools.GetActive(islandMediator.NoIcon.gameObject));
        NGUITools.SetActive(mLoadLable.gameObject, NGUITools.GetActive(islandMediator.LoadLable.gameObject));
    }

    void SetDialogPosition(Transform trans)
    {
        Vector3 pos = trans.localPosition;
        // The offset is scaled by the grandparent's scale; pos.z is kept.
        var x = trans.parent.transform.transform.parent.localScale.x;
        var y = trans.parent.transform.transform.parent.localScale.y;
        pos.x = pos.x * x;
        pos.y = pos.y * y;
        // Worked case: local (100, 50), scale 2, height 275 gives (200, 237.5), which exceeds 120,
        // so y is clamped and no arrow is shown.
        pos.y += mBackground.height * 0.5f;
        if (pos.y > 120)
        {
            pos.y = 120;
            SetArrowDirection(EArrowDirection.NONE);
        }
        else
        {
            SetArrowDirection(EArrowDirection.BUTTOM);
        }
        transform.localPosition = pos;
    }

    void SetArrowDirection(EArrowDirection _dir)
    {
        foreach (Arrow a in mArrows)
        {
            // Each arrow is shown only when its direction matches, so NONE hides every arrow
            // unless one is tagged NONE.
            NGUITools.SetActive(a.mSprite.gameObject, a.mDirection == _dir);
        }
    }
    void onFight()
    {
        UserEventLog.LogEvent(UserEventType.dlf, null, "enemy_fight_button_clicked");

        if (OnFightSelected != null)
        {
            // Listeners get the battle type "custom_battle" and the bound island's player info.
            OnFightSelected("custom_battle", mIlandMediator.ViewModel.GetPlayerInfo());
        }
    }

    protected override void OnDispose()
    {
        // Dropping the delegate keeps disposed popups from holding on to listeners.
        OnFightSelected = null;
        base.OnDispose();
    }

    public void Deactivate()
    {
        NGUITools.SetActive(gameObject, false);
        ViewModel.Clear();
        // Reactivating the island undoes the hiding done in SetCurrentIsland.
        if (mIlandMediator)
        {
            mIlandMediator.Activate(true);
        }

        if (scenario)
        {
            scenario.Close();
        }
    }

    public void AcceptDropDownResult(DropDownValue result)
    {
        // A result can arrive after disposal; it is ignored then.
        if (IsDisposed)
            return;
        // The popup closes only if it still shows the island the menu was opened for; a refresh
        // for another island leaves it open.
        if (mIlandMediator == _dropDownParentIsland)
        {
            Deactivate();
        }
        // A null result still closes the popup above but triggers no action.
        if (result == null)
            return;
        // Of the standard buttons only Visit acts; any other id just returns.
        if (result.Type == typeof(DropDownGuildScenarioViewModel.StandartButton))
        {
            if (result.Id == (int)DropDownGuildScenarioViewModel.StandartButton.Visit)
                ViewModel.Visit();
            return;
        }
        else if (result.Type != typeof(DLFMemberInfoViewModel.Buttons))
            return;

        // Ids outside Fight and GoHome are ignored.
        switch ((DLFMemberInfoViewModel.Buttons)result.Id)
        {
            case DLFMemberInfoViewModel.Buttons.Fight:
                onFight();
                break;
            case DLFMemberInfoViewModel.Buttons.GoHome:
                ViewModel.GoHome();
                break;
        }
    }
}
