namespace Shark
{
    public enum MissionState
    {
        MissionState_Doing = 0,
        MS_REWARD = 1,
        MS_AVAIL = 2,
        MS_UNDONE = 3,
        MS_COMMITED = 4,
        MS_Finished = 5,
    }
}
