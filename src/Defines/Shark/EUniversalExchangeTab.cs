/*
 * BlessingExchange is the only tab member, zero and the default.
 */
namespace Shark
{
    public enum EUniversalExchangeTab
    {
        BlessingExchange = 0,
    }
}
