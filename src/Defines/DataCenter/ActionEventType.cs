/*
 * Numbers two action event kinds: ACTIONEVENT_EXT as 0, ACTIONEVENT_ZONE as 1.
 */
namespace DataCenter
{
    public enum ActionEventType
    {
        ACTIONEVENT_EXT = 0,
        ACTIONEVENT_ZONE = 1,
    }
}
