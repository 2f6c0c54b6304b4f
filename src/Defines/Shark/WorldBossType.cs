/*
 * World boss kinds 0 to 6; the last three carry the WORLD_BOSS_TYPE prefix.
 */
namespace Shark
{
    public enum WorldBossType
    {
        Personal = 0,
        World = 1,
        Forest = 2,
        Arena = 3,
        WORLD_BOSS_TYPE_LONGYAO = 4,
        WORLD_BOSS_TYPE_BOSS = 5,
        WORLD_BOSS_TYPE_WORLD_BOSS = 6,
    }
}
