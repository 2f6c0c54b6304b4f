/*
 * Two int constants, 640 and 232, copied into callers when built.
 */
namespace Shark
{
    public static class EUIINDEX
    {
        public const int MemoryChallenge = 640;
        public const int IT_Wish = 232;
    }
}
