/*
 * Shared constant WORLD_PVP_SCENE_FENGHUOLIAOYUAN, value 0, the only one defined.
 */
namespace Shark
{
    public static class SharedConst
    {
        public const int WORLD_PVP_SCENE_FENGHUOLIAOYUAN = 0;
    }
}
