// Stand-in for the game's web ad-reward data, as the iframe receiver hands it on (OnAdRewardRecieved); no caller reads it yet.
public class AdRewardData
{
}
