// Battle effect targets: whom an effect is played on.
public enum TargetTypes
{
    Self
}
