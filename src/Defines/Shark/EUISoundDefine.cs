/*
 * MenuClose is the only constant and equals zero.
 */
namespace Shark
{
    public static class EUISoundDefine
    {
        public const int MenuClose = 0;
    }
}
