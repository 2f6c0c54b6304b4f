/*
 * Lists two lucky roll pools: low 0 and high 1.
 */
namespace Shark
{
    public enum ELuckyRollType
    {
        ELRT_LowPool = 0,
        ELRT_HighPool = 1,
    }
}
