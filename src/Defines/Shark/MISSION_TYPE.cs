/*
 * Mission kinds, main or optional, numbered 0 and 1.
 */
namespace Shark
{
    public enum MISSION_TYPE
    {
        MISSION_TYPE_MAIN = 0,
        MISSION_TYPE_OPTIONAL = 1,
    }
}
