/*
 * Lists three activity join-limit kinds, valued 0 through 2.
 */
namespace Shark
{
    public enum EActivityJoinLimitType
    {
        AJL_Level = 0,
        AJL_DengJie = 1,
        AJL_ZhuanZhi = 2,
    }
}
