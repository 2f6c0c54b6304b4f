namespace Shark
{
    public enum OPTIONAL_MISSION_TYPE
    {
        OPTIONAL_MISSION_BRANCH = 0,
    }
}
