/*
 * Drives a single-column shop panel. It builds a column of shop-type buttons from the shop class
 * table and asks the server for the goods of the selected type. It then lists the returned goods
 * and lets the player pick one, set a quantity with plus/minus or an on-screen keypad, and send a
 * buy request. Server replies and keypad presses arrive as CEventManager events, which are
 * subscribed while the panel's root object is enabled. The selected good is tracked through shared
 * fields: mBuyItemId/shopInfo, LimitCountNum/HaveEnoughItemToBuy for stock, PayItemNum for
 * quantity, and OnePayGold/BuyItemMoneyType for price. OnClickNormalItem must run before the
 * quantity and buy handlers, because they act only once HaveClickedBuyItem is set and they read
 * the price it computed.
 */
using Games.GlobeDefine;
using Shark;
using static Shark.GC_DispatchEventList;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Derives from ComponentBase, which supplies rootObj and the Awake/Dispose hooks overridden below.
/// </summary>
public class ShopJiFenOnlyPanel : ComponentBase
{
	/// <summary>
	/// Copy of the goods list last shown. OnClickNormalItem looks the clicked good up here, and
	/// ShowBoughtItem writes the new stock back into it.
	/// </summary>
	private List<ShopGoodsInfo> mListShopInfo = new List<ShopGoodsInfo>();

	/// <summary>
	/// Currency of the selected good, copied from its MoneyType. It is -1 until a good has been
	/// picked, and OnClickPlusMoneyBtn and GetLostBaseMoneyType treat -1 as no currency.
	/// </summary>
	private int BuyItemMoneyType = -1;

	/// <summary>
	/// Stock counts above this threshold are displayed, and entered on the keypad, as if the good
	/// had no limit.
	/// </summary>
	private const int ShopCountLimit = 900000;

	/// <summary>
	/// Remaining stock of the selected good: -1 means no limit, 0 means sold out, and any other
	/// value caps PayItemNum. The -2 only holds before any good has been picked.
	/// </summary>
	private int LimitCountNum = -2;

	/// <summary>
	/// Lets Start build the default shop; the external open paths clear it so a later Start does
	/// not reset their selection.
	/// </summary>
	private bool HaveStart = true;

	private const int ShopKeyBoardMaxNum = 99;

	/// <summary>
	/// Icon atlases indexed by the item table's IconAtlasName minus one; out-of-range indexes fall
	/// back to the first atlas.
	/// </summary>
	public UIAtlas[] m_Atlas;

	public GameObject m_ShopBuy;

	/// <summary>
	/// Currently highlighted shop-type button; clicking it again sends no new request.
	/// </summary>
	private GameObject mLastClickedBtn;

	public GameObject m_GridType;

	public GameObject m_ShopType;

	public GameObject m_GridItem;

	public GameObject m_ShopItem;

	public GameObject m_Item;

	public GameObject m_Default;

	public GameObject m_Money;

	public GameObject m_BuyKeyBoard;

	public GameObject m_BuyKeyBoardPref;

	/// <summary>
	/// Keypad instance created by BuyNumInputButton. Non-null means one is already open, so a
	/// second press adds none.
	/// </summary>
	private GameObject mbuyKeyBoard;

	public GameObject m_BuyInputNum;

	public GameObject m_ShopRefresh;

	public GameObject m_MoneyTypeExplain;

	/// <summary>
	/// Unit price after discount, set by SetMoneyLabel and reused by SetMoneyLabelEasy for every
	/// quantity change.
	/// </summary>
	private int OnePayGold;

	/// <summary>
	/// Quantity to buy. It starts at 1 on a new selection, or at 0 when the good is sold out.
	/// </summary>
	private int PayItemNum;

	/// <summary>
	/// Id of the selected shop type, parsed from the button's name and sent with goods and refresh
	/// requests.
	/// </summary>
	private int mShopTypeId;

	/// <summary>
	/// Whether the balance in BuyItemMoneyType covers OnePayGold * PayItemNum; this decides whether
	/// OnClickBuyButton sends the request.
	/// </summary>
	private bool HaveEnoughMoney1;

	private ShopGoodsInfo shopInfo;

	/// <summary>
	/// GoodsId of the selected entry, parsed from the item object's name.
	/// </summary>
	private int mBuyItemId;

	/// <summary>
	/// Item id to preselect after an external jump, matched against each entry's ItemId label once
	/// the goods arrive.
	/// </summary>
	private int ExItemId = -1;

	/// <summary>
	/// Item object currently selected in the goods grid; a second click on it raises the quantity
	/// instead of reselecting.
	/// </summary>
	private GameObject lastOpenClickTypeButton3;

	private bool OpenType1Click;

	private bool HaveClickedBuyItem;

	private bool HaveEnoughItemToBuy;

	/// <summary>
	/// Money store from the player data pool, captured in Awake and read by all balance getters.
	/// </summary>
	private PlayerData.MONEY m_money;

	private int m_bindMoney;

	private int m_UnbindMoney;

	private int m_yuanbaoMoney;

	private int m_arenaMoney;

	private int m_cardScoreMoney;

	private Tab_ShopType shoptype;

	/// <summary>
	/// Set by OnExShopBuy so the next goods list selects ExItemId instead of the first entry;
	/// cleared once that entry is found.
	/// </summary>
	private bool ExHaveStart;

	public GameObject m_NormalShopBuy;

	/// <summary>
	/// Digits typed so far on the keypad; null makes the next digit start a new number.
	/// </summary>
	private string mbuyNumInput;

	public GameObject m_GoldItem;

	public GameObject m_ParentForGoldItem;

	/// <summary>
	/// GoodsId divided by this value gives the Tab_ShopType id, the same division
	/// SetNormalItemDetail performs.
	/// </summary>
	private const int SHOP_TYPE_MOD = 1000000;

	/// <summary>
	/// m_money is captured first because the balance getters read it. HandleOnEnable is called
	/// directly with the root's own name so the panel handlers are live at once. Then the default
	/// view is built, and the enable/disable broadcasts are subscribed for later toggles.
	/// </summary>
	public override void Awake()
	{
		m_money = GameManager.gameManager.PlayerDataPool.Money;
		HandleOnEnable(base.rootObj.name);
		Start();
		CEventManager.Instance.RegisterEvent<string>(EEventType.ComopnentEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ComopnentDisable, HandleOnDisable);
	}

