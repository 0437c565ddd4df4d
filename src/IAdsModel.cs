// Stand-in for the game's rewarded-ads model interface (the data center's UnityAds).
public interface IAdsModel
{
}
