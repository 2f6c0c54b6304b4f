namespace Shark
{
    public enum EEvents
    {
        EEvent_SystemGuide = 0,
    }
}
