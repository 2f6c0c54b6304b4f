/*
 * Lists two login return codes: account forbidden 0 and login queue 1.
 */
namespace Shark
{
    public enum EConstDefineLoginRetCode
    {
        ELRC_ACCOUNT_FORBID = 0,
        ELRC_LOGIN_QUEUE = 1,
    }
}
