/// <summary>
/// Names three quality levels with explicit, non-contiguous values; no member is 0.
/// </summary>
public enum QualityType
{
    GOLDEN = 6,
    QUALITY_RED = 5,
    QUALITY_GREEN = 1,
}
