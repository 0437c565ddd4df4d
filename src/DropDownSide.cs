/// <summary>
/// The side of its target a drop-down opens on; Auto picks the side facing the screen centre.
/// </summary>
public enum DropDownSide
{
    Auto,
    Left,
    Right,
}
