/*
 * A cylinder volume centred on the transform, with its axis along local Y, that can give random
 * points inside it and test world points against it.
 */
using UnityEngine;

public class CylinderZone : Zone
{
	[SerializeField]
	private float mRadius = 1f;

	[SerializeField]
	private float mHeight = 1f;

	public override Vector3 RandomPoint
	{
		get
		{
			// The point is uniform over the disc area, while the height is uniform in [-mHeight/2,
			// mHeight/2].
			Vector2 vector = Random.insideUnitCircle * mRadius;
			return base.transform.rotation * new Vector3(vector.x, (Random.value - 0.5f) * mHeight, vector.y) + base.transform.position;
		}
	}

	public override bool Contains(Vector3 _point)
	{
		Vector3 vector = base.transform.worldToLocalMatrix.MultiplyPoint3x4(_point);
		// Only local x and z count toward the radius; for example, with radius 2, local (1, 0.3,
		// 1) gives 2 <= 4 and falls inside.
		return Vector3.Scale(vector, new Vector3(1f, 0f, 1f)).sqrMagnitude <= mRadius * mRadius && Mathf.Abs(vector.y) <= mHeight / 2f;
	}

	private void OnDrawGizmosSelected()
	{
		Gizmos.color = mColor;
		Gizmos.matrix = Matrix4x4.TRS(base.transform.position, base.transform.rotation, new Vector3(mRadius, mHeight, mRadius));
		Gizmos.DrawWireSphere(Vector3.zero, 1f);
	}
}
