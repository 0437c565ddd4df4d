/*
 * Takes input events ranked by priority and signals through an event when it no longer needs to be
 * prime.
 */
using System;

public interface IInputListener
{
	int Priority { get; }

	bool OnInputCatched(InputManager.InputEvent _event);
	void OnInputStarted();
	void OnInputStoped();

	event Action<IInputListener> NoMoreNeedsToBePrime;
}
