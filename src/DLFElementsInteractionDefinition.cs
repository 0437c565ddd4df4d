/*
 * Plain data holder that pairs an element id with a map from int keys to float coefficients; the
 * empty constructor leaves ElementCoefs null until it is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class DLFElementsInteractionDefinition
{
	public DLFElementsInteractionDefinition()
	{
	}
	
	/// <summary>
	/// ElementId
	/// </summary>
	public int ElementId { get; set; }

	/// <summary>
	/// ElementCoefs
	/// </summary>
	public Dictionary<int, float> ElementCoefs { get; set; }
	
}
