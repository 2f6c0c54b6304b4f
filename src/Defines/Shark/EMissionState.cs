namespace Shark
{
    public enum EMissionState
    {
        MissionState_Complete = 0,
    }
}
