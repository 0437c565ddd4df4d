/// <summary>An extra action the current tool is asked to do beside its main one.</summary>
public enum AdditionalAction
{
    ROTATE,
}
