/// <summary>
/// Declares one parameterless Reset method that returns nothing.
/// </summary>
public interface IResettable
{
	void Reset();
}
