/*
 * Only the value 2 is named, so default(EMissionState), which is zero, has no member.
 */
namespace Shark
{
    public enum EMissionState
    {
        // EMission_State.EMission_Complete
        MissionState_Complete = 2,
    }
}
