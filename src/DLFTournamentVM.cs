/*
 * Gives the tournament tab TimeLeft: the tournament's main-time expiry minus the provider's
 * current time, or 0 when the player model or tournament is missing; it goes negative after
 * expiry.
 */
using Assets.Scripts.GameData.ViewModels;

public class DLFTournamentVM : DLFTournamentTabBaseViewModel
{
    public DLFTournamentVM(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
    {
    }

    public double TimeLeft
    {
        get
        {
            double mainTimeExpiresDate = 0;
            if ( this.Use<IDataCenter>().PlayerModel != null && this.Use<IDataCenter>().PlayerModel.Tournament != null )
            {
                mainTimeExpiresDate = this.Use<IDataCenter>().PlayerModel.Tournament.MainTimeExpiresDate - TimeProvider.Instance.GetTime();
            }
            return mainTimeExpiresDate;
        }
    }
}
