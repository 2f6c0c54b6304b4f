/*
 * Shows the choices inside a treasure bag whose BagType is 2, lets the player mark one, and sends
 * a request to open the bag with that choice. Awake binds widgets from the attribute list by
 * position and subscribes HandleOnEnable and HandleOnDisable, which add or remove Init as the
 * CTBarSelectGift listener. Init builds a cell per positive item id in both grids and shows one
 * grid. OnClickItem moves the MySelect marker within the visible grid. OnClickOpen sends the
 * marked cell's position together with the id from vCurTab.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class SelectGiftPanel : ComponentBase
{
	public UIGrid m_Grid;

	public UIGrid m_Grid_2;

	public GameObject m_ItemCtrl;

	public UILabel m_TopName;

	public GameObject m_OpenBtn;

	public GameObject m_CloseBtn;

	/// <summary>
	/// Bag row from the latest Init. OnClickOpen reads its ID for the request, and Dispose clears
	/// it.
	/// </summary>
	private Tab_BagTreasure vCurTab;

	private GameObject m_Atlas;

	private GameObject m_Effect;

	private GameObject m_JieYuanItem;

	/// <summary>
	/// NGUI color tags for qualities 1 to 6, put in front of item names by Init.
	/// </summary>
	private string Quality_1 = "[C4C4C4FF]";

	private string Quality_2 = "[399FF6FF]";

	private string Quality_3 = "[C042DCFF]";

	private string Quality_4 = "[FF7800FF]";

	private string Quality_5 = "[FF0A0AFF]";

	private string Quality_6 = "[FFDB00FF]";

	/// <summary>
	/// Positions in the attribute list are fixed: 4 is the close button, 5 the open button, 6 the
	/// atlas, 7 the effect and 8 the JieYuan cell prefab.
	/// </summary>
	public override void Awake()
	{
		List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
		m_Grid = lstGameObj[0].GetComponent<UIGrid>();
		m_Grid_2 = lstGameObj[1].GetComponent<UIGrid>();
		m_ItemCtrl = lstGameObj[2];
		m_TopName = lstGameObj[3].GetComponent<UILabel>();
		m_CloseBtn = lstGameObj[4];
		m_OpenBtn = lstGameObj[5];
		m_Atlas = lstGameObj[6];
		m_Effect = lstGameObj[7];
		m_JieYuanItem = lstGameObj[8];
		UIEventListener.Get(m_OpenBtn).onClick = OnClickOpen;
		UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
		// Subscribes Init at once for this panel's own root name, without waiting for an OnEnable
		// event.
		HandleOnEnable(base.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
	}

	/// <summary>
	/// Adds Init as a CTBarSelectGift listener only when IsEqualObjName accepts the event's name.
	/// </summary>
	public void HandleOnEnable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.RegisterEvent<int>(EEventType.CTBarSelectGift, Init);
		}
	}

	/// <summary>
	/// Removes the Init listener for a matching name, so the panel stops reacting to
	/// CTBarSelectGift.
	/// </summary>
	public void HandleOnDisable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.CTBarSelectGift, Init);
		}
	}

	/// <summary>
	/// Fills both grids from the bag row for nItemId. It does nothing for an unknown common item,
	/// and returns after setting the title when the bag row is missing or its BagType is not 2.
	/// </summary>
	public void Init(int nItemId)
	{
		Tab_CommonItem commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
		if (commonItem != null)
		{
			m_TopName.text = commonItem.Name;
			Tab_BagTreasure bagTreasure = DataInstance<Tab_BagTreasure>.Instance.GetDataById(nItemId);
			int index = 0;
			vCurTab = bagTreasure;
			if (bagTreasure == null || bagTreasure.BagType != 2)
			{
				return;
			}
			int itemCount = 0;
			// index counts created cells while i walks ItemList, so ids of 0 or below advance only
			// i. For ItemList [0, 5, 7], the cells are 5 and 7, itemCount ends at 2, and m_Grid is
			// shown.
			for (int i = 0; i < bagTreasure.ItemList.Count; i++)
			{
				if (bagTreasure.ItemList[i] <= 0)
				{
					continue;
				}
				itemCount++;
				GameObject gridItem;
				GameObject gridItem2;
				// JieYuan cells clone m_JieYuanItem and all other classes clone m_ItemCtrl.
				// BenYuan also gets the atlas and effect prefabs and a UIButton handler, and the
				// default branch wraps the id in a new CItem.
				switch (Games.Item.ItemTool.GetItemClass(bagTreasure.ItemList[i]))
				{
				case EItemClass.ShenShou:
				{
					gridItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl);
					gridItem2 = NGUITools.AddChild(m_Grid_2.gameObject, m_ItemCtrl);
					gridItem.SetActive(value: true);
					gridItem2.SetActive(value: true);
					CheckAndAddComp<ShenShouItemCtrl>(gridItem).SetItem(bagTreasure.ItemList[i]);
					CheckAndAddComp<ShenShouItemCtrl>(gridItem2).SetItem(bagTreasure.ItemList[i]);
					break;
				}
				case EItemClass.BenYuan:
				{
					gridItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl);
					gridItem2 = NGUITools.AddChild(m_Grid_2.gameObject, m_ItemCtrl);
					gridItem.SetActive(value: true);
					gridItem2.SetActive(value: true);
					BenYuanItemCtrl benYuanItemCtrl = CheckAndAddComp<BenYuanItemCtrl>(gridItem);
					benYuanItemCtrl.SetAtlasPrefab(m_Atlas);
					benYuanItemCtrl.SetQualityEffectPrefab(m_Effect);
					benYuanItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(benYuanItemCtrl.OnBtnOnClic));
					benYuanItemCtrl.ChangeItem(bagTreasure.ItemList[i]);
					benYuanItemCtrl = CheckAndAddComp<BenYuanItemCtrl>(gridItem2);
					benYuanItemCtrl.SetAtlasPrefab(m_Atlas);
					benYuanItemCtrl.SetQualityEffectPrefab(m_Effect);
					benYuanItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(benYuanItemCtrl.OnBtnOnClic));
					benYuanItemCtrl.ChangeItem(bagTreasure.ItemList[i]);
					break;
				}
				case EItemClass.JieYuan:
				{
					gridItem = NGUITools.AddChild(m_Grid.gameObject, m_JieYuanItem);
					gridItem2 = NGUITools.AddChild(m_Grid_2.gameObject, m_JieYuanItem);
					gridItem.SetActive(value: true);
					gridItem2.SetActive(value: true);
					JieYuanItemCtrl jieYuanItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(gridItem);
					jieYuanItemCtrl.ChangeItem(bagTreasure.ItemList[i]);
					jieYuanItemCtrl.SetBtnOnClick(jieYuanItemCtrl);
					jieYuanItemCtrl = CheckAndAddComp<JieYuanItemCtrl>(gridItem2);
					jieYuanItemCtrl.ChangeItem(bagTreasure.ItemList[i]);
					jieYuanItemCtrl.SetBtnOnClick(jieYuanItemCtrl);
					break;
				}
				default:
				{
					gridItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl);
					gridItem2 = NGUITools.AddChild(m_Grid_2.gameObject, m_ItemCtrl);
					gridItem.SetActive(value: true);
					gridItem2.SetActive(value: true);
					Games.Item.CItem item = new Games.Item.CItem();
					item.ItemId = bagTreasure.ItemList[i];
					UIItemCtrl uIItemCtrl = CheckAndAddComp<UIItemCtrl>(gridItem);
					uIItemCtrl.SetQualityEffect(m_Effect);
					uIItemCtrl.ChangeItem(item);
					gridItem.GetComponent<UIButton>().onClick.Add(new EventDelegate(uIItemCtrl.BtnOnClick));
					uIItemCtrl = CheckAndAddComp<UIItemCtrl>(gridItem2);
					uIItemCtrl.SetQualityEffect(m_Effect);
					uIItemCtrl.ChangeItem(item);
					gridItem2.GetComponent<UIButton>().onClick.Add(new EventDelegate(uIItemCtrl.BtnOnClick));
					break;
				}
				}
				// ItemNumList is read at position i, in step with ItemList. Counts of 1 or less
				// hide ItemNum.
				if (bagTreasure.ItemNumList[i] > 1)
				{
					gridItem.transform.Find("ItemNum").GetComponent<UILabel>().text = bagTreasure.ItemNumList[i].ToString();
					gridItem2.transform.Find("ItemNum").GetComponent<UILabel>().text = bagTreasure.ItemNumList[i].ToString();
				}
				else
				{
					gridItem.transform.Find("ItemNum").gameObject.SetActive(value: false);
					gridItem2.transform.Find("ItemNum").gameObject.SetActive(value: false);
				}
				// Marks the first created cell, so OnClickOpen finds a marked choice even if the
				// player never taps a cell.
				if (index == 0)
				{
					gridItem2.transform.Find("MySelect").gameObject.SetActive(value: true);
					gridItem.transform.Find("MySelect").gameObject.SetActive(value: true);
				}
				string itemName = "";
				int quality = 0;
				// Tab_CommonItem wins when it has the id, with Tab_ShenShouEquipBase as the
				// fallback. With neither, the name is empty and no color tag is added.
				Tab_CommonItem itemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(bagTreasure.ItemList[i]);
				Tab_ShenShouEquipBase equipData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(bagTreasure.ItemList[i]);
				if (itemData == null && equipData != null)
				{
					itemName = equipData.Name;
					quality = equipData.Quality;
				}
				else if (itemData != null)
				{
					itemName = itemData.Name;
					quality = itemData.Quality;
				}
				string colorPrefix = "";
				switch (quality)
				{
				case 1:
					colorPrefix = Quality_1;
					break;
				case 2:
					colorPrefix = Quality_2;
					break;
				case 3:
					colorPrefix = Quality_3;
					break;
				case 4:
					colorPrefix = Quality_4;
					break;
				case 5:
					colorPrefix = Quality_5;
					break;
				case 6:
					colorPrefix = Quality_6;
					break;
				}
				gridItem.transform.Find("ItemName").GetComponent<UILabel>().text = colorPrefix + itemName;
				gridItem.transform.Find("IsBanding").gameObject.SetActive(bagTreasure.IsBanding);
				gridItem2.transform.Find("ItemName").GetComponent<UILabel>().text = colorPrefix + itemName;
				gridItem2.transform.Find("IsBanding").gameObject.SetActive(bagTreasure.IsBanding);
				index++;
				CheckAndAddComp<UIItemCtrl>(gridItem2).m_ShowGetPath = false;
				CheckAndAddComp<UIItemCtrl>(gridItem).m_ShowGetPath = false;
				// This check uses i, so it marks a cell only when ItemList[0] is itself positive,
				// and that cell is the one already marked through index.
				if (i == 0)
				{
					gridItem2.transform.Find("MySelect").gameObject.SetActive(value: true);
					gridItem.transform.Find("MySelect").gameObject.SetActive(value: true);
				}
				// Every cell gets OnClickItem, which drives the MySelect marker.
				UIEventListener.Get(gridItem).onClick = OnClickItem;
				UIEventListener.Get(gridItem2).onClick = OnClickItem;
			}
			// Runs even when ItemList is empty; itemCount is then 0 and m_Grid is shown.
			if (itemCount > 3)
			{
				m_Grid_2.gameObject.SetActive(value: true);
				m_Grid.gameObject.SetActive(value: false);
			}
			else
			{
				m_Grid_2.gameObject.SetActive(value: false);
				m_Grid.gameObject.SetActive(value: true);
			}
		}
	}

	public void OnClickClose(GameObject vObj)
	{
		UIManager.CloseUI(UIInfo.SelectGiftPanel);
	}

	/// <summary>
	/// A tap on an unmarked cell clears MySelect on every child of the active grid and marks the
	/// tapped cell. A tap on the cell already marked calls its UIItemCtrl.BtnOnClick instead. Each
	/// grid is handled only while it is active.
	/// </summary>
	public void OnClickItem(GameObject go)
	{
		if (m_Grid.gameObject.activeSelf)
		{
			if (go.transform.Find("MySelect").gameObject.activeSelf)
			{
				CheckAndAddComp<UIItemCtrl>(go).BtnOnClick();
			}
			else
			{
				for (int i = 0; i < m_Grid.transform.childCount; i++)
				{
					m_Grid.transform.GetChild(i).Find("MySelect").gameObject.SetActive(value: false);
				}
				go.transform.Find("MySelect").gameObject.SetActive(value: true);
			}
		}
		// When m_Grid_2 is hidden the method ends here. Init activates only one grid, so one of
		// the two blocks does the work.
		if (!m_Grid_2.gameObject.activeSelf)
		{
			return;
		}
		if (go.transform.Find("MySelect").gameObject.activeSelf)
		{
			CheckAndAddComp<UIItemCtrl>(go).BtnOnClick();
			return;
		}
		for (int j = 0; j < m_Grid_2.transform.childCount; j++)
		{
			m_Grid_2.transform.GetChild(j).Find("MySelect").gameObject.SetActive(value: false);
		}
		go.transform.Find("MySelect").gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Param becomes the position of the first child with an active MySelect in the visible grid's
	/// child list. If no child is marked, Param keeps the value the new message starts with.
	/// </summary>
	public void OnClickOpen(GameObject vObj)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask();
		askMsg.ItemId = vCurTab.ID;
		if (m_Grid.gameObject.activeSelf)
		{
			for (int i = 0; i < m_Grid.GetChildList().Count; i++)
			{
				if (m_Grid.GetChildList()[i].transform.Find("MySelect").gameObject.activeSelf)
				{
					askMsg.Param = i;
					break;
				}
			}
		}
		else
		{
			for (int j = 0; j < m_Grid_2.GetChildList().Count; j++)
			{
				if (m_Grid_2.GetChildList()[j].transform.Find("MySelect").gameObject.activeSelf)
				{
					askMsg.Param = j;
					break;
				}
			}
		}
		// Closes the panel right after sending, without waiting for a reply.
		NetworkSystem.Instance.SendMessage(askMsg);
		OnClickClose(null);
	}

	/// <summary>
	/// Unsubscribes in the reverse order of Awake, then clears the widget references and vCurTab.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(base.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
		m_Grid = null;
		m_Grid_2 = null;
		m_ItemCtrl = null;
		m_TopName = null;
		m_OpenBtn = null;
		m_CloseBtn = null;
		vCurTab = null;
	}
}
