/// <summary>
/// Zeppelin route direction, either to the airport or from it.
/// </summary>
public enum ZeppelinRouteType
{
	ToAirport,
	FromAirport,
}
