/// <summary>
/// Holds two doubles, Expire and Current, which are both zero when default.
/// </summary>
public struct SpeedupTime
{
	public double Expire;
	public double Current;
}
