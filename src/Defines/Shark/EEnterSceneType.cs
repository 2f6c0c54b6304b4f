/*
 * Declares one scene-entry kind, ESCT_FlyMove, valued 0.
 */
namespace Shark
{
    public enum EEnterSceneType
    {
        ESCT_FlyMove = 0,
    }
}
