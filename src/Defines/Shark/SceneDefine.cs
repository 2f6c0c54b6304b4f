/*
 * Scene constants: CAMP_SKILLLADDER is 0 and SCENE_ID_CPVPROOM is 1.
 */
namespace Shark
{
    public static class SceneDefine
    {
        public const int CAMP_SKILLLADDER = 0;
        public const int SCENE_ID_CPVPROOM = 1;
    }
}
