/*
 * UI sound keys for closing and for changing a list.
 */
namespace Shark
{
    public static class UISoundKey
    {
        public const int CLOSE = 0;
        public const int CHANGE_LIST = 1;
    }
}
