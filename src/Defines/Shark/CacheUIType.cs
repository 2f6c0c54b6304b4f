/*
 * Holds one UI cache code, CTU_OpenRaid, as integer constant 0.
 */
namespace Shark
{
    public static class CacheUIType
    {
        public const int CTU_OpenRaid = 0;
    }
}
