/// <summary>
/// Right, top, left and bottom, plus center. Declaration order gives them the values 0 to 4.
/// </summary>
public enum Orientation  {
     Right, Top, Left, Bottom, Center
}
