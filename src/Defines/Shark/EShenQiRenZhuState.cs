/*
 * Three states numbered 0 to 2: unopened, then opened, and can-open last.
 */
namespace Shark
{
    public enum EShenQiRenZhuState
    {
        ESQRZS_UnOpened = 0,
        ESQRZS_Opened = 1,
        ESQRZS_CanOpen = 2,
    }
}
