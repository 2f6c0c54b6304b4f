/*
 * Declares one main mission id, Role6LvUpMissionIndex, at value 0.
 */
namespace Shark
{
    public enum EMainMissionId
    {
        Role6LvUpMissionIndex = 0,
    }
}
