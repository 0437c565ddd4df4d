// Battle HUD screen: the current dragon's skills and the super skills (a click
// is handed on to the battle view), both dragons' HP, the battle log and the surrender button.
using System;
using System.Collections.Generic;
using UnityEngine;

public class DLFScreenBattleHUDMediator : GuiMediatorBaseViewModel<DialogViewModel>
{
    [SerializeField] private GameObject mSkillBar;
    [SerializeField] private List<DLFSkillItemMediator> mSkillItems = new List<DLFSkillItemMediator>();
    [SerializeField] private List<DLFSuperSkillItemMediator> mSuperSkillItems = new List<DLFSuperSkillItemMediator>();
    [SerializeField] private DLFBattleLogMediator mBattleLog;
    [SerializeField] private UISlider mPlayerHP;
    [SerializeField] private UISlider mEnemyHP;
    [SerializeField] private UIButton mSurrenderButton;

    /// <summary>
    /// Used only by OnSurrenderConfirm. It must be set through Init before surrender can be
    /// confirmed.
    /// </summary>
    private DLFBattleManagerViewController mBattleView;
    /// <summary>
    /// When true, SetupSuperSkills skips the super skill table and hides every super skill slot.
    /// </summary>
    private bool mFake;

    /// <summary>
    /// Raised with the clicked slot's own mediator, so a subscriber reads SkillID from it rather
    /// than from any index.
    /// </summary>
    public event Action<DLFSkillItemMediator> OnSkillSelected;
    public event Action<DLFSuperSkillItemMediator> OnSuperSkillSelected;

    public override ViewType ViewType
    {
        get { return ViewType.Screen; }
    }

    /// <summary>
    /// Each call adds one more handler to every button. A second call would make one click raise
    /// the event twice, so Init runs once per HUD. The slots are filled before the skill bar is
    /// hidden, so it starts ready but out of sight.
    /// </summary>
    public void Init(DLFBattleManagerViewController battleView, bool fake)
    {
        mBattleView = battleView;
        mFake = fake;
        foreach (DLFSkillItemMediator item in mSkillItems)
        {
            // Copied into a local so each delegate keeps its own slot. With the foreach variable
            // shared across iterations, as in older C# compilers, every button would report the
            // last slot.
            DLFSkillItemMediator clicked = item;
            // The event is null while nothing is subscribed, so a click with no listener does
            // nothing.
            EventDelegate.Add(item.GetComponent<UIButton>().onClick, delegate { if (OnSkillSelected != null) OnSkillSelected(clicked); });
        }
        foreach (DLFSuperSkillItemMediator item in mSuperSkillItems)
        {
            DLFSuperSkillItemMediator clicked = item;
            EventDelegate.Add(item.GetComponent<UIButton>().onClick, delegate { if (OnSuperSkillSelected != null) OnSuperSkillSelected(clicked); });
        }
        EventDelegate.Add(mSurrenderButton.onClick, onSurrenderPressed);
        SetupDragonSkills();
        SetupSuperSkills();
        SetSkillBarVisible(false);
    }

    public DLFBattleLogMediator GetBattleLogMediator()
    {
        return mBattleLog;
    }

    public bool IsSkillBarVisible()
    {
        // activeSelf reads only the bar's own flag, so the bar can report visible while a hidden
        // parent keeps it off screen.
        return mSkillBar.activeSelf;
    }

    public void SetSkillBarVisible(bool visible)
    {
        NGUITools.SetActive(mSkillBar, visible);
    }

