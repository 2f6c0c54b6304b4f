/*
 * Two members, numbered 0 and 1, in declaration order.
 */
namespace Shark
{
    public enum EMissionFlage
    {
        MFF_MINIGAME3 = 0,
        MFF_SpecialItem = 1,
    }
}
