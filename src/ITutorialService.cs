/*
 * Declares the tutorial's control over the rest of the game. It shows hint dialogs and NPC text,
 * highlights UI elements and map views, moves the camera, and turns UI, view and camera input off
 * or on selectively. Init takes callbacks for completing and skipping the tutorial. Miss-clicks
 * are counted and then cleared, reset or removed through separate methods.
 */
using UnityEngine;

public interface ITutorialService : IModelService, IViewService, IResettable {
    void SetDefaultBehavior();

    void Init(System.Action tutotrCompleteAction, System.Action tutorSkipAction);

    void RenameDragon();

    void OnTutorialCompleted();
    void AfterTutorialComplete(bool isCompleted);

    DialogTutorialInfoMediator HintDialog { get; }

    int MissClicks { get; }

    void CloseCurrentWindow();

    void ShowMarketItem(string typeId);

    /// <summary>
    /// dialog is a params array that comes after the optional queued flag, which defaults to true.
    /// To pass dialog lines positionally, a caller has to give queued explicitly as well.
    /// </summary>
    void ShowNpcDialog(QuestDefinition def, bool queued = true, params string[] dialog);

    void ShowMainScreen();

    void ShowMapObjectScreen(string typeId);

    void SetHintText(string text);

    void SetHintNpcAvatar(string spriteName);

    void SetHintVisibility(bool visibility);

    void RemoveHintDialog();

    bool WindowExists(string windowName);

    void SubscribeOnWindowActions(System.Action<string> openWindowCallback, System.Action<string> closeWindowCallback);

    void UnsubscribeOnWindowActions();

    void DisableAllUiInput();

    void DisableAllUiInputExcept(string screenName, params string[] elementsNames);

    void ClearMissClicks();

    void ResetMissClickCounter();

    void RemoveMissClickCounter();

    void DisableAllViewInputExcept(params string[] exceptTypeId);

    void DisableCameraInput();

    void EnableUiInput();

    void EnableViewInput();

    void EnableCameraInput();

    void EnableInput();

    void MoveCameraTo(string typeId);

    /// <summary>
    /// MoveCameraTo is overloaded to take either a map object type id or a world point.
    /// </summary>
    void MoveCameraTo(Vector3 point);

    void SetBuyToolDefoultPosition(Vector3 position);

    /// <summary>
    /// AddTutorialElement is overloaded. This form names a screen, and the other takes a GameObject
    /// directly. Both use the same GuiHighlightParams.
    /// </summary>
    void AddTutorialElement(string screenName, TutorialStageDefinition.GuiHighlightParams _params);

    void ClearAllTutorialElements();

    void SwitchArrowVisibility(bool showOrHide);

    void DisableUiElements(string windowName, params string[] elementNames);

    void EnableUiElements();

    void SubscibeOnButtonClick(string windowName, string buttonName, EventDelegate.Callback callback);

    void UnSubscibeOnButtonClick();

    void HightlightMapView(string typeId);

    void AddViewEffect(string typeId, string prefabId);

    void RemoveViewEffects();

    IMapObjectView GetMapObjectView(string typeId);

    void AddTutorialElement(GameObject go, TutorialStageDefinition.GuiHighlightParams _params);

    void EnableInputForUguiObject(GameObject go);
}
