// Web ad-reward data, as the iframe receiver hands it on (OnAdRewardRecieved); no caller reads it yet.
public class AdRewardData
{
}
