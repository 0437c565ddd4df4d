// PromoOffersDialogViewModel: the cross-promotion offers dialog, one element per available task.
using System;
using System.Collections.Generic;
using Assets.Scripts.Infrastracture.Services;

namespace Assets.Scripts.GameData.ViewModels
{
    public class PromoOffersDialogViewModel : ViewModelBase
    {
        private List<PromoOfferElementViewModel> _elements;

        public PromoOffersDialogViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }

        public event Action ElementsAvailabilityChanged;

        public Captions Captions
        {
            get { return Use<ICrossPromo>().Status.Captions; }
        }

        public List<PromoOfferElementViewModel> ElementViewModels
        {
            get
            {
                // Built lazily on the first read from the service's available tasks at that
                // moment. Later reads return the same list even if the tasks change.
                if (_elements == null)
                {
                    _elements = new List<PromoOfferElementViewModel>();
                    foreach (Offer offer in Use<ICrossPromo>().AvailableTasks)
                    {
                        var element = CreateChildViewModel<PromoOfferElementViewModel>();
                        element.Init(offer);
                        // Every element's availability change is forwarded as a single dialog
                        // event that does not say which element changed.
                        element.AvailabilityChanged += OnElementAvailabilityChanged;
                        _elements.Add(element);
                    }
                }
                return _elements;
            }
        }

        private void OnElementAvailabilityChanged()
        {
            if (ElementsAvailabilityChanged != null)
                ElementsAvailabilityChanged();
        }

        protected override void OnDispose()
        {
            // Only elements already built are disposed; if the list was never read, there is
            // nothing to dispose.
            if (_elements != null)
                foreach (var element in _elements)
                    element.Dispose();
            ElementsAvailabilityChanged = null;
        }
    }
}
