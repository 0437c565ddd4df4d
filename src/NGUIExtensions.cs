/// <summary>
/// Extension that turns mouse, keyboard, touch and controller input on or off together for a
/// UICamera.
/// </summary>
public static class NGUIExtensions
{
	public static void EnableInput(this UICamera cam, bool enabled)
	{
		cam.useMouse = enabled;
		cam.useKeyboard = enabled;
		cam.useTouch = enabled;
		cam.useController = enabled;
	}
}
