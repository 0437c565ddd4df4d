/// <summary>
/// Which part of a drop-down dialog its arrow points from.
/// </summary>
public enum ArrowAlign
{
    Top,
    Middle,
    Bot,
}
