/// <summary>
/// Int UI sound ids; the four names hold distinct values 0 to 3.
/// </summary>
public static class EUISoundId
{
    public const int Button = 0;
    public const int Close = 1;
    public const int EUISoundId_Commom_Click = 2;
    public const int EUISoundId_Commom_Close = 3;
}
