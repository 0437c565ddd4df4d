// The game's reply to accepting a cross-promotion offer: the offer's new state.
public class AcceptOfferResponse
{
	public OfferStatus Status { get; set; }
}
