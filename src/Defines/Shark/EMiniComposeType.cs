/*
 * EMCT_ITEM is the only member and is zero, which is also the enum default.
 */
namespace Shark
{
    public enum EMiniComposeType
    {
        EMCT_ITEM = 0,
    }
}
