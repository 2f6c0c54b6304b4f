/*
 * Five strengthen logic kinds numbered 0 to 4 in order.
 */
namespace Shark
{
    public enum EStrengthenLogic
    {
        LogicType_Skill = 0,
        LogicType_Sortcs = 1,
        LogicType_SuiCong = 2,
        LogicType_UpTitle = 3,
        LogicType_XiLian = 4,
    }
}
