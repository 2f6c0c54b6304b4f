/*
 * PKState is the only event member, with value zero.
 */
namespace Shark
{
    public enum FuncEventType
    {
        PKState = 0,
    }
}
