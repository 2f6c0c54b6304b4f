/*
 * EXP_TYPE_PLAYER_NORMAL is the only member and equals zero.
 */
namespace Shark
{
    public enum GAIN_EXP_TYPE
    {
        EXP_TYPE_PLAYER_NORMAL = 0,
    }
}
