/*
 * Four members numbered 0 to 3, and head and chat each appear under two prefixes.
 */
namespace Shark
{
    public enum EPeiShiType
    {
        EPST_HEAD = 0,
        EPST_CHATKUANG = 1,
        ET_Head = 2,
        ET_Chat = 3,
    }
}
