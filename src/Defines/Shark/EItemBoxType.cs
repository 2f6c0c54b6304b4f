/*
 * Lists three item box list kinds, numbered 0 to 2.
 */
namespace Shark
{
    public enum EItemBoxType
    {
        AwardItemList = 0,
        EquipList = 1,
        ShenShouList = 2,
    }
}
