/*
 * Packs player actions into dictionaries of named fields and passes each to
 * Locator.SharedController.OnAction under an action name. Every public method first checks
 * AllowSendCommand and returns silently when it fails. Battle turns all use "DLFTurnAction" and
 * differ in command_state: 1 changes dragon, 2 applies a skill, 3 applies a super skill and 4
 * skips. UpdateTournament and UpdateLeague also force an immediate save of game data after
 * sending.
 */
using System.Collections.Generic;
using Guilds.Models;

public static class DLFSharedLogicCommands
{
    /// <summary>
    /// Sends the training center, the skill to learn, the skill it replaces, the dragon, the slot,
    /// and whether to pay with real currency.
    /// </summary>
    public static void InitiateDragonTraining(DragonObjectModel _dragon, int _replacedSkillId, int _learningSkillId, int _trainingCenterId, int _slotId, bool _buyForRealCost)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("training_center_id", _trainingCenterId);
        sendData.Add("learn_item_id", _learningSkillId);
        sendData.Add("replace_item_id", _replacedSkillId);
        sendData.Add("dragon_id", _dragon.ItemId);
        sendData.Add("slot_id", _slotId);
        sendData.Add("buy_for_real_cost", _buyForRealCost);

        var result = Locator.SharedController.OnAction("DLFInitiateDragonTraining", sendData, false);
    }

    public static void FinishDragonTraining(int _trainingCenterId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("training_center_id", _trainingCenterId);

        var result = Locator.SharedController.OnAction("DLFFinishDragonTraining", sendData, false);
    }

    /// <summary>
    /// Speeding up sends the model's item, state and type ids under the generic "buy_next_state"
    /// action rather than a training-specific one.
    /// </summary>
    public static void SpeedUpDragonTraining(IObjectModel _model)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("item_id", _model.ItemId);
        sendData.Add("state_id", _model.StateId);
        sendData.Add("type_id", _model.TypeId);

        var result = Locator.SharedController.OnAction("buy_next_state", sendData, false);
    }

    public static void UpdateDragonAvailableSkills(DragonObjectModel _dragon)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("dragon_id", _dragon.ItemId);

        var result = Locator.SharedController.OnAction("DLFUpdateDragonAvailableSkillsCommand", sendData, false);
    }

    public static void UnlockDragonSlot(DragonObjectModel _dragon, int _lockedSlotId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        // Names the dragon and which of its locked skill slots to unlock.
        sendData.Add("dragon_id", _dragon.ItemId);
        sendData.Add("locked_slot_id", _lockedSlotId);

        var result = Locator.SharedController.OnAction("DLFUnlockDragonSelectedSkillSlotCommand", sendData, false);
    }


	// ------------- Tournament
    #region Tournament

    public static void UpdateTournament()
    {
		if (!AllowSendCommand())
		{
			return;
		}

		// The payload is empty; the action is followed by SaveGameDataImmidiately.
		var sendData = new Dictionary<string, object>();
		Locator.SharedController.OnAction("DLFUpdateTournamentCommand", sendData, false);

		Locator.Transport.SaveGameDataImmidiately(false);
    }


    public static void CollectTournamentRewards(int _rewardId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
		var sendData = new Dictionary<string, object>();
		// The reward id goes under the camel-cased key "rewardId", unlike the snake_case keys used
		// elsewhere.
		sendData.Add("rewardId", _rewardId);
		Locator.SharedController.OnAction("DLFCollectTournamentRewardsCommand", sendData, false);
    }
	#endregion // EO Tournament


    #region Battle

    // INITIATE_BATTLE
    public static void StartBattle(string _battleType, UserId _enemyId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        // The field type is always "air", and the enemy id is wrapped in a one-element array under
        // "enemy_ids".
        sendData.Add("field_type", "air");
        sendData.Add("battle_type", _battleType);
        sendData.Add("enemy_ids", new[] { _enemyId });

        var result = Locator.SharedController.OnAction("DLFStartBattle", sendData, false);
    }

    // DO_SKILL
    public static void ApplySkill(int skillId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        // Both skill entry points delegate here, and ApplySkillLocal checks AllowSendCommand again
        // itself.
        ApplySkillLocal(skillId, false);
    }

    public static void ApplySuperSkill(int skillId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        ApplySkillLocal(skillId, true);
    }


    private static void ApplySkillLocal(int skillId, bool isSuper)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        // For example, ApplySuperSkill(7) sends the current battle type, command_state 3, skill_id
        // "7" as a string and an empty new_dragonId.
        var sendData = new Dictionary<string, object>();
        sendData.Add("battle_type", Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.BattleType);
        sendData.Add("command_state", isSuper?3:2);
        sendData.Add("skill_id", skillId.ToString());
        sendData.Add("new_dragonId", string.Empty);
        var result = Locator.SharedController.OnAction("DLFTurnAction", sendData, false);
    }
    // DO_SUMMON
    public static void ChangeDragon(string dragonId)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        // A dragon change uses command_state 1 with an empty skill id and the target dragon id.
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("battle_type", Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.BattleType);
        sendData.Add("command_state", 1);
        sendData.Add("skill_id", string.Empty);
        sendData.Add("new_dragonId", dragonId);
        var result = Locator.SharedController.OnAction("DLFTurnAction", sendData, false);
    }
    // DO_SKIP
    public static void SkipTurn()
    {
		if (!AllowSendCommand())
		{
			return;
		}
        // Skipping uses command_state 4 with both the skill id and the dragon id empty.
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        sendData.Add("battle_type", Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.BattleType);
        sendData.Add("command_state", 4);
        sendData.Add("skill_id", string.Empty);
        sendData.Add("new_dragonId", string.Empty);
        var result = Locator.SharedController.OnAction("DLFTurnAction", sendData, false);
    }

    public static void UpdateEnergy()
    {
		if (!AllowSendCommand())
		{
			return;
		}
        // The energy update carries an empty payload.
        Dictionary<string, object> sendData = new Dictionary<string, object>();
        var result = Locator.SharedController.OnAction("DLFUpdateEnergy", sendData, false);
    }

    public static void EndBattle()
    {
		if (!AllowSendCommand())
		{
			return;
		}
        var sendData = new Dictionary<string, object>();
        // Ending the battle sends only the current battle's type.
        sendData.Add("battle_type", Locator.GlobalModel.PlayerModel.Battles.CurrentBattle.BattleType);
        var result = Locator.SharedController.OnAction("DLFEndBattle", sendData, false);
    }

    public static void TournamentSetRank(int rank)
    {
		if (!AllowSendCommand())
		{
			return;
		}
        var sendData = new Dictionary<string, object>();
        sendData.Add("rank", rank);
        var result = Locator.SharedController.OnAction("DLFTournamentSetRankCommand", sendData, false);
    }

    #endregion

    // League

	public static void UpdateLeague(bool _sellReward = false)
    {
		if (!AllowSendCommand())
		{
			return;
		}
		// sell_resources carries _sellReward, false by default, and the action is followed by an
		// immediate save.
		var sendData = new Dictionary<string, object>();
		sendData.Add("sell_resources", _sellReward);
        Locator.SharedController.OnAction("DLFUpdateLeague", sendData, false);

		Locator.Transport.SaveGameDataImmidiately(false);
    }

	private static bool AllowSendCommand()
	{
		// Short-circuit evaluation means SocialManager.Instance is read only when a shared
		// controller exists.
		return (Locator.SharedController != null && SocialManager.Instance.IsAtHome);
	}
}
