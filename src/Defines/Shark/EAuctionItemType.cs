namespace Shark
{
    public enum EAuctionItemType
    {
        Medicine = 0,
        Gem = 1,
        Equip = 2,
        BenYuanEquip = 3,
        JieYuan = 4,
        EAIT_JIEYUAN = JieYuan,
        eAuctionItem_JieYuan = JieYuan,
        EAIT_Jieyuan = JieYuan,
        EAuctionItemType_JieYuan = JieYuan,
        BenYuan = 5,
        eAuctionItem_Benyuan = BenYuan,
        EAIT_Benyuan = BenYuan,
        EAuctionItemType_BenYuan = BenYuan,
        Item = 6,
        AuctionItemType_Item = Item,
        eAuctionItem_Normal = 7,
        Normal = eAuctionItem_Normal,
        EAIT_Normal = eAuctionItem_Normal,
        EAuctionItemType_Normal = eAuctionItem_Normal,
        AuctionItemType_BenYuanItem = 8,
        AuctionItemType_JieYuanItem = 9,
        EAuctionItemType_Sell = 10,
    }
}
