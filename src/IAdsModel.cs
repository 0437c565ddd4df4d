// Rewarded-ads model interface (the data center's UnityAds).
public interface IAdsModel
{
}
