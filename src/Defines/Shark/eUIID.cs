namespace Shark
{
    public static class eUIID
    {
        public const int PhotographTools = 588;
        public const int Auction = UIInfo.AuctionPanel;
        public const int PlayerMainPanel = 696;
    }
}
