// DragonAvailability: why a dragon can or cannot be picked in a selection dialog.
public enum DragonAvailability
{
	Available,
	Storage,
	Activity,
	Level
}
