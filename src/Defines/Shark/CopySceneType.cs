/*
 * Declares one copy-scene kind, BrawlCopyScene, valued 0.
 */
namespace Shark
{
    public enum CopySceneType
    {
        BrawlCopyScene = 0,
    }
}
