// Stand-in for the Unity Ads plug-in: how showing an ad ended (no ad is ever available here, so none is shown).
namespace UnityAds
{
    public enum AdShowResult
    {
        Finished,
        Skipped,
        Failed
    }
}
