/*
 * Declares one notice type, EFNT_GuildList, with explicit value 4 and none at 0.
 */
namespace Shark
{
    public enum EFunctionNoticeType
    {
        EFNT_GuildList = 4,
    }
}
