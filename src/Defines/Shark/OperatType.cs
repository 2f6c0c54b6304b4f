/*
 * Lucky packet operation codes with explicit values: 3 for get, 1 for delete.
 */
namespace Shark
{
    public enum OperatType
    {
        OT_GetLuckyPacket = 3,
        OT_DeleteLuckyPacket = 1,
    }
}
