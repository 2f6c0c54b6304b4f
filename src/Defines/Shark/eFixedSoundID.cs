/*
 * Fixed sound ids; only GETNEW_STARSOUL, value 0, is defined.
 */
namespace Shark
{
    public enum eFixedSoundID
    {
        GETNEW_STARSOUL = 0,
    }
}
