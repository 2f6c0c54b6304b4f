/*
 * Maps the levels Low, Middle and Hight to 1 to 3 twice, as RoleNum_ and EffectNum_ aliases; the
 * EffectCountSet entries take separate values 4 to 6.
 */
namespace Shark
{
    public enum EClientConfig
    {
        RoleNum_None = 0,
        RoleNum_Hight = 3,
        EffectNum_Hight = RoleNum_Hight,
        RoleNum_Middle = 2,
        EffectNum_Middle = RoleNum_Middle,
        RoleNum_Low = 1,
        EffectNum_Low = RoleNum_Low,
        EClientConfig_EffectCountSet_Low = 4,
        EClientConfig_EffectCountSet_Middle = 5,
        EClientConfig_EffectCountSet_Hight = 6,
        OpenJie = 7,
    }
}
