/*
 * Holds a single member, LogicType_Regional, whose value is zero.
 */
namespace Shark
{
    public enum EMissionLogicType
    {
        LogicType_Regional = 0,
    }
}
