/// <summary>
/// Class propagates changes in map through IObjectView
/// </summary>
public class MapViewEvent
{
	/// <summary>
	/// The view whose change this event reports.
	/// </summary>
	public IObjectView View { get; private set; }

	public MapViewEvent(IObjectView _view)
	{
		View = _view;
	}
}
