namespace Shark
{
    public enum EMission_State
    {
        EMission_None = 0,
        EMS_NOT_IN = 1,
        EMission_Accept = 2,
        EMission_Complete = 3,
        EState_Complete = EMission_Complete,
        EMission_Failed = 4,
        Submit = 5,
        eMState_Accepted = 6,
        EState_Close = 7,
        EState_Run = 8,
        EState_PlayCountDisplay = 9,
        EMission_UnAccept = 10,
        EMission_Completed = 11,
        EMS_Completed = EMission_Completed,
        EMission_UnSubmit = 12,
        EMS_Empty = 13,
        EMS_Accepted = 14,
        EMS_Cancel = 15,
        EMS_CanAccept = 16,
    }
}
