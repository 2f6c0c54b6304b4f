/*
 * Names channel 0 twice: EAC_Normal is an alias of Normal.
 */
namespace Shark
{
    public enum EAuctionChannel
    {
        Normal = 0,
        EAC_Normal = Normal,
    }
}
