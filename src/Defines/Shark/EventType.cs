/*
 * Four event kinds numbered 0 to 3 in declaration order.
 */
namespace Shark
{
    public enum EventType
    {
        LostKill = 0,
        TuMoTipsEvent = 1,
        WenDaTipsEvent = 2,
        VipExpires = 3,
    }
}
