using System;
using System.Linq;
using System.Reflection;
using Shark;
using UnityEngine;
using Xunit;

/// <summary>
/// The UI catalogue as UIManager reads it: the shipped Tab_UIInfo, read as the start-up reads it,
/// against the UI ids and the logic that UIManager registers by window name.
/// </summary>
public class CatalogueTests
{
    private static UIManager NewUIManager()
    {
        WorldTests.NewGameManager();
        ResourceManager.LoadBaseResource();
        GameObject uiRootObj = new GameObject("UI Root");
        return ComponetFactory.Inst.CheckAndCreateComponent<UIManager>(uiRootObj).ProcessInit(uiRootObj) as UIManager;
    }

    // ShowUI and CloseUI throw on an id without a row.
    [Fact]
    public void EveryUIIdHasItsRow()
    {
        NewUIManager();
        string[] missing = new[] { typeof(UIInfo), typeof(EUIID), typeof(EUIType), typeof(UIPanelId) }
            .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
            .Where(f => f.IsLiteral && f.FieldType == typeof(int))
            .Where(f => UIPathData.GetUIPathData((int)f.GetRawConstantValue()) == null)
            .Select(f => f.DeclaringType.Name + "." + f.Name).ToArray();

        Assert.Empty(missing);
    }

    // The window that an opener opens carries the logic that the opener goes on to use, and the
    // auction's buy tip opens as a tip: a pop-up window would close the auction under it.
    [Fact]
    public void OpenedWindowsCarryTheLogicTheirOpenersUse()
    {
        UIManager uiManager = NewUIManager();
        var openers = new (int nId, Type logic)[]
        {
            (UIInfo.ShopPanel, typeof(ShopTabLogic)), (UIInfo.GuildShopPanel, typeof(ShopTabLogic)),
            (UIInfo.BuyAuctionItemConfirmUI, typeof(NewAuctionBuyTip)), (UIInfo.GuildTabUI, typeof(GuildChooseTabUI)),
            (UIInfo.FittingPanelDemo, typeof(FittingMainLogic)), (UIInfo.EquipEnchanceUI, typeof(TattooPanel)),
            (UIInfo.YuanBaoInvestPanel, typeof(VIPMainPanel)), (UIInfo.VipChongZhiDlg, typeof(TipRecharge)),
            (UIInfo.YuLaoPanel, typeof(HongNiangPanel)), (UIInfo.FriendUI, typeof(FriendPanel)),
            (UIInfo.MainHUD, typeof(NewMianUIControlLogic)), (UIInfo.UILoginInfo, typeof(LoginUI)),
            (EUIID.UI_PlayerCardOhter, typeof(OtherPlayerPropertyUILogic)), (EUIID.UIBagEquip, typeof(UIBagCtrl)),
            (EUIID.UI_BecomeStrong, typeof(ChangeJobLogic)), (EUIType.PvpModelItemUI, typeof(PkModeChangeUI)),
            (UIPanelId.GeminateSkillLevelPanel, typeof(BenYuanMainUI)),
            (317, typeof(TipHuanYingLogic)), // the welcome notice, NewMianUIControlLogic.ShowWelcomeUI
        };

        Assert.All(openers, o => Assert.Equal(o.logic, uiManager.GetTypeByName(UIPathData.GetUIPathData(o.nId).name)));
        Assert.Equal(UIPathData.UIType.TYPE_TIP, UIPathData.GetUIPathData(UIInfo.BuyAuctionItemConfirmUI).uiType);
        // The welcome notice closes itself under the id it was opened by.
        Assert.Same(UIPathData.GetUIPathData(317), UIPathData.GetUIPathData(UINameConst.tip_huanying));
    }
}
