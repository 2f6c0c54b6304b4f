/*
 * Label slots of a red mission item: Dic, Cost and ActivityName.
 */
namespace Shark
{
    public enum RedMissionItemLabel
    {
        Dic = 0,
        Cost = 1,
        ActivityName = 2,
    }
}
