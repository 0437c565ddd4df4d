/// <summary>
/// Resource priority levels with ordinals Low 0 through Critical 3.
/// </summary>
public enum ResourcesPriority
{
	Low,
	Normal,
	Major,
	Critical,
}
