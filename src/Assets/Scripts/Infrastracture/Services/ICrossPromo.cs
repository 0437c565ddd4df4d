/*
 * Cross-promotion contract. Status is requested through a completion callback, offers are kept in
 * two lists (available tasks and received offers), and events report finished offers, received
 * status and accept responses.
 */
using System;
using System.Collections.Generic;

namespace Assets.Scripts.Infrastracture.Services
{
    public interface ICrossPromo : IServiceBase
    {
        void SubscribeQuests();

        void RequestStatus(Action<Status> callComplete);

        Status Status { get; }

        List<Offer> AvailableTasks { get; }

        List<Offer> ReceivedOffers { get; }

        bool HasOffersToShow { get; }

        /// <summary>
        /// A double, in the same type as the per-offer GetTimeLeft result.
        /// </summary>
        double MinimumTimeLeft { get; }

        void AcceptOffer(Offer offer);

        void SendEvent(int eventId);

        event Action<Offer> OnSomeOfferDone;

        event Action<Status> OnStatusRecieved;

        /// <summary>
        /// The accepted Offer is handed back with the response, so a handler can pair them without
        /// keeping its own state.
        /// </summary>
        event Action<AcceptOfferResponse, Offer> OnAcceptOfferRecieved;

        void GoToPayer(Offer offer);

        void GoToEmployer(Offer offer);

        void ClaimRewards();

        double GetTimeLeft(Offer offer);

        bool IsAvailable(Offer offer);

        void WhenStatusRecieved(Action<Status> action);

        void Clear();
    }
}
