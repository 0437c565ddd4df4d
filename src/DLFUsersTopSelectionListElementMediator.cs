/*
 * A tournament top-list row view. The carousel passes a Data record to SetItem, which forwards it
 * to the view model. PrepareBindings links each private property to the view model property of the
 * same name. Those properties return fixed values from their getters and act only in their
 * setters, which write labels, textures, sprites, colours and active flags. Clicking the row opens
 * a guild drop-down scenario next to the background, and Update spins the loading sprite while it
 * is active.
 */
using Assets.DLF.Scripts;
using Assets.DLF.Scripts.GUI.DLFDialogTournament;
using Garsatia.Core.Config;
using Garsatia.Gui;
using System;
using UnityEngine;

[PlatformSpecificView(RunPlatform.All, typeof(DLFUsersTopSelectionListElementMediator), "DLFTournamentUserTopSelectionListElement")]
public class DLFUsersTopSelectionListElementMediator : View<DLFUsersTopSelectionListElementViewModel>, ICarouselItem<DLFUsersTopSelectionListElementMediator.Data>
{
    /// <summary>
    /// One row's record: place, user and battle points are set in the constructor and have private
    /// setters.
    /// </summary>
    public class Data
    {
        public Data( int placeInTop, UserInfo user, int battlePoints )
        {
            User = user;
            PlaceInTop = placeInTop;
            BattlePoints = battlePoints;
        }

        public UserInfo User
        {
            get;
            private set;
        }

        public bool IsAvatarLoaded
        {
            get;
            private set;
        }

        public int PlaceInTop
        {
            get;
            private set;
        }

        public int BattlePoints
        {
            get;
            private set;
        }
    }

    [SerializeField]
    private UITexture          mAvatar;
    [SerializeField]
    private UILabel            mName;
    [SerializeField]
    private UILabel            mLevel;
    [SerializeField]
    private UILabel            mBattlePoints;
    [SerializeField]
    private UILabel            mPlaceInTop;

    [SerializeField]
    private UISprite           mBackground;

    [SerializeField]
    private Color              mNoSelectColor;
    [SerializeField]
    private Color              mMyColor;

    [SerializeField]
    private UISprite           mNoIcon;
    [SerializeField]
    private UISprite           mLoadLable;

    [SerializeField]
    private GameObject         m1PlaceGO;
    [SerializeField]
    private GameObject         m2PlaceGO;
    [SerializeField]
    private GameObject         m3PlaceGO;
    [SerializeField]
    private GameObject         mPlaceInTopGO;
    [SerializeField]
    private GameObject         mDotObjects;

    [SerializeField]
    private GameObject         mUserInfoObjects;

    [SerializeField]
    private UISprite           _socialIcon;

    [SerializeField]
    private GuildEmblemSpriteMediator _guildEmblem;

    [SerializeField]
    private UILabel            _guildNameLabel;

    [SerializeField]
    private ThrobberMediator _throbber;       

    private float _nameWithoutGuildPositionY; 
    /// <summary>
    /// Local y positions for the name label. HasGuild moves the label to 18.9 when the guild line
    /// is shown and to the other value otherwise.
    /// </summary>
    private float _nameWithGuildPositionY = 18.9f;

    public Action<string> OnPressSelectButtonEvent;

    private string Name
    {
        get { return null; }
        set { mName.text = value; }
    }
    private int Level
    {
        get { return 0; }
        // Format "D" prints the level as a plain integer, e.g. 12 becomes "12".
        set { mLevel.text = value.ToString( "D" ); }
    }
    private string BattlePoints
    {
        get { return null; }
        set { mBattlePoints.text = value; }
    }
    private bool Cup1Available
    {
        get { return false; }
        set { NGUITools.SetActive( m1PlaceGO, value ); }
    }
    private bool Cup2Available
    {
        get { return false; }
        set { NGUITools.SetActive( m2PlaceGO, value ); }
    }
    private bool Cup3Available
    {
        get { return false; }
        set { NGUITools.SetActive( m3PlaceGO, value ); }
    }
    private string PlaceInTop
    {
        get { return null; }
        set { mPlaceInTop.text = value; }
    }

