namespace Guilds.Models
{
    /// <summary>
    /// GetValue returns the raw string.
    /// </summary>
    internal interface SId
    {
        string GetValue();
    }
}
