/*
 * Lists two attack attribute kinds: ItemAtk_WU 0 and ItemAtk_FA 1.
 */
namespace Shark
{
    public enum EItemAttr_Atk
    {
        ItemAtk_WU = 0,
        ItemAtk_FA = 1,
    }
}
