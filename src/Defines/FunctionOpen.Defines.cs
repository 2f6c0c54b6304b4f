public partial class FunctionOpen
{
    /// <summary>
    /// Function-open bits of the inlay screen's tabs.
    /// </summary>
    public const int CUI_LIAN = 0;
    public const int HE_CHENG = 1;

    // Function ids (Shark.EFunctionOpenID): the guild's.
    public enum FUNCTION_TYPE
    {
        FUNCTION_TYPE_GUILD = 242,
    }
}
