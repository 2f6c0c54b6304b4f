namespace Shark
{
    public enum OperatType
    {
        OT_GetLuckyPacket = 0,
        OT_DeleteLuckyPacket = 1,
    }
}
