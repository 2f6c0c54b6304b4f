/*
 * ParamType_EquipUpgrade, the only member, is zero and so is the default.
 */
namespace Shark
{
    public enum EMissionParamType
    {
        ParamType_EquipUpgrade = 0,
    }
}
