namespace Shark
{
    public enum EMission
    {
        // Bits of the commit flags the server sends (SMDMission.MissionCommitFlag), one a mission
        // id; BitOperator reads a bit past the array as not set.
        EM_MAX_MISSION_COMMITED_FLAG_COUNT = 65536,
        EM_MAX_MISSION_COUNT = 1,
    }
}
