// DLFTurnAction command: the player's turn (command_state 1 change dragon, 2 skill, 3 super skill, 4 skip) and the enemy's answer.
namespace mimevel.commands.dlf
{
	public class DLFTurnActionCommand : DLFCommand
	{
		public override void execute(object args)
		{
			global::mimevel.modules.DLFBattles.TurnAction(Arg(args, "battle_type"), global::haxe.lang.Runtime.toInt(global::haxe.root.Reflect.field(args, "command_state")), Arg(args, "skill_id"), Arg(args, "new_dragonId"));
		}
	}
}
