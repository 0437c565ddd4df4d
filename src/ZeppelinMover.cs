// ZeppelinMover: flies the zeppelin between the airport (the centre of the
// world bounds) and the edge of the bounds at a steady speed, and reports each finished journey.
using System;
using UnityEngine;

public class ZeppelinMover : MonoBehaviour
{
    public float Speed = 5f;
    public float Height = 10f;

    public event Action<ZeppelinRouteType> JourneyComplete;

    private Vector2 mCenter;
    private float mRadius;
    private Vector3 mTarget;
    private ZeppelinRouteType mRoute;
    private bool mFlying;

    public void OnWorldBoundsChanged(Vector2 center, float radius)
    {
        mCenter = center;
        mRadius = radius;
    }

    public void OnZeppelinStart(ZeppelinRouteType route)
    {
        Vector3 airport = new Vector3(mCenter.x, Height, mCenter.y);
        Vector3 edge = airport + new Vector3(mRadius, 0f, 0f);
        transform.position = route == ZeppelinRouteType.FromAirport ? airport : edge;
        mTarget = route == ZeppelinRouteType.FromAirport ? edge : airport;
        mRoute = route;
        mFlying = true;
    }

    void Update()
    {
        if (!mFlying)
            return;
        Vector3 way = mTarget - transform.position;
        float step = Speed * Time.deltaTime;
        if (way.magnitude > step)
        {
            transform.position += way.normalized * step;
            return;
        }
        transform.position = mTarget;
        mFlying = false;
        if (JourneyComplete != null)
            JourneyComplete(mRoute);
    }
}
