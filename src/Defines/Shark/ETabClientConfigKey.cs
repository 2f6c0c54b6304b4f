/*
 * Three keys: purple is 0, orange is 1 and red is 2.
 */
namespace Shark
{
    public enum ETabClientConfigKey
    {
        SPAR_PURPLE = 0,
        SPAR_ORANGE = 1,
        SPAR_RED = 2,
    }
}
