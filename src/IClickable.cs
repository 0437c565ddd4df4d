using System;

/// <summary>
/// Callers invoke Click and Release; the matching events carry the same input event.
/// </summary>
public interface IClickable
{
	void Click(InputManager.InputEvent _click);
	void Release(InputManager.InputEvent _click);

	event Action<InputManager.InputEvent> OnClick;
	event Action<InputManager.InputEvent> OnRelease;
}
