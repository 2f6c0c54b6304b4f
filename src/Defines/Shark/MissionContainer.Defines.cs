namespace Shark
{
    /// <summary>
    /// The mission data and flags read by the number of their id, as most callers pass it.
    /// </summary>
    public partial class MissionContainer
    {
        public int GetMissionDataById(int nId)
        {
            return GetMissionDataById((EMissionDataId)nId);
        }

        public bool GetMissionFlagById(int nId)
        {
            return GetMissionFlagById((EMissionFlagId)nId);
        }
    }
}
