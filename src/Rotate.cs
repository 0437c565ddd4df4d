/*
 * Each frame rotates by axis times rate times frame time, in degrees.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {	public Vector3 axis;	public float rate;	void Update ()
	{
		transform.Rotate(axis * Time.deltaTime * rate);
	}
}
