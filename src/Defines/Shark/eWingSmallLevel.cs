/*
 * Wing small level values whose names match their values, so eWT_Lvl_5 is 5.
 */
namespace Shark
{
    public enum eWingSmallLevel
    {
        eWT_Lvl_0 = 0,
        eWT_Lvl_1 = 1,
        eWT_Lvl_5 = 5,
    }
}
