/*
 * Scene logic types; only eSLT_WORLD_BOSS, value 0, is defined.
 */
namespace Shark
{
    public enum SceneLogicType
    {
        eSLT_WORLD_BOSS = 0,
    }
}
