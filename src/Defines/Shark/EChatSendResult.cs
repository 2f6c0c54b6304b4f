/*
 * Lists chat send results: CSR_CanSend at 0 and Result_Success at 8 sit around seven CSR_Lock
 * reasons.
 */
namespace Shark
{
    public enum EChatSendResult
    {
        CSR_CanSend = 0,
        CSR_LockLevel = 1,
        CSR_LockVitality = 2,
        CSR_LockTime = 3,
        CSR_LockItemYes = 4,
        CSR_LockGuild = 5,
        CSR_LockTeam = 6,
        CSR_LockSilence = 7,
        Result_Success = 8,
    }
}
