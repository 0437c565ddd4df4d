/*
 * Schedules, in Start, the delayed destruction of either the whole GameObject or only mComponent.
 */
using UnityEngine;


public class TimeDestructor : MonoBehaviour 
{
	public Component mComponent;
	public float MTimeToDestruct = 1;
	public bool mDestroyWholeObject = true;
	
	// Use this for initialization
	void Start () 
	{
		if(mDestroyWholeObject)
		{
			Destroy(gameObject, MTimeToDestruct);
		}
		else if(mComponent != null)
		{
			// With the flag off and mComponent null, nothing is destroyed.
			Destroy(mComponent, MTimeToDestruct);
			Destroy(this,MTimeToDestruct);
		}
	}
}
