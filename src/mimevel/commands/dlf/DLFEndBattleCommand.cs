// DLFEndBattle command: ends the battle in progress.
namespace mimevel.commands.dlf
{
	public class DLFEndBattleCommand : DLFCommand
	{
		public override void execute(object args)
		{
			global::mimevel.modules.DLFBattles.EndBattle(Arg(args, "battle_type"));
		}
	}
}
