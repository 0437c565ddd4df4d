// GiftForReviewModel: the rate-us offer of player.gift_for_review.current ({id, status, time}).
public class GiftForReviewModel
{
    /// <summary>Status 2: the gift was given.</summary>
    public const int GivenStatus = 2;

    public string Id { get; private set; }
    public int Status { get; private set; }

    /// <summary>The rate-us dialog may show until the gift has been given.</summary>
    public bool CanShowRateUsDialog
    {
        get { return Status != GivenStatus; }
    }

    /// <summary>The "current" record; null starts over.</summary>
    public void Update(AJSValue current)
    {
        bool empty = current == null || current.IsNull;
        Id = !empty && current.HasProperty("id") && !current["id"].IsNull ? current["id"].AsString : null;
        Status = !empty && current.HasProperty("status") ? current["status"].AsInt : 0;
    }
}
