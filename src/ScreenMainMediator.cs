// Main screen: the map's HUD with the shop and guild chat buttons and the timed offer
// buttons (claw, event, pack, island, cross-promotion; one button a source, shown while its source is visible); the back key asks
// whether to leave the game.
using System.Collections.Generic;
using Assets.Scripts.Common;
using GuildChat.uGUI;
using UnityEngine;

public class ScreenMainMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mMarketButton;
    [SerializeField] private LabeledButton mGuildChatButton;
    [SerializeField] private UIGrid mTimedButtonsGrid;

    private readonly List<ITimedButtonSource> _timedButtons = new List<ITimedButtonSource>();

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    /// <summary>The shop's items by category, as the boot gathered them.</summary>
    public MarketDataWrapper MarketData { get; private set; }

    public LabeledButton GuildChatButton
    {
        get { return mGuildChatButton; }
    }

    /// <summary>While blocked, dragging does not move the map.</summary>
    public bool DragBlocked
    {
        get { return !_container.Use<IViewInput>().DragHandler.Enabled; }
        set { _container.Use<IViewInput>().DragHandler.Enabled = !value; }
    }

    public void Init(MarketDataWrapper _marketData)
    {
        MarketData = _marketData;
        mEvents.Map(mMarketButton.onClick, OnMarketClick);
        mEvents.Map(mGuildChatButton.Button.onClick, OnGuildChatClick);
        AddTimedButton(new ClawButtonSource(_container.Use<IActiveEnentHolder>()));
        AddTimedButton(new EventButtonSource());
        AddTimedButton(new PackButtonSource());
        AddTimedButton(new IslandButtonSource());
        AddTimedButton(new CrossPromoButtonSource(_container.Use<Assets.Scripts.Infrastracture.Services.ICrossPromo>()));
    }

    // The button is named after its source's class.
    private void AddTimedButton(ITimedButtonSource source)
    {
        UIButton button = NGUITools.AddChild<UIButton>(mTimedButtonsGrid.gameObject);
        button.name = source.GetType().Name;
        EventDelegate.Add(button.onClick, source.OnClick);
        source.PropertyChanged += (s, property) =>
        {
            if (property == "IsVisible")
                NGUITools.SetActive(button.gameObject, s.IsVisible);
        };
        source.Update();
        _timedButtons.Add(source);
    }

    public override void Update()
    {
        base.Update();
        foreach (ITimedButtonSource source in _timedButtons)
            source.Update();
    }

    protected override void OnDispose()
    {
        foreach (ITimedButtonSource source in _timedButtons)
            source.Unsubscribe();
        base.OnDispose();
    }

    private void OnMarketClick()
    {
        GuiManager.I.ShowDialog<DialogMarketMediator>().Init();
    }

    private void OnGuildChatClick()
    {
        GuiManager.I.ShowScreen<ScreenGuildChatUguiView>();
    }

    /// <summary>The back key on the main screen: leaving the game is confirmed first.</summary>
    public void onSurrenderPressed()
    {
        DialogYesNoMediator _dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        _dialog.InitYesNo(Locale.Get("exit_game_title"), Locale.Get("exit_game_text"));
        _dialog.OnConfirm += _dontAsk => Application.Quit();
    }
}
