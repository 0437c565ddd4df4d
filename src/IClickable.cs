/*
 * Lets an object take press and release input events and republish them to subscribers.
 */
using System;

public interface IClickable
{
	void Click(GameInput.InputEvent _click);
	void Release(GameInput.InputEvent _click);

	event Action<GameInput.InputEvent> OnClick;
	event Action<GameInput.InputEvent> OnRelease;
}
