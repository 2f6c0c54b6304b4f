/// <summary>
/// Special message tip kinds, numbered 0 to 2 in declaration order.
/// </summary>
public enum ESpecialMessageTipType
{
    MissionParamChanged = 0,
    SPECIAL = 1,
    NORMAL = 2,
}
