/*
 * Three int results, where SSR_LEVEL, at 1, sits between the two EXP ones.
 */
namespace Shark
{
    public static class EStarSoulLevelUpResult
    {
        public const int SSR_EXP_1 = 0;
        public const int SSR_LEVEL = 1;
        public const int SSR_EXP_2 = 2;
    }
}
