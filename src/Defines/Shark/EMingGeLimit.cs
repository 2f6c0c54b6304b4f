/*
 * Its three members carry their own numbers, 3 to 5, rather than starting at zero.
 */
namespace Shark
{
    public enum EMingGeLimit
    {
        Ming_3 = 3,
        Ming_4 = 4,
        Ming_5 = 5,
    }
}
