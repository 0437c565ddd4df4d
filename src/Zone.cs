/*
 * Abstract base for a scene region that keeps weighted links to neighbouring zones, along with a
 * move-state type and an expected move state. Subclasses define the shape through Contains and
 * RandomPoint. Links are added only when the zone is not already linked, and are drawn in the
 * editor as red gizmo lines.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class Zone : MonoBehaviour {

	//A wrapper that also allows for a weight attachment
	[System.Serializable]
	public class Transition{
		public Zone mZone;
		public float mWeight;
	}

	[SerializeField]
	protected Color mColor = Color.green;
	[SerializeField]
	List<Transition> mNearZones;
	[SerializeField] Creature.MoveState mType;
	[SerializeField] Creature.MoveState mShouldHaveState;
	
	public Transition[] NearZones{
		// Each call returns a new array, so callers cannot add or remove links, though the
		// Transition objects inside are shared.
		get{ return mNearZones.ToArray(); } //return a copy
	}
	
	public Creature.MoveState Type{
		get{ return mType; }
	}
	
	public Creature.MoveState ShouldHaveState{
		get{ return mShouldHaveState; }
	}	
	
	void OnDrawGizmos(){
		Gizmos.color = Color.red;
		for(int i = 0; i < mNearZones.Count; ++i){
			// Skips entries whose zone is unassigned.
			if(mNearZones[i].mZone != null)
				Gizmos.DrawLine(transform.position, mNearZones[i].mZone.transform.position);
		}
	}
	
	public abstract bool Contains(Vector3 _point);
	
	//returns a random point that is within the bounds of the zone
	public abstract Vector3 RandomPoint{ get; }
	
	public void AddNearZone(Zone _zone, float _weight){
		for(int i = 0; i < mNearZones.Count; ++i){
			// A duplicate link is ignored and keeps its existing weight.
			if(mNearZones[i].mZone == _zone)
				return;
		}
		mNearZones.Add(new Transition{ mZone = _zone, mWeight = _weight});
	}
	
	public void RemoveZone(Zone _zone){
		for(int i = 0; i < mNearZones.Count; ++i){
			if(mNearZones[i].mZone == _zone){
				mNearZones.RemoveAt(i);
				// Stops after the first match, since AddNearZone keeps at most one link per zone.
				break;
			}
		}
	}
	
	public bool IsNearZone(Zone _zone){
		for(int i = 0; i < mNearZones.Count; ++i){
			if(mNearZones[i].mZone == _zone)
				return true;
		}
		return false;
	}
	
	public void SetColor(Color _color){
		mColor = _color;
	}
	
	public void SetType(Creature.MoveState _type){
		mType = _type;
	}
}
