// The game's hint data: what a hint shows, and where (the anchor; null means the widget it is bound to).
using UnityEngine;

public abstract class HintData
{
	public Transform Anchor { get; set; }
}
