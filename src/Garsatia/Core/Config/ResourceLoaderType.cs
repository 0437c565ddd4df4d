namespace Garsatia.Core.Config
{
    /// <summary>
    /// CDN is 0, so an unset loader type selects CDN. REMOTE is the old Config.ResourceLoaderType
    /// member, joined here.
    /// </summary>
    public enum ResourceLoaderType
    {
        CDN = 0,
        LOCAL = 1,
        REMOTE = 2
    }
}
