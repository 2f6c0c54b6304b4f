/*
 * Mall kinds: Guild and ActiveShop, numbered 0 and 1.
 */
namespace Shark
{
    public enum eMallType
    {
        Guild = 0,
        ActiveShop = 1,
    }
}
