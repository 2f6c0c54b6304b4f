namespace Shark
{
    public enum OPTIONAL_MISSION_TYPE
    {
        // A branch mission is an optional one with no round config (SubId -1); a SubId names a
        // round mission's Tab_MissionRoundConfig row.
        OPTIONAL_MISSION_BRANCH = -1,
    }
}
