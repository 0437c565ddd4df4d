/*
 * Opens and closes the league map screen and decides where the player goes when leaving it.
 * Showing the map hides the main camera and closing it shows the camera again, both only while the
 * Main scene is current. GoHome uses the window type recorded by the game state service to choose
 * one of four routes: queue the league, reopen the tournament window, return to the player's own
 * room, or close the map. Each Init method creates a new inactive preview camera from Resources,
 * and Reset drops the cached camera references.
 */
using System;
using UnityEngine;

public class ScreenMapServices : ServiceBase, IScreenMapServices
{
    private DragonPreviewCamera _dragonPreviewCamera;
    private GameObject _mainCam;

    private const string DragonPreviewCameraName = "DragonPreviewCamera";
    public DLFScreenLeagueMediator ScreenMap { get; private set; }
    public DragonPreviewCamera DragonPreviewCamera { get { return _dragonPreviewCamera; } }
    public bool ScreenMapOpened { get { return ScreenMap != null && ScreenMap.gameObject.activeInHierarchy; } }

    public int GetBattleCost(string battleType)
    {
        // Unknown battle types match no case and cost 0 energy.
        int energyCost = 0;
        switch (battleType)
        {
            case "custom_battle":
                energyCost = Locator.Def.DLFCommonDefinition.LeagueBattleEnergyCost;
                break;
            case "tournament_battle_simple":
                energyCost = Locator.Player.Tournament.Config.NormalAttackEnergyCost;
                break;
            case "tournament_battle_forced":
                energyCost = Locator.Player.Tournament.Config.PowerAttackEnergyCost;
                break;
        }
        return energyCost;
    }

    public void ShowMap(bool prewarm = false)
    {
        GuiManager.I.ShowScreen<DLFScreenLeagueMediator>();
        SwitchMainCamera(false);
    }

    public void ShowLeague()
    {
        ShowMap(false);
        // ScreenMap is the instance last passed to SetScreenMap, and this method does not assign
        // it.
        ScreenMap.OpenLeague();
    }

    public void ShowMapInTransferMode(IMovableObject objectToMove)
    {
        // The object is put before the map opens, so transfer state is ready when the screen
        // appears. If a transfer is already active, the new object is ignored.
        Container.Use<IObjectTransferService>().PutObject(objectToMove);
        ShowMap(false);
    }

    public void ShowMapTournament()
    {
        ShowMap(false);
        ScreenMap.OpenTournamentWindow();
    }

    public void GoHome()
    {
        var gameStateSvc = Use<IGameStateService>();
        // The league check runs before the tournament check, so it wins when both could apply.
        // When the player is in another room, both other branches return them to their own room
        // instead of touching the map.
        if (gameStateSvc.OpenBattleSceneWindowType == EventOnBattleSceneStart.OPEN_LEAGUE)
        {
            Use<IStartBattleProxy>().EnqueueShowLeague();
            SwitchBackToPlayer();
        }
        else if (NeedShowTournamentWindow)
        {
            if (!Use<ISocialManager>().IsAtHome)
            {
                SwitchBackToPlayer();
            }
            else
            {
                ShowMapTournament();
            }
        }
        else
        {
            if (!Use<ISocialManager>().IsAtHome)
            {
                SwitchBackToPlayer();
            }
            else
            {
                CloseMap();
            }
        }
    }

    private void SwitchBackToPlayer()
    {
        var switchRoomController = Use<ISwitchRoomController>();
        switchRoomController.SwitchRoom(Container.Use<IConfig>().UserId);
    }

    public bool NeedShowTournamentWindow
    {
        get { 
            var gameStateService = Use<IGameStateService>();
        // Also true when the previous window was the top-users tab, whatever the current type is.
        return gameStateService.OpenBattleSceneWindowType == EventOnBattleSceneStart.OPEN_TOURNAMENT_WINDOW_MAIN_TAB
           ||  gameStateService.OpenBattleSceneWindowType == EventOnBattleSceneStart.OPEN_TOURNAMENT_WINDOW_ENEMY_TAB
           ||  gameStateService.OpenBattleSceneWindowType == EventOnBattleSceneStart.OPEN_TOURNAMENT_WINDOW_TOP_USERS_TAB
           ||  gameStateService.PreviousBattleSceneWindow == EventOnBattleSceneStart.OPEN_TOURNAMENT_WINDOW_TOP_USERS_TAB;
        }
    }

    public void CloseMap()
    {
        Use<IGameStateService>().ScreenPlayerVisible = true;
        SwitchMainCamera(true);

        var updaterService = Use<ISceneUpdater>();
        // Leaving a battle resets the window type to NONE, so a later GoHome takes the default
        // branch. It then stops all sounds and switches to Main without re-authenticating.
        if (updaterService.CurrentScene == GameScene.Battle)
        {
            UserEventLog.LogEvent(UserEventType.return_from_battle, "home", null);

            Use<IGameStateService>().OpenBattleSceneWindowType = EventOnBattleSceneStart.NONE;
            Use<IFxSoundManager>().SoundManager.StopAll();
            updaterService.SkipAuthentication = true;
            updaterService.SwitchGameMode(GameScene.Main);
        }

        // Unity's bool conversion treats a destroyed ScreenMap as absent.
        if (ScreenMap && ScreenMap.gameObject.activeSelf)
        {
            GuiManager.I.Screen.ShowMainScreen();
        }
    }

    public void InitInMapScene()
    {
        CreateServices();
    }

    public void InitInBattleScene()
    {
        CreateServices();
    }

    public void SetScreenMap(DLFScreenLeagueMediator screenMap)
    {
        ScreenMap = screenMap;
    }

    private void CreateServices()
    {
        CreateDragonPreviewCamera();
    }

    private void CreateDragonPreviewCamera()
    {
        var cameraPrefab = Resources.Load(DragonPreviewCameraName);
        GameObject arenaCameraObject = (GameObject) UnityEngine.Object.Instantiate(cameraPrefab);
        arenaCameraObject.name = DragonPreviewCameraName;
        arenaCameraObject.SetActive(false);
        _dragonPreviewCamera = arenaCameraObject.GetComponent<DragonPreviewCamera>();
    }

    private void SwitchMainCamera(bool show)
    {
        if (Locator.Updater.CurrentScene == GameScene.Main)
        {
            if (_mainCam == null)
            {
                // The object is cached on first use because Camera.main no longer finds the camera
                // once its object is deactivated. Without the cache it could not be shown again.
                _mainCam = UnityEngine.Camera.main.gameObject;
            }
            _mainCam.SetActive(show);
        }
    }

    public void Reset()
    {
        // ScreenMap is kept and only the camera references are dropped, so the next switch looks
        // up Camera.main again.
        _dragonPreviewCamera = null;
        _mainCam = null;
    }
}
