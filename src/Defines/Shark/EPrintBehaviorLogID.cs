/*
 * Two log ids: eStopStory is 0 and eNormalEnd is 1.
 */
namespace Shark
{
    public enum EPrintBehaviorLogID
    {
        eStopStory = 0,
        eNormalEnd = 1,
    }
}
