// Countdown widget: the time left (set in milliseconds, as server times are), counted down each frame and shown as h:mm:ss.
using System;
using UnityEngine;

public class TimerMediator : MonoBehaviour
{
	[SerializeField]
	private UILabel mLabel;

	private double _endTime;

	public void SetTime(double milliseconds)
	{
		_endTime = Time.time + milliseconds / 1000;
		Show();
	}

	public double TimeLeft
	{
		get { return Math.Max(0, _endTime - Time.time); }
	}

	private void Update()
	{
		Show();
	}

	private void Show()
	{
		TimeSpan left = TimeSpan.FromSeconds(Math.Floor(TimeLeft));
		mLabel.text = string.Format("{0}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
	}
}
