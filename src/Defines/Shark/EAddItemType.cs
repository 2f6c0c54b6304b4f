/*
 * Declares one add-item kind, EAIT_MoneyTree, valued 0.
 */
namespace Shark
{
    public enum EAddItemType
    {
        EAIT_MoneyTree = 0,
    }
}
