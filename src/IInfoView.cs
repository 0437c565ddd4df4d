using Newtonsoft.Json;

/// <summary>
/// Represents info view.
/// </summary>
public interface IInfoView
{
    /// <summary>
    /// Takes the description interface, so any described definition can be shown.
    /// </summary>
    void InitForInfo(IObjectDefinitionDescription def);
}
