/*
 * FTYPE_AP is the only member and equals zero.
 */
namespace Shark
{
    public enum FeedbackType
    {
        FTYPE_AP = 0,
    }
}
