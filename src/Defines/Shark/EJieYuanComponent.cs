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
        XinBi = 10,
        HuoFu = 11,
        GanGai = 12,
        YuePiao = 13,
        HuangJin = 14,
        ZhaiLou = 15,
        DuFan = 16,
        DingJi = 17,
        QuePao = 18,
        MeiHuai = 19,
        eMax = 20,
        Max = 21,
    }
}
