/*
 * Carries the energy gain that EnergyHelpModel computes as the new value minus the old.
 */
namespace Guilds.Models.Services
{
    public class FillSelfEnergyRequestArguments : ServiceArguments
    {
       public int Energy{ get; set; }
    }
}
