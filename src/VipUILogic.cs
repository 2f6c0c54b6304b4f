/*
 * Drives a VIP window with two panels, chosen by the player's VIP level: level 0 shows a purchase
 * panel with three tiers read from the shop, item and VIP power tables, any other level shows a
 * status panel with an experience bar, a generated level list and the chosen level's attribute
 * rows. Awake binds the fields by index, wires the buttons, fills the window once and subscribes
 * to UI enable and disable events. While the window is enabled, PlayerInfoChange re-runs
 * InitVipPanel. The tier buttons store a shop row in vShopItem, which the buy button later reads.
 * Update refreshes a remaining-time label each frame.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class VipUILogic : ComponentBase {
	
	public GameObject m_VipPanel1;
	public GameObject m_VipPanel2;
	
	public GameObject m_ZhiZunSelect;
	public GameObject m_BaiJinSelect;
	public GameObject m_HuangJinSelect;
	
	public GameObject m_Vip1Left;
	public UISprite m_VipPanel1_TopIcon;
	public GameObject m_VipPanel1_CenterIcon1;
	public GameObject m_VipPanel1_CenterIcon2;
	public GameObject m_VipPanel1_CenterIcon3;
	public UILabel m_VipTitle;
	public UISprite m_VipTitleIcon;
	public GameObject m_VipAttrRoot;
	public UIGrid m_VipPanel1Grid;
	public UIScrollView m_VipPanel1ScrollView;
	
	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDVIPInfo m_VipData;
	
	public UIProgressBar m_ExpBar;
	public UILabel m_ExpLabel;
	public UISprite mVipLvl;
	
	public GameObject m_VipItemObj;
	public UIGrid m_ItemGrid;
	public UIScrollView m_ItemScroll;
	
	public UILabel m_VipPanel2Title;
	public UISprite m_VipPanel2TitleIcon;
	
	public UIGrid m_Panel2Grid;
	public UIScrollView m_Panel2ScrollView;
	public GameObject m_VipPane2AttrRoot;
	public GameObject m_VipTop1ZhiZhun;
	public GameObject m_VipTop1BaiJin;
	public GameObject m_VipTop1Huangjin;
	
	public UILabel m_TimeLabel;
	
	public GameObject m_BtnEffect;
	
	/// <summary>
	/// Shop rows for the three tiers: ZhiZhun pairs Vip4ShopId with VIP power row 4, BaiJin pairs
	/// Vip2ShopId with row 2, and HuangJin pairs Vip1ShopId with row 1.
	/// </summary>
	private const int Vip4ShopId = 1000019;
	private const int Vip2ShopId = 1000018;
	private const int Vip1ShopId = 1000017;
	
	/// <summary>
	/// Written only by the three tier handlers and read by KaiTongBtnOnClick to price and request
	/// the purchase.
	/// </summary>
	private Tab_ShopItem vShopItem;
	
	public override void Awake ()
	{
		// Fields are bound by position, so entries 0 to 30 of the attribute list must stay in
		// exactly this order.
		List<GameObject> list = GetAttrList().m_lstGameObj;
		m_VipPanel1 = list[0];
		m_VipPanel2 = list[1];
		
		m_ZhiZunSelect = list[2];
		m_BaiJinSelect = list[3];
		m_HuangJinSelect = list[4];
		
		m_Vip1Left = list[5];
		m_VipPanel1_TopIcon = list[6].GetComponent<UISprite>();
		m_VipPanel1_CenterIcon1 = list[7];
		m_VipPanel1_CenterIcon2 = list[8];
		m_VipPanel1_CenterIcon3 = list[9];
		m_VipTitle = list[10].GetComponent<UILabel>();
		m_VipTitleIcon = list[11].GetComponent<UISprite>();
		m_VipAttrRoot = list[12];
		m_VipPanel1Grid = list[13].GetComponent<UIGrid>();
		m_VipPanel1ScrollView = list[14].GetComponent<UIScrollView>();
		
		m_ExpBar = list[15].GetComponent<UIProgressBar>();
		m_ExpLabel = list[16].GetComponent<UILabel>();
		mVipLvl = list[17].GetComponent<UISprite>();
		
		m_VipItemObj = list[18];
		m_ItemGrid = list[19].GetComponent<UIGrid>();
		m_ItemScroll = list[20].GetComponent<UIScrollView>();
		
		m_VipPanel2Title = list[21].GetComponent<UILabel>();
		m_VipPanel2TitleIcon = list[22].GetComponent<UISprite>();
		
		m_Panel2Grid = list[23].GetComponent<UIGrid>();
		m_Panel2ScrollView = list[24].GetComponent<UIScrollView>();
		m_VipPane2AttrRoot = list[25];
		m_VipTop1ZhiZhun = list[26];
		m_VipTop1BaiJin = list[27];
		m_VipTop1Huangjin = list[28];
		
		m_TimeLabel = list[29].GetComponent<UILabel>();
		
		m_BtnEffect = list[30];
		
		UIEventListener.Get(m_VipPanel1.transform.Find("Left/ZhiZhunVip").gameObject).onClick = ZhiZhunBtnOnClick;
		UIEventListener.Get(m_VipPanel1.transform.Find("Left/BaiJinVip").gameObject).onClick = BaiJinBtnOnClick;
		UIEventListener.Get(m_VipPanel1.transform.Find("Left/HuangJinVip").gameObject).onClick = HuangJinBtnOnClick;
		UIEventListener.Get(m_BtnEffect).onClick = KaiTongBtnOnClick;
		
		UIEventListener.Get(m_VipPanel2.transform.Find("Bottom/ChongZhiBtn").gameObject).onClick = ChongZhiBtnOnClick;
		UIEventListener.Get(m_VipPanel2.transform.Find("Bottom/XuFeiBtn").gameObject).onClick = XuFeiBtnOnClick;
		
		// The window is filled before any event subscription, so it shows current data as soon as
		// it is created.
		InitVipPanel();
		EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_pop_01", m_BtnEffect, 0, "BG_FirstEffect", -1);
		
		// Calling the handler directly with its own root name subscribes to PlayerInfoChange at
		// once, without waiting for a UIDoEnable event.
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.UIDoEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.UIDoDisable, HandleOnDisable);
	}
	
	public void HandleOnEnable(string str)
	{
		// Enable and disable events carry a window name, and only names for which IsEqualObjName
		// holds go on to change the subscription.
		if (!IsEqualObjName(str))
		{
			return;
		}
		
		CEventManager.Instance.RegisterEvent(EEventType.PlayerInfoChange, InitVipPanel);
	}
	
	public void HandleOnDisable(string str)
	{
		if (!IsEqualObjName(str))
		{
			return;
		}
		
		CEventManager.Instance.UnRegisterEvent(EEventType.PlayerInfoChange, InitVipPanel);
	}
	
	void InitVipPanel()
	{		
		// A fresh snapshot is copied from PlayerDataPool on every call, narrowing the level to
		// ushort and the experience to int.
		m_VipData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDVIPInfo();		
		m_VipData.VIPLvl = (ushort)GameManager.gameManager.PlayerDataPool.VipLvl;
		m_VipData.VIPExp = (int)GameManager.gameManager.PlayerDataPool.VipExp;
		m_VipData.VIPTime = GameManager.gameManager.PlayerDataPool.VipTime;
		
		if (m_VipData.VIPLvl == 0)
		{
			m_VipPanel1.SetActive(true);
			m_VipPanel2.SetActive(false);
			
			// Selects the ZhiZhun tier by default, so vShopItem holds a row before the buy button
			// can be pressed; this handler plays no sound.
			ZhiZhunBtnOnClick(null);
			InitLeftVipPanel1();
		}
		else
		{
			m_VipPanel1.SetActive(false);
			m_VipPanel2.SetActive(true);
			InitVipPanel2();
		}
	}	

    // 左边的介绍面板
    // 实际上是商店的复用
    // 策划自己配置内容，要注意商店的物品
    public void InitLeftVipPanel1()
    {
		Tab_ShopItem shopItem = null;
		// Each of the three blocks reads a shop row and then the item named by its ItemID. If that
		// item is missing, the tier's widgets keep whatever they showed before.
		shopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(Vip4ShopId);
		Tab_CommonItem commonItem = null;
		commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(shopItem.ItemID);
		if (commonItem != null)
		{
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = commonItem.Id;
			// CheckAndAddComp makes sure the Item node has a UIItemCtrl before the item is shown
			// with its get-way display turned off.
			this.CheckAndAddComp<UIItemCtrl>(m_Vip1Left.transform.Find("ZhiZhunVip/Item").gameObject).ChangeItem(item);
			this.CheckAndAddComp<UIItemCtrl>(m_Vip1Left.transform.Find("ZhiZhunVip/Item").gameObject).SetShowGetWay(false);
			m_Vip1Left.transform.Find("ZhiZhunVip/Title").GetComponent<UILabel>().text = commonItem.Name;
			m_Vip1Left.transform.Find("ZhiZhunVip/Cost/Label").GetComponent<UILabel>().text = shopItem.PayGold.ToString();
		}
		
		shopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(Vip2ShopId);
		commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(shopItem.ItemID);
		if (commonItem != null)
		{
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = commonItem.Id;
			this.CheckAndAddComp<UIItemCtrl>(m_Vip1Left.transform.Find("BaiJinVip/Item").gameObject).ChangeItem(item);
			this.CheckAndAddComp<UIItemCtrl>(m_Vip1Left.transform.Find("BaiJinVip/Item").gameObject).SetShowGetWay(false);
			m_Vip1Left.transform.Find("BaiJinVip/Title").GetComponent<UILabel>().text = commonItem.Name;
			m_Vip1Left.transform.Find("BaiJinVip/Cost/Label").GetComponent<UILabel>().text = shopItem.PayGold.ToString();
		}
		
		shopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(Vip1ShopId);
		commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(shopItem.ItemID);
		if (commonItem != null)
		{
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = commonItem.Id;
			this.CheckAndAddComp<UIItemCtrl>(m_Vip1Left.transform.Find("HuangJinVip/Item").gameObject).ChangeItem(item);
			this.CheckAndAddComp<UIItemCtrl>(m_Vip1Left.transform.Find("HuangJinVip/Item").gameObject).SetShowGetWay(false);
			m_Vip1Left.transform.Find("HuangJinVip/Title").GetComponent<UILabel>().text = commonItem.Name;
			m_Vip1Left.transform.Find("HuangJinVip/Cost/Label").GetComponent<UILabel>().text = shopItem.PayGold.ToString();
		}
    }
	
	void InitVipPabel1(Tab_VIPPower vData)
	{
		int num = 0;
		
		// The title comes from string ID NoStartStrID, looked up with the "#{id}" key format.
		m_VipTitle.text = StrDictionary.GetClientDictionaryString("#{" + vData.NoStartStrID + "}");
		m_VipTitleIcon.spriteName = "";
		
		// Rows 1 and 2 share one title effect and row 4 uses another. Old effect children are
		// destroyed first so effects do not pile up, and any other row leaves the previous effect
		// in place.
		if (vData.ID == 1 || vData.ID == 2)
		{			
			NGUITools.DestroyChildren(m_VipTitleIcon.transform.Find("Effect").transform);
			EffectManager.Instance.CreateEffect("UIEffect/BG_UI_vip_1", m_VipTitleIcon.transform.Find("Effect").gameObject, 0, "BG_FirstEffect", -1);
		}
		else if (vData.ID == 4)
		{
			NGUITools.DestroyChildren(m_VipTitleIcon.transform.Find("Effect").transform);
			EffectManager.Instance.CreateEffect("UIEffect/BG_UI_vip_2", m_VipTitleIcon.transform.Find("Effect").gameObject, 0, "BG_FirstEffect", -1);
		}
		
		
		// Attribute lines are the string IDs after the title up to NoEndStrID, e.g. NoStartStrID
		// 100 and NoEndStrID 104 fill rows 0 to 3 from IDs 101 to 104 and leave num at 4. The
		// attribute root needs at least that many child rows.
		for (int i = vData.NoStartStrID + 1; i <= vData.NoEndStrID; i++)
		{
			GameObject item = m_VipAttrRoot.transform.GetChild(num).gameObject;
			
			string text = StrDictionary.GetClientDictionaryString("#{" + i + "}");
			// A "|" splits a line into two columns and only the first two parts are shown, so
			// "A|B|C" displays "A" and "B". A line without "|" clears the second column.
			if (text.Contains("|"))
			{
				string[] linetext = text.Split(new char[]{'|'});
				item.transform.Find("Label_0").GetComponent<UILabel>().text = linetext[0];
				item.transform.Find("Label_1").GetComponent<UILabel>().text = linetext[1];
			}
			else
			{
				item.transform.Find("Label_0").GetComponent<UILabel>().text = text;
				item.transform.Find("Label_1").GetComponent<UILabel>().text = string.Empty;
			}
			
			num++;
		}
		
		// Rows past num are hidden so that a tier with fewer lines does not show rows left over
		// from the tier shown before.
		for (int i = 0; i < m_VipAttrRoot.transform.childCount; i++)
		{
			GameObject child = m_VipAttrRoot.transform.GetChild(i).gameObject;
			if (i < num)
			{
				child.SetActive(true);
			}
			else
			{
				child.SetActive(false);
			}
		}
		
		// The grid is laid out again before the scroll view is reset, so the view fits the new set
		// of visible rows.
		m_VipPanel1Grid.Reposition();
		m_VipPanel1ScrollView.ResetPosition();
	}
	
	private void InitVipPanel2()
	{
		Tab_VIPPower vipPower = DataInstance<Tab_VIPPower>.Instance.GetDataById(m_VipData.VIPLvl);
		
		// A level with no VIP power row leaves the status panel exactly as it was.
		if (vipPower == null)
		{
			return;
		}
		
		// The level sprite is named by the level's digits, e.g. level 3 uses sprite "3".
		mVipLvl.spriteName = m_VipData.VIPLvl.ToString();
		
		// Experience above the level's cap is clamped to a full bar, e.g. cap 500 with 620 shows
		// "500/500" and value 1. With 300 it shows "300/500" and 0.6.
		if (m_VipData.VIPExp > vipPower.Exp)
		{
			m_VipData.VIPExp = (int)vipPower.Exp;
			m_ExpLabel.text = vipPower.Exp + "/" + vipPower.Exp;
			m_ExpBar.value = (float)vipPower.Exp / (float)vipPower.Exp;
		}
		else
		{
			m_ExpLabel.text = m_VipData.VIPExp + "/" + vipPower.Exp;
			m_ExpBar.value = (float)m_VipData.VIPExp / (float)vipPower.Exp;
		}
		
		// Child VIPLvl − 1 is the button for level VIPLvl only when the table enumerates its rows
		// as IDs 1, 2, 3… in order. Naming it with the level lets VipItemBtnOnClick parse the
		// level back.
		UpdateVipItemList();
		GameObject itemGo = m_ItemGrid.transform.GetChild(m_VipData.VIPLvl - 1).gameObject;
		itemGo.name = m_VipData.VIPLvl.ToString();
		VipItemBtnOnClick(itemGo);
	}
	
	public override void Update ()
	{
		// VIPTime is multiplied by 1000 to match the unit of CurServerTime. Once that time has
		// passed, the label keeps its last text.
		if(m_VipData.VIPTime * 1000L >= ServerTimeHelper.CurServerTime && m_VipData.VIPLvl > 0)
		{
			long v = ServerTimeHelper.CurServerTime;
			long t = m_VipData.VIPTime * 1000L;
			// Multiplying by 10000 turns milliseconds into DateTime ticks of 100 ns. A gap of
			// 90,061,000 ms gives 1 day, 1 hour and 1 minute.
			System.DateTime newTime = new System.DateTime(t * 10000);
			System.DateTime oldTime = new System.DateTime(v * 10000);
			System.TimeSpan ts1 = new System.TimeSpan(newTime.Ticks);
			System.TimeSpan ts2 = new System.TimeSpan(oldTime.Ticks);
			System.TimeSpan ts3 = ts1.Subtract(ts2).Duration();
			
			m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{590007}",ts3.Days,ts3.Hours,ts3.Minutes);
		}		
	}
	
	void UpdateVipItemList()
	{
		List<Tab_VIPPower> _tomList = new List<Tab_VIPPower>();
		// One button is built for every VIP power row, in the table's enumeration order.
		foreach (KeyValuePair<int, Tab_VIPPower> iter in DataInstance<Tab_VIPPower>.Instance.GetData())
		{
			_tomList.Add(iter.Value);
		}
		NGUITools.DestroyChildren(m_ItemGrid.transform);
		
		for (int i=0; i<_tomList.Count; i++)
		{
			GameObject item = NGUITools.AddChild(m_ItemGrid.gameObject,m_VipItemObj);
			// The button's name is the row ID, which VipItemBtnOnClick parses to find the level it
			// stands for.
			item.name = _tomList[i].ID.ToString();
			item.transform.Find("Label").GetComponent<UILabel>().text = "VIP " + _tomList[i].ID;
			UIEventListener.Get(item).onClick = VipItemBtnOnClick;
		}
		
		m_ItemGrid.Reposition();
		m_ItemScroll.ResetPosition();
	}
	
	void VipItemBtnOnClick(GameObject vGo)
	{
		// Every Active marker is cleared first, so only the clicked level's marker is shown.
		for (int i=0; i<m_ItemGrid.GetChildList().Count; i++)
		{
			m_ItemGrid.GetChild(i).Find("Active").gameObject.SetActive(false);
		}
		
		int lvl = 0;
		int.TryParse(vGo.name,out lvl);
		m_ItemGrid.GetChild(lvl - 1).Find("Active").gameObject.SetActive(true);
		
		int num = 0;
		Tab_VIPPower vipPower = DataInstance<Tab_VIPPower>.Instance.GetDataById(lvl);
		if (vipPower == null)
		{
			return;
		}
		
		m_VipPanel2Title.text = StrDictionary.GetClientDictionaryString("#{" + vipPower.StartStrID + "}");
		// Levels map to title icon children: 1–3 use child 0, 4–5 child 1, 6–7 child 2, 8 child 3
		// and 9 child 4. For example, level 5 shows child 1. Above 9, no branch runs and the icons
		// keep their previous state.
		if (lvl < 4)
		{
			for (int i = 0; i < m_VipPanel2TitleIcon.transform.childCount; i++)
			{
				m_VipPanel2TitleIcon.transform.GetChild(i).gameObject.SetActive(false);
			}
			m_VipPanel2TitleIcon.transform.GetChild(0).gameObject.SetActive(true);
		}
		else if (lvl < 6)
		{
			for (int i = 0; i < m_VipPanel2TitleIcon.transform.childCount; i++)
			{
				m_VipPanel2TitleIcon.transform.GetChild(i).gameObject.SetActive(false);
			}
			m_VipPanel2TitleIcon.transform.GetChild(1).gameObject.SetActive(true);
		}
		else if (lvl < 8)
		{
			for (int i = 0; i < m_VipPanel2TitleIcon.transform.childCount; i++)
			{
				m_VipPanel2TitleIcon.transform.GetChild(i).gameObject.SetActive(false);
			}
			m_VipPanel2TitleIcon.transform.GetChild(2).gameObject.SetActive(true);
		}
		else if (lvl < 9)
		{
			for (int i = 0; i < m_VipPanel2TitleIcon.transform.childCount; i++)
			{
				m_VipPanel2TitleIcon.transform.GetChild(i).gameObject.SetActive(false);
			}
			m_VipPanel2TitleIcon.transform.GetChild(3).gameObject.SetActive(true);
		}
		else if (lvl == 9)
		{
			for (int i = 0; i < m_VipPanel2TitleIcon.transform.childCount; i++)
			{
				m_VipPanel2TitleIcon.transform.GetChild(i).gameObject.SetActive(false);
			}
			m_VipPanel2TitleIcon.transform.GetChild(4).gameObject.SetActive(true);
		}
		m_VipPanel2TitleIcon.spriteName = "";
		
		// Fills and hides attribute rows the same way as InitVipPabel1, but uses StartStrID and
		// EndStrID.
		for (int i = vipPower.StartStrID + 1; i <= vipPower.EndStrID; i++)
		{
			GameObject item = m_VipPane2AttrRoot.transform.GetChild(num).gameObject;
			
			string text = StrDictionary.GetClientDictionaryString("#{" + i + "}");
			if (text.Contains("|"))
			{
				string[] linetext = text.Split(new char[]{'|'});
				item.transform.Find("Label_0").GetComponent<UILabel>().text = linetext[0];
				item.transform.Find("Label_1").GetComponent<UILabel>().text = linetext[1];
			}
			else
			{
				item.transform.Find("Label_0").GetComponent<UILabel>().text = text;
				item.transform.Find("Label_1").GetComponent<UILabel>().text = string.Empty;
			}
			
			num++;
		}
		
		for (int i = 0; i < m_VipPane2AttrRoot.transform.childCount; i++)
		{
			GameObject child = m_VipPane2AttrRoot.transform.GetChild(i).gameObject;
			if (i < num)
			{
				child.SetActive(true);
			}
			else
			{
				child.SetActive(false);
			}
		}
		m_Panel2Grid.Reposition();
		m_Panel2ScrollView.ResetPosition();
	}
	
	/// <summary>
	/// Also called from InitVipPanel with a null object, so it reads nothing from vObj.
	/// </summary>
	public void ZhiZhunBtnOnClick(GameObject vObj)
	{
		m_ZhiZunSelect.SetActive(true);
		m_BaiJinSelect.SetActive(false);
		m_HuangJinSelect.SetActive(false);
		
		m_VipPanel1_CenterIcon3.SetActive(false);
		m_VipPanel1_CenterIcon1.SetActive(false);
		m_VipPanel1_CenterIcon2.SetActive(true);
		
		m_VipTop1ZhiZhun.SetActive(true);
		m_VipTop1BaiJin.SetActive(false);
		m_VipTop1Huangjin.SetActive(false);
		
		Tab_VIPPower vipPower = DataInstance<Tab_VIPPower>.Instance.GetDataById(4);
		// The three tier handlers differ only in the highlighted tier, the center icon, the top
		// banner, the VIP power row and the stored shop row.
		InitVipPabel1(vipPower);
		
		vShopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(Vip4ShopId);
	}
	
	public void BaiJinBtnOnClick(GameObject vObj)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		
		m_ZhiZunSelect.SetActive(false);
		m_BaiJinSelect.SetActive(true);
		m_HuangJinSelect.SetActive(false);

		m_VipPanel1_CenterIcon3.SetActive(false);
		m_VipPanel1_CenterIcon1.SetActive(true);
		m_VipPanel1_CenterIcon2.SetActive(false);

		m_VipTop1ZhiZhun.SetActive(false);
		m_VipTop1BaiJin.SetActive(true);
		m_VipTop1Huangjin.SetActive(false);
		
		Tab_VIPPower vipPower = DataInstance<Tab_VIPPower>.Instance.GetDataById(2);
		InitVipPabel1(vipPower);
		
		vShopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(Vip2ShopId);
	}
	
	public void HuangJinBtnOnClick(GameObject vObj)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		
		m_ZhiZunSelect.SetActive(false);
		m_BaiJinSelect.SetActive(false);
		m_HuangJinSelect.SetActive(true);
		
		m_VipPanel1_CenterIcon1.SetActive(false);
		m_VipPanel1_CenterIcon2.SetActive(false);
		m_VipPanel1_CenterIcon3.SetActive(true);

		m_VipTop1ZhiZhun.SetActive(false);
		m_VipTop1BaiJin.SetActive(false);
		m_VipTop1Huangjin.SetActive(true);
		
		Tab_VIPPower vipPower = DataInstance<Tab_VIPPower>.Instance.GetDataById(1);
		InitVipPabel1(vipPower);
		
		vShopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(Vip1ShopId);
	}
	
	public void ChongZhiBtnOnClick(GameObject vObj)
	{
		// The event is fired with a null payload.
		CEventManager.Instance.FireEvent<GameObject>(EEventType.ShowChongZhiUI, null);
	}
	
	public void KaiTongBtnOnClick(GameObject vObj)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		
		// Compares the player's money of the row's currency type with PayGold. An equal amount is
		// enough. Too little opens the purchase UI; otherwise one unit of the row is requested
		// from the server.
		if(GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(vShopItem.GoldType) < vShopItem.PayGold)
		{
			UIManager.ShowUI(UIInfo.BuyYuanBao, null);
		}
		else
		{
			GC_DispatchEventList.CG_ShopBuy_Ask vMsg = new GC_DispatchEventList.CG_ShopBuy_Ask();
			vMsg.shopItemId = vShopItem.ID;
			vMsg.shopItemNum = 1;
			vMsg.moneyType = vShopItem.GoldType;
			NetworkSystem.Instance.SendMessage(vMsg);
		}
	}
	
	public void XuFeiBtnOnClick(GameObject vObj)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		
		UIManager.ShowUI(UIInfo.BuyVip, null);
	}
	
	public void CloseUIBtnOnClick()
	{
		UIManager.CloseUI(UIInfo.VipUI);
		
		// The close sound plays after the close request has been made.
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
		
	}
	
	public override void Dispose()
	{
		// Passes its own root name so that the PlayerInfoChange subscription is removed, then
		// drops both UI event handlers registered in Awake.
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDoEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIDoDisable, HandleOnDisable);
	}
	
}
