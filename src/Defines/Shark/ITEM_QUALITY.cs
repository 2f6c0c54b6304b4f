/*
 * Only the qualities 1 and 3 are named, and zero and 2 are not.
 */
namespace Shark
{
    public enum ITEM_QUALITY
    {
        ITEM_QUALITY_GREEN = 1,
        ITEM_QUALITY_PUPLE = 3,
    }
}
