// Tournament dialog: the base view model of its tabs.
namespace Assets.Scripts.GameData.ViewModels
{
    public class DLFTournamentTabBaseViewModel : ViewModelBase
    {
        public DLFTournamentTabBaseViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }
    }
}
