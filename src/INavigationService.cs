/*
 * Navigation service tracking the current archipelago and island, object selection and archipelago
 * switching. Switching comes in a plain form, a form with a callback and one that keeps the
 * current view. IsSwithchingArchipelagoProcess and SelectInProgress report work still under way.
 */
using Assets.Scripts.Common.Managers;
using System;

public interface INavigationService : IModelService, IViewService, IServiceBase {

    string CurrentArchipelago { get; }

    bool IsDefaultArchipelago { get; }

    int CurrentIslandId { get; set; }

    bool IslandNotSelected { get; }

    bool IsSwithchingArchipelagoProcess { get; }

    bool TryNavigateToMapObject();

    bool SelectInProgress { get; }

    bool BlockCameraMoveOnChangeScene { get; set; }

    /// <summary>
    /// itemId is nullable, so a call need not name an object.
    /// </summary>
    bool SelectObject(int? itemId, string highlightElementName = "");

    void InitArchipelago(string archipelago);

    void SwitchArchipelago(string archipelago, Action callBack = null);

    void SwitchArchipelagoWithoutResettingView(string archipelago);

    void UpdateCurrentIsland();

    void AskAboutArchipelagAndTransferToMapObject(int mapItem, Action onTransfer);
    void EndLoadingScene();
}
