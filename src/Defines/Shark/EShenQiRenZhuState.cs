namespace Shark
{
    public enum EShenQiRenZhuState
    {
        ESQRZS_CanOpen = 0,
        ESQRZS_Opened = 1,
        ESQRZS_UnOpened = 2,
    }
}
