/*
 * NPC kinds numbered 0 to 6, from statues and bosses to ordinary NPCs.
 */
namespace Shark
{
    public enum NPCType
    {
        KingStatue = 0,
        KING = 1,
        NT_BOSS = 2,
        NT_ELITE = 3,
        NT_STATUE = 4,
        NPCTYPE_NPC = 5,
        WORLD_FIRST = 6,
    }
}
