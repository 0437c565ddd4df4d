/// <summary>
/// Interface for HintData generators
/// </summary>
public interface IHintDataProvider
{
    /// <summary>
    /// Provides HintData object to show when hint target interacted
    /// </summary>
    string GetString { get; }
}
