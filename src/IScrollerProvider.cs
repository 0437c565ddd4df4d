/*
 * Exposes float progress and bar size, an onMove Action, and a UIScrollView.
 */
using System;

public interface IScrollerProvider
{
	float GetProgress();

	float GetBarSize();

	Action onMove { get; set; }

	void SetProgress(float _value);

	UIScrollView DraggablePanel
	{
		get;
	}
}
