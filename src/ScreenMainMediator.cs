// Stand-in for the game's main screen: the map's HUD with the shop and guild chat buttons; the
// back key asks whether to leave the game.
using Assets.Scripts.Common;
using GuildChat.uGUI;
using UnityEngine;

public class ScreenMainMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private UIButton mMarketButton;
    [SerializeField] private LabeledButton mGuildChatButton;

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
