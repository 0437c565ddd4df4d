// PromoRewardDialogViewModel: the rewards of a finished cross-promotion task, one element each.
using System.Collections.Generic;

namespace Assets.Scripts.GameData.ViewModels.CrossPromo
{
    public class PromoRewardDialogViewModel : ViewModelBase
    {
        public PromoRewardDialogViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
            ElementViewModels = new List<PromoRewardElementViewModel>();
        }

        public Offer Offer { get; private set; }

        public List<PromoRewardElementViewModel> ElementViewModels { get; private set; }

        public void Init(Offer offer, IEnumerable<RecievedReward> rewards)
        {
            Offer = offer;
            // Builds a fresh list and swaps it in whole, so calling Init again replaces the
            // elements instead of appending to them.
            var elements = new List<PromoRewardElementViewModel>();
            foreach (RecievedReward reward in rewards)
            {
                // Each reward gets its own child view model, created through the base class and
                // initialised with that reward, in the order the rewards arrive.
                var element = CreateChildViewModel<PromoRewardElementViewModel>();
                element.Init(reward);
                elements.Add(element);
            }
            ElementViewModels = elements;
            // Both notifications are raised only after the list is complete, so bindings never see
            // a partly filled list.
            PropertyChanged(() => Offer);
            PropertyChanged(() => ElementViewModels);
        }
    }
}
