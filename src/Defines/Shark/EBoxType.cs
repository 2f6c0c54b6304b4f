/*
 * Lists three box kinds, two faction boxes and a special box, valued 0 to 2.
 */
namespace Shark
{
    public enum EBoxType
    {
        EBT_HUMAN_FACTION = 0,
        EBT_NON_HUMAN_FACTION = 1,
        EBT_SpecialBox = 2,
    }
}
