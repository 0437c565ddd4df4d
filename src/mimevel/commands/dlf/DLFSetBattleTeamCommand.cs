// DLFSetBattleTeam command: makes the owned dragons of dragon_ids (one to three, each once) the player's battle team.
namespace mimevel.commands.dlf
{
	public class DLFSetBattleTeamCommand : DLFCommand
	{
		public override void execute(object args)
		{
			// dragon_ids is read as a plain array, and each entry is turned into an int before any
			// check on it.
			global::haxe.root.Array<object> ids = (global::haxe.root.Array<object>)global::haxe.root.Reflect.field(args, "dragon_ids");
			if (ids == null || ids.length == 0)
				global::mimevel.modules.DLFBattles.Fail("battle_team_empty", "No battle team");
			if (ids.length > 3)
				global::mimevel.modules.DLFBattles.Fail("battle_team_too_big", "A battle team has at most 3 dragons");
			global::haxe.root.Array<object> team = new global::haxe.root.Array<object>();
			// Ids already taken into the team, used to refuse the same dragon twice; for example,
			// [4, 9, 4] reaches Fail on the third entry.
			global::System.Collections.Generic.List<int> seen = new global::System.Collections.Generic.List<int>();
			for (int i = 0; i < ids.length; i++)
			{
				int id = global::haxe.lang.Runtime.toInt(ids[i]);
				// Each id goes through getDragon before the duplicate check, and the returned
				// value is not used.
				global::haxe.root.globals.context.map.dragons.getDragon(id);
				if (seen.Contains(id))
					global::mimevel.modules.DLFBattles.Fail("battle_team_duplicate", "Dragon " + id + " is twice in the team");
				seen.Add(id);
				team.push(id);
			}
			// The team is stored in the order the ids came, and the first-time flag is set on
			// every call that gets this far, not only the first.
			global::haxe.root.globals.context.storage.set_property("player.battle_team", team);
			global::haxe.root.globals.context.storage.set_property("player.has_first_time_formed_dragon_team", true);
		}
	}
}
