/*
 * Two event item kinds: section is 0 and default message is 1.
 */
namespace Shark
{
    public enum ENUM_EVENT_ITEM_TYPE
    {
        ENUM_EVENT_ITEM_TYPE_SECTION = 0,
        ENUM_EVENT_ITEM_TYPE_DEFAULT_MESSAGE = 1,
    }
}