    private bool ShowPlace
    {
        get { return false; }
        set { NGUITools.SetActive( mPlaceInTopGO, value ); }
    }
    private Texture UserTexture
    {
        get { return null; }
        set { mAvatar.mainTexture = value; }
    }
    private bool UserTextureAvailable
    {
        get { return false; }
        set { NGUITools.SetActive( mAvatar.gameObject, value ); }
    }
    private bool NoIconTextureAvailable
    {
        get { return false; }
        set { NGUITools.SetActive( mNoIcon.gameObject, value ); }
    }
    private bool ThrobberActive
    {
        get { return false; }
        set { NGUITools.SetActive( _throbber.gameObject, value ); }
    }
    private bool SocialAvailable
    {
        get { return false; }
        set { NGUITools.SetActive( _socialIcon.gameObject, value ); }
    }
    private string SocialSpriteName
    {
        get { return null; }
        // A null name keeps the current sprite. The view model sends an empty string, not null,
        // when no social image exists.
        set { if ( value != null ) { _socialIcon.spriteName = value; } }
    }
    private bool HasGuild
    {
        get { return false; }
        set 
        { 
            NGUITools.SetActive( _guildEmblem.gameObject, value );
            NGUITools.SetActive( _guildNameLabel.gameObject, value );
            // Only y changes: x is kept and z becomes 0, because the two-argument Vector3
            // constructor is used.
            mName.transform.localPosition = new Vector3( mName.transform.localPosition.x, value ? _nameWithGuildPositionY : _nameWithoutGuildPositionY );
        }
    }
    private string GuildName
    {
        get { return null; }
        set { _guildNameLabel.text = value; }
    }
    private Guilds.Models.Emblem GuildEmblem
    {
        get { return null; }
        set { _guildEmblem.ViewModel.Emblem = value; }
    }
    private bool SelfUser
    {
        get { return false; }
        // Tints the player's own row with mMyColor and every other row with mNoSelectColor.
        set { mBackground.color = value ? mMyColor : mNoSelectColor; }
    }

    protected override void PrepareBindings()
    {
        this.Bind(() => SocialSpriteName, vm => vm.SocialSpriteName );
        this.Bind(() => Name, vm => vm.Name );
        this.Bind(() => Level, vm => vm.Level );
        this.Bind(() => BattlePoints, vm => vm.BattlePoints );
        this.Bind(() => PlaceInTop, vm => vm.PlaceInTop );
        this.Bind(() => UserTexture, vm => vm.UserTexture );
        this.Bind(() => UserTextureAvailable, vm => vm.UserTextureAvailable );
        this.Bind(() => SocialAvailable, vm => vm.SocialAvailable );
        this.Bind(() => HasGuild, vm => vm.HasGuild );
        this.Bind(() => GuildName, vm => vm.GuildName );
        this.Bind(() => GuildEmblem, vm => vm.GuildEmblem );
        this.Bind(() => Cup1Available, vm => vm.Cup1Available );
        this.Bind(() => Cup2Available, vm => vm.Cup2Available );
        this.Bind(() => Cup3Available, vm => vm.Cup3Available );
        this.Bind(() => ShowPlace, vm => vm.ShowPlace );
        this.Bind(() => SelfUser, vm => vm.SelfUser );

        // Together with UserTextureAvailable, these drive the three avatar states that the view
        // model keeps exclusive.
        this.Bind(() => ThrobberActive, vm => vm.ThrobberActive);
        this.Bind(() => NoIconTextureAvailable, vm => vm.NoIconTextureAvailable);
    }

    public override void OnCreate()
    {
        // Listens for clicks on the whole row object.
        UIEventListener.Get( gameObject ).onClick += CreateDropDown;
    }

    // Открыть дроп-дaун меню
    private void CreateDropDown(GameObject go)
    {
        DropDownGuildScenarioViewModel vm = ViewModel.CreateDropDownViewModel();
        DropDownGuildsScenario scenario = this.Use<IGuiManager>().CreateView<DropDownGuildsScenario>( null, null, vm );

        // The menu is anchored at the background sprite's world centre and tagged with this
        // component's instance id.
        scenario.Initialize( mBackground.worldCenter, null, GetInstanceID() );
        this.Use<IScenarioService>().StartScenario( scenario );
    }

    public override ViewType ViewType
    {
        get { return global::ViewType.ChildComponent; }
    }


    Vector3 rotTmp;
    public override void Update()
    {
        base.Update();
        if ( NGUITools.GetActive( mLoadLable.gameObject ) )
        {
            rotTmp = mLoadLable.transform.localRotation.eulerAngles;
            // The rotation steps 30 degrees ten times a second. At time 1.04 s, RoundToInt(10.4)
            // is 10, so z becomes -300 degrees.
            rotTmp.z = -30 * Mathf.RoundToInt( Time.time * 10 );
            mLoadLable.transform.localRotation = Quaternion.Euler( rotTmp );
        }
    }

    #region ICarouselItem implementation

    /// <summary>
    /// isOptimizationCall is ignored; every call rebinds the view model to the new record.
    /// </summary>
    public void SetItem( Data item, bool isOptimizationCall = false )
    {
        ViewModel.SetItem( item );
    }

    public bool IsVisible( Bounds inBounds, Transform relativeTo )
    {
        // Every row reports itself visible whatever the bounds, and Clear does nothing, so a row
        // keeps its content until SetItem replaces it.
        return true;
    }

    public void Clear() {}

    #endregion
}
