using UnityEngine;

/// <summary>
/// A rank reached after required_victories wins, adding power_bonus_coef to power; icon_id names
/// its icon.
/// </summary>
public class DLFDragonRanksDefinition
{
	public DLFDragonRanksDefinition()
	{
	}
	
	/// <summary>
	/// rang_name
	/// </summary>
	public string rang_name { get; set; }

	/// <summary>
	/// required_victories
	/// </summary>
	public int required_victories { get; set; }
	
	/// <summary>
	/// power_bonus_coef
	/// </summary>
	public float power_bonus_coef { get; set; }

	/// <summary>
	/// icon_id
	/// </summary>
	public string icon_id { get; set; }
}
