/*
 * Task sub-ids; only PrentiesTask_ID, value 0, is defined.
 */
namespace Shark
{
    public enum StronghanTaskSubID
    {
        PrentiesTask_ID = 0,
    }
}
