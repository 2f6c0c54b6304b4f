/// <summary>
/// Item qualities with gaps: BLUE 2, ORANGE 4, RED 5 and GOLD 6; no member is 0 or 3.
/// </summary>
public enum ItemQuality
{
    BLUE = 2,
    ORANGE = 4,
    RED = 5,
    GOLD = 6,
}
