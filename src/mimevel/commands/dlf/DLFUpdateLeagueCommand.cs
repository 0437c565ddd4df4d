// DLFUpdateLeague command: pays a finished league and opens the next stage.
namespace mimevel.commands.dlf
{
	public class DLFUpdateLeagueCommand : DLFCommand
	{
		public override void execute(object args)
		{
			global::mimevel.modules.DLFBattles.UpdateLeague(global::haxe.lang.Runtime.toBool(global::haxe.root.Reflect.field(args, "sell_resources")));
		}
	}
}
