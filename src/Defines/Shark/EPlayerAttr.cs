/*
 * Two attributes: attack at 0 and magic attack at 1.
 */
namespace Shark
{
    public enum EPlayerAttr
    {
        ePA_Attack = 0,
        ePA_MagicAttack = 1,
    }
}