	/// <summary>
	/// Reacts only when the broadcast name matches this panel's root. HandleOnDisable removes
	/// exactly the same list, so a handler added here must also be removed there.
	/// </summary>
	private void HandleOnEnable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.RegisterEvent<List<ShopGoodsInfo>>(EEventType.GC_ShowShopGoods, InitShopInfo);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ShopBuyToPanel, OnExShopBuy);
			CEventManager.Instance.RegisterEvent<bool, int, int, int>(EEventType.ShowBoughtItem, ShowBoughtItem);
			CEventManager.Instance.RegisterEvent<int>(EEventType.SetBuyMoneyLabelByType, SetBuyMoneyLabelByType);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ShopShowRefreshResult, ShowRefreshResult);
			CEventManager.Instance.RegisterEvent<int>(EEventType.ExShopOpen, OnExShopOpen);
			CEventManager.Instance.RegisterEvent<int, EKeyBoardType>(EEventType.ClickKeyBoardNum, GetBuyKeyBoardNum);
			CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.DeleteKeyBoardNum, BuyKeyBoardBack);
			CEventManager.Instance.RegisterEvent<EKeyBoardType>(EEventType.SubmitKeyBoardNum, BuyKeyBoardSubmit);
		}
	}

	private void HandleOnDisable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent<List<ShopGoodsInfo>>(EEventType.GC_ShowShopGoods, InitShopInfo);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ShopBuyToPanel, OnExShopBuy);
			CEventManager.Instance.UnRegisterEvent<bool, int, int, int>(EEventType.ShowBoughtItem, ShowBoughtItem);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.SetBuyMoneyLabelByType, SetBuyMoneyLabelByType);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ShopShowRefreshResult, ShowRefreshResult);
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ExShopOpen, OnExShopOpen);
			CEventManager.Instance.UnRegisterEvent<int, EKeyBoardType>(EEventType.ClickKeyBoardNum, GetBuyKeyBoardNum);
			CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.DeleteKeyBoardNum, BuyKeyBoardBack);
			CEventManager.Instance.UnRegisterEvent<EKeyBoardType>(EEventType.SubmitKeyBoardNum, BuyKeyBoardSubmit);
		}
	}

	/// <summary>
	/// Builds the type buttons of shop class 3 (Init adds one to its argument 2) and selects the
	/// first button, which sends the first goods request.
	/// </summary>
	private void Start()
	{
		if (HaveStart)
		{
			Init(2, byHandClickBtn: true);
			OnClickShopTypeBtn(m_GridType.transform.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// Wired as the onClick of each type button. mLastClickedBtn is updated only after
	/// SetClickedShopTypeBtn, so that method can still unhighlight the previous button.
	/// </summary>
	public void OnClickShopTypeBtn(GameObject go)
	{
		if (mLastClickedBtn != go)
		{
			SetClickedShopTypeBtn(go);
			SendRequestShopItemsMsg();
			mLastClickedBtn = go;
		}
	}

	/// <summary>
	/// The button's name must be an integer, since LoadTypeBtnPre names it after its type id;
	/// int.Parse throws otherwise.
	/// </summary>
	private void SetClickedShopTypeBtn(GameObject go)
	{
		if (mLastClickedBtn != null)
		{
			mLastClickedBtn.transform.Find("Hover").gameObject.SetActive(value: false);
		}
		go.transform.Find("Hover").gameObject.SetActive(value: true);
		mShopTypeId = int.Parse(go.name);
	}

	/// <summary>
	/// Only sends the request; the grid is rebuilt when a GC_ShowShopGoods event reaches
	/// InitShopInfo.
	/// </summary>
	private void SendRequestShopItemsMsg()
	{
		CG_RequestShopGoods cG_RequestShopGoods = new CG_RequestShopGoods();
		cG_RequestShopGoods.ShopId = mShopTypeId;
		NetworkSystem.Instance.SendMessage(cG_RequestShopGoods);
	}

	/// <summary>
	/// Closes SopThreeTipPanel and passes AddSopThreePanelEvent as its callback.
	/// </summary>
	private void Close()
	{
		UIManager.CloseUI(UIInfo.SopThreeTipPanel, bIsNormalClosed: true, bIsUnlock: false, AddSopThreePanelEvent);
	}

	/// <summary>
	/// Fires SopFourClose before closing the related panels, and closes SopThreeTipPanel last
	/// through Close.
	/// </summary>
	public void CloseBtnOnClick()
	{
		CEventManager.Instance.FireEvent(EEventType.SopFourClose);
		UIManager.CloseUI(UIInfo.SopFourTipPanel, bIsNormalClosed: true);
		UIManager.CloseUI(UIInfo.ArenaRankStore, bIsNormalClosed: true);
		Close();
	}

	/// <summary>
	/// Runs after the close; acts only if the UI manager still reports a SopThree tip panel,
	/// toggling the tip UI and firing SopThreeClickJump.
	/// </summary>
	private void AddSopThreePanelEvent(bool mSucc, object[] mPram)
	{
		if (UIManager.Instance().HaveSopThreeTipPanel)
		{
			UIManager.Instance().CloseOrOpenTipUI(mesUI: true);
			CEventManager.Instance.FireEvent(EEventType.SopThreeClickJump);
		}
	}

	private void OnExShopBuy(int itemId)
	{
		// The argument packs two values: itemId / 10 is the Tab_CommonItem id and itemId % 10
		// picks an entry of its get-path list. For example, 123452 gives item 12345 and index 2.
		ExItemId = itemId / 10;
		int shopBaseId = 0;
		int pathBaseId = 0;
		Tab_CommonItem commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId / 10);
		if (commonItem == null)
		{
			return;
		}
		Tab_GetPathInfo pathInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(commonItem.GetPathID);
		if (pathInfo != null)
		{
			pathBaseId = pathInfo.GetPathInfoIDList[itemId % 10];
		}
		Tab_GetPathBase pathBase = DataInstance<Tab_GetPathBase>.Instance.GetDataById(pathBaseId);
		if (pathBase == null)
		{
			Debug.LogError("get pathBase error");
			return;
		}
		// ParamList[5] may override which item to preselect; -1 keeps the id taken from the
		// argument.
		if (pathBase.ParamList[5] != -1)
		{
			ExItemId = pathBase.ParamList[5];
		}
		// ParamList[4] is the shop type id, used below to find the type button named after it.
		shopBaseId = pathBase.ParamList[4];
		// For shop type 6 the buttons of shop class 5 are built; for any other type, those of
		// class 3.
		if (shopBaseId != 6)
		{
			Init(2, byHandClickBtn: true);
		}
		else
		{
			Init(4, byHandClickBtn: true);
		}
		Transform transform = m_GridType.transform.Find(shopBaseId.ToString());
		if (transform != null)
		{
			OnClickShopTypeBtn(transform.gameObject);
			// Scrolls the type list by shopBaseId - 5 rows, so type 8 gives index 3.
			MoveScrollView(shopBaseId - 5);
			// HaveStart false keeps a later Start from resetting to the default shop. ExHaveStart
			// makes InitNormalInfo select ExItemId when the goods arrive.
			HaveStart = false;
			ExHaveStart = true;
		}
		else
		{
			Debug.LogError("error");
		}
	}

	/// <summary>
	/// Same routing as OnExShopBuy, but for a shop type id given directly. ExHaveStart is not set,
	/// so the first good gets selected.
	/// </summary>
	private void OnExShopOpen(int mshopBaseId)
	{
		if (mshopBaseId != 6)
		{
			Init(2, byHandClickBtn: true);
		}
		else
		{
			Init(4, byHandClickBtn: true);
		}
		Transform transform = m_GridType.transform.Find(mshopBaseId.ToString());
		if (transform != null)
		{
			OnClickShopTypeBtn(transform.gameObject);
			MoveScrollView(mshopBaseId - 5);
			HaveStart = false;
		}
		else
		{
			Debug.LogError("error");
		}
	}

	/// <summary>
	/// Scrolls the type list so row nIndex sits at the top, treating every child as one row of
	/// cellHeight. If all rows fit, nothing moves. If the rows from nIndex on are shorter than the
	/// panel, it springs to the end. With 10 rows of 60 and a 400-high panel, nIndex 5 leaves 300
	/// &lt; 400, so it springs to 600 - 400 + clipSoftness.y. Otherwise view and clip offset are
	/// set to nIndex * cellHeight; nIndex 2 gives 120.
	/// </summary>
	private void MoveScrollView(int nIndex)
	{
		UIPanel panel = m_GridType.transform.parent.GetComponent<UIPanel>();
		UIScrollView scrollView = m_GridType.transform.parent.GetComponent<UIScrollView>();
		UIGrid grid = m_GridType.transform.GetComponent<UIGrid>();
		int childCount = m_GridType.transform.childCount;
		if ((float)childCount * grid.cellHeight <= panel.height)
		{
			return;
		}
		if ((float)(childCount - nIndex) * grid.cellHeight < panel.height)
		{
			float springY = (float)childCount * grid.cellHeight - panel.height + panel.clipSoftness.y;
			SpringPanel.Begin(scrollView.gameObject, new Vector3(0f, springY, 0f), 1000f);
		}
		else
		{
			scrollView.transform.localPosition = new Vector3(0f, (float)nIndex * grid.cellHeight, 0f);
			panel.clipOffset = new Vector2(0f, (float)(-nIndex) * grid.cellHeight);
		}
	}

	private string GetMoneyIconName(int type)
	{
		return ixlavo.hotfix.Utils.GetMoneyIcon((MONEYTYPE)type);
	}

	/// <summary>
	/// Opens a top-up panel only for currency types 0 and 2; -1 (nothing selected), 1 and any other
	/// type do nothing.
	/// </summary>
	public void OnClickPlusMoneyBtn()
	{
		switch (BuyItemMoneyType)
		{
		case -1:
		case 1:
			break;
		case 0:
			UIManager.ShowUI(UIInfo.SopFourTipPanel);
			break;
		case 2:
			UIManager.ShowUI(UIInfo.ArenaRankStore);
			break;
		}
	}

	/// <summary>
	/// Balance in moneyType minus the current total price; a negative value is the shortfall. For
	/// example, a balance of 500 against 120 × 5 gives -100.
	/// </summary>
	public long GetLostMoneyByType(int moneyType)
	{
		return GetBuyMoneyByType(moneyType) - OnePayGold * PayItemNum;
	}

	public int GetLostBaseMoneyType()
	{
		if (BuyItemMoneyType == -1)
		{
			return -1;
		}
		return BuyItemMoneyType;
	}

	/// <summary>
	/// Rebuilds the type-button column for shop class shopType + 1. Old buttons are destroyed, then
	/// one button is added per TypeIDList entry up to the first -1, which ends the list. Values
	/// below 1 leave the column unchanged.
	/// </summary>
	private void Init(int shopType, bool byHandClickBtn)
	{
		int num = shopType;
		if (num < 1)
		{
			return;
		}
		if (m_GridType.transform.childCount != 0)
		{
			NGUITools.DestroyChildren(m_GridType.transform);
		}
		Tab_ShopClass dataById = DataInstance<Tab_ShopClass>.Instance.GetDataById(num + 1);
		for (int i = 0; i < dataById.TypeIDList.Count; i++)
		{
			if (dataById.TypeIDList[i] == -1)
			{
				break;
			}
			LoadTypeBtnPre(dataById.TypeIDList[i]);
		}
		// Reposition lays out the new children and ResetPosition scrolls back to the top;
		// MoveScrollView is applied after this by the callers.
		m_GridType.transform.GetComponent<UIGrid>().Reposition();
		m_GridType.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	/// <summary>
	/// Names the button after its type id, which SetClickedShopTypeBtn parses back and the external
	/// open paths search for. Both the normal and Hover labels receive the type name.
	/// </summary>
	private void LoadTypeBtnPre(int typeId)
	{
		Tab_ShopType dataById = DataInstance<Tab_ShopType>.Instance.GetDataById(typeId);
		GameObject gameObject = NGUITools.AddChild(m_GridType, m_ShopType);
		gameObject.name = typeId.ToString();
		gameObject.transform.Find("SpriteBg/LabelType").GetComponent<UILabel>().text = dataById.Name;
		gameObject.transform.Find("Hover/LabelType").GetComponent<UILabel>().text = dataById.Name;
		UIEventListener.Get(gameObject).onClick = OnClickShopTypeBtn;
	}

	/// <summary>
	/// Handler for the goods list. Entries without a discount get 10, which SetMoneyLabel's Price *
	/// Discount / 10 turns into full price. The list is built before the currency explanation and
	/// gold button because its auto-selection sets BuyItemMoneyType, which both read.
	/// </summary>
	private void InitShopInfo(List<ShopGoodsInfo> itemList)
	{
		HaveClickedBuyItem = false;
		for (int i = 0; i < itemList.Count; i++)
		{
			if (!itemList[i].DiscountSpecified)
			{
				itemList[i].Discount = 10;
			}
		}
		InitNormalInfo(itemList);
		SetExplainMoneyType();
		if (m_ParentForGoldItem.transform.childCount != 0)
		{
			NGUITools.DestroyChildren(m_ParentForGoldItem.transform);
		}
		// The gold button is recreated for each list, so InitBtn receives the currency of the
		// newly selected good.
		NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
		m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn((MONEYTYPE)BuyItemMoneyType);
	}

	/// <summary>
	/// Names the object after GoodsId for OnClickNormalItem to parse, and writes ItemId into the
	/// ItemId label that InitNormalInfo parses when looking for ExItemId.
	/// </summary>
	private void AddNormalItemPref(GameObject pref, ShopGoodsInfo mshopGoodsInfo)
	{
		pref.transform.parent = m_GridItem.transform;
		pref.transform.localPosition = Vector3.zero;
		pref.transform.localRotation = Quaternion.identity;
		pref.transform.localScale = Vector3.one;
		pref.name = mshopGoodsInfo.GoodsId.ToString();
		pref.transform.Find("ItemId").GetComponent<UILabel>().text = mshopGoodsInfo.ItemId.ToString();
	}

	private void SetNormalItemDetail(GameObject pref, ShopGoodsInfo mshopGoodInfo)
	{
		Tab_CommonItem dataById = DataInstance<Tab_CommonItem>.Instance.GetDataById(mshopGoodInfo.ItemId);
		int atlasIndex = 0;
		UISprite iconSprite = pref.transform.Find("IconItem/ItemIcon").GetComponent<UISprite>();
		// IconAtlasName is counted from 1; 0 or a value beyond m_Atlas falls back to the first
		// atlas, and 3 picks m_Atlas[2].
		atlasIndex = dataById.IconAtlasName - 1;
		if (atlasIndex < 0 || atlasIndex >= m_Atlas.Length)
		{
			atlasIndex = 0;
		}
		UIManager.SetAtlas(iconSprite, m_Atlas[atlasIndex]);
		UIManager.SetSprite(iconSprite, dataById.Icon);
		pref.transform.Find("IconItem/UISlicedSprite").GetComponent<UISprite>().spriteName = ShopTabLogic.GetItemQualityContent(dataById.Quality);
		pref.transform.Find("LabelName").GetComponent<UILabel>().text = dataById.Name;
		pref.transform.Find("LabelMoney").GetComponent<UILabel>().text = mshopGoodInfo.Price.ToString();
		pref.transform.Find("MoneySprite").GetComponent<UISprite>().spriteName = GetMoneyIconName(mshopGoodInfo.MoneyType);
		// GoodsId / 1000000 gives the shop type id; 37000015 gives type 37. The bind marker shows
		// if that type is binding or the item itself has BindType 1.
		int key = mshopGoodInfo.GoodsId / 1000000;
		Tab_ShopType shopTypeTab = DataInstance<Tab_ShopType>.Instance.GetDataById(key);
		if (shopTypeTab != null && (shopTypeTab.IsBinding || dataById.BindType == 1))
		{
			pref.transform.Find("Bind").gameObject.SetActive(value: true);
		}
	}

	/// <summary>
	/// Values of -1 or above 900000 hide the marker and count. A count of 0 shows one sprite with
	/// the number 0. Any other count shows a second sprite with the remaining number.
	/// </summary>
	private void SetShopItemSoldOutSymble(GameObject pref, int mLimitCount)
	{
		if (mLimitCount == -1)
		{
			pref.transform.Find("SoldOut").transform.gameObject.SetActive(value: false);
			pref.transform.Find("LimitCount").GetComponent<UILabel>().text = null;
		}
		else if (mLimitCount == 0)
		{
			pref.transform.Find("SoldOut").transform.gameObject.SetActive(value: true);
			pref.transform.Find("SoldOut").transform.GetComponent<UISprite>().spriteName = "Icon_tips09";
			pref.transform.Find("LimitCount").GetComponent<UILabel>().text = mLimitCount.ToString();
		}
		else if (mLimitCount > 900000)
		{
			pref.transform.Find("SoldOut").transform.gameObject.SetActive(value: false);
			pref.transform.Find("LimitCount").GetComponent<UILabel>().text = null;
		}
		else
		{
			pref.transform.Find("SoldOut").transform.gameObject.SetActive(value: true);
			pref.transform.Find("SoldOut").transform.GetComponent<UISprite>().spriteName = "Icon_tips08";
			pref.transform.Find("LimitCount").GetComponent<UILabel>().text = mLimitCount.ToString();
		}
	}

	private void InitNormalInfo(List<ShopGoodsInfo> itemList)
	{
		if (mListShopInfo.Count != 0)
		{
			mListShopInfo.Clear();
		}
		if (m_GridItem.transform.childCount != 0)
		{
			NGUITools.DestroyChildren(m_GridItem.transform);
		}
		// For shop type 37, only goods whose ItemId hundreds digit equals MenPai / 10 are kept.
		// MenPai 30 keeps item 12345, since 12345 / 100 % 10 is 3. The loop runs backwards so
		// removals do not shift unvisited indexes.
		if (mShopTypeId == 37)
		{
			int menPaiDigit = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10;
			for (int i = itemList.Count - 1; i >= 0; i--)
			{
				if (itemList[i].ItemId / 100 % 10 != menPaiDigit)
				{
					itemList.Remove(itemList[i]);
				}
			}
		}
		// mListShopInfo receives the filtered list, the same one the grid is built from.
		mListShopInfo.AddRange(itemList);
		for (int i = 0; i < itemList.Count; i++)
		{
			GameObject itemObj = UnityEngine.Object.Instantiate(m_ShopItem);
			AddNormalItemPref(itemObj, itemList[i]);
			SetNormalItemDetail(itemObj, itemList[i]);
			SetShopItemSoldOutSymble(itemObj, itemList[i].Count);
			UIEventListener.Get(itemObj).onClick = OnClickNormalItem;
		}
		m_GridItem.GetComponent<UIGrid>().Reposition();
		m_GridItem.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		SetRefreshBtn();
		// After a jump, the entry whose ItemId label equals ExItemId is selected and scrolled into
		// view. If none matches, nothing is selected and ExHaveStart stays set for the next list.
		// Otherwise the first entry, if any, is selected.
		if (ExHaveStart)
		{
			for (int j = 0; j < m_GridItem.transform.childCount; j++)
			{
				if (int.Parse(m_GridItem.transform.GetChild(j).transform.Find("ItemId").GetComponent<UILabel>().text) == ExItemId)
				{
					GameObject itemObj = m_GridItem.transform.GetChild(j).gameObject;
					OnClickNormalItem(itemObj);
					MoveScrollViewItem(j);
					ExHaveStart = false;
					HaveClickedBuyItem = true;
					break;
				}
			}
		}
		else if (m_GridItem.transform.childCount > 0)
		{
			GameObject go = m_GridItem.transform.GetChild(0).gameObject;
			OnClickNormalItem(go);
			HaveClickedBuyItem = true;
		}
	}

	/// <summary>
	/// Reads BuyItemMoneyType, so it reflects the good just auto-selected, or the previous value
	/// when the list came back empty.
	/// </summary>
	private void SetExplainMoneyType()
	{
		m_MoneyTypeExplain.GetComponent<UISprite>().spriteName = GetMoneyIconName(BuyItemMoneyType);
		m_MoneyTypeExplain.transform.Find("Label2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{3106}", GetMoneyTypeName(BuyItemMoneyType));
	}

	/// <summary>
	/// Same arithmetic as MoveScrollView, applied to the goods grid with the item's child index;
	/// every child again counts as one row.
	/// </summary>
	private void MoveScrollViewItem(int nIndex)
	{
		UIPanel panel = m_GridItem.transform.parent.GetComponent<UIPanel>();
		UIScrollView scrollView = m_GridItem.transform.parent.GetComponent<UIScrollView>();
		UIGrid grid = m_GridItem.transform.GetComponent<UIGrid>();
		int childCount = m_GridItem.transform.childCount;
		float rowsFromIndex = childCount - nIndex;
		if (childCount * grid.cellHeight <= panel.height)
		{
			return;
		}
		if (rowsFromIndex * grid.cellHeight < panel.height)
		{
			float springY = (float)childCount * grid.cellHeight - panel.height + panel.clipSoftness.y;
			SpringPanel.Begin(scrollView.gameObject, new Vector3(0f, springY, 0f), 1000f);
		}
		else
		{
			scrollView.transform.localPosition = new Vector3(0f, (float)nIndex * grid.cellHeight, 0f);
			panel.clipOffset = new Vector2(0f, (float)(-nIndex) * grid.cellHeight);
		}
	}

	/// <summary>
	/// A ShopRefreshType of -1 hides the whole refresh area. Otherwise the hand-refresh button and
	/// its cost show only when ShopCanRefreshByHand is set.
	/// </summary>
	private void SetRefreshBtn()
	{
		if (GameManager.gameManager.PlayerDataPool.ShopRefreshType != -1)
		{
			m_ShopRefresh.gameObject.SetActive(value: true);
			if (GameManager.gameManager.PlayerDataPool.ShopCanRefreshByHand)
			{
				m_ShopRefresh.transform.Find("HandRefresh").gameObject.SetActive(value: true);
				m_ShopRefresh.transform.Find("NeedMoneyNum").gameObject.SetActive(value: true);
				SetRefreshMoney();
			}
			else
			{
				m_ShopRefresh.transform.Find("HandRefresh").gameObject.SetActive(value: false);
				m_ShopRefresh.transform.Find("NeedMoneyNum").gameObject.SetActive(value: false);
			}
		}
		else
		{
			m_ShopRefresh.gameObject.SetActive(value: false);
		}
	}

	/// <summary>
	/// The cost label gets one NGUI colour tag when the balance covers ShopRefreshByHandMoneyNum
	/// and a different one when it does not.
	/// </summary>
	private void SetRefreshMoney()
	{
		m_ShopRefresh.transform.Find("HandRefresh/NeedMoney").GetComponent<UISprite>().spriteName = GetMoneyIconName(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType);
		if (GetBuyMoneyByType(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType) >= GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum)
		{
			m_ShopRefresh.transform.Find("HandRefresh/NeedMoneyNum").GetComponent<UILabel>().text = "[ededed]" + GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum;
		}
		else
		{
			m_ShopRefresh.transform.Find("HandRefresh/NeedMoneyNum").GetComponent<UILabel>().text = "[e9191a]" + GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum;
		}
	}

	/// <summary>
	/// Checks the balance on the client before asking; refresh outcomes come back through
	/// ShowRefreshResult.
	/// </summary>
	public void OnClickRefreshBtn()
	{
		long bindMoney = GetBuyMoneyByType(GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyType);
		int refreshCost = GameManager.gameManager.PlayerDataPool.ShopRefreshByHandMoneyNum;
		if (bindMoney < refreshCost)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3105}"));
			return;
		}
		CG_ShopRefresh_Ask cG_ShopRefresh_Ask = new CG_ShopRefresh_Ask();
		cG_ShopRefresh_Ask.ShopTypeId = mShopTypeId;
		NetworkSystem.Instance.SendMessage(cG_ShopRefresh_Ask);
	}

	/// <summary>
	/// Maps result codes 0 to 4 to tips; any other code shows nothing.
	/// </summary>
	public void ShowRefreshResult(int result)
	{
		if (result == 0)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3200}"));
		}
		else if (result == 1)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3109}"));
		}
		else if (result == 2)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3103}"));
		}
		else if (result == 3)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3110}"));
		}
		else if (result == 4)
		{
			CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3111}"));
		}
	}

	/// <summary>
	/// Linear search by GoodsId. When no entry matches, shopInfo, LimitCountNum and
	/// BuyItemMoneyType keep their previous values.
	/// </summary>
	private void GetShopGoodInfo()
	{
		for (int i = 0; i < mListShopInfo.Count; i++)
		{
			if (mListShopInfo[i].GoodsId == mBuyItemId)
			{
				shopInfo = mListShopInfo[i];
				LimitCountNum = shopInfo.Count;
				BuyItemMoneyType = shopInfo.MoneyType;
				break;
			}
		}
	}

	/// <summary>
	/// Only a stock of 0 blocks buying; -1 and any positive count allow it.
	/// </summary>
	private void SetLimitState()
	{
		if (LimitCountNum == 0)
		{
			HaveEnoughItemToBuy = false;
		}
		else
		{
			HaveEnoughItemToBuy = true;
		}
	}

	/// <summary>
	/// Moves the SpriteHover highlight; the caller updates lastOpenClickTypeButton3 afterwards.
	/// </summary>
	private void SetClickedShopItemBGState(GameObject go)
	{
		if (lastOpenClickTypeButton3 != null)
		{
			lastOpenClickTypeButton3.transform.Find("SpriteHover").gameObject.SetActive(value: false);
		}
		go.transform.Find("SpriteHover").gameObject.SetActive(value: true);
	}

	private void SetShopItemDesc()
	{
		int itemId = shopInfo.ItemId;
		Tab_CommonItem dataById = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
		m_Item.transform.Find("LabelName").GetComponent<UILabel>().text = dataById.Name;
		string itemDesc = dataById.Tips;
		m_Item.transform.Find("LabelDescribe/LabelDescribe").GetComponent<UILabel>().text = GetPopItemSummaryContent(itemDesc);
	}

	/// <summary>
	/// Turns both "#r" and literal backslash-n sequences in table text into line breaks.
	/// </summary>
	private string GetPopItemSummaryContent(string itemDesc)
	{
		return itemDesc.Replace("#r", "\n").Replace("\\n", "\n");
	}

	/// <summary>
	/// The first click on an entry selects it: quantity becomes 1 (0 if sold out), the buy side
	/// switches from Default to Item, and SetMoneyLabel computes the unit price. A further click on
	/// the same entry acts like the plus button.
	/// </summary>
	public void OnClickNormalItem(GameObject go)
	{
		mBuyItemId = int.Parse(go.name);
		GetShopGoodInfo();
		// shopInfo stays null until some entry has matched in GetShopGoodInfo.
		if (shopInfo == null)
		{
			Debug.LogError("Error");
			return;
		}
		if (!m_Item.gameObject.activeSelf)
		{
			m_Item.gameObject.SetActive(value: true);
		}
		HaveClickedBuyItem = true;
		SetLimitState();
		DataInstance<Tab_ShopItem>.Instance.GetDataById(mBuyItemId);
		if (lastOpenClickTypeButton3 != go)
		{
			if (HaveClickedBuyItem && HaveEnoughItemToBuy)
			{
				PayItemNum = 1;
			}
			else
			{
				PayItemNum = 0;
			}
			SetClickedShopItemBGState(go);
			if (m_ShopBuy.transform.Find("Default").transform.gameObject.activeSelf)
			{
				m_ShopBuy.transform.Find("Default").transform.gameObject.SetActive(value: false);
				m_ShopBuy.transform.Find("Item").transform.gameObject.SetActive(value: true);
			}
			SetShopItemDesc();
			SetMoneyLabel();
			lastOpenClickTypeButton3 = go;
		}
		else if (HaveClickedBuyItem)
		{
			if (!HaveEnoughItemToBuy)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3102}"));
			}
			else if ((LimitCountNum == -1 && PayItemNum < 99) || (LimitCountNum > 0 && PayItemNum < LimitCountNum))
			{
				PayItemNum++;
				SetMoneyLabelEasy();
			}
		}
	}

	/// <summary>
	/// Returns null for any currency not listed.
	/// </summary>
	private string GetMoneyTypeName(int moneyType)
	{
		string result = null;
		switch ((MONEYTYPE)moneyType)
		{
		case MONEYTYPE.GM:
			result = StrDictionary.GetClientDictionaryString("#{1930}");
			break;
		case MONEYTYPE.TICKET:
			result = StrDictionary.GetClientDictionaryString("#{11310}");
			break;
		case MONEYTYPE.EXTRA:
			result = StrDictionary.GetClientDictionaryString("#{1929}");
			break;
		case MONEYTYPE.PVPPOINT:
			result = StrDictionary.GetClientDictionaryString("#{1923}");
			break;
		case MONEYTYPE.TEAM:
			result = StrDictionary.GetClientDictionaryString("#{1924}");
			break;
		case MONEYTYPE.CARDSCORE:
			result = StrDictionary.GetClientDictionaryString("#{1925}");
			break;
		case MONEYTYPE.CHIVALROUS:
			result = StrDictionary.GetClientDictionaryString("#{1928}");
			break;
		case MONEYTYPE.STAMINA:
			result = StrDictionary.GetClientDictionaryString("#{1922}");
			break;
		case MONEYTYPE.GUILD:
			result = StrDictionary.GetClientDictionaryString("#{1927}");
			break;
		case MONEYTYPE.ZHENMOHAO:
			result = StrDictionary.GetClientDictionaryString("#{11319}");
			break;
		}
		return result;
	}

	/// <summary>
	/// Full refresh after a new selection. It recomputes OnePayGold with integer division: price
	/// 150 at discount 8 gives 120, and 155 at 7 gives 108. It then colours the total against the
	/// balance, sets the price icon and fills the balance row.
	/// </summary>
	private void SetMoneyLabel()
	{
		m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
		OnePayGold = shopInfo.Price * shopInfo.Discount / 10;
		string goldColor = null;
		if (OnePayGold * PayItemNum > GetBuyMoneyByType(BuyItemMoneyType))
		{
			HaveEnoughMoney1 = false;
			goldColor = ColorManager.UINeedGoldColor[1];
		}
		else
		{
			HaveEnoughMoney1 = true;
			goldColor = ColorManager.UINeedGoldColor[0];
		}
		m_Money.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>().text = goldColor + OnePayGold * PayItemNum;
		if (!m_Money.transform.Find("NeedGold/GoldIcon").gameObject.activeSelf)
		{
			m_Money.transform.Find("NeedGold/GoldIcon").gameObject.SetActive(value: true);
		}
		m_Money.transform.Find("NeedGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(BuyItemMoneyType);
		SetBuyMoneyByType(BuyItemMoneyType);
	}

	/// <summary>
	/// Quantity-only refresh. It reuses OnePayGold and leaves the icons alone, so SetMoneyLabel
	/// must already have run for the current good.
	/// </summary>
	private void SetMoneyLabelEasy()
	{
		m_Money.transform.Find("Amount/UIInput/LabelNum").GetComponent<UILabel>().text = PayItemNum.ToString();
		string goldColor = null;
		if (OnePayGold * PayItemNum > GetBuyMoneyByType(BuyItemMoneyType))
		{
			goldColor = ColorManager.UINeedGoldColor[1];
			HaveEnoughMoney1 = false;
		}
		else
		{
			goldColor = ColorManager.UINeedGoldColor[0];
			HaveEnoughMoney1 = true;
		}
		m_Money.transform.Find("NeedGold/GoldNumTxt").GetComponent<UILabel>().text = goldColor + OnePayGold * PayItemNum;
	}

	/// <summary>
	/// Clearing mbuyNumInput makes the next keypad digit start a new number.
	/// </summary>
	public void BuyKeyBoardMashOnClick()
	{
		mbuyNumInput = null;
	}

	/// <summary>
	/// Applies the same limits as a repeated click on the selected item.
	/// </summary>
	public void OnclickPlusButton()
	{
		if (HaveClickedBuyItem)
		{
			if (!HaveEnoughItemToBuy)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3102}"));
			}
			else if ((LimitCountNum == -1 && PayItemNum < 99) || (LimitCountNum > 0 && PayItemNum < LimitCountNum))
			{
				PayItemNum++;
				SetMoneyLabelEasy();
			}
		}
	}

	/// <summary>
	/// Keeps the quantity at 1 or more; at 0 (sold out) nothing changes.
	/// </summary>
	public void OnClickMinusButton()
	{
		if (HaveClickedBuyItem)
		{
			if (PayItemNum == 1)
			{
				Debug.Log("only have one item");
			}
			else if (PayItemNum > 1)
			{
				PayItemNum--;
				SetMoneyLabelEasy();
			}
		}
	}

	/// <summary>
	/// Opens the keypad only after a good is selected and only if none is open. It is tagged
	/// BuyPathNum so its events pass the type checks in the handlers below.
	/// </summary>
	public void BuyNumInputButton(GameObject go)
	{
		if (HaveClickedBuyItem && !(mbuyKeyBoard != null))
		{
			mbuyKeyBoard = NGUITools.AddChild(m_BuyKeyBoard, m_BuyKeyBoardPref);
			this.CheckAndAddComp<ShopKeyBoardUI>(mbuyKeyBoard).keyBoardType = EKeyBoardType.BuyPathNum;
		}
	}

	/// <summary>
	/// Handles only keypad type value 0. It appends the digit to mbuyNumInput, turns 0 into 1 and
	/// clamps the result. With no limit (-1 or above 900000) the cap is 99; otherwise it is
	/// LimitCountNum, so typing 1, 5, 0 on a 120-stock good gives 120. The clamped value is written
	/// back so the next digit appends to it.
	/// </summary>
	public void GetBuyKeyBoardNum(int clickedKeyNum, EKeyBoardType keyBoardType)
	{
		if (keyBoardType != 0)
		{
			return;
		}
		string keyText = clickedKeyNum.ToString();
		string inputText = mbuyNumInput + keyText;
		if (int.Parse(inputText) == 0)
		{
			inputText = "1";
		}
		int inputNum = int.Parse(inputText);
		if (LimitCountNum == -1 || LimitCountNum > 900000)
		{
			if (inputNum <= 99)
			{
				PayItemNum = inputNum;
			}
			else
			{
				PayItemNum = 99;
			}
		}
		else if (LimitCountNum >= 0)
		{
			if (inputNum <= LimitCountNum)
			{
				PayItemNum = inputNum;
			}
			else
			{
				PayItemNum = LimitCountNum;
			}
		}
		mbuyNumInput = PayItemNum.ToString();
		SetMoneyLabelEasy();
	}

	/// <summary>
	/// Backspace drops the last digit of the shown quantity by integer division, so 125 becomes 12.
	/// Reaching 0 resets to 1 and clears mbuyNumInput so the next digit starts fresh. A limit of -1
	/// caps at 99; any non-negative limit caps at LimitCountNum.
	/// </summary>
	public void BuyKeyBoardBack(EKeyBoardType keyBoardType)
	{
		if (keyBoardType != 0)
		{
			return;
		}
		string inputText = m_BuyInputNum.transform.Find("LabelNum").GetComponent<UILabel>().text;
		inputText = (int.Parse(inputText) / 10).ToString();
		if (int.Parse(inputText) == 0)
		{
			inputText = "1";
			mbuyNumInput = null;
		}
		int inputNum = int.Parse(inputText);
		if (LimitCountNum == -1)
		{
			if (inputNum <= 99)
			{
				PayItemNum = inputNum;
			}
			else
			{
				PayItemNum = 99;
			}
		}
		if (LimitCountNum >= 0)
		{
			if (inputNum <= LimitCountNum)
			{
				PayItemNum = inputNum;
			}
			else
			{
				PayItemNum = LimitCountNum;
			}
		}
		// Only an entry in progress is rewritten; after a reset to 1 it stays null.
		if (mbuyNumInput != null)
		{
			mbuyNumInput = PayItemNum.ToString();
		}
		SetMoneyLabelEasy();
	}

	/// <summary>
	/// Closes the keypad. The quantity was already applied on each digit, so nothing else needs
	/// committing.
	/// </summary>
	public void BuyKeyBoardSubmit(EKeyBoardType keyBoardType)
	{
		if (keyBoardType == EKeyBoardType.BuyPathNum)
		{
			if (mbuyKeyBoard != null)
			{
				NGUITools.Destroy(mbuyKeyBoard);
				mbuyKeyBoard = null;
			}
			mbuyNumInput = null;
		}
	}

	/// <summary>
	/// Checks run in this order: stock, VIP level, then balance. With enough money it sends
	/// shopItemId and shopItemNum. When short, currency types 2 and 0 open ArenaBuyTips, and any
	/// other type shows a not-enough tip. The server's answer arrives in ShowBoughtItem.
	/// </summary>
	public void OnClickBuyButton()
	{
		if (HaveClickedBuyItem)
		{
			if (!HaveEnoughItemToBuy)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3102}"));
				return;
			}
			CG_ShopBuy_Ask cG_ShopBuy_Ask = new CG_ShopBuy_Ask();
			cG_ShopBuy_Ask.shopItemId = mBuyItemId;
			cG_ShopBuy_Ask.shopItemNum = PayItemNum;
			if (shopInfo.VipLvl > GameManager.gameManager.PlayerDataPool.VipLvl)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3112}"));
			}
			else if (HaveEnoughMoney1)
			{
				NetworkSystem.Instance.SendMessage(cG_ShopBuy_Ask);
			}
			else if (BuyItemMoneyType == 2)
			{
				UIManager.ShowUI(UIInfo.ArenaBuyTips, SetShopBuyEvent, 2, 2);
			}
			else if (BuyItemMoneyType == 0)
			{
				UIManager.ShowUI(UIInfo.ArenaBuyTips, SetShopBuyEvent, 0, 0);
			}
			else
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, GetMoneyTypeName(BuyItemMoneyType) + StrDictionary.GetClientDictionaryString("#{1669274}"));
			}
		}
	}

	private void SetShopBuyEvent(bool mSync, object[] mPram)
	{
	}

	/// <summary>
	/// When the chosen base currency matches the good's currency, HaveEnoughMoney1 is forced true
	/// before retrying. The retry then skips the balance branch and sends the request if stock and
	/// VIP level pass.
	/// </summary>
	public void OnclickMoneyTypeButton(int mType, int baseMoneyType)
	{
		if (baseMoneyType == BuyItemMoneyType)
		{
			HaveEnoughMoney1 = true;
		}
		OnClickBuyButton();
	}

	/// <summary>
	/// Failure codes 88, 90 and 39 only show a tip and return. Every success, and any other failure
	/// (including 136 after its tip), refreshes the balance and applies num as the new remaining
	/// stock of the selected good.
	/// </summary>
	public void ShowBoughtItem(bool mSucc, int bResult, int id, int num)
	{
		if (!mSucc)
		{
			if (bResult == 88)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, GetMoneyTypeName(BuyItemMoneyType) + StrDictionary.GetClientDictionaryString("#{1669274}"));
				return;
			}
			if (bResult == 90)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{3102}"));
				return;
			}
			if (bResult == 39)
			{
				CEventManager.Instance.FireEvent(EEventType.ShowTip, StrDictionary.GetClientDictionaryString("#{11636}"));
				return;
			}
			if (bResult == 136)
			{
				MessageTipManager.ShowTips(3115);
			}
		}
		else
		{
			MessageTipManager.ShowTips(3117);
		}
		SetBuyMoneyLabelByType(BuyItemMoneyType);
		LimitCountNum = num;
		if (LimitCountNum == 0)
		{
			HaveEnoughItemToBuy = false;
		}
		// Updates the marker on the selected grid item and the stored Count, so reselecting it
		// reads the new stock.
		SetShopItemSoldOutSymble(lastOpenClickTypeButton3, num);
		for (int i = 0; i < mListShopInfo.Count; i++)
		{
			if (mListShopInfo[i].GoodsId == mBuyItemId)
			{
				mListShopInfo[i].Count = LimitCountNum;
				break;
			}
		}
		// A new stock below the chosen quantity lowers it; num 0 gives 0 and -1 leaves it
		// unchanged.
		if (LimitCountNum != -1 && LimitCountNum < PayItemNum)
		{
			PayItemNum = LimitCountNum;
		}
		SetMoneyLabelEasy();
		SetShopItemDesc();
	}

	/// <summary>
	/// Maps the numeric currency type to the matching balance; type 42 always reads 0, and any
	/// unlisted type falls back to card score. The result is long because the unbound money getter
	/// returns long.
	/// </summary>
	public long GetBuyMoneyByType(int type)
	{
		long result = 0L;
		switch (type)
		{
		case 0:
			result = GetUnBindMoney();
			break;
		case 1:
			result = GetYuanbaoMoney();
			break;
		case 2:
			result = GetBindMoney();
			break;
		case 5:
			result = GetArenaMoney();
			break;
		case 8:
			result = GetCardScoreMoney();
			break;
		case 6:
			result = GetPvpMoney();
			break;
		case 42:
			result = GetTypeCountMoney();
			break;
		case 20:
			result = GetChivalrousMoney();
			break;
		case 7:
			result = GetTeamMoney();
			break;
		case 4:
			result = GetViTalityMoney();
			break;
		case 3:
			result = GetSenseMoney();
			break;
		case 9:
			result = GetGuildMoney();
			break;
		default:
			result = GetCardScoreMoney();
			break;
		}
		return result;
	}

	public int GetBindMoney()
	{
		return m_money.GetMoney_BindMoney();
	}

	public long GetUnBindMoney()
	{
		return m_money.GetMoney_Money();
	}

	public int GetYuanbaoMoney()
	{
		return m_money.GetMoney_YuanBao();
	}

	public int GetArenaMoney()
	{
		return m_money.GetMoney_Arena();
	}

	public int GetPvpMoney()
	{
		return m_money.GetMoney_Pvp();
	}

	/// <summary>
	/// Always returns 0.
	/// </summary>
	public int GetTypeCountMoney()
	{
		return 0;
	}

	public int GetChivalrousMoney()
	{
		return m_money.GetMoney_Chivalrous();
	}

	public int GetTeamMoney()
	{
		return m_money.GetMoney_TeamMoney();
	}

	public int GetViTalityMoney()
	{
		return m_money.GetMoney_Vitality();
	}

	public int GetSenseMoney()
	{
		return m_money.GetMoney_Sense();
	}

	public int GetGuildMoney()
	{
		return m_money.GetMoney_GuildContribution();
	}

	public int GetCardScoreMoney()
	{
		return m_money.GetMoney_CardScore();
	}

	/// <summary>
	/// Handler for SetBuyMoneyLabelByType, ignored until a good is selected. It recolours the total
	/// against the new balance and updates the balance row for type.
	/// </summary>
	private void SetBuyMoneyLabelByType(int type)
	{
		if (HaveClickedBuyItem)
		{
			SetMoneyLabelEasy();
			SetBuyMoneyByType(type);
		}
	}

	public void SetBuyMoneyByType(int type)
	{
		SetBuyMoney(type);
	}

	/// <summary>
	/// Shows the balance in moneyType and its icon in the HaveGold row, enabling the icon first if
	/// it is hidden.
	/// </summary>
	public void SetBuyMoney(int moneyType)
	{
		long buyMoneyByType = GetBuyMoneyByType(moneyType);
		if (!m_Money.transform.Find("HaveGold/GoldIcon").gameObject.activeSelf)
		{
			m_Money.transform.Find("HaveGold/GoldIcon").gameObject.SetActive(value: true);
		}
		m_Money.transform.Find("HaveGold/GoldNumTxt").GetComponent<UILabel>().text = buyMoneyByType.ToString();
		m_Money.transform.Find("HaveGold/GoldIcon").GetComponent<UISprite>().spriteName = GetMoneyIconName(moneyType);
	}

	/// <summary>
	/// Builds a dictionary key for the help title from the current currency; only five currencies
	/// have a number assigned.
	/// </summary>
	private string GetTitle()
	{
		string arg = "";
		switch ((MONEYTYPE)BuyItemMoneyType)
		{
		case MONEYTYPE.CARDSCORE:
			arg = "1925";
			break;
		case MONEYTYPE.GUILD:
			arg = "1922";
			break;
		case MONEYTYPE.TEAM:
			arg = "1924";
			break;
		case MONEYTYPE.PVPPOINT:
			arg = "1923";
			break;
		case MONEYTYPE.CHIVALROUS:
			arg = "1926";
			break;
		}
		return "#{" + arg + "}";
	}

	/// <summary>
	/// Builds the help-content key for the current currency, using the same five currencies as
	/// GetTitle.
	/// </summary>
	private string GetContent()
	{
		string arg = "";
		switch ((MONEYTYPE)BuyItemMoneyType)
		{
		case MONEYTYPE.CARDSCORE:
			arg = "1908";
			break;
		case MONEYTYPE.GUILD:
			arg = "1905";
			break;
		case MONEYTYPE.TEAM:
			arg = "1907";
			break;
		case MONEYTYPE.PVPPOINT:
			arg = "1906";
			break;
		case MONEYTYPE.CHIVALROUS:
			arg = "1920";
			break;
		}
		return "#{" + arg + "}";
	}

	/// <summary>
	/// Shows the help text for the current currency, converting literal backslash-n sequences to
	/// line breaks.
	/// </summary>
	public void HelpTipsBtnOnClick()
	{
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString(GetContent()).Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString(GetTitle()), NGUIText.Alignment.Left);
	}

	/// <summary>
	/// Removes the panel handlers by passing its own root name to HandleOnDisable, then drops the
	/// enable/disable subscriptions made in Awake.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(base.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ComopnentEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ComopnentDisable, HandleOnDisable);
	}
}
