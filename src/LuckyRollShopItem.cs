/*
 * Drives one row of a festival shop list. InitItem stores the server-sent item info, binds the
 * row's widgets from its AttributeList, writes the name from Tab_CommonItem and calls OnEcharge to
 * work out remaining purchases, cost color and which button shows. The buy button runs EchargeBtn,
 * which recomputes the remaining count. It then either sends a one-unit purchase request directly
 * or opens panel 456 and passes the purchase details through an event. Both methods read the
 * bought count from mission data slot 1401 + ItemIndex - 1, so InitItem must have supplied vInfo
 * first.
 */
using System.Collections.Generic;

using Games.LogicObj;
using Games.GlobeDefine;
using Games.Item;
using Games.Chat;
using Shark;
using ixlavo.hotfix;
using UnityEngine;


public class LuckyRollShopItem : ComponentBase{
    private UILabel m_ItemName = null;
    private UILabel m_Cost = null;
    private UILabel m_ItemEchNum = null;
    private UIItemCtrl m_ShowItem = null;

    private GameObject CanBtn;
    private GameObject NoBtn;

    private UIItemCtrl m_CoumItemCtrl = null;


    public int ShopMoneyId;
    public GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo vInfo = null;

    /// <summary>
    /// Called from Awake, so the row has no item info until InitItem supplies one.
    /// </summary>
    void InitVariables()
    {
        ShopMoneyId = 150000009;
        vInfo = null;
    }

    public override void Awake()
    {
        InitVariables();
    }

    public override void Dispose()
    {
        // Detaches click handlers from the AttributeList's first button before the widget
        // references are dropped.
        var tmpAb = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(tmpAb.m_lstUIButton[i]);
        }

        m_ItemName = null;
        m_Cost = null;
        m_ItemEchNum = null;
        m_ShowItem = null;

        CanBtn = null;
        NoBtn = null;


