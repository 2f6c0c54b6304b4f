/*
 * Six keyboard types, from BuyKeyBoard at 0 to EKEYBOARD_BUY_NUM at 5.
 */
namespace Games.GlobeDefine
{
    public enum EKeyBoardType
    {
        BuyKeyBoard = 0,
        Shop_MoneyBuy = 1,
        DefaulType = 2,
        BuyConfirmKeyBoard = 3,
        BuyPathNum = 4,
        EKEYBOARD_BUY_NUM = 5,
    }
}
