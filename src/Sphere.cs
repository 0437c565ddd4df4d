/*
 * Sphere value type. Given two or three coordinates, it finds the two surface points that share
 * them, mirrored through the center along the missing axis. Create builds a sphere from a center
 * and a surface point; Lerp blends both center and radius.
 */
using UnityEngine;
using System;
using static Helper;

public struct Sphere
{
	public Sphere(Vector3 _center, float _radius)
	{
		Radius = _radius;
		Center = _center;
	}

	public float Radius { get; private set; }
	public Vector3 Center { get; private set; }

	public struct Pair
	{
		public Pair(Vector3 _point1, Vector3 _point2)
		{
			Point1 = _point1;
			Point2 = _point2;
		}

		public Vector3 Point1 { get; private set; }
		public Vector3 Point2 { get; private set; }
	}
	
	public Pair GetPoint(Vector2 _point)
	{
		return GetPoint(_point.x, _point.y);
	}

	public Pair GetPoint(float? _x = null, float? _y = null, float? _z = null)
	{
		// The given coordinates are shifted into center-relative space; missing ones start at 0,
		// and at least two must be given.
		Vector3 point = new Vector3((_x == null ? 0 : (float)_x - Center.x),
			(_y == null ? 0 : (float)_y - Center.y), (_z == null ? 0 : (float)_z - Center.z));
		Vector3 secondPoint = point;
		if ((_x == null && _y == null) || (_x == null && _z == null) || (_y == null && _z == null))
		{
			throw new Exception("Needs more arguments for calculate point on sphere");
		}
		if (point.sqrMagnitude > Radius * Radius)
		{
			throw new Exception("Coordinates out of sphere");
		}

		// When all three coordinates are given, both returned points equal the input. Example:
		// radius 5 at the origin with x=3 and y=0 gives z=4, returning (3,0,4) and (3,0,-4).
		if (_x == null)
		{
			point.x = CalculateLastCoord(point.y, point.z);
			secondPoint.x = -point.x;
		}
		else if (_y == null)
		{
			point.y = CalculateLastCoord(point.x, point.z);
			secondPoint.y = -point.y;

		}
		else if (_z == null)
		{
			point.z = CalculateLastCoord(point.x, point.y);
			secondPoint.z = -point.z;
		}
		return new Pair(point + Center, secondPoint + Center);
	}

	/// <summary>
	/// Returns the distance from the center along the missing axis: the square root of r² minus the
	/// sum of the other squared coordinates.
	/// </summary>
	private float CalculateLastCoord(params float[] _coords)
	{
		float answer = 0;
		for (int i = 0; i < _coords.Length; i++)
		{
			answer += _coords[i] * _coords[i];
		}
		if (answer > Radius * Radius)
		{
			throw new Exception("Coordinates out of sphere");
		}
		return Mathf.Sqrt(Radius * Radius - answer);
	}

	public static Sphere Create(Vector3 _center, Vector3 _point)
	{
		return new Sphere(_center, (_point - _center).magnitude);
	}

	public static Sphere Lerp(Sphere _from, Sphere _to, float _t)
	{
		return new Sphere(Vector3.Lerp(_from.Center, _to.Center, _t), Mathf.Lerp(_from.Radius, _to.Radius, _t));
	}
}
