/*
 * Drives Timer from unscaled real time, unaffected by time scale.
 */
using UnityEngine;

public class RealTimeTimer : Timer
{
	float mLastTime;
	float mLastDeltaTime;

	void Awake()
	{
		mLastTime = Time.realtimeSinceStartup;
	}

	void OnEnable()
	{
		// Resets the reference so time spent disabled isn't counted in the next delta.
		mLastTime = Time.realtimeSinceStartup;
	}

	void Update()
	{
		var current = Time.realtimeSinceStartup;

		mLastDeltaTime = current - mLastTime;
		mLastTime = current;

		if (mLastDeltaTime > 0) UpdateTimer();
	}

	protected override float CalculateDelta()
	{
		return mLastDeltaTime;
	}

}
