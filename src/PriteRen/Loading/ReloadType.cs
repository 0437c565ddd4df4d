// Retry kinds of a failed bundle download: again through the cache, again
// after the cache is emptied, or straight from the server.
namespace PriteRen.Loading
{
    public enum ReloadType
    {
        Cached,
        CachedAfterCleanCahe,
        NonCached
    }
}
