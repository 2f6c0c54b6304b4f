namespace Shark
{
    /// <summary>
    /// The same server state as EMission_State, under the names the NPC dialog uses: available 0,
    /// accepted (doing, undone) 1, finished and waiting for its reward 2.
    /// </summary>
    public enum MissionState
    {
        MS_AVAIL = 0,
        MS_UNDONE = 1,
        MissionState_Doing = MS_UNDONE,
        MS_REWARD = 2,
        MS_COMMITED = 4,
        MS_Finished = 5,
    }
}
