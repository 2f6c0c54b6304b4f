/*
 * Holds one UI cache mode constant, UICACHETYPE_NO_RUNTIMECACHE, equal to 0.
 */
namespace Shark
{
    public static class EGameUiCacheType
    {
        public const int UICACHETYPE_NO_RUNTIMECACHE = 0;
    }
}
