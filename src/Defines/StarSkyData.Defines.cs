public partial class StarSkyData
{
    /// <summary>
    /// Yang and Yin type indexes, 0 and 1, nested in StarSkyData.
    /// </summary>
    public enum eTypeIndex
    {
        Yang = 0,
        Yin = 1,
    }
}
