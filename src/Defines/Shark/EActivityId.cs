namespace Shark
{
    public enum EActivityId
    {
        EActivity_OtherDemon = 0,
        EActivity_GuildDemLordcoming = 1,
        ECoupleLang = 2,
    }
}
