/*
 * A static class grouping three nested enums whose members are numbered from zero in declaration
 * order.
 */
namespace Shark
{
    public static class ItemDefine
    {
        public enum PathParam5_Index
        {
            ePath_NpcId = 0,
            ePath_shopClassID = 1,
        }

        public enum ShopClass
        {
            SHOP_CLASS_YA = 0,
        }

        public enum ITEM_TIME_LIMIT
        {
            BUY_LIMIT_INFINITE = 0,
            BUY_LIMIT_NONE = 1,
        }
    }
}
