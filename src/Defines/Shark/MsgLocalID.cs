/*
 * Local message ids; only DROPITEM_OVER, value 0, is defined.
 */
namespace Shark
{
    public enum MsgLocalID
    {
        DROPITEM_OVER = 0,
    }
}
