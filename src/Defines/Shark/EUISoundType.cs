/*
 * Two constants: CloseButton is 0 and COMMON is 1.
 */
namespace Shark
{
    public static class EUISoundType
    {
        public const int CloseButton = 0;
        public const int COMMON = 1;
    }
}
