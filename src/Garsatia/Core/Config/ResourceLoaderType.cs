namespace Garsatia.Core.Config
{
    /// <summary>
    /// CDN is 0, so an unset loader type selects CDN.
    /// </summary>
    public enum ResourceLoaderType
    {
        CDN = 0,
        LOCAL = 1
    }
}
