/*
 * Holds a single compile-time constant, SCENE_LOG, set to 635.
 */
namespace Shark
{
    public static class ERROR_INFO
    {
        public const int SCENE_LOG = 635;
    }
}
