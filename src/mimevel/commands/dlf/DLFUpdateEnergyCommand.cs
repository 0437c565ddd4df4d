// DLFUpdateEnergy command: restores the energy for the time passed.
namespace mimevel.commands.dlf
{
	public class DLFUpdateEnergyCommand : DLFCommand
	{
		public override void execute(object args)
		{
			global::mimevel.modules.DLFBattles.UpdateEnergy();
		}
	}
}
