// PromoTaskCompleteDialogViewModel: a finished cross-promotion task and the way to the other game.
using Assets.Scripts.Infrastracture.Services;

namespace Assets.Scripts.GameData.ViewModels.CrossPromo
{
    public class PromoTaskCompleteDialogViewModel : ViewModelBase
    {
        public PromoTaskCompleteDialogViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }

        public Offer Offer { get; private set; }

        public void Init(Offer offer)
        {
            Offer = offer;
            PropertyChanged(() => Offer);
        }

        public void OpenOtherGameUrl()
        {
            // Passes the offer set by Init to the cross-promo service, so Init must run first.
            Use<ICrossPromo>().GoToPayer(Offer);
        }
    }
}
