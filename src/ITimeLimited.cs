/*
 * Contract that reports time left, time passed and a float progress value.
 */
using System;


public interface ITimeLimited
{
	TimeSpan GetTimeLeft();
	TimeSpan GetTimePass();

	float GetProgress();
}
