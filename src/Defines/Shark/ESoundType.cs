/*
 * Two int constants: COMMON_CLICK_2 is 0 and COMMON_CLICK_FAILED is 1.
 */
namespace Shark
{
    public static class ESoundType
    {
        public const int COMMON_CLICK_2 = 0;
        public const int COMMON_CLICK_FAILED = 1;
    }
}
