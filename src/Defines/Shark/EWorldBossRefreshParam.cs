/*
 * EveryHour is the only member and holds zero.
 */
namespace Shark
{
    public enum EWorldBossRefreshParam
    {
        EveryHour = 0,
    }
}
