// Stand-in for the game's battle effect targets: whom an effect is played on.
public enum TargetTypes
{
    Self
}
