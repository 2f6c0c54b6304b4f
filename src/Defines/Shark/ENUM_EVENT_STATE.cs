/*
 * ENUM_EVENT_STATE_NONEXTITEM is the sole member, with value zero.
 */
namespace Shark
{
    public enum ENUM_EVENT_STATE
    {
        ENUM_EVENT_STATE_NONEXTITEM = 0,
    }
}
