/*
 * Screen map service that shows the map, league, tournament or transfer mode, returns home or
 * closes, gives battle costs, and has separate setup for map and battle scenes.
 */
using UnityEngine;

public interface IScreenMapServices : IViewService, IResettable, IServiceBase {
	
	DLFScreenLeagueMediator ScreenMap { get; }
	DragonPreviewCamera DragonPreviewCamera { get; }

	bool ScreenMapOpened { get; }

    bool NeedShowTournamentWindow { get; }

    int GetBattleCost(string battleType);

    void ShowMap(bool prewarm = false);

    void ShowLeague();

    void ShowMapInTransferMode(IMovableObject objectToMove);

    void ShowMapTournament();

    void GoHome();

    void CloseMap();

    void InitInMapScene();

    void InitInBattleScene();

    void SetScreenMap(DLFScreenLeagueMediator screenMap);
}
