/*
 * Holds a single float, modifier_damage, which stays 0 until set.
 */
using UnityEngine;

public class DLFRareBasePowerDefinition
{
	public DLFRareBasePowerDefinition()
	{
	}
	
	/// <summary>
	/// modifier_damage
	/// </summary>
	public float modifier_damage { get; set; }
}
