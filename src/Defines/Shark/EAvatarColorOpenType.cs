/*
 * Six values, Level 0 through Lock 5, numbered in declared order.
 */
namespace Shark
{
    public enum EAvatarColorOpenType
    {
        Level = 0,
        Rank = 1,
        TaskOpt = 2,
        Realm = 3,
        Task = 4,
        Lock = 5,
    }
}
