/// <summary>
/// Contract for producing a copy of a script value.
/// </summary>
public interface IJsCloner
{
    IJSValue Clone(IJSValue _value);
}
