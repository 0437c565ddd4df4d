// The game's record of a service call the server asks the client to make later: its route name
// (as CustomService's Message names it) and its parameters.
public class UnusedServiceData
{
    public string ServiceId;
    public object Params;
}
