/*
 * Renders one guild row of a carousel from a GuildInfoVM. SetItem hands the guild to the view
 * model, and its change notifications flow through the bindings declared in PrepareBindings into
 * the setter-only properties here. Most of those setters push a value into an NGUI widget.
 * Clicking the row opens a drop-down scenario built by the view model, and OnDropDownClick routes
 * to the info page of the guild dialog. Awake must run before TopPositionAvailable is applied,
 * because it records the position the info group returns to.
 */
using System;
using System.Linq;
using Garsatia.Core.Config;
using Common;
using Garsatia.Gui;
using GameData.Models.Map;
using Guilds.Models;
using Parsing.Converters;
using UnityEngine;

[PlatformSpecificView(RunPlatform.Develop | RunPlatform.Android | RunPlatform.iOS | RunPlatform.Amazon | RunPlatform.Wp, typeof(GuildScrollElementMediator), "GuildScrollElementPrefab")]
public class GuildScrollElementMediator : View<GuildInfoVM>, ICarouselItem<IGuildInfo>
{
    [SerializeField]
    private UILabel _nameLabel;

    [SerializeField]
    private UILabel _leveLabel;

    [SerializeField]
    private UISprite _scrollBg;

    [SerializeField]
    private UIEventListener _eventListener;

    [SerializeField]
    private UILabel _membersLabel;

    [SerializeField]
    private GameObject _friendsPanel;

    [SerializeField]
    private UILabel _friendsLabel;

    [SerializeField]
    private UILabel _tokenLabel;

    [SerializeField]
    private GameObject _topPositionObject;

    [SerializeField]
    private GameObject _guildInfoObjects;

    [SerializeField]
    private UISprite _iconCup;

    [SerializeField]
    private UISprite _placeInTopBackgeound;

    [SerializeField]
    private UILabel _placeInTopLabel;

    [SerializeField]
    private GameObject _levelStar;

    [SerializeField]
    private UISprite _typeBackGroind;

    [SerializeField]
    private UILabel _typeLabel;

    [SerializeField]
    private GameObject _levelNotEnough;

    [SerializeField]
    private UILabel _levelNotEnoughLabel;

    [SerializeField]
    private UIWidget _dropDownAnchorElement;

    /// <summary>
    /// Local position of the info group captured in Awake and restored when the rank block is
    /// shown.
    /// </summary>
    private Vector3 _guildInfoObjectsStartPosition;

    [SerializeField]
    private GuildEmblemSpriteMediator _guildEmblem;

    private void Awake()
    {
        // Click handler on the row's own game object; OnDispose removes it again.
        UIEventListener.Get(gameObject).onClick += CreateDropDownMenu;
        _guildInfoObjectsStartPosition = _guildInfoObjects.transform.localPosition;
    }

    public void Clear()
    {
    }


    public override ViewType ViewType { get { return ViewType.ChildComponent; } }


    private int PlaceInTop
    {
        get { throw new NotImplementedException(); }
        // "D" formats the place as plain decimal digits, e.g. 7 becomes "7".
        set { _placeInTopLabel.text = value.ToString("D"); }
    }

    private bool TopCupAvailable
    {
        get { throw new NotImplementedException(); }
        set
        {
            // Cup and numeric rank are exclusive: showing the cup hides the number background and
            // label, and hiding it shows them.
            _iconCup.gameObject.SetActive(value);
            _placeInTopBackgeound.gameObject.SetActive(!value);
            _placeInTopLabel.gameObject.SetActive(!value);
        }
    }

    private bool TopPositionAvailable
    {
        get { throw new NotImplementedException(); }
        set
        {
            // Besides toggling the rank block, this shifts the info group so it does not leave a
            // gap where the block was.
            _topPositionObject.SetActive(value);
            RepositionObjectsOnPlane(value);
        }
    }

    private string CupSpriteName
    {
        get { throw new NotImplementedException(); }
        set { _iconCup.spriteName = value; }
    }



    /// <summary>
    /// Each binding maps a view model property to a setter below; ShowLevelLow takes IsLevelLow and
    /// GuildTypeLabel takes GuildType.
    /// </summary>
    protected override void PrepareBindings()
    {
        base.PrepareBindings();
        Bind(() => Name, vm => vm.Name);
        Bind(() => Level, vm => vm.Level);
        Bind(() => GuildTypeLabel, vm => vm.GuildType);
        Bind(() => Members, vm => vm.Members);
        Bind(() => Friends, vm => vm.Friends);
        Bind(() => FriendsEnabled, vm => vm.FriendsEnabled);
        Bind(() => Tokens, vm => vm.Tokens);
        Bind(() => PlaceInTop, vm => vm.PlaceInTop);
        Bind(() => TopCupAvailable, vm => vm.TopCupAvailable);
        Bind(() => TopPositionAvailable, vm => vm.TopPositionAvailable);
        Bind(() => CupSpriteName, vm => vm.CupSpriteName);
        Bind(() => ShowLevelLow, vm => vm.IsLevelLow);
        Bind(() => TypeColor, vm => vm.TypeColor);
        Bind(() => LevelLowText, vm => vm.LevelLowText);
        Bind(() => Emblem, vm => vm.Emblem);
    }

