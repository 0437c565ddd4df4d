/*
 * Feeds scaled frame time into Timer, skipping ticks when it is zero.
 */
using UnityEngine;

public class DummyTimer : Timer
{
	void Update()
	{
		if (Time.deltaTime != 0) UpdateTimer();
	}

	protected override float CalculateDelta()
	{
		return Time.timeScale == 0 ? 0 : Time.deltaTime;
	}
}
