/*
 * An oriented box centred on the transform, with mSize as its full extents, that can give random
 * points inside it and test world points against it.
 */
using UnityEngine;

public class RectZone : Zone
{
	[SerializeField]
	private Vector3 mSize = Vector3.one;

	public Vector3 Size
	{
		get
		{
			return mSize;
		}
	}

	public override Vector3 RandomPoint
	{
		get
		{
			// Each axis gets an offset in [-size/2, size/2], which is then rotated into world
			// space.
			return base.transform.rotation * new Vector3(mSize.x * (Random.value - 0.5f), mSize.y * (Random.value - 0.5f), mSize.z * (Random.value - 0.5f)) + base.transform.position;
		}
	}

	public override bool Contains(Vector3 _point)
	{
		Vector3 vector = base.transform.worldToLocalMatrix.MultiplyPoint3x4(_point);
		// This is a local-space half-extent test; for example, size (2,2,2) accepts local (0.5, 1,
		// -0.9).
		return Mathf.Abs(vector.x) <= mSize.x / 2f && Mathf.Abs(vector.y) <= mSize.y / 2f && Mathf.Abs(vector.z) <= mSize.z / 2f;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = mColor;
		Gizmos.matrix = Matrix4x4.TRS(base.transform.position, base.transform.rotation, Vector3.one);
		Gizmos.DrawWireCube(Vector3.zero, mSize);
	}
}
