/// <summary>
/// Scroll axis, either Horizontal (the zero default) or Vertical.
/// </summary>
public enum ScrollType
{
	Horizontal,
	Vertical,
}
