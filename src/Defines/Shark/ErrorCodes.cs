/*
 * Seven error codes numbered 0 to 6, where zero, the default, is LowLevel.
 */
namespace Shark
{
    public enum ErrorCodes
    {
        LowLevel = 0,
        HightLevel = 1,
        NoPermition = 2,
        PutRetinuesFailed = 3,
        NotInSameGuild = 4,
        ChangePKState = 5,
        LimitLevel = 6,
    }
}
