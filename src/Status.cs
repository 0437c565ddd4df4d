// The game's cross-promotion status reply: when it was made (seconds) and the window captions.
public class Status
{
	public double Timestamp { get; set; }
	public Captions Captions { get; set; }
}
