// Stand-in for the cross-promotion service (an outside offers server): it holds the last status and its offers;
// with nothing received it has none. Only a test's own call (ReceiveStatus) hands it offers, as the server would send
// them; an accept is answered on a later frame, as the server's reply would come.
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Gui.CrossPromo;
using Assets.Scripts.Infrastracture.Services;
using UnityEngine;

public class CrossPromo : ServiceBase, ICrossPromo
{
    private readonly List<Offer> _offers = new List<Offer>();
    private readonly List<Offer> _accepted = new List<Offer>();

    public CrossPromo()
    {
        Status = new Status();
    }

    public event Action<Offer> OnSomeOfferDone { add { } remove { } }
    public event Action<Status> OnStatusRecieved { add { } remove { } }
    public event Action<AcceptOfferResponse, Offer> OnAcceptOfferRecieved;

    public Status Status { get; private set; }

    public List<Offer> ReceivedOffers
    {
        get { return _offers; }
    }

    // The tasks still to do: not finished and in time.
    public List<Offer> AvailableTasks
    {
        get { return _offers.Where(IsAvailable).ToList(); }
    }

    public bool HasOffersToShow
    {
        get { return _offers.Any(IsAvailable); }
    }

    public double MinimumTimeLeft
    {
        get { return AvailableTasks.Select(GetTimeLeft).DefaultIfEmpty(0).Min(); }
    }

    /// <summary>A status reply of the server with its offers (a test's call).</summary>
    public void ReceiveStatus(Status status, params Offer[] offers)
    {
        Status = status;
        _offers.Clear();
        foreach (Offer offer in offers)
        {
            offer.ParentStatus = status;
            _offers.Add(offer);
        }
    }

    public void RequestStatus(Action<Status> callComplete)
    {
        callComplete(Status);
    }

    public void WhenStatusRecieved(Action<Status> action)
    {
        action(Status);
    }

    public double GetTimeLeft(Offer offer)
    {
        return Helper.GetTimeLeft(offer);
    }

    public bool IsAvailable(Offer offer)
    {
        return _offers.Contains(offer) && offer.Status != OfferStatus.Finished && Helper.IsAvailable(offer);
    }

    public void AcceptOffer(Offer offer)
    {
        _accepted.Add(offer);
        Use<ITimersService>().Subscribe(0, ReplyToAccepts, true);
    }

    private void ReplyToAccepts()
    {
        List<Offer> accepted = _accepted.ToList();
        _accepted.Clear();
        foreach (Offer offer in accepted)
            if (OnAcceptOfferRecieved != null)
                OnAcceptOfferRecieved(new AcceptOfferResponse { Status = OfferStatus.Accepted }, offer);
    }

    public void GoToPayer(Offer offer)
    {
        Application.OpenURL(offer.Link);
    }

    public void GoToEmployer(Offer offer)
    {
        Application.OpenURL(offer.Link);
    }

    public void ClaimRewards()
    {
    }

    public void SubscribeQuests()
    {
    }

    public void SendEvent(int eventId)
    {
    }

    public void Clear()
    {
        Status = new Status();
        _offers.Clear();
    }
}
