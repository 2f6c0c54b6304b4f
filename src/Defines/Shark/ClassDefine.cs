namespace Shark
{
    public enum ClassDefine
    {
        SUB_CLASS_BASE_VALUE = 0,
        ITEM_CLASS_BASE_VALUE = 1,
    }
}
