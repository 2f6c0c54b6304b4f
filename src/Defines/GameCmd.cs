/*
 * Defines touch-prop activity types and festival carnival reward kinds, each numbered from 0.
 */
namespace GameCmd
{
    public enum enumTouchPropActivityType
    {
        FestivalCarnival = 0,
    }

    public enum EnumFestivalCarnivalGetRewardType
    {
        RewardReward = 0,
        RewardScore = 1,
    }
}
