// DLFScreenLeagueMediator: the league map screen, with its league panel and tournament window (the tournament dialog); closing it leaves the map (IScreenMapServices.CloseMap).
using UnityEngine;

public class DLFScreenLeagueMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private GameObject mLeaguePanel;
    [SerializeField] private GameObject mTournamentWindow;
    [SerializeField] private UIButton mCloseButton;

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    public override void OnCreate()
    {
        base.OnCreate();
        IScreenMapServices map = Use<IScreenMapServices>();
        map.SetScreenMap(this);
        // The map's dialogs (the battle team's preview) render through the map services' preview camera.
        if (map.DragonPreviewCamera == null)
            map.InitInMapScene();
        mEvents.Map(mCloseButton.onClick, OnClosePress);
        // In the arena its league panel shows the stage's members.
        DLFBattleSceneManager arena = Locator.BattleSceneManager as DLFBattleSceneManager;
        if (arena != null)
            arena.LeagueViewManager.ShowIslands(mLeaguePanel);
    }

    public void OpenLeague()
    {
        NGUITools.SetActive(mTournamentWindow, false);
        NGUITools.SetActive(mLeaguePanel, true);
    }

    public void OpenTournamentWindow()
    {
        NGUITools.SetActive(mTournamentWindow, true);
        Use<IGuiManager>().ShowDialog<DLFDialogTournamentMediator>();
    }

    public void OnClosePress()
    {
        Use<IScreenMapServices>().CloseMap();
    }
}
