/*
 * LIMIT_CHANGE_JOB_LVL is the sole member and holds zero.
 */
namespace Shark
{
    public enum EMissionLimit
    {
        LIMIT_CHANGE_JOB_LVL = 0,
    }
}
