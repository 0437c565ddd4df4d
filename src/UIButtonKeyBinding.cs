using UnityEngine;

/// <summary>
/// Very simple script that can be attached to buttons. It simulates the results as if the button was clicked when the specified key is pressed.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	void Update ()
	{
		// Keys are ignored while a text input has focus, so typing never triggers buttons.
		if (!UICamera.inputHasFocus)
		{
			// KeyCode.None means the binding is unset.
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			// The click is sent on release, after the press ends, in the same order a mouse would
			// produce.
			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
