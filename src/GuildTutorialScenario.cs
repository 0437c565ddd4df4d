/*
 * Runs a guild tutorial as a sequence of scenario steps. Each yielded SimpleScenarioStep pauses
 * the enumerator until a view of the given type is created or closed, and the code between yields
 * highlights the next target, positions a hint and writes start/finish analytics numbered by a
 * running step counter. CommonTutorStep, reached directly or through CommonUguiTutorStep, prepares
 * every step: it clears earlier tutorial elements, turns off camera and screen input, shows or
 * hides the arrow and hint, and builds a skip button. The skip button asks for confirmation first.
 * Both the skip path and the normal end of the scenario finish in ClearScenario, which undoes the
 * locks set at the start.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Common.Managers;
using DorraLin.DragonLands.StarterPack.SharedLogic;
using UnityEngine;
using DorraLin.DragonLands.EventManager.Models;
using GameData.Definitions.EventManager;
using GuildChat.uGUI;

public class GuildTutorialScenario : ScenarioBase<GuildTutorialScenarioViewModel>
{
    /// <summary>
    /// Holds the UIPanel object rather than the clickable child, so destroying it removes the whole
    /// button hierarchy; each CreateSkipButton call reassigns it.
    /// </summary>
    private GameObject _skipButton;
    /// <summary>
    /// Numbers the "step_N" analytics entries: LogStart sets it to 0, LogStepStart increments it,
    /// and finish and skip entries reuse the current value.
    /// </summary>
    private int _stepNumber;


    /// <summary>
    /// Builds a UIPanel under the tutorial GUI container, placed at a point given as screen
    /// percentages, holding a label/button/collider object with a sliced sprite background whose
    /// atlas arrives through a callback.
    /// </summary>
    private void CreateSkipButton(string spriteName)
    {
        GameObject parent = Use<IGuiManager>().TutorGUI.mContainer;
        var panel = new GameObject("panel", typeof(UIPanel)).Init(parent);

        _skipButton = panel.gameObject;

        // Percent of the screen size, not pixels; on a 1920x1080 screen this becomes (1728, 97.2)
        // before conversion to a world point through the GUI camera.
        Vector2 relativePos = new Vector2(90, 9);

        Vector3 relativeScreenPos = new Vector3(Screen.width / 100f * relativePos.x, Screen.height / 100f * relativePos.y);
        Vector3 pos = GuiManager.Camera.ScreenToWorldPoint(relativeScreenPos);

        panel.gameObject.transform.position = pos;

        // NGUI draws panels in ascending depth, so this value decides which other panels the
        // button is drawn over.
        panel.GetComponent<UIPanel>().depth = 3030;

        GameObject etuiObjekt = new GameObject("skip_button", typeof(UILabel), typeof(ColoredButton), typeof(BoxCollider)).Init(panel);
        GameObject etuiSprite = new GameObject("backGround", typeof(UISprite)).Init(etuiObjekt);

        etuiObjekt.transform.position = pos;

        // The click goes to Skip, which shows a confirmation dialog instead of ending the tutorial
        // at once.
        etuiObjekt.GetComponent<ColoredButton>().onClick.Add(new EventDelegate(Skip));
        // The colour tween is applied to the background sprite, not to the label object that owns
        // the button.
        etuiObjekt.GetComponent<ColoredButton>().tweenTarget = etuiSprite;
        etuiObjekt.GetComponent<ColoredButton>().CurrentColor = ColoredButton.ButtonColors.GREEN;
        etuiObjekt.GetComponent<ColoredButton>().UpdateImmidiate();
        // Matches the 150x55 sprite so the clickable area equals the visible button.
        etuiObjekt.GetComponent<BoxCollider>().size = new Vector3(150, 55);

        UISprite mSprite = etuiSprite.GetComponent<UISprite>();
        mSprite.width = 150;
        mSprite.height = 55;
        mSprite.depth = 35;

        // The sprite gets its atlas, name and type only when the callback runs, so it stays
        // without an image until the resource is delivered.
        Use<IResourceStorage>().Get<GameObject>("Primary", this, atlas =>
        {
            mSprite.atlas = atlas.GetComponent<UIAtlas>();
            mSprite.spriteName = spriteName;
            mSprite.type = UIBasicSprite.Type.Sliced;
        });

        etuiObjekt.GetComponent<UILabel>().trueTypeFont = Font.CreateDynamicFontFromOSFont("NeoSansProBold", 23);
        etuiObjekt.GetComponent<UILabel>().text = Locale.Get("skip_tutorial_button");
        etuiObjekt.GetComponent<UILabel>().fontSize = 18;
        etuiObjekt.GetComponent<UILabel>().depth = 40;

        // Registered as a tutorial object so it is handled like the highlighted step target.
        Use<IGuiManager>().TutorGUI.EnableTutorialObject(_skipButton.gameObject);
        Use<TutorialHelper>().AddTutorialElement(etuiObjekt);
    }

    /// <summary>
    /// Logs the skip first so the entry carries the step that was running, then stops the scenario
    /// and runs the shared cleanup.
    /// </summary>
    private void SkipTutor()
    {
        LogSkip();
        Use<IScenarioService>().StopScenario<GuildTutorialScenario>();
        // The finish path unblocks the main screen's drag itself; a skip may come from another screen.
        Use<IViewInput>().DragHandler.Enabled = true;
        ClearScenario();
    }

    private void LogStart()
    {
        UserEventLog.LogEvent(UserEventType.Guild, 1f, new object[] { "tutorial_start", "tutorial_guild" });
        // Resetting here makes a repeated run number its steps from step_1 again.
        _stepNumber = 0;
    }

    private void LogStepStart()
    {
        // Incremented before logging, so the first step is reported as step_1.
        _stepNumber++;
        UserEventLog.LogEvent(UserEventType.Guild, 1f, new object[] { "start", "tutorial_guild", "step_"+_stepNumber });
    }

    private void LogStepFinish()
    {
        // No increment, so the finish entry pairs with the preceding start entry.
        UserEventLog.LogEvent(UserEventType.Guild, 1f, new object[] { "finish", "tutorial_guild", "step_" + _stepNumber });
    }

    private void LogSkip()
    {
        UserEventLog.LogEvent(UserEventType.Guild, 1f, new object[] { "skip", "tutorial_guild", "step_"+_stepNumber });
    }

    private void LogFinish()
    {
        UserEventLog.LogEvent(UserEventType.Guild, 1f, new object[] { "tutorial_finish", "tutorial_guild" });
    }

    #region Scenario
    /// <summary>
    /// Six logged steps follow. When the guild quest is already complete, the scenario first waits
    /// for the quest-complete dialog to close, and only then logs the tutorial start.
    /// </summary>
    public override IEnumerable<IScenarioStep> Scenario()
    {
        if (ViewModel.GuildQuestComplete)
        {
            yield return new SimpleScenarioStep<DialogQuestCompleteMediator>(StepCondition.ViewClosed);
        }
        LogStart();

        Use<IGuiManager>().TutorGUI.TutorialObjectsActive(true);
        // The back button stays locked until ClearScenario releases it.
        Use<IGuiManager>().LockBackButton = true;
        // Clears any absolute offset; per-step placement goes through HintDialog.Offset in
        // CommonTutorStep.
        Use<ITutorialService>().HintDialog.OffsetAbsolute = new Vector2(0, 0);

        var mGuildDialog = Use<IGuiManager>().CreateView<DialogGuildsMediator>();
        CommonTutorStep(mGuildDialog.CreateTab.gameObject, Orientation.Right, "guild_tutor_step_1", new Vector2(125, -425));
        // The step below waits for ViewCreated of this dialog type. The dialog is already open, so
        // changing the Create tab reports it again through OnViewCreated.
        mGuildDialog.CreateTab.onChangeHandler += () => Use<IScenarioService>().OnViewCreated(mGuildDialog);

        LogStepStart();
        yield return new SimpleScenarioStep<DialogGuildsMediator>(StepCondition.ViewCreated);
        LogStepFinish();

        CommonTutorStep(mGuildDialog.CloseButton.gameObject, Orientation.Right, "guild_tutor_step_2", new Vector2(-50, 375));

        LogStepStart();
        yield return new SimpleScenarioStep<DialogGuildsMediator>(StepCondition.ViewClosed);
        LogStepFinish();

        // The casts assume the current screen is ScreenMainMediator after ShowMainScreen. Drag
        // stays blocked until the final step closes.
        Use<IGuiManager>().Screen.ShowMainScreen();
        (Use<IGuiManager>().Screen.Current as ScreenMainMediator).DragBlocked = true;

        CommonTutorStep((Use<IGuiManager>().Screen.Current as ScreenMainMediator).GuildChatButton.gameObject, Orientation.Right, "guild_tutor_step_3", Vector2.zero);
        // Kept in a variable so later steps can reach its View after this step completes.
        var guildChatUgui = new SimpleScenarioStep<ScreenGuildChatUguiView>(StepCondition.ViewCreated);

        LogStepStart();
        yield return guildChatUgui;
        LogStepFinish();

        CommonUguiTutorStep(guildChatUgui.View.btnIncomingTab.gameObject, Orientation.Right,"guild_tutor_step_4", new Vector2(350, -155));

        // Same pattern as the Create tab: only switching the Incoming tab on reports the view
        // again and satisfies the next ViewCreated step; switching it off is ignored.
        guildChatUgui.View.btnIncomingTab.onValueChanged.AddListener(on =>
        {
            if (on)
            {
                Use<IScenarioService>().OnViewCreated(guildChatUgui.View);
            }
        });

        LogStepStart();
        yield return new SimpleScenarioStep<ScreenGuildChatUguiView>(StepCondition.ViewCreated);
        LogStepFinish();

        CommonUguiTutorStep(guildChatUgui.View.btnClose.gameObject, Orientation.Right, "guild_tutor_step_5", new Vector2(0, 50));

        LogStepStart();
        yield return new SimpleScenarioStep<ScreenGuildChatUguiView>(StepCondition.ViewClosed);
        LogStepFinish();

        // The last step is an NPC dialog whose button is enabled with no arrow or hint, because
        // the orientation passed is null.
        var dialogNpc = Use<IGuiManager>().CreateView<DialogQuestNpcMediator>();
        dialogNpc.Init(new NpcData { BigIcon = "npc_keeper_level_up", NpcDialogs = new []{ "guild_tutor_step_6" } });
        CommonTutorStep(dialogNpc.mButton.gameObject, null, string.Empty, Vector2.zero);

        // CommonTutorStep has just built a skip button; destroying it leaves the final step with
        // no skip option.
        UnityEngine.Object.DestroyImmediate(_skipButton);

        // Routes input to the current view so the NPC dialog button can be pressed.
        Use<IGuiManager>().SetInputToCurrentView();
        LogStepStart();
        yield return new SimpleScenarioStep<DialogQuestNpcMediator>(StepCondition.ViewClosed);
        LogStepFinish();

        (Use<IGuiManager>().Screen.Current as ScreenMainMediator).DragBlocked = false;
        LogFinish();

        ClearScenario();
    }
    #endregion

    #region Common
    /// <summary>
    /// Hides the arrow and shows a yes/no dialog. Its two buttons become the active tutorial
    /// objects while the others are deactivated. Cancel reverses this and builds a fresh skip
    /// button; any close sets input back to NGUI.
    /// </summary>
    private void Skip()
    {
        Locator.GlobalModel.TutorialModel.TutorialHelper.SwitchArrowVisibility(false);
        DialogYesNoMediator confirmationDialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        confirmationDialog.OnConfirm += _ => SkipTutor();
        confirmationDialog.OnCancel += () =>
        {
            RecreateButton();
            Use<IGuiManager>().TutorGUI.DisableTutorialObject(confirmationDialog.GetYesButton());
            Use<IGuiManager>().TutorGUI.DisableTutorialObject(confirmationDialog.GetNoButton());
            Use<IGuiManager>().TutorGUI.TutorialObjectsActive(true);
            Locator.GlobalModel.TutorialModel.TutorialHelper.SwitchArrowVisibility(true);
        };
        confirmationDialog.CloseHandler += (t) => Use<IGuiManager>().AllowedInput = ScreenInput.Ngui;
        confirmationDialog.InitYesNo(Locale.Instance.GetString("skip_tutorial_confirmation_caption"),
            Locale.Instance.GetString("skip_tutorial_confirmation_text"),
            "yes",
            "no");
        Use<IGuiManager>().TutorGUI.EnableTutorialObject(confirmationDialog.GetYesButton());
        Use<IGuiManager>().TutorGUI.EnableTutorialObject(confirmationDialog.GetNoButton());
        Use<IGuiManager>().TutorGUI.TutorialObjectsActive(false);

    }

    /// <summary>
    /// After this, _skipButton refers to the new button.
    /// </summary>
    private void RecreateButton()
    {
        UnityEngine.Object.DestroyImmediate(_skipButton);
        CreateSkipButton("button_green");
    }

    /// <summary>
    /// Shared by the normal finish and by SkipTutor. It resets the tutorial service and hint
    /// offset, re-enables the camera mover, removes the skip button, closes all dialogs and unlocks
    /// the back button.
    /// </summary>
    private void ClearScenario()
    {
        Use<ITutorialService>().Reset();
        Use<ITutorialService>().HintDialog.OffsetAbsolute = new Vector2(0, 0);
        Use<ICameraMoverSwitcher>().CurrentCameraMoverEnable = true;
        UnityEngine.Object.DestroyImmediate(_skipButton);
        Use<IGuiManager>().Dialog.CloseAll(true);
        Use<IGuiManager>().LockBackButton = false;
    }

    /// <summary>
    /// Variant for uGUI targets. It sets AllowedInput to None and adds a CanvasGroup to the target
    /// that blocks raycasts and ignores parent groups, so parent CanvasGroup settings do not apply
    /// to it.
    /// </summary>
    public void CommonUguiTutorStep(GameObject go, Orientation orientation, string hint, Vector2 hintOffset)
    {
        Use<IGuiManager>().AllowedInput = ScreenInput.None;

        CanvasGroup canvasGroup = go.AddComponent<CanvasGroup>();
        canvasGroup.blocksRaycasts = true;
        canvasGroup.ignoreParentGroups = true;

        CommonTutorStep(go, orientation, hint, hintOffset);
    }

    /// <summary>
    /// A null orientation means no arrow and no hint text for the step; the target is still enabled
    /// as a tutorial object.
    /// </summary>
    public void CommonTutorStep(GameObject go, Orientation? orientation, string hint, Vector2 hintOffset )
    {
        // Clearing first leaves only this step's target highlighted.
        Use<ITutorialService>().ClearAllTutorialElements();
        Use<ICameraMoverSwitcher>().CurrentScreenInputEnable = false;
        Use<ICameraMoverSwitcher>().CurrentCameraMoverEnable = false;
        Use<ITutorialService>().DisableAllUiInput();

        if (orientation != null)
        {
            Use<ITutorialService>().SetHintVisibility(true);
            Use<ITutorialService>().SetHintText(hint);
            Use<ITutorialService>().HintDialog.Offset = hintOffset;

            // Highlights the target and attaches a "TutorialArrow" prefab pointing in the given
            // orientation, offset by (10, 10).
            Use<ITutorialService>().AddTutorialElement(go, new TutorialStageDefinition.GuiHighlightParams
                {
                    Arrow = new TutorialStageDefinition.GuiHighlightParams.Element
                    {
                        Orientation = orientation,
                        Offset = new Vector2(10, 10),
                        PrefabName = "TutorialArrow"
                    },
                    HasHightlight = true
                }
            );

            Locator.GlobalModel.TutorialModel.TutorialHelper.SwitchArrowVisibility(true);
        }
        else
        {
            Locator.GlobalModel.TutorialModel.TutorialHelper.SwitchArrowVisibility(false);
            Use<ITutorialService>().SetHintVisibility(false);
        }
        Use<IGuiManager>().TutorGUI.EnableTutorialObject(go);

        // Every step builds its own skip button.
        CreateSkipButton("button_green");
        Use<IGuiManager>().TutorGUI.EnableTutorialObject(_skipButton.gameObject);
    }

    #endregion
}

/// <summary>
/// Data passed to DialogQuestNpcMediator.Init; the scenario sets only BigIcon and NpcDialogs.
/// </summary>
public class NpcData : INpcData
{
    public string BigIcon { get; set; }
    public string[] NpcDialogs { get; set; }
    public NPCDialogOptions NpcDialogOptions { get; set; }
}
