// DLFStartBattle command: starts a battle of battle_type against the first of enemy_ids.
namespace mimevel.commands.dlf
{
	public class DLFStartBattleCommand : DLFCommand
	{
		public override void execute(object args)
		{
			global::mimevel.modules.DLFBattles.StartBattle(Arg(args, "battle_type"), Arg(args, "field_type"), global::haxe.lang.Runtime.toString(((global::haxe.root.Array) (global::haxe.root.Reflect.field(args, "enemy_ids")) )[0]));
		}
	}
}
