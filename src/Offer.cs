// The game's cross-promotion offer: a task in another game, its texts, icon, link, state and time left,
// as the offers service receives it.
public class Offer
{
	public string OfferTitle { get; set; }
	public string OfferDescription { get; set; }
	public string IconLink { get; set; }
	/// <summary>The other game's page.</summary>
	public string Link { get; set; }
	public string TaskCompletedTitle { get; set; }
	public string TaskCompletedDescription { get; set; }
	public string RewardTitle { get; set; }
	public string RewardDescription { get; set; }
	public OfferStatus Status { get; set; }

	/// <summary>Seconds from the parent status's timestamp until the offer ends.</summary>
	public double TimeLeft { get; set; }

	/// <summary>The status reply this offer came in.</summary>
	public Status ParentStatus { get; set; }
}
