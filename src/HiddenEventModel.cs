// HiddenEventModel: a hidden event the player has started: its definition and its own lifetime (start and duration, in seconds of server time).
public class HiddenEventModel
{
	public HiddenEventModel(HiddenEventDefinition definition, double startDate, double duration)
	{
		Definition = definition;
		StartDate = startDate;
		ExpiresDate = startDate + duration;
	}

	public HiddenEventDefinition Definition { get; private set; }

	public double StartDate { get; private set; }

	public double ExpiresDate { get; private set; }

	/// <summary>From its start (inclusive) to its expiry (exclusive).</summary>
	public virtual bool IsActive(double time)
	{
		return time >= StartDate && time < ExpiresDate;
	}
}
