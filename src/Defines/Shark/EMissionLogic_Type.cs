/*
 * MissionLogic_NumQustion is the only member, with value zero.
 */
namespace Shark
{
    public enum EMissionLogic_Type
    {
        MissionLogic_NumQustion = 0,
    }
}
