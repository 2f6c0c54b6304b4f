/*
 * Declares one item action, ITEM_ACT_TYPE_OPEN_JUHUN, with value 0.
 */
namespace Shark
{
    public enum EItemActionType
    {
        ITEM_ACT_TYPE_OPEN_JUHUN = 0,
    }
}
