/*
 * Lists three PK mode change results: ECPM_Succ at 0, then two failures.
 */
namespace Shark
{
    public enum EChangePkModelRes
    {
        ECPM_Succ = 0,
        ECPM_InOtherCountry = 1,
        ECPM_Unknown = 2,
    }
}
