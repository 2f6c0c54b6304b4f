/*
 * UI ids; PhotographTools is fixed at 30, and the others copy UIInfo and EUIID ids.
 */
namespace Shark
{
    public static class eUIID
    {
        public const int PhotographTools = 30;
        public const int Auction = UIInfo.AuctionPanel;
        public const int PlayerMainPanel = EUIID.SkillTabCtrlUI;
    }
}
