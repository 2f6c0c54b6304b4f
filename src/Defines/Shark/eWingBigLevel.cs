/*
 * Wing big level values; only eWT_Eclosion, value 0, is defined.
 */
namespace Shark
{
    public enum eWingBigLevel
    {
        eWT_Eclosion = 0,
    }
}
