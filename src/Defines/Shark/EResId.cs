/*
 * EffectReliveEnemy is the only resource id and equals zero.
 */
namespace Shark
{
    public enum EResId
    {
        EffectReliveEnemy = 0,
    }
}
