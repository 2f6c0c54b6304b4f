/*
 * Drives one row of the festival exchange shop. InitItem stores the server's entry, binds the
 * widgets, fills the name, then calls OnEcharge to work out the remaining buys and affordability,
 * and finally sets the shown item and cost icons. The remaining count is CanBuyNum minus a per-row
 * counter read from mission data slot EMDI_FESTIVAL_SHOP_1 + ItemIndex - 1. The parent shop calls
 * OnEcharge again when shop data updates, and the row's button leads to EchargeBtn, which either
 * sends a one-unit buy or opens the exchange tip.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class FestivalShopItem : ComponentBase
{
    /// <summary>
    /// Item id shown as the cost icon when the row is paid in money (ConsumMoney above zero).
    /// </summary>
    public int ShopMoneyId;

    public GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo vInfo;

    void InitVariables()
    {
        ShopMoneyId = 150000009;
        vInfo = null;
    }
    // Use this for initialization
    public override void Awake()
    {
        InitVariables();
    }

    public override void Dispose()
    {
    }

    UILabel m_ItemName;
    UILabel m_Cost;
    UILabel m_ItemEchNum;
    UIItemCtrl m_CostItem;
    UIItemCtrl m_ShowItem;
	GameObject CanBtn;
	GameObject NoBtn;

	UIItemCtrl m_ItemCtrl;
	UIItemCtrl m_CoumItemCtrl;
	void InitInspector()
	{
		AttributeList list = this.rootTransform.GetComponent<AttributeList>();
		List<GameObject> vGoList = list.m_lstGameObj;
		m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(vGoList[0]);
		m_ItemCtrl.SetQualityEffect(vGoList[4]);
		m_ItemCtrl.SetItemTitle(vGoList[5]);
		m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
		m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));

		m_CoumItemCtrl = this.CheckAndAddComp<UIItemCtrl>(vGoList[1]);
		m_CoumItemCtrl.SetQualityEffect(vGoList[4]);
		m_CoumItemCtrl.SetItemTitle(vGoList[5]);
		m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
		m_CoumItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CoumItemCtrl.BtnOnClick));

		// These reuse objects 0 and 1: the cost icon sits on the same object as m_ItemCtrl and the
		// shown item on the same object as m_CoumItemCtrl.
		m_CostItem = this.CheckAndAddComp<UIItemCtrl>(vGoList[0]);
		m_ShowItem = this.CheckAndAddComp<UIItemCtrl>(vGoList[1]);
		CanBtn = vGoList[2];
		NoBtn = vGoList[3];
		List<UISprite> vSpriteList = list.m_lstSprite;

		List<UILabel> vLabelList = list.m_lstLabel;
		m_ItemName = vLabelList[0];
		m_Cost = vLabelList[1];
		m_ItemEchNum = vLabelList[2];

		list.m_lstUIButton[0].onClick.Clear();
		list.m_lstUIButton[0].onClick.Add(new EventDelegate(EchargeBtn));
	}

    //购买兑换Logic
    public void EchargeBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(SOUND_TYPE.SOUND_TYPE_UI_CLICK_BUTTON_COMMON, 1.0f);
        int buyNum =  vInfo.CanBuyNum;
        // Remaining = allowed buys minus the count recorded for this row. Example: CanBuyNum 5
        // with 5 recorded gives 0, which shows tip 1663057 and stops here.
        int m_Rest = vInfo.CanBuyNum - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_FESTIVAL_SHOP_1 + vInfo.ItemIndex - 1); ;
        // A CanBuyNum of zero or less never blocks at this point.
        if (buyNum > 0 && m_Rest <= 0)
        {
            MessageTipManager.ShowTips(1663057);
            return;
        }

        // Rows with CanBuyNum below 10 skip the tip dialog and send a request for one unit at
        // once. Example: CanBuyNum 3 sends the request, while 20 opens the tip.
        if (vInfo.CanBuyNum < 10)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask req =
              new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
            req.TimeLimitActivityId = 8;
            req.SelectIndex = vInfo.ShopId;
            req.BuyNum = 1;
            NetworkSystem.Instance.SendMessage(req);
            UIManager.CloseUI(EUIType.EUIT_EXCHANGE_TIP, true, false, null);
            return;
        }

        // The sixth event argument is the money type when ConsumMoneySpecified is set, and -1
        // otherwise. The tip receives the remaining count computed above.
        if (vInfo.ConsumMoneySpecified)
        {
            UIManager.ShowUI(EUIType.EUIT_EXCHANGE_TIP, (_bSync, _vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ET_FestivalExchangeTip, vInfo.ShopId, (int)vInfo.ItemId,
                        m_Rest, (int)vInfo.ConsumNum, (int)vInfo.ConsumItemId, (int)vInfo.ConsumMoney, 1);
            }, new object[0]);
        }
        else
        {
            UIManager.ShowUI(EUIType.EUIT_EXCHANGE_TIP, (_bSync, _vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ET_FestivalExchangeTip, vInfo.ShopId, (int)vInfo.ItemId,
                        m_Rest, (int)vInfo.ConsumNum, (int)vInfo.ConsumItemId, -1,1);
            }, new object[0]);
        }


    }

    public void OnEcharge()
    {

        // A negative ConsumMoney means the cost is paid in items and counted from the backpack.
        // Zero or above reads the balance of that money type instead.
        if (vInfo.ConsumMoney < 0)
        {
            int Cost = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId((int)vInfo.ConsumItemId);

            int m_Rest = vInfo.CanBuyNum - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_FESTIVAL_SHOP_1 + vInfo.ItemIndex - 1); ;
            // Clamped so the label never shows a negative remaining count.
            if (m_Rest < 0)
            {
                m_Rest = 0;
            }
            // Buyable when the row has no limit (CanBuyNum 0 or less) or buys remain, and the
            // player holds enough. Example: CanBuyNum 3, 1 recorded, ConsumNum 10, holding 7 shows
            // the No button.
            if ((vInfo.CanBuyNum <= 0 || m_Rest > 0) && vInfo.ConsumNum <= Cost)
            {
				CanBtn.SetActive(true);
				NoBtn.SetActive(false);
			}
			else
            {
				CanBtn.SetActive(false);
				NoBtn.SetActive(true);
			}
            if (vInfo.ConsumNum > Cost)
            {
                // The NGUI colour tag marks a shortfall. The example above reads "[FF3E3E]7/10".
                m_Cost.text = ("[FF3E3E]" + Cost.ToString() + "/" + vInfo.ConsumNum.ToString());
            }
            else
            {
                m_Cost.text = ("[ECECECFF]" + Cost.ToString() + "/" + vInfo.ConsumNum.ToString());
            }

            m_ItemEchNum.text = (m_Rest.ToString());
            // The count is recoloured only once a limited row is used up.
            if (vInfo.CanBuyNum > 0 && m_Rest <= 0)
            {
                m_ItemEchNum.color = Utils.GetColorByString("FF3E3E");
            }
        }
        else
        {
            // Cast to long so large balances compare against ConsumNum without truncation.
            long Cost = (long)GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)vInfo.ConsumMoney);
            int m_Rest = vInfo.CanBuyNum - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_FESTIVAL_SHOP_1 + vInfo.ItemIndex - 1); ;
            if (m_Rest < 0)
            {
                m_Rest = 0;
            }
            if ((vInfo.CanBuyNum <= 0 || m_Rest > 0) && vInfo.ConsumNum <= Cost)
            {
				CanBtn.SetActive(true);
				NoBtn.SetActive(false);
			}
			else
            {
				CanBtn.SetActive(false);
				NoBtn.SetActive(true);
			}
            if (vInfo.ConsumNum > Cost)
            {
                m_Cost.text = ("[FF3E3E]" + Cost.ToString() + "/" + vInfo.ConsumNum.ToString());
            }
            else
            {
                m_Cost.text = ("[ECECECFF]" + Cost.ToString() + "/" + vInfo.ConsumNum.ToString());
            }
            m_ItemEchNum.text = (m_Rest.ToString());
            if (vInfo.CanBuyNum > 0 && m_Rest <= 0)
            {
                m_ItemEchNum.color = Utils.GetColorByString("FF3E3E");
            }
        }
    }
    /// <summary>
    /// Must run before OnEcharge or EchargeBtn, because both read vInfo and the widgets bound here.
    /// </summary>
    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo Info)
    {
        vInfo = Info;
		InitInspector();

		// The effect is added only while CanBtn has at most one child, so a repeated InitItem on a
		// row that already carries it adds no second copy.
		if (CanBtn.transform.childCount <= 1)
		{
			EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", CanBtn, 0, "BG_UI_qiyuan_01");
		}

		Tab_CommonItem itemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(Info.ItemId);
        // When the item has no table row, the method returns before OnEcharge and the icon setup,
        // so the buttons and icons stay unset.
        if (itemInfo == null)
            return;
        m_ItemName.text = (itemInfo.Name);
        OnEcharge();

        CItem item = new CItem();
        item.ItemShowGetPath = false;
        item.ItemId = vInfo.ItemId;
        m_ShowItem.ChangeItem(item);
        m_ShowItem.m_ShowGetPath = false;
        // Money costs show the ShopMoneyId icon without a get-path link. Item costs show the
        // consumed item with its get-path enabled.
        if (vInfo.ConsumMoney > 0)
        {
            CItem moneyItem = new CItem();
            moneyItem.ItemShowGetPath = false;
            moneyItem.ItemId = ShopMoneyId;
            m_CostItem.ChangeItem(moneyItem);
            m_CostItem.m_ShowGetPath = false;
            return;
        }
        CItem itembuy = new CItem();
        itembuy.ItemShowGetPath = true;
        itembuy.ItemId = vInfo.ConsumItemId;
        m_CostItem.ChangeItem(itembuy);
        m_CostItem.m_ShowGetPath = true;

    }
}
