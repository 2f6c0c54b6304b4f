/*
 * ESUT_QIANDAMOKU is the only member, with value zero.
 */
namespace Shark
{
    public enum ESecretUnlockLevel
    {
        ESUT_QIANDAMOKU = 0,
    }
}
