/*
 * Enumerates the kinds of ad reward; NoReward is 0, so an unset value means no reward.
 */
namespace Assets.Scripts.GameData.Definitions.CommonDefinition
{
    public enum AdRewardType
    {
        NoReward = 0,
        FightEnergy = 1,
        RealBalance = 2
    }
}
