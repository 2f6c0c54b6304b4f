/*
 * Numbers three activity UI tabs 0 to 2 in declaration order.
 */
namespace Shark
{
    public enum EActivityUITabName
    {
        EActivityTan_Activity = 0,
        EActivityTab_MoBai = 1,
        EActivityTan_YongHengZhenChang = 2,
    }
}
