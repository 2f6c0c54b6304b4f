/*
 * Declares two separate enums whose names differ only by case, EActivityID and EActivityId.
 */
namespace Shark
{
    public enum EActivityID
    {
        OnLineTimeGift = 0,
    }

    public enum EActivityId
    {
        EActivity_OtherDemon = 0,
        EActivity_GuildDemLordcoming = 1,
        ECoupleLang = 2,
    }
}
