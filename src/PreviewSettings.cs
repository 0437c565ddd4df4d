/*
 * Serializable preview setup: the camera's field of view, position and Euler rotation, plus a yaw
 * and an offset for the shown object.
 */
using System;
using UnityEngine;

[Serializable]
public class PreviewSettings
{
	public string Name;

	public float Fov;

	public Vector3 Position;

	public Vector3 EulerRotation;

	public float ObjectYRotation;

	public Vector3 ObjectOffset;

	public Quaternion GetRotation()
	{
		return Quaternion.Euler(EulerRotation);
	}
}
