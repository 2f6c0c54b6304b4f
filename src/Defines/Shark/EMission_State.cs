namespace Shark
{
    /// <summary>
    /// A mission's state as the server sends it (SMDMissionUnit.State). The code's own numbers
    /// fix it: a unit made from an id alone (an acceptable mission) is 0, the tracker turns 0 or
    /// 3 into 1 before walking an accepted mission, and the chat and time lists skip 2, the
    /// finished mission waiting to be handed in. The tracker lists acceptable missions (0) under
    /// EState_Close. Names of one state share its value.
    /// </summary>
    public enum EMission_State
    {
        EMission_None = 0,
        EMission_UnAccept = EMission_None,
        EMS_CanAccept = EMission_None,
        EState_Close = EMission_None,
        EMission_Accept = 1,
        EMS_Accepted = EMission_Accept,
        eMState_Accepted = EMission_Accept,
        EState_Run = EMission_Accept,
        EMission_Complete = 2,
        EState_Complete = EMission_Complete,
        EMission_Completed = EMission_Complete,
        EMS_Completed = EMission_Complete,
        Submit = EMission_Complete,
        EMission_Failed = 3,
        EMS_Cancel = EMission_Failed,
        EState_PlayCountDisplay = 9,
        EMission_UnSubmit = 12,
        EMS_Empty = 13,
        EMS_NOT_IN = EMS_Empty,
    }
}
