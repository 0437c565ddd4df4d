// DragonSelectionFilter: the limits a dragon selection applies; a null Level means no minimum level.
public struct DragonSelectionFilter
{
	public int? Level;
}
