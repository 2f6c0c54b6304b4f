namespace Shark
{
    public enum EMission
    {
        EM_MAX_MISSION_COMMITED_FLAG_COUNT = 0,
        EM_MAX_MISSION_COUNT = 1,
    }
}
