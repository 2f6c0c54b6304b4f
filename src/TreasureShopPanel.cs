/*
 * Builds a tabbed shop list. Awake binds the widgets and tab clicks, then calls OnEnable, which
 * registers the goods-list, money and purchase handlers and runs Init. Init labels the tabs from
 * table data and requests the goods for tab 0. Each tab click moves the highlight and sends a new
 * request. UpdatePanel takes the server reply and rebuilds the grid with one TreasureShopTag for
 * each goods entry the player's progress allows.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;
using Shark;
using static Shark.GC_DispatchEventList;

public class TreasureShopPanel : ComponentBase
{

	public UIScrollView m_ScrollView;
	public UIGrid m_Grid;
	public GameObject m_Down;
	public GameObject m_ShopTag;
	public UILabel m_Money;
	public GameObject m_NoShopItem;

	private Tab_ShopClass vShopClass = null;
	

	private List<ShopGoodsInfo> vCurShopGoodsInfo = new List<ShopGoodsInfo>();
	private int nShopType;

	public override void Awake()
	{
		// The attribute list order is fixed: entries 0 to 5 must be the scroll view, grid, tab
		// bar, goods template, money label and empty-list marker.
		List<GameObject> vList = GetAttrList().m_lstGameObj;
		m_ScrollView = vList[0].GetComponent<UIScrollView>();
		m_Grid = vList[1].GetComponent<UIGrid>();
		m_Down = vList[2];
		m_ShopTag = vList[3];
		m_Money = vList[4].GetComponent<UILabel>();
		m_NoShopItem = vList[5];

		// All three tabs share OnClickType. The click lands on each tab's SureBg child, so the
		// handler reads the tab index from that child's parent.
		UIEventListener.Get(m_Down.transform.Find("1/SureBg").gameObject).onClick = OnClickType;
		UIEventListener.Get(m_Down.transform.Find("2/SureBg").gameObject).onClick = OnClickType;
		UIEventListener.Get(m_Down.transform.Find("0/SureBg").gameObject).onClick = OnClickType;
		OnEnable();
	}

	public void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<GC_RetShopGoods>(EEventType.UPDATE_ShopItemList, UpdatePanel);
		CEventManager.Instance.RegisterEvent<int>(EEventType.UPDATE_Money, UpdateMoney);
		CEventManager.Instance.RegisterEvent<bool, int, int, int>(EEventType.BUY_ITEM, ShowBoughtItem);
		Init();
	}

	public void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<GC_RetShopGoods>(EEventType.UPDATE_ShopItemList, UpdatePanel);
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.UPDATE_Money, UpdateMoney);
		CEventManager.Instance.UnRegisterEvent<bool, int, int, int>(EEventType.BUY_ITEM, ShowBoughtItem);
	}

	public override void Dispose()
	{
		OnDisable();
	}

	//----------------------------------Init-----------------------------------------

	public void Init()
	{
		// Row 6 supplies the tab type IDs, indexed the same as the tab children named 0, 1 and 2.
		// Without that row nothing is labelled and no request is sent.
		vShopClass = DataInstance<Tab_ShopClass>.Instance.GetDataById(6);
		if (vShopClass == null)
		{
			return;
		}
		// The loop runs over every list entry; a -1 entry is skipped.
		for (int i = 0; i < vShopClass.TypeIDList.Count; i++)
		{
			if (vShopClass.TypeIDList[i] != -1)
			{
				Tab_ShopType TypeTable = DataInstance<Tab_ShopType>.Instance.GetDataById(vShopClass.TypeIDList[i]);
				if (TypeTable == null)
				{
					return;
				}
				m_Down.transform.Find(i + "/Label").GetComponent<UILabel>().text = TypeTable.Name;

				//默认显示第一个
				if (i == 0)
				{
					// Only tab 0 starts highlighted, which matches the goods request made at the
					// end of Init.
					m_Down.transform.Find(i + "/SureSprite").gameObject.SetActive(true);
					nShopType = 0;
				}
				else
				{
					m_Down.transform.Find(i + "/SureSprite").gameObject.SetActive(false);
				}
			}
		}
		// 3 + 51 gives 54, the same ID OnClickType computes for tab index 0.
		int TypeId = 3 + 51;
		UpdateShopItemList(TypeId);
	}

	//---------------------------------网络请求---------------------------------------

	public void UpdateShopItemList(int TypeId)
	{
		CG_RequestShopGoods vMsg = new CG_RequestShopGoods();
		vMsg.ShopId = TypeId;
		NetworkSystem.Instance.SendMessage(vMsg);
	}

	//--------------------------------服务器应答--------------------------------------

	public void UpdatePanel(GC_RetShopGoods vMsg)
	{
		int nChapter = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_SelectTowerID);

		// Old entries are destroyed first, so each reply replaces the list instead of adding to
		// it.
		NGUITools.DestroyChildren(m_Grid.transform);

		bool bShowFlag = false;
		m_NoShopItem.SetActive(false);
		for (int i = 0; i < vMsg.GoodsList.Count; i++)
		{
			bool bCanShow = false;
			// The rune lookup uses ItemId, while the tag is built from GoodsId. Goods with no rune
			// row always show. Rune goods show only once progress reaches UnlockTowID: progress 3
			// against UnlockTowID 5 hides the entry, and progress 5 shows it.
			Tab_RuneAttr TipTable = DataInstance<Tab_RuneAttr>.Instance.GetDataById(vMsg.GoodsList[i].ItemId);
			if (TipTable == null)
			{
				bCanShow = true;
				bShowFlag = true;
			}
			else
			{
				if (nChapter >= TipTable.UnlockTowID)
				{
					bCanShow = true;
					bShowFlag = true;
				}
			}
			if (bCanShow)
			{
				GameObject vBuyTag = NGUITools.AddChild(m_Grid.gameObject, m_ShopTag);
				TreasureShopTag vShopTag = CheckAndAddComp<TreasureShopTag>(vBuyTag);
				vShopTag.Init(vMsg.GoodsList[i].GoodsId);
			}
		}

		m_Grid.Reposition();
		m_ScrollView.ResetPosition();

		// Any shown entry sets bShowFlag, so the empty marker appears only when the reply is empty
		// or every rune entry is locked.
		if (!bShowFlag)
		{
			m_NoShopItem.SetActive(true);
		}
	}

	public void OnClickType(GameObject go)
	{
		go = go.transform.parent.gameObject;
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
		int nIndex = int.Parse(go.name);
		for (int i = 0; i < 3; i++)
		{
			if (i == nIndex)
			{
				m_Down.transform.Find(i + "/SureSprite").gameObject.SetActive(true);
			}
			else
			{
				m_Down.transform.Find(i + "/SureSprite").gameObject.SetActive(false);
			}
		}
		
		// Tab index plus 54, so tab 0 requests 54, tab 1 requests 55 and tab 2 requests 56.
		int TypeId = nIndex + 51 + 3;
		UpdateShopItemList(TypeId);
	}

	public void UpdateMoney(int vMoney)
	{
		m_Money.gameObject.SetActive(true);
		m_Money.text = vMoney.ToString();
	}

	public void ShowBoughtItem(bool mSucc, int bResult, int id, int num)
	{
		// Each known failure code shows its own tip, and any other failure code shows nothing.
		// Every success shows the same tip whatever id and num are.
		if (!mSucc)
		{
			if (bResult == 88)
			{
				MessageTipManager.ShowTips(7903);
			}
			else
			{
				if (bResult == 90)
				{
					MessageTipManager.ShowTips(3102);
				}
				else
				{
					if (bResult == 39)
					{
						MessageTipManager.ShowTips(11636);
					}
					else
					{
						if (bResult == 136)
						{
							MessageTipManager.ShowTips(3115);
						}
					}
				}
			}
		}
		else
		{
			MessageTipManager.ShowTips(3117);
		}
	}

	private ShopGoodsInfo GetGoodsInfoByGoodsId(int nGoodsId)
	{
		int ncount = vCurShopGoodsInfo.Count;
		for (int i = 0; i < ncount; i++)
		{
			if (vCurShopGoodsInfo[i].GoodsId == nGoodsId)
			{
				return vCurShopGoodsInfo[i];
			}
		}

		return null;
	}

}