    public bool FriendsEnabled
    {
        get { throw new NotImplementedException(); }
        set { NGUITools.SetActive(_friendsPanel, value); }
    }


    public string TypeColor
    {
        get { throw new NotImplementedException(); }
        // Hex string from the view model, converted to a Unity color for the type background.
        set { _typeBackGroind.color = ColorConverter.HexToColor(value); }
    }

    public string LevelLowText
    {
        get { throw new NotImplementedException(); }
        set { _levelNotEnoughLabel.text = value; }
    }

    public bool ShowLevelLow
    {
        get { throw new NotImplementedException(); }
        set { _levelNotEnough.SetActive(value); }
    }

    public string GuildTypeLabel
    {
        get { throw new NotImplementedException(); }
        set { _typeLabel.text = value; }
    }

    public string Members
    {
        get { throw new NotImplementedException(); }
        set { _membersLabel.text = value; }
    }
    public string Friends
    {
        get { throw new NotImplementedException(); }
        set { _friendsLabel.text = value; }
    }
    public string Tokens
    {
        get { throw new NotImplementedException(); }
        set { _tokenLabel.text = value; }
    }
    public string Name
    {
        get { throw new NotImplementedException(); }
        set { _nameLabel.text = value; }
    }

    public Emblem Emblem
    {
        get { throw new NotImplementedException(); }
        // Forwards the emblem to the nested emblem mediator's own view model rather than drawing
        // it here.
        set {_guildEmblem.ViewModel.Emblem = value; }
    }

    public string Level
    {
        get { throw new NotImplementedException(); }
        set { _leveLabel.text = value; }
    }

    public bool IsVisible(Bounds inBounds, Transform relativeTo)
    {
        // Every item is reported as visible whatever the bounds.
        return true;
    }

    public void SetItem(IGuildInfo item, bool isOptimizationCall = false)
    {
        // Setting GuildInfo raises the view model notifications that refresh the bound widgets;
        // the optimization flag is not used.
        ViewModel.GuildInfo = item;
    }


    public void OnDropDownClick(IGuildInfo guildid)
    {
        // Looks for an open guild dialog above the list. If there is none, the enclosing
        // players-top dialog is closed when present, and a new guild dialog is created.
        var model = ViewModel.Parents.OfType<GuildsListViewModel>().FirstOrDefault();
        var dialog = model.FindParent<DialogGuildsViewModel>();
        if (dialog == null) {
            var parent = GetComponentInParent<DialogPlayersTopMediatorBase>();
            if (parent != null) {
                parent.Close();
            }
            dialog = Use<IGuiManager>().CreateView<DialogGuildsMediator>().ViewModel;
        }
        // Guild and content case are set last, so the same steps serve both a found dialog and a
        // newly created one.
        dialog.GuildInfo = guildid;
        dialog.ContentCases = DialogGuildsViewModel.EContentCases.Info;
    }

    protected override void OnDispose()
    {
        // The handler is removed only when the click delegate is non-null.
        var @delegate = UIEventListener.Get(gameObject).onClick;
        if (@delegate != null)
            UIEventListener.Get(gameObject).onClick -= CreateDropDownMenu;
        base.OnDispose();
    }

    private void RepositionObjectsOnPlane(bool topIsShown)
    {
        // When shown, the group goes back to the start position from Awake; when hidden, it moves
        // onto the rank block's own position.
        _guildInfoObjects.transform.localPosition = topIsShown ? _guildInfoObjectsStartPosition : _topPositionObject.transform.localPosition;
    }

    private void CreateDropDownMenu(GameObject sender)
    {
        var viewModel = ViewModel.CreateDropDownVM();
        var scenario = Use<IGuiManager>().CreateView<DropDownGuildsScenario>(null, null, viewModel);
        // The drop-down opens at the anchor widget and is keyed by this row's instance id.
        scenario.Initialize(_dropDownAnchorElement, null, GetInstanceID());
        Use<IScenarioService>().StartScenario(scenario);
    }
}
