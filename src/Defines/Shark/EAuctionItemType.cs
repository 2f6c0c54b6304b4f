/*
 * Numbers auction item categories and gives several of them many alias names; an alias shares its
 * target's value, so comparisons treat the names as equal.
 */
namespace Shark
{
    public enum EAuctionItemType
    {
        Medicine = 0,
        Gem = 1,
        Equip = 2,
        JieYuan = 4,
        EAIT_JIEYUAN = JieYuan,
        eAuctionItem_JieYuan = JieYuan,
        EAIT_Jieyuan = JieYuan,
        EAuctionItemType_JieYuan = JieYuan,
        AuctionItemType_JieYuanItem = JieYuan,
        BenYuan = 5,
        eAuctionItem_Benyuan = BenYuan,
        EAIT_Benyuan = BenYuan,
        EAuctionItemType_BenYuan = BenYuan,
        AuctionItemType_BenYuanItem = BenYuan,
        BenYuanEquip = BenYuan,
        /// <summary>
        /// Every name from here to the end equals 7; the values 3 and 6 have no member.
        /// </summary>
        eAuctionItem_Normal = 7,
        Normal = eAuctionItem_Normal,
        EAIT_Normal = eAuctionItem_Normal,
        EAuctionItemType_Normal = eAuctionItem_Normal,
        Item = eAuctionItem_Normal,
        AuctionItemType_Item = eAuctionItem_Normal,
        EAuctionItemType_Sell = eAuctionItem_Normal,
    }
}
