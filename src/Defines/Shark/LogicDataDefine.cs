/*
 * Integer message box ids, grouped under LDDMsgBox, for cases where something cannot be shown or
 * played.
 */
namespace Shark
{
    public static class LogicDataDefine
    {
        public static class LDDMsgBox
        {
            public const int IS_NOT_ON_VISIBLE_CG_CAN_NOT_PLAY_EMOTICON = 0;
            public const int IS_IN_A_TEAM_VEHICLE_CAN_NOT_SHOW_SELF = 1;
            public const int CAN_NOT_SEE_PET_IF_NOT_VISIABLE = 2;
        }
    }
}
