/*
 * Shows the contents and prices of a treasure bag whose BagType is 4, and sends a request to open
 * it. Awake binds widgets from the attribute list by position. It also subscribes HandleOnEnable
 * and HandleOnDisable, which add or remove Init as the CTBarShowGift listener when IsEqualObjName
 * accepts the name the event carries. Init reads the item and bag tables, fills two parallel grids
 * with one cell per positive item id, and then shows only one grid. OnClickOpen sends a
 * CG_BagTreasure_Ask for the bag stored by the last Init and closes the panel. Dispose undoes the
 * subscriptions.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class BuyGiftPanel : ComponentBase
{
	public UIGrid m_Grid;

	public GameObject m_ItemCtrl;

	public UILabel m_TopName;

	public UILabel m_OldMoney;

	public UILabel m_NowMoney;

	public UILabel m_Label;

	public UIGrid m_Grid_2;

	public GameObject m_OpenBtn;

	public GameObject m_CloseBtn;

	public GameObject m_CloseBtn_2;

	/// <summary>
	/// Bag row read by the latest Init. OnClickOpen takes its ID, so Init must have run before the
	/// open button is used.
	/// </summary>
	private Tab_BagTreasure vCurTab;

	/// <summary>
	/// NGUI color tags chosen by item quality 1 to 6 and put in front of item names in Init.
	/// </summary>
	private string Quality_1;

	private string Quality_2;

	private string Quality_3;

	private string Quality_4;

	private string Quality_5;

	private string Quality_6;

	private GameObject m_JieYuanItem;

	private GameObject m_Atlas;

	private GameObject m_Effect;

	/// <summary>
	/// Field bindings depend on the exact order of the attribute list: index 7 is the close button
	/// and index 8 the open button. Reordering the list rebinds the fields.
	/// </summary>
	public override void Awake()
	{
		List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
		m_Grid = lstGameObj[0].GetComponent<UIGrid>();
		m_ItemCtrl = lstGameObj[1];
		m_TopName = lstGameObj[2].GetComponent<UILabel>();
		m_OldMoney = lstGameObj[3].GetComponent<UILabel>();
		m_NowMoney = lstGameObj[4].GetComponent<UILabel>();
		m_Label = lstGameObj[5].GetComponent<UILabel>();
		m_Grid_2 = lstGameObj[6].GetComponent<UIGrid>();
		m_CloseBtn = lstGameObj[7];
		m_OpenBtn = lstGameObj[8];
		m_CloseBtn_2 = lstGameObj[9];
		m_JieYuanItem = lstGameObj[10];
		m_Atlas = lstGameObj[11];
		m_Effect = lstGameObj[12];
		UIEventListener.Get(m_OpenBtn).onClick = OnClickOpen;
		UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
		UIEventListener.Get(m_CloseBtn_2).onClick = OnClickClose;
		Quality_1 = "[C4C4C4FF]";
		Quality_2 = "[399FF6FF]";
		Quality_3 = "[C042DCFF]";
		Quality_4 = "[FF7800FF]";
		Quality_5 = "[FF0A0AFF]";
		Quality_6 = "[FFDB00FF]";
		// Subscribes Init at once for this panel's own root name, so Init listens from Awake on
		// without waiting for an OnEnable event.
		HandleOnEnable(base.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
	}

	/// <summary>
	/// Adds Init as a CTBarShowGift listener only when IsEqualObjName accepts the name carried by
	/// the OnEnable event. Events for other names are ignored.
	/// </summary>
	public void HandleOnEnable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.RegisterEvent<int>(EEventType.CTBarShowGift, Init);
		}
	}

	/// <summary>
	/// Counterpart of HandleOnEnable: for a matching name it removes the Init listener, so the
	/// panel stops reacting to CTBarShowGift.
	/// </summary>
	public void HandleOnDisable(string str)
	{
		if (IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.CTBarShowGift, Init);
		}
	}

	/// <summary>
	/// Builds the panel for bag item nItemId and does nothing for an id missing from
	/// Tab_CommonItem. The title and price labels are set before the BagType check, so they change
	/// even when no cells are built.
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
			// ParamList[1] is shown as the old price and ParamList[0] as the current one; the
			// formatted dictionary string also uses ParamList[0].
			m_OldMoney.text = bagTreasure.ParamList[1].ToString();
			m_NowMoney.text = bagTreasure.ParamList[0].ToString();
			m_Label.text = StrDictionary.GetClientDictionaryString("#{58005}", bagTreasure.ParamList[0]);
			if (bagTreasure == null || bagTreasure.BagType != 4)
			{
				return;
			}
			int itemCount = 0;
			// Each positive id creates one cell in each grid with identical content. index counts
			// only created cells, so cell names run 0, 1, 2 without gaps. For example, ItemList
			// [5, 0, 7] gives cells named 0 and 1 and itemCount 2.
			for (int i = 0; i < bagTreasure.ItemList.Count; i++)
			{
				if (bagTreasure.ItemList[i] <= 0)
				{
					continue;
				}
				itemCount++;
				GameObject gridItem;
				GameObject gridItem2;
				// The item class picks the prefab and controller. JieYuan clones m_JieYuanItem and
				// every other class clones m_ItemCtrl. BenYuan also gets the atlas and effect
				// prefabs plus a UIButton handler, and the default branch wraps the id in a new
				// CItem.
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
					jieYuanItemCtrl.SetBtnOnClick(jieYuanItemCtrl);
					jieYuanItemCtrl.ChangeItem(bagTreasure.ItemList[i]);
					JieYuanItemCtrl jieYuanItemCtrl2 = CheckAndAddComp<JieYuanItemCtrl>(gridItem2);
					jieYuanItemCtrl2.SetBtnOnClick(jieYuanItemCtrl2);
					jieYuanItemCtrl2.ChangeItem(bagTreasure.ItemList[i]);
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
				// ItemNumList is read at the same position i as ItemList. A count of 1 or less
				// hides the ItemNum label instead of showing a number.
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
				// Only the first created cell gets its ItemSelect marker turned on.
				if (index == 0)
				{
					gridItem2.transform.Find("ItemSelect").gameObject.SetActive(value: true);
					gridItem.transform.Find("ItemSelect").gameObject.SetActive(value: true);
				}
				string itemName = "";
				int quality = 0;
				// Name and quality come from Tab_CommonItem when it has the id, otherwise from
				// Tab_ShenShouEquipBase. With neither, the name stays empty and quality 0 adds no
				// color tag, as does any quality outside 1 to 6.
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
				// IsBanding comes from the bag row, so every cell shows the same value.
				gridItem.transform.Find("IsBanding").gameObject.SetActive(bagTreasure.IsBanding);
				gridItem.name = index.ToString();
				gridItem2.transform.Find("ItemName").GetComponent<UILabel>().text = colorPrefix + itemName;
				gridItem2.transform.Find("IsBanding").gameObject.SetActive(bagTreasure.IsBanding);
				gridItem2.name = index.ToString();
				index++;
				// Runs for every item class, not only the default branch, and turns off
				// m_ShowGetPath on the UIItemCtrl returned by CheckAndAddComp.
				CheckAndAddComp<UIItemCtrl>(gridItem2).m_ShowGetPath = false;
				CheckAndAddComp<UIItemCtrl>(gridItem).m_ShowGetPath = false;
			}
			// More than three created cells show m_Grid_2 instead of m_Grid: five positive ids
			// show m_Grid_2 and three show m_Grid. If every id was skipped, itemCount is 0 and
			// m_Grid is shown.
			if (bagTreasure.ItemList.Count > 0)
			{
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
	}

	public void OnClickClose(GameObject vObj)
	{
		UIManager.CloseUI(UIInfo.BuyGiftPanel);
	}

	/// <summary>
	/// Forwards a click on a cell to that cell's UIItemCtrl.BtnOnClick.
	/// </summary>
	public void OnClickItem(GameObject go)
	{
		CheckAndAddComp<UIItemCtrl>(go).BtnOnClick();
	}

	/// <summary>
	/// Sends the open request for the bag from the last Init, then closes the panel without waiting
	/// for a reply.
	/// </summary>
	public void OnClickOpen(GameObject vObj)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask();
		askMsg.ItemId = vCurTab.ID;
		NetworkSystem.Instance.SendMessage(askMsg);
		OnClickClose(null);
	}

	/// <summary>
	/// Removes the CTBarShowGift listener for this panel's root, then drops the OnEnable and
	/// OnDisable handlers, reversing Awake.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(base.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
	}
}