    /// <summary>One slot a skill of the player's current dragon, the cooldown overlay on a skill not ready; both HP bars.</summary>
    public void SetupDragonSkills()
    {
        DLFBattleModel battle = Locator.Player.Battles.CurrentBattle;
        // mCurPlayerDragon must be a key of Dragons, or the indexer throws before any slot is
        // touched.
        DLFBattleDragonModel dragon = battle.Dragons[battle.mCurPlayerDragon];
        int i = 0;
        foreach (DLFBattleDragonModel.SelectedBattleSkill skill in dragon.selected_skill_ids.Values)
        {
            // Extra selected skills are not shown. With 5 selected skills and 4 slots, only the
            // first 4 in the dictionary's enumeration order are filled.
            if (i == mSkillItems.Count)
                break;
            DLFSkillItemMediator item = mSkillItems[i++];
            // skill_id must exist in the skills table, or the lookup throws and the remaining
            // slots keep their old contents.
            DLFSkillDefiition def = Locator.Def.DLFSkillsDefinition.Skills[skill.skill_id];
            item.SkillID = def.SkillId;
            item.SkillName.text = Locale.Instance.GetString(def.SkillName);
            // The overlay shows only for a positive coolDown. A cooldown of 0 or below means the
            // skill is ready.
            NGUITools.SetActive(item.CooldownRootGO, skill.coolDown > 0);
            NGUITools.SetActive(item.gameObject, true);
            item.UpdateSkillTexture(def.IconId);
        }
        // Unused slots are hidden. With 2 skills and 4 slots, i is 2 here, and slots 2 and 3 are
        // switched off.
        for (; i < mSkillItems.Count; i++)
            NGUITools.SetActive(mSkillItems[i].gameObject, false);
        // Both bars are refreshed with each call, so one call after a turn brings skills and HP up
        // to date together.
        SetDragonHP(battle.mCurPlayerDragon, dragon.CurHP);
        SetDragonHP(battle.mCurEnemyDragon, battle.Dragons[battle.mCurEnemyDragon].CurHP);
    }

    /// <summary>One slot a super skill of the definitions, in their order; none in a training battle.</summary>
    public void SetupSuperSkills()
    {
        DLFBattleModel battle = Locator.Player.Battles.CurrentBattle;
        int i = 0;
        if (!mFake)
        {
            foreach (KeyValuePair<string, DLFSuperSkillDefinition> pair in Locator.Def.DLFSuperSkillsDefinition.SuperSkills)
            {
                if (i == mSuperSkillItems.Count)
                    break;
                DLFBattleDragonModel.SelectedBattleSkill cooldown;
                // With no entry for this super skill, TryGetValue leaves cooldown null, and the
                // slot is set up with cooldown 0.
                battle.super_skills_cooldown.TryGetValue(pair.Key, out cooldown);
                mSuperSkillItems[i].Setup(pair.Value, cooldown != null ? cooldown.coolDown : 0);
                NGUITools.SetActive(mSuperSkillItems[i++].gameObject, true);
            }
        }
        // In a training battle i is still 0 here, so this loop hides all super skill slots.
        for (; i < mSuperSkillItems.Count; i++)
            NGUITools.SetActive(mSuperSkillItems[i].gameObject, false);
    }

    /// <summary>The HP bar of the dragon's side shows its HP over its max HP.</summary>
    public void SetDragonHP(string dragonId, int hp)
    {
        DLFBattleDragonModel dragon;
        // A null or unknown id leaves both bars unchanged, so a call made before the dragons are
        // known is harmless.
        if (dragonId == null || !Locator.Player.Battles.CurrentBattle.Dragons.TryGetValue(dragonId, out dragon))
            return;
        // Any team value other than "player" moves the enemy bar.
        UISlider bar = dragon.team == "player" ? mPlayerHP : mEnemyHP;
        // Example: hp 30 of max_hp 120 gives 0.25. An hp above max clamps to 1, and a negative hp
        // clamps to 0. A max_hp of 0 or less shows an empty bar instead of dividing by zero.
        bar.value = dragon.max_hp > 0 ? Mathf.Clamp01((float)hp / dragon.max_hp) : 0f;
    }

    /// <summary>Asks to leave the battle; leaving loses it.</summary>
    public void onSurrenderPressed()
    {
        DialogYesNoMediator dialog = GuiManager.I.ShowDialog<DialogYesNoMediator>();
        dialog.InitYesNo(Locale.Instance.GetString("dlf_surrender_title"), Locale.Instance.GetString("dlf_surrender_text"));
        // The handler is attached to this dialog instance only, so it fires once for this
        // confirmation.
        dialog.OnConfirm += OnSurrenderConfirm;
    }

    private void OnSurrenderConfirm(bool answer)
    {
        // A "no" answer leaves the battle running unchanged.
        if (!answer)
            return;
        // The view ends the player's turn before the end-battle command runs.
        mBattleView.OnPlayerTurnOver();
        DLFSharedLogicCommands.EndBattle();
    }
}
