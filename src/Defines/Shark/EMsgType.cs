/*
 * Fifteen message kinds numbered 0 to 14 without gaps, so the member count equals Prestige plus
 * one.
 */
namespace Shark
{
    public enum EMsgType
    {
        MapGoal = 0,
        GatherMaterials = 1,
        KillMonster = 2,
        KillWithTowerDefense = 3,
        KillWithBoss = 4,
        PassCopyScene = 5,
        GuildBoss = 6,
        FactionWar = 7,
        EscortCart = 8,
        OpenTreasure = 9,
        WorldBossKill = 10,
        ArenaRank = 11,
        ItemGet = 12,
        RareItemGet = 13,
        Prestige = 14,
    }
}
