/*
 * UI name ids for tips, each a fixed number rather than a sequence.
 */
namespace Shark
{
    public static class UINameConst
    {
        public const int tip_func_Per = 213;
        public const int tip_get_skill = 709;
        public const int tip_huanying = 317;
    }
}
