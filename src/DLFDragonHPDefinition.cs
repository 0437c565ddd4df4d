using UnityEngine;

/// <summary>
/// One health band per level range; modifier applies between min_level and max_level.
/// </summary>
public class DLFDragonHPDefinition
{
	public DLFDragonHPDefinition()
	{
	}
	
	/// <summary>
	/// MinimumLevel
	/// </summary>
	public int min_level { get; set; }

	/// <summary>
	/// MaximumLevel
	/// </summary>
	public int max_level { get; set; }
	
	/// <summary>
	/// modifier
	/// </summary>
	public float modifier { get; set; }
}
