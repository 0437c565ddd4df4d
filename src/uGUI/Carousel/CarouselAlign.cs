/// <summary>
/// Where a carousel places its items when they all fit in the scroll view.
/// </summary>
public enum CarouselAlign
{
	START,
	CENTER,
}
