/*
 * Shows one shop goods entry and sends its purchase. Init resolves the shop item row and fills the
 * price, name, stars and bind marker from the item tables. OnClickBuy then sends a one-unit
 * request built from the row Init stored, so Init must succeed before a buy click.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;

using Shark;
using static Shark.GC_DispatchEventList;

public class TreasureShopTag : ComponentBase
{
	public UIItemCtrl m_ItemCtrl;
	public UILabel m_Money;
	public UILabel m_ItemName;
	public GameObject m_Star;
	public GameObject m_Bind;
	public GameObject m_Btn;

	private Tab_ShopItem vShopItem;
	private CItem vItem = new CItem();

	/// <summary>
	/// The shop type is the ID's millions part: shop item ID 54000012 divided by this gives type
	/// 54.
	/// </summary>
	const int SHOP_TYPE_MOD = 1000000;

	public override void Awake()
	{
		List<GameObject> vlist = GetAttrList().m_lstGameObj;
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(vlist[0]);
		m_Money = vlist[1].GetComponent<UILabel>();
		m_ItemName = vlist[2].GetComponent<UILabel>();
		m_Star = vlist[3];
		m_Bind = vlist[4];
		m_Btn = vlist[5];

		UIEventListener.Get(m_Btn).onClick = OnClickBuy;
	}
	
	public void Init(int nShopItemId)
	{
		vShopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(nShopItemId);
		if (vShopItem == null)
		{
			return;
		}

		Tab_CommonItem vItemTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(vShopItem.ItemID);
		if (null == vItemTab)
		{
			return;
		}

		// A value of -1 means there is no equipment row, so the loop activates no stars. Otherwise
		// the star children named 1 up to StarCount are switched on.
		int nStarCounts = -1;
		Tab_EquipAttr vEquipTab = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vShopItem.ItemID);
		if (vEquipTab != null)
		{
			nStarCounts = vEquipTab.StarCount;
		}

		for (int i = 1; i <= nStarCounts; i++)
		{
			m_Star.transform.Find(i.ToString()).gameObject.SetActive(true);
		}

		int nShopType = nShopItemId / SHOP_TYPE_MOD;
		Tab_ShopType vShopType = DataInstance<Tab_ShopType>.Instance.GetDataById(nShopType);
		if (vShopType != null)
		{
			// The bind marker needs the shop type row. With that row, either a binding shop or an
			// item BindType of 1 shows the marker.
			if (vShopType.IsBinding || vItemTab.BindType == 1)
			{
				m_Bind.SetActive(true);
			}
		}

		m_Money.text = vShopItem.PayGold.ToString();
		m_ItemName.text = vItemTab.Name;
		vItem.ItemId = vShopItem.ItemID;
		m_ItemCtrl.ChangeItem(vItem);
		(m_ItemCtrl.rootTransform).gameObject.GetComponent<UIButton>().onClick.Clear();
		(m_ItemCtrl.rootTransform).gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.NoneBtnOnClick));
	}
	
	public void OnClickBuy(GameObject vObj)
	{
		CG_ShopBuy_Ask vMsg = new CG_ShopBuy_Ask();
		vMsg.shopItemId = vShopItem.ID;
		vMsg.shopItemNum = 1;
		vMsg.moneyType = vShopItem.GoldType;
		NetworkSystem.Instance.SendMessage(vMsg);
	}

	public override void Dispose()
	{
		m_ItemCtrl = null;
		m_Money = null;
		m_ItemName = null;
		m_Star = null;
		m_Bind = null;
		m_Btn = null;
		vShopItem = null;
		vItem = null;
	}
}
