/*
 * Declares one event id, EEvent_SystemGuide, with explicit value 10400.
 */
namespace Shark
{
    public enum EEvents
    {
        EEvent_SystemGuide = 10400,
    }
}
