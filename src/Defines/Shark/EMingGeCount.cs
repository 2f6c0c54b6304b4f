/*
 * Defines a one-member enum whose only member, Ming_Count, is zero.
 */
namespace Shark
{
    public enum EMingGeCount
    {
        Ming_Count = 0,
    }
}
