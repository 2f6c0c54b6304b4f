namespace Shark
{
    public enum ITEM_QUALITY
    {
        ITEM_QUALITY_GREEN = 0,
        ITEM_QUALITY_PUPLE = 1,
    }
}
