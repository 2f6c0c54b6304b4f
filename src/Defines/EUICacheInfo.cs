/// <summary>
/// Ladder tab keys for UI cache info, numbered 0 to 3.
/// </summary>
public enum EUICacheInfo
{
    LadderMatchTab = 0,
    LadderHonorGiftTab = 1,
    LadderSessionTargetTab = 2,
    LadderWorldRankTab = 3,
}
