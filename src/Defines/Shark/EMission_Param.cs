namespace Shark
{
    /// <summary>
    /// Nine mission parameter keys are numbered 0 to 8, and the digit after EMP_MissionParam_ is
    /// one below its value, so _0 is 1 and _1 is 2.
    /// </summary>
    public enum EMission_Param
    {
        EMP_ScriptMissionLogicType = 0,
        EMP_MissionParam_0 = 1,
        EMP_MissionParam_1 = 2,
        EMP_ScriptNpcReferenceId = 3,
        EMP_MissionCollectItemRadomPos = 4,
        EMP_MissionCollectItemType = 5,
        EMP_ScriptMissionTimes = 6,
        EMP_MissionTransportID = 7,
        EMP_MissionCollectItemNum = 8,
    }
}
