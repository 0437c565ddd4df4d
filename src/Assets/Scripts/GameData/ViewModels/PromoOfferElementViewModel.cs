// PromoOfferElementViewModel: one cross-promotion offer in the offers dialog, its time left and its accept/go button.
using System;
using Assets.Scripts.Gui.CrossPromo;
using Assets.Scripts.Infrastracture.Services;

namespace Assets.Scripts.GameData.ViewModels
{
    public class PromoOfferElementViewModel : ViewModelBase
    {
        /// <summary>
        /// Availability as of the last tick. Tick compares against it so that AvailabilityChanged
        /// fires only on a change.
        /// </summary>
        private bool _wasAvailable;

        public PromoOfferElementViewModel(IServiceContainer container, IViewModelFactory factory) : base(container, factory)
        {
        }

        /// <summary>Raised when the offer comes or goes (its time ran out or it was finished).</summary>
        public event Action AvailabilityChanged;

        public Offer Offer { get; private set; }

        public bool IsWaitingResponse { get; private set; }

        public bool IsAvailable
        {
            get { return Use<ICrossPromo>().IsAvailable(Offer); }
        }

        public string TimerText
        {
            get
            {
                double left = Use<ICrossPromo>().GetTimeLeft(Offer);
                // The time left is rounded to a whole number for the short time format; no time
                // left shows an empty string.
                return left > 0 ? ToolHelper.StringifyTime(Convert.ToInt64(left), ToolHelper.SHORT_TIME_SCHEMA) : string.Empty;
            }
        }

        /// <summary>A new offer is accepted first; an accepted one sends the player to the other game.</summary>
        public string ButtonText
        {
            get { return Locale.Get(Offer.Status == OfferStatus.Created ? "cross_promo_accept" : "cross_promo_go"); }
        }

        public ColoredButton.ButtonColors ButtonColor
        {
            get { return ColoredButton.ButtonColors.GREEN; }
        }

        public void Init(Offer offer)
        {
            Offer = offer;
            // Records the starting availability before the timer starts, so the first tick does
            // not report a change.
            _wasAvailable = IsAvailable;
            Use<ICrossPromo>().OnAcceptOfferRecieved += OnAcceptOfferRecieved;
            // OnDispose removes this handler and asks the timers service to release this object.
            Use<ITimersService>().Subscribe(1, Tick);
        }

        /// <summary>Sends every bound value again.</summary>
        public void Invalidate()
        {
            PropertyChanged(() => Offer);
            PropertyChanged(() => TimerText);
            PropertyChanged(() => ButtonText);
            PropertyChanged(() => ButtonColor);
            PropertyChanged(() => IsWaitingResponse);
            PropertyChanged(() => IsAvailable);
        }

        public void AcceptOffer()
        {
            // Any status other than Created means the offer was already accepted, so the button
            // leads to the other game instead of accepting again.
            if (Offer.Status != OfferStatus.Created)
            {
                Use<ICrossPromo>().GoToPayer(Offer);
                return;
            }
            // Waiting is set before the request is sent, so the view can show it until
            // OnAcceptOfferRecieved clears it.
            IsWaitingResponse = true;
            PropertyChanged(() => IsWaitingResponse);
            Use<ICrossPromo>().AcceptOffer(Offer);
        }

        private void OnAcceptOfferRecieved(AcceptOfferResponse response, Offer offer)
        {
            // The service raises this event for every offer; replies for other offers are ignored,
            // compared by reference.
            if (offer != Offer)
                return;
            IsWaitingResponse = false;
            // A null response still ends the waiting state but keeps the old status.
            if (response != null)
                Offer.Status = response.Status;
            Invalidate();
        }

        private void Tick()
        {
            // The timer text refreshes on every tick, while availability notifications go out only
            // when availability changes.
            PropertyChanged(() => TimerText);
            bool available = IsAvailable;
            if (available == _wasAvailable)
                return;
            _wasAvailable = available;
            PropertyChanged(() => IsAvailable);
            if (AvailabilityChanged != null)
                AvailabilityChanged();
        }

        protected override void OnDispose()
        {
            Use<ICrossPromo>().OnAcceptOfferRecieved -= OnAcceptOfferRecieved;
            Use<ITimersService>().TryRelease(this);
            AvailabilityChanged = null;
        }
    }
}
