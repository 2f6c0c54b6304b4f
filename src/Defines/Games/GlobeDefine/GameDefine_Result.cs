/*
 * World boss result classes: WORLD_BOSS_CLASS_FLOOR 0 and WORLD_BOSS_CLASS_PEACE 1.
 */
namespace Games.GlobeDefine
{
    public enum GameDefine_Result
    {
        WORLD_BOSS_CLASS_FLOOR = 0,
        WORLD_BOSS_CLASS_PEACE = 1,
    }
}
