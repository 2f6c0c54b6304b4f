using System.Linq;
using Xunit;

[Collection(nameof(ShopJobTests))]
public class ShopJobTests
{
    // Job 27 as a player runs it: the mini map's rank button opens the rankings, which ask for the
    // first board of the first type; the server's rows fill the board, and the player's own entry
    // (the list's last) shows his place by his guid, and the first place's reward shows its tip;
    // the type's second board lists others only, and the own row reads not ranked.
    [Fact]
    public void RankingsListTheServersBoardsAndThePlayersPlace()
    {
        JobRun run = JobRun.Start("27-rankings");

        string[] asks = run.Received("CG_RankListAsk");
        Assert.Contains(asks, a => a.Contains("Id=3 "));
        Assert.Contains("Id=5 ", asks.Last());
        string level = run.Screens[0], power = run.Screens[2];
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_0/m_lstGameObj_2  text=\"HanMeimei\"", level);
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_0/m_lstGameObj_5  text=\"900\"", level);
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_1/m_lstGameObj_2  text=\"LiLei\"", level);
        Assert.Contains("RankUI/m_lstGameObj_12  spriteName=\"paiming_02\"", level);
        Assert.Contains("TipItem/m_lstLabel_0  text=\"Spirit Gem\"", run.Screens[1]);
        Assert.Contains("RankUI/m_lstGameObj_6/m_lstGameObj_6_0/m_lstGameObj_2  text=\"ZhangSan\"", power);
        Assert.Contains("RankUI/m_lstGameObj_10  text=\"Not ranked\"", power);
        Assert.DoesNotMatch("m_lstGameObj_6_[0-9]/m_lstGameObj_2  text=\"LiLei\"", power);
    }

    // Job 19 as a player runs it: the mini map's shop button opens the shop, which asks for its
    // first tab's goods and lists the server's; two potions are bought, the server's coin sync
    // shows the new balance, also in the shop's money bar (500 diamonds, then 400), and a gem
    // dearer than the balance is refused before anything is sent; the third tab asks for its own
    // shop's goods and lists them.
    [Fact]
    public void ShopListsTheServersGoodsBuysTwoAndRefusesWhatThePlayerCannotPay()
    {
        JobRun run = JobRun.Start("19-shops");

        Assert.Contains("ShopId=1", run.Received("CG_RequestShopGoods").First());
        Assert.Contains("ShopId=201", run.Received("CG_RequestShopGoods").Last());
        Assert.Contains("shopItemId=1000001 shopItemNum=2 moneyType=1", run.Received("CG_ShopBuy_Ask").Single());
        string goods = "ShopTabLogic/m_lstGameObj_9/m_lstGameObj_5/";
        Assert.Contains(goods + "1000001/LabelName  text=\"Healing Potion\"", run.Screens[0]);
        Assert.Contains(goods + "1000002/LabelMoney  text=\"16\"", run.Screens[0]);
        Assert.Contains(goods + "1000002/SoldOut  spriteName=\"Icon_tips08\"", run.Screens[0]);
        Assert.Contains("ShopTabLogic/m_lstGameObj_7/m_lstItem_2  text=\"500\"", run.Screens[0]);
        Assert.Contains("m_lstGameObj_10/HaveGold/GoldNumTxt  text=\"400\"", run.Screens[1]);
        Assert.Contains("ShopTabLogic/m_lstGameObj_7/m_lstItem_2  text=\"400\"", run.Screens[1]);
        Assert.Contains("m_lstGameObj_10/NeedGold/GoldNumTxt  text=\"[960000]800\"", run.Screens[2]);
        Assert.Contains("m_lstGameObj_10/m_lstGameObj_3/201000001/LabelName  text=\"Healing Potion\"", run.Screens.Last());
    }

    // Job 20 as a player runs it: the auction searches the player's class's first type and lists
    // the offers; the affordable one is bought by guid through its tip with the auction left open,
    // the dearer one is refused; the sale tab lists the bag, and an item is put up at the typed
    // price and taken off.
    [Fact]
    public void AuctionSearchesBuysWithinTheBalanceAndPutsAnItemUp()
    {
        JobRun run = JobRun.Start("20-auction");

        Assert.Contains("AuctionTypeID=1301", run.Received("CG_SearchAuctionItem_Ask").Single());
        Assert.Contains("ItemGuid=9002 Count=1 ", run.Received("CG_BuyAuctionItem").Single());
        Assert.Contains("ItemGuid=8001 Count=3 Price=60 ", run.Received("CG_StallOn").Single());
        Assert.Contains("ItemGuid=8001 ", run.Received("CG_StallOff").Single());
        string rows = "NewAuctionUI/m_lstGameObj_0/m_lstGameObj_9/m_lstGameObj_9_";
        Assert.Contains(rows + "0/m_lstGameObj_6  text=\"20\"", run.Screens[0]);
        Assert.Contains(rows + "1/m_lstGameObj_7  text=\"30\"", run.Screens[0]);
        Assert.Contains("TipUIRoot/NewAuctionBuyTip/m_lstGameObj_5  text=\"30\"", run.Screens[1]);
        Assert.Contains("PopUIRoot/NewAuctionUI\n", run.Screens[1]);
        Assert.Contains("NewAuctionUI/m_lstGameObj_1/m_lstGameObj_6  text=\"1/8\"", run.Screens[7]);
    }

    // Job 21 as a player runs it: the recharge page lists the products, and a buy through the
    // billing stand-in (unpaid) changes nothing and sends nothing; the VIP tab shows the server's
    // level and exp; the month card is activated only after the box's OK; the investment is asked.
    [Fact]
    public void RechargeStaysUnpaidVipShowsTheServersLevelAndTheMonthCardAsksFirst()
    {
        JobRun run = JobRun.Start("21-recharge");

        string products = "VIPMainPanel/m_lstGameObj_6/m_lstGameObj_6/m_lstGameObj_6_";
        Assert.Contains(products + "0/RMBNumLabel  text=\"6 yuan\"", run.Screens[0]);
        Assert.Contains(products + "1/MoneyContainer/YuanBaoNumLabel  text=\"300\"", run.Screens[0]);
        Assert.Equal(Panel(run.Screens[0]), Panel(run.Screens[1]));
        Assert.Contains("VIPMainPanel/m_lstGameObj_8/m_lstGameObj_16  text=\"120/500\"", run.Screens[2]);
        Assert.Contains("MessageBg/MsgContentTxt  text=\"Activate the month card?\"", run.Screens[3]);
        Assert.Contains("m_lstGameObj_2/m_lstGameObj_4/m_lstGameObj_6/m_lstGameObj_6  text=\"Day 1\"", run.Screens[3]);
        Assert.Contains("AskType=1", run.Received("CG_YueKa_Ask").Single());
        Assert.Contains("OptType=2", run.Received("CG_VIPInvest_Ask").Single());
    }

    // the lines of a screen dump that show the VIP panel
    private static string[] Panel(string screen)
    {
        return screen.Split('\n').Where(l => l.StartsWith("UI Root/PopUIRoot/VIPMainPanel")).ToArray();
    }

    // Job 38 as a player runs it: the chat bar's offer button, shown while the server's offer
    // lasts, opens the limited offers (UI 201), which list it from its table row; the buy sends its
    // id, and the answer marks it bought and hides the offer button.
    [Fact]
    public void LimitedOffersListTheServersOfferAndBuyIt()
    {
        JobRun run = JobRun.Start("38-offers");
        Assert.Empty(run.Exceptions);

        string button = "MainPanel/MainChat/Btn/JingXiXianGouBtn";
        string row = "PopUIRoot/JingXiXianGouUI/m_lstGameObj_1/m_lstGameObj_2/";
        Assert.Contains(button, run.Screens[0]);
        Assert.Contains(row + "m_lstLabel_0  text=\"Healing Potion\"", run.Screens[1]);
        Assert.Contains(row + "m_lstLabel_2  text=\"80\"", run.Screens[1]);
        Assert.Contains(row + "m_lstLabel_3  text=\"20% off\"", run.Screens[1]);
        Assert.Contains(row + "m_lstGameObj_0  (clickable)", run.Screens[1]);
        Assert.Contains("Id=1", Assert.Single(run.Received("CG_BuyJingXiXianGou_Ask")));
        Assert.Contains(row + "m_lstLabel_4  text=\"00:00:00\"", run.Screens[2]);
        Assert.DoesNotContain(row + "m_lstGameObj_0  (clickable)", run.Screens[2]);
        Assert.DoesNotContain(button, run.Screens[2]);
    }

    // Job 49 as a player runs it: the battle royale's shop button opens the shop on its second tab
    // (its shop types from Tab_ShopClass row 4) with the shop it names chosen; that shop's goods
    // show. The link chooses the tab without a refresh: after the city tab's first shop as the
    // shop opens, only the shop the button names is asked for, never its tab's first (101).
    [Fact]
    public void BattleRoyaleShopButtonOpensItsShopOnItsTab()
    {
        JobRun run = JobRun.Start("49-shop-tab");
        Assert.Empty(run.Exceptions);
        Assert.Equal(new[] { "ShopId=1", "ShopId=102" }, run.Received("CG_RequestShopGoods").Select(l => l.Substring(l.IndexOf("ShopId="))));
        string panel = "UI Root/PopUIRoot/ShopTabLogic/m_lstGameObj_10/";
        Assert.Contains(panel + "m_lstGameObj_1/102/Hover/LabelType  text=\"Battle Royale\"", run.Screens[1]);
        Assert.Contains(panel + "m_lstGameObj_3/102000002/LabelName  text=\"Spirit Gem\"", run.Screens[1]);
    }
}
