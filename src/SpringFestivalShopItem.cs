/*
 * Shows one festival shop entry and handles its purchase button. InitItem stores the server-sent
 * FestivalShopItemInfo in vInfo, binds the inspector references, then fills name, icon, cost and
 * remaining-count labels through OnEcharge. Items cost either a bag item or a currency, chosen by
 * whether ConsumMoney is negative. The remaining count is CanBuyNum minus a per-entry purchase
 * counter kept in mission data, and EchargeBtn uses it to block, send a direct buy request, or
 * open a confirmation UI.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using Shark;
using Games.Item;
using Games.LogicObj;
using Games.GlobeDefine;

/// <summary>
/// 单个商品信息项 v1.0
/// 支持混合商店里商品的显示
/// </summary>
public class SpringFestivalShopItem : ComponentBase
{
    UILabel m_ItemName;
    UILabel m_Cost;
    UILabel m_ItemEchNum;       //可兑换个数

    UIItemCtrl m_ShowItem;                      // 展示的道具
    GameObject CanBtn;
    GameObject NoBtn;


    UIItemCtrl m_ItemCtrl;                  // 消耗道具 
    UIItemCtrl m_CoumItemCtrl;                  // 消耗道具 

    UISprite m_MoneyIcon;                      // 消耗货币图标

    public int ShopMoneyId;
    public GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo vInfo;      // 此类item的数据

    void InitVariables()
    {
        ShopMoneyId = 150000009; // 钱币类商店id
        vInfo = null;
    }

    public override void Awake()
    {
        InitVariables();
    }

    /// <summary>
    /// Only the first button's click handler is removed, the one InitInspector ties to EchargeBtn;
    /// then the references are dropped.
    /// </summary>
    public override void Dispose()
    {
        AttributeList itemAttrList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(itemAttrList.m_lstUIButton[i]);
        }
        m_ItemName = null;
        m_Cost = null;
        m_ItemEchNum = null;

        m_ShowItem = null;
        CanBtn = null;
        NoBtn = null;
        m_ItemCtrl = null;
        m_CoumItemCtrl = null;
        m_MoneyIcon = null;
    }

    /// <summary>
    /// 兑换道具
    /// </summary>
    public void EchargeBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        // Purchases so far sit in the mission data slot EMDI_SpringFestivalShopItem0 + ItemIndex -
        // 1, so ItemIndex counts from 1. Example: CanBuyNum 5 with 5 bought gives m_Rest 0 and the
        // tip; CanBuyNum 0 or less skips this limit check.
        int vInfoCanBuyNum = vInfo.CanBuyNum;
        int m_Rest = vInfoCanBuyNum -
           GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalShopItem0 + vInfo.ItemIndex - 1);
        if (vInfoCanBuyNum > 0 && m_Rest <= 0)
        {
            MessageTipManager.ShowTips(1663057);
            return;
        }
        // Entries with CanBuyNum under 10, including 0 or negative, send a request for one unit at
        // once; larger ones open UI 456 and pass the purchase details through ActiveBuyConfirm.
        if (vInfo.CanBuyNum < 10)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask AskMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
            AskMsg.TimeLimitActivityId = 24;
            AskMsg.SelectIndex = vInfo.ShopId;
            AskMsg.BuyNum = 1;
            NetworkSystem.Instance.SendMessage(AskMsg);
            UIManager.CloseUI(456);
            return;
        }
        // The confirm event gets the currency type when ConsumMoneySpecified is set and -1
        // otherwise; it is fired from the ShowUI callback, so it runs once the UI is shown.
        if (vInfo.ConsumMoneySpecified)
        {
            UIManager.ShowUI(456, (bSync, vParam) =>
             CEventManager.Instance.FireEvent(EEventType.ActiveBuyConfirm
            , vInfo.ShopId, vInfo.ItemId, m_Rest, vInfo.ConsumNum, vInfo.ConsumItemId, vInfo.ConsumMoney, 2));
        }
        else
        {
            UIManager.ShowUI(456, (bSync, vParam) =>
              CEventManager.Instance.FireEvent(EEventType.ActiveBuyConfirm
              , vInfo.ShopId, vInfo.ItemId, m_Rest, vInfo.ConsumNum, vInfo.ConsumItemId, -1, 2));
        }
    }
    void InitInspector()
    {
        AttributeList itemAttrList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> goList = itemAttrList.m_lstGameObj;

        // Both UIItemCtrl fields are taken from goList[1]. Click handlers are cleared before
        // adding, so calling InitInspector again through InitItem does not stack duplicates.
        m_CoumItemCtrl = CheckAndAddComp<UIItemCtrl>(goList[1]);
        m_CoumItemCtrl.SetQualityEffect(goList[4]);
        m_CoumItemCtrl.SetItemTitle(goList[5]);
        m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CoumItemCtrl.BtnOnClick));
        m_ShowItem = CheckAndAddComp<UIItemCtrl>(goList[1]);
        CanBtn = goList[2];
        NoBtn = goList[3];
        List<UISprite> spiList = itemAttrList.m_lstSprite;

        List<UILabel> labelList = itemAttrList.m_lstLabel;
        m_ItemName = labelList[0];
        m_Cost = labelList[1];
        m_ItemEchNum = labelList[2];
        itemAttrList.m_lstUIButton[0].onClick.Clear();
        itemAttrList.m_lstUIButton[0].onClick.Add(new EventDelegate(EchargeBtn));

        m_MoneyIcon = itemAttrList.m_lstSprite[0];
    }
    public void OnEcharge()
    {
        // A negative ConsumMoney means the price is paid in the bag item ConsumItemId; otherwise
        // ConsumMoney names the currency type.
        if (vInfo.ConsumMoney < 0)
        {

            int NeedNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vInfo.ConsumItemId);
            int CostCount = vInfo.CanBuyNum -
                        GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalShopItem0 + vInfo.ItemIndex - 1);
            // Clamped so the label never shows a negative count when the counter exceeds
            // CanBuyNum.
            if (CostCount < 0)
                CostCount = 0;
            if (CostCount <= 0 || vInfo.ConsumNum > NeedNum)
            {
                CanBtn.SetActive(false);
                NoBtn.SetActive(true);
            }
            else
            {
                CanBtn.SetActive(true);
                NoBtn.SetActive(false);
            }

            // Item prices show held/needed, red when short. Example: holding 3 of a needed 5 shows
            // 3/5 in red; holding 7 shows 7/5 in the light colour.
            if (vInfo.ConsumNum > NeedNum)
                m_Cost.text = "[FF3E3E]" + NeedNum.ToString() + "/" + vInfo.ConsumNum.ToString();

            else
                m_Cost.text = "[ECECECFF]" + NeedNum.ToString() + "/" + vInfo.ConsumNum.ToString();
            m_ItemEchNum.text = CostCount.ToString();

            if (CostCount <= 0)
            {
                m_ItemEchNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
            }
        }
        else
        {
            long NeedNum = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(vInfo.ConsumMoney);
            long FreeCoupons = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)ECurrencyType.ECurrencyType_FreeCoupons);
            int CostCount = vInfo.CanBuyNum -
                        GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SpringFestivalShopItem0 + vInfo.ItemIndex - 1);
            // For the bound coupon currency the free coupon balance is added, so the affordability
            // check uses the combined total.
            if (vInfo.ConsumMoney == (int)ECurrencyType.ECurrencyType_BindFreeCoupons)
                NeedNum += FreeCoupons;
            if (CostCount < 0)
                CostCount = 0;
            if (CostCount <= 0 || vInfo.ConsumNum > NeedNum)
            {
                CanBtn.SetActive(false);
                NoBtn.SetActive(true);
            }
            else
            {
                CanBtn.SetActive(true);
                NoBtn.SetActive(false);
            }

            // Currency prices show only the cost, coloured red when the balance is below it.
            if (vInfo.ConsumNum > NeedNum)
                m_Cost.text = "[FF3E3E]" + vInfo.ConsumNum.ToString();
            else
                m_Cost.text = "[ECECECFF]" + vInfo.ConsumNum.ToString();
            m_ItemEchNum.text = CostCount.ToString();

            if (CostCount <= 0)
            {
                m_ItemEchNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
            }
        }
    }
    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo Info)
    {
        vInfo = Info;
        InitInspector();
        // The effect is attached only while CanBtn has at most one child, so reusing the item does
        // not add a second copy.
        if (CanBtn.transform.childCount <= 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", CanBtn, 0, "BG_UI_qiyuan_01");
        }

        // If the item row is missing the method returns before labels, button state and icons are
        // set.
        Tab_CommonItem vi = DataInstance<Tab_CommonItem>.Instance.GetDataById(Info.ItemId);
        if (vi == null)
            return;
        m_ItemName.text = vi.Name;
        OnEcharge();
        CItem tabItem = new CItem();

        tabItem.ItemShowGetPath = false;
        tabItem.ItemId = vInfo.ItemId;
        m_ShowItem.ChangeItem(tabItem);
        m_ShowItem.m_ShowGetPath = false;

        // Only the two coupon currencies swap the money icon; other types keep the prefab's
        // sprite.
        if (vInfo.ConsumMoney == (int)ECurrencyType.ECurrencyType_BindFreeCoupons)
            m_MoneyIcon.spriteName = "gold_015";
        else if (vInfo.ConsumMoney == (int)ECurrencyType.ECurrencyType_FreeCoupons)
            m_MoneyIcon.spriteName = "gold_003";
    }
}
