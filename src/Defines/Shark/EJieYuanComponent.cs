/*
 * Holds two overlapping JieYuan numbering sets, attribute names at 0 to 9 and slot names at 1 to
 * 10, so equal values alias across the sets, for example eMind and XinBi are both 1.
 */
namespace Shark
{
    public enum EJieYuanComponent
    {
        eAgile = 0,
        eMind = 1,
        eStrength = 2,
        eForce = 3,
        eIntelligence = 4,
        eHPEnhance = 5,
        ePhyDamageEnhance = 6,
        eMagDamageEnhance = 7,
        ePhyDefEnhance = 8,
        eMagDefEnhance = 9,
        XinBi = 1,
        HuoFu = 2,
        GanGai = 3,
        YuePiao = 4,
        HuangJin = 5,
        ZhaiLou = 6,
        DuFan = 7,
        DingJi = 8,
        QuePao = 9,
        MeiHuai = 10,
        /// <summary>
        /// eMax is 20 while Max is 11; they are different values.
        /// </summary>
        eMax = 20,
        Max = 11,
    }
}
