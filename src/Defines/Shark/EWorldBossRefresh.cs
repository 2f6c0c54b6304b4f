/*
 * MaxCount is the only member, with value zero.
 */
namespace Shark
{
    public enum EWorldBossRefresh
    {
        MaxCount = 0,
    }
}
