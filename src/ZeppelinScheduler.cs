// ZeppelinScheduler: sends the zeppelin out from the airport a while after
// the map starts, and after each finished journey sends it back the other way after a pause.
using System;
using UnityEngine;

public class ZeppelinScheduler : MonoBehaviour
{
    public float PauseSeconds = 60f;

    public event Action<ZeppelinRouteType> StartZeppelin;

    private ZeppelinRouteType mNextRoute = ZeppelinRouteType.FromAirport;
    private float mStartAt;

    void Start()
    {
        mStartAt = Time.time + PauseSeconds;
    }

    void Update()
    {
        if (mStartAt <= 0f || Time.time < mStartAt)
            return;
        mStartAt = 0f;
        if (StartZeppelin != null)
            StartZeppelin(mNextRoute);
    }

    public void OnZeppelinJourneyComplete(ZeppelinRouteType route)
    {
        mNextRoute = route == ZeppelinRouteType.FromAirport ? ZeppelinRouteType.ToAirport : ZeppelinRouteType.FromAirport;
        mStartAt = Time.time + PauseSeconds;
    }
}
