/*
 * Drives a purchase popup for one shop entry: an EVENT_INIT_FIFA_EXCHANGE event fills the item,
 * price, count limit and cost source, and the player sets a count with add, subtract or a number
 * board before buying. Subscriptions to the fill and number-board events follow panel enable and
 * disable events filtered by this panel's root name. UpdateCost recomputes the total after every
 * count change and shows m_NoBuyBtn when the player holds too little. Buying sends
 * CG_TimeLimitActivity_Ask for shop types 1 and 2, then closes UI 456.
 */
using Games.Mission;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipExchangeShopItem : ComponentBase
{
	public UISprite m_BgIcon;
	public UISprite m_QualityBg;
	public UISprite m_MoneyIcon;
	public UILabel m_ItemName;
	public UILabel m_ItemLimit;
	public UILabel m_ItemSummary;
	public UILabel m_CostCount;
	public UILabel m_CostPrice;
	private UIItemCtrl m_CostItem;
	public UIItemCtrl m_ItemCtrl;
	public GameObject m_CostObj;
	public GameObject m_BuyBtn;
	public GameObject m_NumBoard;
	public GameObject m_NoBuyBtn;
	private int m_nId;
	private int m_nItemId;
	private int m_nCount;
	private int m_nPrice;
	private int m_nCountMax;
	private int m_nConsumItemId;
	/// <summary>
	/// Zero or more selects a money type as the cost; a negative value means an item pays, or
	/// mission data for shop type 3.
	/// </summary>
	private int m_ConsumMoneyType;
	private int m_ShopType;
	/// <summary>
	/// Holds the last (lineCount - 1) * 23 value, starting at 0, which matches a one-line summary.
	/// </summary>
	private int m_nSizeOffset;
	private int ShopMoneyId = 150000009;
	private int ShopBindYuanBaoId = 160000030;    
	private void HandleOnEnable(string str)
	{
		// Every panel's enable event reaches this handler; the name test limits the subscriptions
		// to this panel's own root.
		if (!base.IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.RegisterEvent<int, int, int, int, int, int, int>(EEventType.EVENT_INIT_FIFA_EXCHANGE, new MyEventHandler<int, int, int, int, int, int, int>(this.InitFIFAExchange));
		CEventManager.Instance.RegisterEvent<int>(EEventType.EVENT_CHOSE_NUMBOARD, new MyEventHandler<int>(this.ChoseNumBoard));
	}
	public override void Awake()
	{
		this.InitInspector();
		// Called directly with the root's own name so the fill event is already subscribed before
		// any later enable event arrives.
		this.HandleOnEnable(base.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_PANEL_ENABLE, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_PANEL_DISABLE, new MyEventHandler<string>(this.HandleOnDisable));
	}
	public override void Dispose()
	{
		this.HandleOnDisable(base.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_PANEL_ENABLE, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_PANEL_DISABLE, new MyEventHandler<string>(this.HandleOnDisable));
	}
	private void InitInspector()
	{
		AttributeList attrList = base.rootTransform.GetComponent<AttributeList>();
		List<GameObject> lstGameObj = attrList.m_lstGameObj;
		this.m_CostItem = base.CheckAndAddComp<UIItemCtrl>(lstGameObj[0], true, null);
		// Clearing first leaves the cost and item slots with only their own BtnOnClick, dropping
		// any handler already attached.
		this.m_CostItem.rootObj.GetComponent<UIButton>().onClick.Clear();
		this.m_CostItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.m_CostItem.BtnOnClick)));
		this.m_ItemCtrl = base.CheckAndAddComp<UIItemCtrl>(lstGameObj[1], true, null);
		this.m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
		this.m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.m_ItemCtrl.BtnOnClick)));
		this.m_CostObj = lstGameObj[2];
		this.m_BuyBtn = lstGameObj[3];
		this.m_NumBoard = lstGameObj[4];
		this.m_NoBuyBtn = lstGameObj[5];
		List<UISprite> lstSprite = attrList.m_lstSprite;
		this.m_BgIcon = lstSprite[0];
		this.m_QualityBg = lstSprite[1];
		this.m_MoneyIcon = lstSprite[2];
		List<UILabel> lstLabel = attrList.m_lstLabel;
		this.m_ItemName = lstLabel[0];
		this.m_ItemLimit = lstLabel[1];
		this.m_ItemSummary = lstLabel[2];
		this.m_CostCount = lstLabel[3];
		this.m_CostPrice = lstLabel[4];
		List<UIButton> lstUIButton = attrList.m_lstUIButton;
		// Button indices map to number board, add, subtract, close, buy and close again, so the
		// AttributeList order must match.
		lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ShowNumBoard)));
		lstUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.AddBtnOnClick)));
		lstUIButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SubBtnOnClick)));
		lstUIButton[3].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CloseBtnOnClick)));
		lstUIButton[4].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.BuyBtnOnClick)));
		lstUIButton[5].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CloseBtnOnClick)));
	}
	private void HandleOnDisable(string str)
	{
		if (!base.IsEqualObjName(str))
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent<int, int, int, int, int, int, int>(EEventType.EVENT_INIT_FIFA_EXCHANGE, new MyEventHandler<int, int, int, int, int, int, int>(this.InitFIFAExchange));
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.EVENT_CHOSE_NUMBOARD, new MyEventHandler<int>(this.ChoseNumBoard));
	}
	private void InitFIFAExchange(int nId, int nItemId, int nCountMax, int nPrice, int ConsumItemId, int ConsumMoneyType, int nShopType)
	{
		this.m_nId = nId;
		this.m_nItemId = nItemId;
		this.m_nCountMax = nCountMax;
		this.m_nPrice = nPrice;
		// Each fill restarts the count at 1, discarding a count chosen for a previous entry.
		this.m_nCount = 1;
		this.m_nConsumItemId = ConsumItemId;
		this.m_ConsumMoneyType = ConsumMoneyType;
		this.m_ShopType = nShopType;
		Games.Item.CItem cItem = new Games.Item.CItem();
		cItem.ItemId = nItemId;
		this.m_ItemCtrl.ChangeItem(cItem);
		this.m_ItemName.text = cItem.GetCommonItemTab.Name;
		this.m_QualityBg.spriteName = PopTip.GetQualityBg(cItem.GetQuality());
		this.GetPopItemUserLimit(cItem.GetCommonItemTab, this.m_ItemLimit);
		UIManager.SetLabel(this.m_ItemSummary, this.GetPopItemSummaryContent(cItem.GetCommonItemTab));
		// A money cost shows an icon in place of the cost item; money types 1 and 21 and shop type
		// 3 get their own sprites, and any other money type keeps whatever sprite was last set.
		if (this.m_ConsumMoneyType >= 0 || nShopType == 3)
		{
			this.m_CostItem.rootObj.SetActive(false);
			this.m_MoneyIcon.gameObject.SetActive(true);
			if (this.m_ConsumMoneyType == 1)
			{
				this.m_MoneyIcon.spriteName = "gold_003";
			}
			else if (this.m_ConsumMoneyType == 21)
			{
				this.m_MoneyIcon.spriteName = "gold_015";
			}
			else if (nShopType == 3)
			{
				this.m_MoneyIcon.spriteName = "gold_040";
			}
		}
		else
		{
			this.m_CostItem.rootObj.SetActive(true);
			this.m_MoneyIcon.gameObject.SetActive(false);
			// Otherwise the cost is an item, shown in the cost slot with its get path enabled.
			Games.Item.CItem costItem = new Games.Item.CItem();
			costItem.ItemShowGetPath = true;
			costItem.ItemId = this.m_nConsumItemId;
			this.m_CostItem.ChangeItem(costItem);
			this.m_CostItem.m_ShowGetPath = true;
		}
		// UpdateSize comes after SetLabel on the summary because it reads that label's height.
		this.UpdateCost();
		this.UpdateSize();
	}
	private void UpdateSize()
	{
		// Integer division: a height of 69 gives 3 lines and an offset of 46, so a first fill
		// moves the cost row and buy button down 46 and grows the background by 46, recentring it
		// at half its new height; a later fill with height 23 gives offset 0 and moves them back
		// up 46.
		int lineCount = this.m_ItemSummary.height / 23;
		// Only the change from the previously applied offset is added, so repeated calls do not
		// accumulate.
		int heightChange = (lineCount - 1) * 23 - this.m_nSizeOffset;
		this.m_nSizeOffset = (lineCount - 1) * 23;
		this.m_CostObj.transform.localPosition += new Vector3(0f, (float)(-heightChange), 0f);
		this.m_BuyBtn.transform.localPosition += new Vector3(0f, (float)(-heightChange), 0f);
		this.m_BgIcon.height += heightChange;
		this.m_BgIcon.transform.localPosition = new Vector3(0f, (float)(this.m_BgIcon.height / 2), 0f);
	}
	private void UpdateCost()
	{
		this.m_CostCount.text = this.m_nCount.ToString();
		this.m_CostPrice.text = (this.m_nPrice * this.m_nCount).ToString();
		long ownedAmount = 0L;
		if (this.m_ConsumMoneyType >= 0)
		{
			// For money type 21 the amount of money type 1 is added, so both count toward the
			// price.
			long moneyByType = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(1);
			ownedAmount = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(this.m_ConsumMoneyType);
			if (this.m_ConsumMoneyType == 21)
			{
				ownedAmount += moneyByType;
			}
		}
		else if (this.m_ShopType == 3)
		{
			// Shop type 3 is reached only when the money type is negative, and reads the owned
			// count from mission data.
			ownedAmount = (long)GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Shop_BattleHonour);
		}
		else
		{
			ownedAmount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.m_nConsumItemId);
		}
		// Reaching the total exactly counts as enough.
		if (ownedAmount >= (long)(this.m_nPrice * this.m_nCount))
		{
			this.m_NoBuyBtn.SetActive(false);
			this.m_CostPrice.color = ixlavo.hotfix.Utils.GetColorByString("E3D589");
		}
		else
		{
			this.m_NoBuyBtn.SetActive(true);
			this.m_CostPrice.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
		}
	}
	private void GetPopItemUserLimit(Tab_CommonItem select_item, UILabel vLabel)
	{
		string limitText = StrDictionary.GetClientDictionaryString("#{1671031}", new object[0]);
		// A level requirement above 1 wins over an advance requirement; when neither is above 1
		// the default text is used and the label colour stays as the previous item left it.
		if (select_item.MinLevelRequire > 1)
		{
			limitText = ixlavo.hotfix.Utils.GetLvlString(select_item.MinLevelRequire, true) + StrDictionary.GetClientDictionaryString("#{1669144}", new object[0]);
			if (GameManager.gameManager.PlayerDataPool.AttrData.Level < select_item.MinLevelRequire)
			{
				vLabel.color = Color.red;
			}
			else
			{
				vLabel.color = Color.white;
			}
		}
		else if (select_item.MinAdvRequire > 1)
		{
			// If the advance row is missing the default text stays, but the colour test still
			// compares against MinAdvRequire.
			Tab_AdvancedBase dataById = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(select_item.MinAdvRequire);
			if (dataById != null)
			{
				limitText = dataById.Name;
			}
			if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID < select_item.MinAdvRequire)
			{
				vLabel.color = Color.red;
			}
			else
			{
				vLabel.color = Color.white;
			}
		}
		vLabel.text = limitText;
	}
	private string GetPopItemSummaryContent(Tab_CommonItem select_item)
	{
		// Swaps one colour tag for another and turns both "#r" and the two-character sequence
		// backslash-n into real line breaks.
		return select_item.Tips.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n");
	}
	private void ChoseNumBoard(int nNum)
	{
		if (this.m_NoBuyBtn == null)
		{
			return;
		}
		this.m_nCount = nNum;
		// Only the upper end is clamped here: with a maximum of 5 a choice of 8 becomes 5, and
		// there is no lower clamp.
		if (this.m_nCount >= this.m_nCountMax)
		{
			this.m_nCount = this.m_nCountMax;
		}
		this.UpdateCost();
	}
	public void ShowNumBoard()
	{
		NumBoardUI numBoardUI = base.CheckAndAddComp<NumBoardUI>(this.m_NumBoard, true, null);
		this.m_NumBoard.SetActive(true);
		if (numBoardUI != null)
		{
			numBoardUI.mLabel = this.m_CostCount;
			numBoardUI.Num = this.m_nCount;
			// The board is given a range of 1 to 999 regardless of m_nCountMax; a value that comes
			// back through ChoseNumBoard is clamped there.
			numBoardUI.SetMaxMinNum(999, 1);
		}
	}
	public void AddBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// At the maximum a tip is shown and the count stays unchanged.
		if (this.m_nCount >= this.m_nCountMax)
		{
			MessageTipManager.ShowTips(1669152, new object[0]);
			return;
		}
		this.m_nCount++;
		this.UpdateCost();
	}
	public void SubBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		if (this.m_nCount <= 1)
		{
			MessageTipManager.ShowTips(1669153, new object[0]);
			return;
		}
		this.m_nCount--;
		this.UpdateCost();
	}
	public void CloseBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.CloseUI(456, true, false, null, new object[0]);
	}
	public void BuyBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// Types 1 and 2 differ only in TimeLimitActivityId; any other shop type, including 3,
		// sends nothing and leaves the popup open.
		if (this.m_ShopType == 1)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask cG_TimeLimitActivity_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
			cG_TimeLimitActivity_Ask.TimeLimitActivityId = 8;
			cG_TimeLimitActivity_Ask.SelectIndex = this.m_nId;
			cG_TimeLimitActivity_Ask.BuyNum = this.m_nCount;
			NetworkSystem.Instance.SendMessage(cG_TimeLimitActivity_Ask);
			UIManager.CloseUI(456, true, false, null, new object[0]);
		}
		else if (this.m_ShopType == 2)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask cG_TimeLimitActivity_Ask2 = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
			cG_TimeLimitActivity_Ask2.TimeLimitActivityId = 24;
			cG_TimeLimitActivity_Ask2.SelectIndex = this.m_nId;
			cG_TimeLimitActivity_Ask2.BuyNum = this.m_nCount;
			NetworkSystem.Instance.SendMessage(cG_TimeLimitActivity_Ask2);
			UIManager.CloseUI(456, true, false, null, new object[0]);
		}
	}
}
