/*
 * Result codes for guild creation and naming; ERR_SUCCESS is 0.
 */
namespace ixlavo.hotfix
{
    public enum ERRORTYPE
    {
        RET_NAME_TO_SHORT = 4,
        RET_GUILD_NAME_REPEATE = 1,
        RET_NAME_INVALID = 2,
        RET_CREATE_GUILD_NEED_VIP_LEVEL = 3,
        ERR_SUCCESS = 0,
    }
}
