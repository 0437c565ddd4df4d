// The game's cross-promotion window captions, sent with the status reply.
public class Captions
{
	public string OfferWindowTitle { get; set; }
	public string TaskButtonOk { get; set; }
}
