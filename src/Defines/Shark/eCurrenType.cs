/*
 * Currency types; only EctInvest, value 0, is defined.
 */
namespace Shark
{
    public enum eCurrenType
    {
        EctInvest = 0,
    }
}
