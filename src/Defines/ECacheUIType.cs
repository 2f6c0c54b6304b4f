/// <summary>
/// Int constants for cached UI kinds, with distinct values 0 and 1.
/// </summary>
public static class ECacheUIType
{
    public const int eCT_WorldBoss = 0;
    public const int ECTUT_TAB_STARSOUL = 1;
}
