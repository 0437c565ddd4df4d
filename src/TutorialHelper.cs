// Tutorial helper: what the boot hands the tutorial - the map it runs on,
// what runs when the tutorial is completed and what skips it - and the tutorial's own GUI
// elements and arrows on the GUI's tutorial layer, its hint (DialogTutorialInfoMediator) there too; the scenarios' ITutorialService.
using System;
using UnityEngine;

public class TutorialHelper : ServiceBase, ITutorialService
{
    private const string ArrowPrefabName = "TutorialArrow";

    private readonly Action mOnComplete;
    private DialogTutorialInfoMediator mHintDialog;

    public TutorialHelper(GameObjectsModel gameObjects, MapView mapView, ViewInput viewInput, GameCamera gameCamera,
        ToolManager toolManager, Action onComplete, Action onSkip)
    {
        mOnComplete = onComplete;
    }

    public void Complete()
    {
        mOnComplete();
    }

    /// <summary>The element takes input while the tutorial restricts it to its own objects.</summary>
    public void AddTutorialElement(GameObject element)
    {
        GuiManager.I.TutorGUI.EnableTutorialObject(element);
    }

    /// <summary>Shows or hides the tutorial's arrows (the TutorialArrow objects on the tutorial layer).</summary>
    public void SwitchArrowVisibility(bool visible)
    {
        foreach (Transform child in GuiManager.I.TutorGUI.mContainer.GetComponentsInChildren<Transform>(true))
        {
            if (child.name.StartsWith(ArrowPrefabName, StringComparison.Ordinal))
                child.gameObject.SetActive(visible);
        }
    }

    /// <summary>The hint, made on the tutorial layer when first asked for.</summary>
    public DialogTutorialInfoMediator HintDialog
    {
        get
        {
            if (mHintDialog == null)
                mHintDialog = GuiManager.I.CreateView<DialogTutorialInfoMediator>(GuiManager.I.TutorGUI.mContainer);
            return mHintDialog;
        }
    }

    public void SetHintText(string text)
    {
        HintDialog.SetText(Locale.Get(text));
    }

    public void SetHintVisibility(bool visibility)
    {
        HintDialog.gameObject.SetActive(visibility);
    }

    /// <summary>No object takes input but those the tutorial enables after this.</summary>
    public void DisableAllUiInput()
    {
        GuiManager.I.TutorGUI.DisableAllTutorialObjects();
        GuiManager.I.TutorGUI.TutorialObjectsActive(true);
    }

    /// <summary>The object takes input; its arrow is put beside it on the tutorial layer.</summary>
    public void AddTutorialElement(GameObject go, TutorialStageDefinition.GuiHighlightParams _params)
    {
        if (_params.HasHightlight)
            AddTutorialElement(go);
        GameObject arrow = NGUITools.AddChild(GuiManager.I.TutorGUI.mContainer, ResourceStorage.Instance.Get<GameObject>(_params.Arrow.PrefabName));
        arrow.transform.position = go.transform.position;
        arrow.transform.localPosition += (Vector3)_params.Arrow.Offset;
    }

    /// <summary>Takes off the tutorial layer all but the hint (the arrows, the skip buttons).</summary>
    public void ClearAllTutorialElements()
    {
        foreach (Transform child in GuiManager.I.TutorGUI.mContainer.transform)
        {
            if (mHintDialog == null || child != mHintDialog.transform)
                UnityEngine.Object.Destroy(child.gameObject);
        }
    }

    /// <summary>The tutorial lets go of the GUI: its elements go, its hint hides and the input comes back.</summary>
    public void Reset()
    {
        ClearAllTutorialElements();
        SetHintVisibility(false);
        GuiManager.I.TutorGUI.TutorialObjectsActive(false);
        GuiManager.I.AllowedInput = ScreenInput.Ngui | ScreenInput.Ugui;
        Use<ICameraMoverSwitcher>().CurrentScreenInputEnable = true;
    }

    public int MissClicks
    {
        get { return 0; }
    }

    public void SetDefaultBehavior() { }
    public void Init(Action tutotrCompleteAction, Action tutorSkipAction) { }
    public void RenameDragon() { }
    public void OnTutorialCompleted() { }
    public void AfterTutorialComplete(bool isCompleted) { }
    public void CloseCurrentWindow() { }
    public void ShowMarketItem(string typeId) { }
    public void ShowNpcDialog(QuestDefinition def, bool queued = true, params string[] dialog) { }
    public void ShowMainScreen() { }
    public void ShowMapObjectScreen(string typeId) { }
    public void SetHintNpcAvatar(string spriteName) { }
    public void RemoveHintDialog() { }
    public bool WindowExists(string windowName) { return false; }
    public void SubscribeOnWindowActions(Action<string> openWindowCallback, Action<string> closeWindowCallback) { }
    public void UnsubscribeOnWindowActions() { }
    public void DisableAllUiInputExcept(string screenName, params string[] elementsNames) { }
    public void ClearMissClicks() { }
    public void ResetMissClickCounter() { }
    public void RemoveMissClickCounter() { }
    public void DisableAllViewInputExcept(params string[] exceptTypeId) { }
    public void DisableCameraInput() { }
    public void EnableUiInput() { }
    public void EnableViewInput() { }
    public void EnableCameraInput() { }
    public void EnableInput() { }
    public void MoveCameraTo(string typeId) { }
    public void MoveCameraTo(Vector3 point) { }
    public void SetBuyToolDefoultPosition(Vector3 position) { }
    public void AddTutorialElement(string screenName, TutorialStageDefinition.GuiHighlightParams _params) { }
    public void DisableUiElements(string windowName, params string[] elementNames) { }
    public void EnableUiElements() { }
    public void SubscibeOnButtonClick(string windowName, string buttonName, EventDelegate.Callback callback) { }
    public void UnSubscibeOnButtonClick() { }
    public void HightlightMapView(string typeId) { }
    public void AddViewEffect(string typeId, string prefabId) { }
    public void RemoveViewEffects() { }
    public IMapObjectView GetMapObjectView(string typeId) { return null; }
    public void EnableInputForUguiObject(GameObject go) { }
}
