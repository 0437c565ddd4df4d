/*
 * A sphere around the transform's position that can give random points inside it and test world
 * points against it.
 */
using UnityEngine;

public class SphereZone : Zone
{
	[SerializeField]
	public float mRadius = 1f;

	public float Radius
	{
		get
		{
			return mRadius;
		}
	}

	public override Vector3 RandomPoint
	{
		get
		{
			// Rotation is ignored because a sphere is the same in every direction.
			return Random.insideUnitSphere * mRadius + base.transform.position;
		}
	}

	public override bool Contains(Vector3 _point)
	{
		// Comparing squared distance against squared radius avoids a square root.
		return (base.transform.position - _point).sqrMagnitude <= mRadius * mRadius;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = mColor;
		Gizmos.DrawWireSphere(base.transform.position, mRadius);
	}
}
