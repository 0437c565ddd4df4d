// Battle log commands: each entry the shared logic writes to player.battle.log
// (DLFBattles: ACTION, CHANGE_DRAGON, END_BATTLE, LOGINFO_*) replayed on the arena's dragons and HUD.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class DLFBattlePlayerCommands
{
    /// <summary>Seconds an attack plays before the next entry starts.</summary>
    public const float ActionTime = 1.5f;

    /// <summary>
    /// PlayCommand stores the player, view, container and callback before calling Play, since Play
    /// reads them. Each subclass must reach Complete, directly or through CompleteAfter, or the
    /// caller's onComplete never fires.
    /// </summary>
    public abstract class DLFCommandsBase
    {
        protected DLFBattlePlayer Player { get; private set; }
        protected DLFBattleManagerViewController BattleView { get; private set; }
        protected IServiceContainer Container { get; private set; }
        private Action mOnComplete;

        public void PlayCommand(DLFBattlePlayer player, DLFBattleManagerViewController battleView, Action onComplete, IServiceContainer container)
        {
            Player = player;
            BattleView = battleView;
            Container = container;
            mOnComplete = onComplete;
            Play();
        }

        protected abstract void Play();

        protected void Complete()
        {
            // The callback is cleared before it runs. A second Complete does nothing, and a
            // callback that starts the next entry can't fire this one again.
            Action onComplete = mOnComplete;
            mOnComplete = null;
            if (onComplete != null)
                onComplete();
        }

        /// <summary>Completes after the given seconds of the arena's time.</summary>
        protected void CompleteAfter(float seconds)
        {
            // The command is a plain object, so the wait runs as a coroutine started on the battle
            // player.
            Player.StartCoroutine(Wait(seconds));
        }

        private IEnumerator Wait(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Complete();
        }

        /// <summary>
        /// Read from Locator on each use, so it gives the battle current at play time.
        /// </summary>
        protected static DLFBattleModel Battle
        {
            get { return Locator.Player.Battles.CurrentBattle; }
        }

        /// <summary>
        /// A null or unknown id gives an empty string instead of failing.
        /// </summary>
        protected static string DragonName(string dragonId)
        {
            DLFBattleDragonModel dragon;
            return dragonId != null && Battle.Dragons.TryGetValue(dragonId, out dragon) ? dragon.Dragonname : string.Empty;
        }

        /// <summary>
        /// A null or unknown id gives null. Callers then skip that dragon's visuals.
        /// </summary>
        protected DLFDragonController Dragon(string dragonId)
        {
            DLFDragonController dragon;
            return dragonId != null && Player.mDragons.TryGetValue(dragonId, out dragon) ? dragon : null;
        }

        protected DLFBattleLogMediator BattleLog
        {
            // This is null when the HUD mediator is absent. Message commands then skip their line
            // but still complete.
            get { return BattleView.mDLFScreenBattleHUDMediator != null ? BattleView.mDLFScreenBattleHUDMediator.GetBattleLogMediator() : null; }
        }
    }

    /// <summary>A line in the battle log: the locale text dlf_battle_log_DLF&lt;name&gt; filled with the entry's values.</summary>
    public abstract class DLFBattleLogMessageCommand : DLFCommandsBase
    {
        public string dragon_id { get; set; }
        public string skill_id { get; set; }
        public float damage { get; set; }

        protected abstract string MessageName { get; }

        protected virtual object[] MessageArgs
        {
            get { return new object[] { DragonName(dragon_id) }; }
        }

        /// <summary>
        /// CheckBattleLogMessageLable gates only the text. OnMessageShown and Complete run either
        /// way, so turn setup still happens when no line is shown.
        /// </summary>
        protected override void Play()
        {
            DLFBattleLogMediator log = BattleLog;
            if (log != null && log.CheckBattleLogMessageLable())
                log.Add(Locale.Instance.GetString("dlf_battle_log_DLF" + MessageName, MessageArgs));
            OnMessageShown();
            Complete();
        }

        protected virtual void OnMessageShown()
        {
        }

        protected string SkillName(bool super)
        {
            // With no skill id the name is empty. An id missing from the super or normal skill
            // definitions shows the raw id instead.
            if (skill_id == null)
                return string.Empty;
            if (super)
            {
                DLFSuperSkillDefinition superSkill;
                return Locator.Def.DLFSuperSkillsDefinition.SuperSkills.TryGetValue(skill_id, out superSkill) ? Locale.Instance.GetString(superSkill.SkillName) : skill_id;
            }
            DLFSkillDefiition skill;
            return Locator.Def.DLFSkillsDefinition.Skills.TryGetValue(skill_id, out skill) ? Locale.Instance.GetString(skill.SkillName) : skill_id;
        }
    }

    /// <summary>ACTION: the attacker plays its attack, the target its hit and the HP it lost.</summary>
    public class DLFSkillCommand : DLFCommandsBase
    {
        public string attacker_id { get; set; }
        public string target_id { get; set; }
        public string skill_id { get; set; }
        public float damage { get; set; }
        public float target_old_hp { get; set; }
        public float target_hp { get; set; }
        public float element_coef { get; set; }

        protected override void Play()
        {
            DLFDragonController attacker = Dragon(attacker_id);
            DLFDragonController target = Dragon(target_id);
            // Both animations start together. A dragon not on the arena just skips its part.
            if (attacker != null)
                attacker.PlayAnimation(DLFDragonController.AnimationNameAttack);
            if (target != null)
            {
                target.PlayAnimation(DLFDragonController.AnimationNameDamageTaken);
                // HP values are rounded to whole numbers: target_old_hp 120.6 and target_hp 80.4
                // show as a change from 121 to 80.
                int hp = Mathf.RoundToInt(target_hp);
                target.ShowChanges(new List<DLFSkillDefiition.DLFChangedState>
                {
                    new DLFSkillDefiition.DLFChangedState
                    {
                        param_name = DLFSkillDefiition.ChangedState.power,
                        old_value = Mathf.RoundToInt(target_old_hp),
                        new_value = hp,
                        element_coef = element_coef
                    }
                });
            }
            // The HUD's HP bar is updated even when the target's controller is missing.
            if (BattleView.mDLFScreenBattleHUDMediator != null)
                BattleView.mDLFScreenBattleHUDMediator.SetDragonHP(target_id, Mathf.RoundToInt(target_hp));
            // Unlike the other commands, this one completes only after ActionTime, so the
            // animations play before the next entry.
            CompleteAfter(ActionTime);
        }
    }

    /// <summary>CHANGE_DRAGON: the old dragon leaves its pivot and the new one takes it.</summary>
    public class DLFChangeDragonCommand : DLFCommandsBase
    {
        public string team { get; set; }
        public string old_dragon_id { get; set; }
        public string new_dragon_id { get; set; }

        protected override void Play()
        {
            DLFDragonController old = Dragon(old_dragon_id);
            // The swap happens only when the old dragon is on the arena and the new id is not yet
            // there. The pivot is read first, while the old controller is still held, and the new
            // dragon takes it.
            if (old != null && Dragon(new_dragon_id) == null)
            {
                Transform pivot = old.transform.parent;
                Player.RemoveDragonFromDictionary(old_dragon_id);
                Player.AddDragonToDictionary(new_dragon_id, pivot);
            }
            // Only a change on the player's team refreshes the skill bar. An enemy change touches
            // only the dragons.
            if (team == "player" && BattleView.mDLFScreenBattleHUDMediator != null)
                BattleView.mDLFScreenBattleHUDMediator.SetupDragonSkills();
            Complete();
        }
    }

    /// <summary>END_BATTLE: the turn closes, the result goes to the log and its screen opens (closing it ends the battle).</summary>
    public class DLFEndBattleCommand : DLFCommandsBase
    {
        public string winner { get; set; }

        protected override void Play()
        {
            // The turn timer and the player's turn end before the result is logged or shown.
            BattleView.StopTurnTimer();
            BattleView.IsPlayerTurn = false;
            if (BattleView.mDLFScreenBattleHUDMediator != null)
                BattleView.mDLFScreenBattleHUDMediator.SetSkillBarVisible(false);
            DLFBattleLogMediator log = BattleLog;
            if (log != null && log.CheckBattleLogMessageLable())
                log.Add(Locale.Instance.GetString(winner == "player" ? "dlf_battle_log_DLFPlayerWin" : "dlf_battle_log_DLFEnemyWin"));
            IGuiManager gui = Container.Use<IGuiManager>();
            // Both tournament battle types show the result dialog whatever the winner. Other
            // battles open the win screen only for "player", and the loser screen for any other
            // value, null included.
            if (Battle.BattleType == "tournament_battle_simple" || Battle.BattleType == "tournament_battle_forced")
                gui.ShowDialog<DLFScreenTournamentBattleResultMediator>();
            else if (winner == "player")
                gui.ShowScreen<DLFScreenWinnerMediator>();
            else
                gui.ShowScreen<DLFScreenLoserMediator>();
            // Completes as soon as the screen opens and does not wait for it to close.
            Complete();
        }
    }

    public class DLFBattleLogMessageInitBattleCommand : DLFBattleLogMessageCommand
    {
        public string enemy_id { get; set; }
        protected override string MessageName { get { return "InitBattleCommand"; } }
        /// <summary>
        /// enemy_id goes into the text as it is, not through DragonName.
        /// </summary>
        protected override object[] MessageArgs { get { return new object[] { enemy_id }; } }
    }

    /// <summary>The player's turn starts: the skill bar (or the dragon choice) and the turn timer.</summary>
    public class DLFBattleLogMessageBeginPlayerTurnCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "BeginPlayerTurnCommand"; } }
        protected override object[] MessageArgs { get { return new object[0]; } }

        protected override void OnMessageShown()
        {
            // Skipped once the battle has a winner, so a turn entry logged after the end doesn't
            // show the skill bar or start the timer. The skills are set up before the turn begins
            // and the timer starts.
            if (Battle.Winner != null || BattleView.mDLFScreenBattleHUDMediator == null)
                return;
            BattleView.mDLFScreenBattleHUDMediator.SetupDragonSkills();
            BattleView.mDLFScreenBattleHUDMediator.SetupSuperSkills();
            BattleView.OnBeginPlayerTurn();
            BattleView.StartTurnTimer();
        }
    }

    public class DLFBattleLogMessageBeginEnemyTurnCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "BeginEnemyTurnCommand"; } }
        protected override object[] MessageArgs { get { return new object[0]; } }

        protected override void OnMessageShown()
        {
            // OnPlayerTurnOver is called on the view, but only when the HUD mediator exists.
            if (BattleView.mDLFScreenBattleHUDMediator != null)
                BattleView.OnPlayerTurnOver();
        }
    }

    public class DLFBattleLogMessageMakeSkillCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "MakeSkillCommand"; } }
        protected override object[] MessageArgs { get { return new object[] { DragonName(dragon_id), SkillName(false) }; } }
    }

    public class DLFBattleLogMessageSkillApplyDamageCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "SkillApplyDamageCommand"; } }
        protected override object[] MessageArgs { get { return new object[] { DragonName(dragon_id), Mathf.RoundToInt(damage) }; } }
    }

    /// <summary>
    /// This command and the enemy one below use the default arguments, only the dragon's name.
    /// </summary>
    public class DLFBattleLogMessagePlayerChangeDragonCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "PlayerChangeDragonCommand"; } }
    }

    public class DLFBattleLogMessageEnemyChangeDragonCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "EnemyChangeDragonCommand"; } }
    }

    public class DLFBattleLogMessagePlayerCastSuperSkillCommand : DLFBattleLogMessageCommand
    {
        protected override string MessageName { get { return "PlayerCastSuperSkillCommand"; } }
        protected override object[] MessageArgs { get { return new object[] { DragonName(dragon_id), SkillName(true) }; } }
    }

    /// <summary>An amulet healed a dragon: its heal shows over it.</summary>
    public class DLFBattleLogMessageAmuletHealCommand : DLFBattleLogMessageCommand
    {
        public int heal { get; set; }
        protected override string MessageName { get { return "AmuletHealCommand"; } }
        /// <summary>
        /// heal is an int, so it goes into the text and the popup with no rounding.
        /// </summary>
        protected override object[] MessageArgs { get { return new object[] { DragonName(dragon_id), heal }; } }

        protected override void OnMessageShown()
        {
            DLFDragonController dragon = Dragon(dragon_id);
            if (dragon != null)
                dragon.ShowAmuletHeal(DragonName(dragon_id), heal);
        }
    }
}
