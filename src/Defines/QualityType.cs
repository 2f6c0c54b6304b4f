public enum QualityType
{
    GOLDEN = 0,
    QUALITY_RED = 1,
    QUALITY_GREEN = 2,
}
