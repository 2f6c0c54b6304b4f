/*
 * Small level values eSmallLevel_0 and eSmallLevel_1, 0 and 1.
 */
namespace Shark
{
    public enum eSmallLevel
    {
        eSmallLevel_0 = 0,
        eSmallLevel_1 = 1,
    }
}
