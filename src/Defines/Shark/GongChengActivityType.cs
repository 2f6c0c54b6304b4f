/*
 * Four kinds numbered 0 to 3, where EGONGCHENG_ACTIVITY_END is 2 and End is 3.
 */
namespace Shark
{
    public enum GongChengActivityType
    {
        None = 0,
        Boss = 1,
        EGONGCHENG_ACTIVITY_END = 2,
        End = 3,
    }
}
