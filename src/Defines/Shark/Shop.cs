/*
 * Shop types nested under Shop; only AvatarExpItem, value 0, is defined.
 */
namespace Shark
{
    public static class Shop
    {
        public enum eShopType
        {
            AvatarExpItem = 0,
        }
    }
}
