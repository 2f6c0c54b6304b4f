/*
 * Holds two large base constants; SUB_CLASS_BASE_VALUE is exactly ten times ITEM_CLASS_BASE_VALUE.
 */
namespace Shark
{
    public enum ClassDefine
    {
        SUB_CLASS_BASE_VALUE = 100000000,
        ITEM_CLASS_BASE_VALUE = 10000000,
    }
}
