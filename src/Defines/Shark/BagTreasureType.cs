/*
 * Enumerates five bag-treasure kinds, contiguous from SAFE at 0 through BUY at 4.
 */
namespace Shark
{
    public enum BagTreasureType
    {
        BAGTREASURE_TYPE_SAFE = 0,
        BAGTREASURE_TYPE_RANDOM = 1,
        BAGTREASURE_TYPE_SHOP = 2,
        BAGTREASURE_TYPE_SELECT = 3,
        BAGTREASURE_TYPE_BUY = 4,
    }
}
