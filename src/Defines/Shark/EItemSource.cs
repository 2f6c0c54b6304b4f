/*
 * Lists eight item sources valued 0 to 7; ESourceInvalid sits in the middle of the list, at 5.
 */
namespace Shark
{
    public enum EItemSource
    {
        ESourceBattle = 0,
        ESourceMail = 1,
        ESourceGainFestival = 2,
        ESource_Bounty_Box = 3,
        ESourceAuction = 4,
        ESourceInvalid = 5,
        ESourceLoot = 6,
        ESourceStallBuy = 7,
    }
}