        m_CoumItemCtrl = null;

    }


    public void EchargeBtn()
    {
        // The cap counts as a limit only when positive; zero or negative skips the sold-out check
        // below.
        int MaxCishu = vInfo.CanBuyNum;
        long Cishu;

        // The bought count sits in a per-item slot: ItemIndex 1 reads slot 1401 and ItemIndex 3
        // reads slot 1403.
        Cishu = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(1401 + vInfo.ItemIndex - 1));
        // For example, CanBuyNum 5 with 5 already bought gives 0, which shows tip 1663057 and
        // stops.
        long m_Rest = vInfo.CanBuyNum - Cishu;


        if (MaxCishu > 0 && m_Rest <= 0)
        {
            MessageTipManager.ShowTips(1663057);
            return;   
        }

        // Caps below 10, including uncapped values of 0 or less, buy a single unit with a direct
        // request. Caps of 10 or more open panel 456 so a quantity can be chosen.
        if (vInfo.CanBuyNum < 10)
        {
            // The request names activity 26 with ReqType 5, selects the row by ShopId and always
            // asks for one unit.
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
            Ask.TimeLimitActivityId = 26;
            Ask.ReqType = 5;
            Ask.SelectIndex = vInfo.ShopId;
            Ask.BuyNum = 1;

            NetworkSystem.Instance.SendMessage(Ask);
        }
        else
        {
            // ConsumMoney goes into the event only when the message marks it as set; otherwise -1
            // takes its place.
            if (vInfo.ConsumMoneySpecified)
            {
                UIManager.ShowUI(456, delegate(bool bSync, object[] vParam)
                {
                    // The event fires from the show callback, so the panel exists before it gets
                    // shop id, item id, remaining count, cost amount, cost item, money and the
                    // trailing 3.
                    CEventManager.Instance.FireEvent(EEventType.FestivalShop_Ask, (int)vInfo.ShopId, (int)vInfo.ItemId, (int)m_Rest, (int)vInfo.ConsumNum, (int)vInfo.ConsumItemId, (int)vInfo.ConsumMoney, (int)3);
                });
            }
            else
            {
                UIManager.ShowUI(456, delegate(bool bSync, object[] vParam)
                {
                    CEventManager.Instance.FireEvent(EEventType.FestivalShop_Ask, (int)vInfo.ShopId, (int)vInfo.ItemId, (int)m_Rest, (int)vInfo.ConsumNum, (int)vInfo.ConsumItemId, -1, (int)3);
                });
            }

        }

    }


    private void InitInspector()
    {
        // Widgets are found by enum index into the AttributeList lists, so the prefab's list order
        // must match ELuckyRollItemObject, ELuckyRollItemLabel and ELuckyRollItemButton.
        AttributeList vAttrList = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> vObjList = vAttrList.m_lstGameObj;
        m_CoumItemCtrl = this.CheckAndAddComp<UIItemCtrl>(vObjList[(int)ELuckyRollItemObject.Icon]);
        m_CoumItemCtrl.SetQualityEffect(vObjList[(int)ELuckyRollItemObject.Effect1]);
        m_CoumItemCtrl.SetItemTitle(vObjList[(int)ELuckyRollItemObject.Effect2]);
        m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CoumItemCtrl.BtnOnClick));

        // m_ShowItem is taken from the same Icon object that m_CoumItemCtrl was just set up on.
        m_ShowItem = this.CheckAndAddComp<UIItemCtrl>(vObjList[(int)ELuckyRollItemObject.Icon]);

        CanBtn = vObjList[(int)ELuckyRollItemObject.CanUse];
        NoBtn = vObjList[(int)ELuckyRollItemObject.NoUse];

        List<UISprite> vUISpriteList = vAttrList.m_lstSprite;
        List<UILabel> vUILabelList = vAttrList.m_lstLabel;
        m_ItemName = vUILabelList[(int)ELuckyRollItemLabel.Name];
        m_Cost = vUILabelList[(int)ELuckyRollItemLabel.Cost];
        m_ItemEchNum = vUILabelList[(int)ELuckyRollItemLabel.EchragNum];

        List<UIButton> vUIButtonList = vAttrList.m_lstUIButton;

        // Clearing first means a repeated InitItem leaves only one EchargeBtn handler on the
        // button.
        vUIButtonList[(int)ELuckyRollItemButton.Echarge].onClick.Clear();
        vUIButtonList[(int)ELuckyRollItemButton.Echarge].onClick.Add(new EventDelegate(EchargeBtn));
    }
    public void OnEcharge()
    {

        long ConsumNum;
        int Cishu;
        // ConsumNum must not exceed the value in mission data slot 1451, both for the enabled
        // button and for the cost color.
        ConsumNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)1451);

        Cishu = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(1401 + vInfo.ItemIndex - 1));
        int m_Rest = vInfo.CanBuyNum - Cishu;

        // The count is clamped at zero, so the label never shows a negative number when purchases
        // pass the cap.
        if (m_Rest < 0)
        {
            m_Rest = 0;
        }

        // The enabled button needs purchases left (or no cap) and enough stored amount. For
        // example, cap 3 with 3 bought shows the disabled button even if the player can afford it.
        if ((vInfo.CanBuyNum <= 0 || m_Rest > 0) && vInfo.ConsumNum <= ConsumNum)
        {
            CanBtn.SetActive(true);
            NoBtn.SetActive(false);
        }
        else
        {
            CanBtn.SetActive(false);
            NoBtn.SetActive(true);             
        }


        // The cost text carries NGUI color markup: the FF3E3E prefix when ConsumNum exceeds the
        // stored amount, ECECECFF otherwise.
        if (vInfo.ConsumNum > ConsumNum)
        {
            m_Cost.text = "[FF3E3E]" + vInfo.ConsumNum.ToString();
        }
        else
        {
            m_Cost.text = "[ECECECFF]" + vInfo.ConsumNum.ToString();
        }



        m_ItemEchNum.text = m_Rest.ToString();
        // Only a capped row with nothing left gets the FF3E3E color on its remaining count.
        if (vInfo.CanBuyNum > 0 && m_Rest <= 0)
        {
            m_ItemEchNum.color = Utils.GetColorByString("FF3E3E");
        }
    }

    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo Info)
    {
        // vInfo is stored and the widgets bound before the table lookup. An item id missing from
        // Tab_CommonItem therefore leaves the row bound but without name, counts or icon.
        vInfo = Info;
        InitInspector();
        Tab_CommonItem vTable = DataInstance<Tab_CommonItem>.Instance.GetDataById(Info.ItemId);
        if (null == vTable)
        {
            return;
        }

        m_ItemName.text = vTable.Name;
        OnEcharge();

        // The icon comes from a new CItem holding only the item id, with the get-path hint turned
        // off on both the item and the control.
        CItem cItem = new CItem();
        cItem.ItemShowGetPath = false;
        cItem.ItemId = vInfo.ItemId;
        m_ShowItem.ChangeItem(cItem);
        m_ShowItem.m_ShowGetPath = false;

    }

}
