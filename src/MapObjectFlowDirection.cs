/// <summary>
/// Map object flow directions: None as the zero default, plus four sides.
/// </summary>
public enum MapObjectFlowDirection
{
	None,
	Up,
	Down,
	Left,
	Right,
}
