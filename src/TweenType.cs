/// <summary>
/// Two tween curves, Lerp as the zero default and Bounce.
/// </summary>
public enum TweenType
{
	Lerp,
	Bounce,
}
