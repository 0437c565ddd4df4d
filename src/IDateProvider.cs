/// <summary>
/// Supplies the current time as a double.
/// </summary>
public interface IDateProvider
{
	double GetTime();
}
