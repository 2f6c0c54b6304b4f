/*
 * DROP_ITEM_HEADINFO is the only member, zero and the default.
 */
namespace Shark
{
    public enum HeadBoardType
    {
        DROP_ITEM_HEADINFO = 0,
    }
}
