/*
 * Reveals a batch of draw results one at a time and offers repeat-draw buttons. An
 * ADD_TREASUREITEM event calls Init with the items, a parallel list of star values and two
 * currency amounts. Init resets the grid and starts a named timer, and each ShowItem tick adds one
 * TreasureShowItem until the batch is shown. The stage kept from the revealed items sets the
 * request type sent by the one and ten buttons. The OK button closes the related windows.
 */
using Games.Item;
using Shark;
using static Shark.GC_DispatchEventList;

using System;
using System.Collections.Generic;

using UnityEngine;

public class TreasureShowPanel : ComponentBase
{
	public UIGrid m_Grid;
	public GameObject m_TreasureShowItem ;
	private List<CItem> vItemList = new List<CItem>();
	/// <summary>
	/// Star values run parallel to vItemList: entry n goes with item n, so this list needs at least
	/// as many entries as the item list.
	/// </summary>
	private List<int> vStrNum = new List<int>();
	/// <summary>
	/// Index of the next item to reveal. ShowItem advances it and stops the timer once it reaches
	/// the item count.
	/// </summary>
	private int nIndex;
	/// <summary>
	/// Set to 2 for class 16 items and 0 otherwise as each item is revealed. The last revealed item
	/// decides the type the draw buttons send.
	/// </summary>
	private int nStage;
	public UILabel m_TreasureMoney;
	public UILabel m_RuneMoney;
	public GameObject m_TreasureInfo;
	public GameObject m_RuneInfo;

	public override void Awake()
	{
		AttributeList vAttr = GetAttrList();
		m_Grid = vAttr.m_lstGameObj[0].GetComponent<UIGrid>();
		m_TreasureShowItem = vAttr.m_lstGameObj[1];
		m_TreasureMoney = vAttr.m_lstGameObj[2].GetComponent<UILabel>();
		m_RuneMoney = vAttr.m_lstGameObj[3].GetComponent<UILabel>();
		m_TreasureInfo = vAttr.m_lstGameObj[4];
		m_RuneInfo = vAttr.m_lstGameObj[5];

		//one Btn
		vAttr.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickOne));
		//ten Btn
		vAttr.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickTen));
		//Ok Btn
		vAttr.m_lstUIButton[2].onClick.Add(new EventDelegate(OnClickOk));
		OnEnable();
	}

	public override void Dispose()
	{
		AttributeList vAttr = rootTransform.GetComponent<AttributeList>();
		for (int i = 0; i < 3; i++)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(vAttr.m_lstUIButton[i]);
		}

		OnDisable();

		m_Grid = null;
		m_TreasureShowItem = null;
		vItemList = null;
		vStrNum = null;
		m_TreasureMoney = null;
		m_RuneMoney = null;
		m_TreasureInfo = null;
		m_RuneInfo = null;
	}

	public void OnEnable()
	{
		CEventManager.Instance.RegisterEvent<List<CItem>, List<int>, int, int>(EEventType.ADD_TREASUREITEM, Init);
	}

	public void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent<List<CItem>, List<int>, int, int>(EEventType.ADD_TREASUREITEM, Init);
	}

	public void Init(List<CItem> Item, List<int> StrNum, int AddTreasureMoney, int AddRuneMoney)
	{
		vItemList.Clear();
		vStrNum.Clear();
		NGUITools.DestroyChildren(m_Grid.transform); 

		nIndex = 0;
		vItemList.AddRange(Item);

		// Item must not be empty, because entry 0 is read. When that first item is not class 16,
		// the rune panel is hidden and the treasure panel moves to x 80. When it is class 16, its
		// item tip is shown instead.
		if (Item[0].GetCommonItemTab.ClassID != 16)
		{
			m_RuneInfo.SetActive(false);
			m_TreasureInfo.transform.localPosition = new Vector3(80, 0, 0);
		}
		else
		{
			MessageTipManager.ShowItemTips(Item[0].ItemId, 1);
		}
		vStrNum.AddRange(StrNum);
		m_TreasureMoney.text = AddTreasureMoney.ToString();
		m_RuneMoney.text = AddRuneMoney.ToString();

		// The named timer is removed before it is recreated, so each new batch runs with a single
		// timer.
		CheckAndRemoveTimer("ShowItem");
		CreateAndAddTimer(0f, 0.2f, -1, false, "ShowItem", ShowItem);
	}
	
	public void ShowItem(object o)
	{
		// Returns early if a tick arrives after Dispose, which sets this list to null.
		if (vItemList == null)
		{
			return;
		}
		if (nIndex >= vItemList.Count)
		{
			RemoveTimer("ShowItem");
			return;
		}

		GameObject TreasureItem = NGUITools.AddChild(m_Grid.gameObject, m_TreasureShowItem);
		TreasureShowItem vTreasureCtrl = CheckAndAddComp<TreasureShowItem>(TreasureItem);
		if (vItemList[nIndex].GetCommonItemTab.ClassID == 16)
		{
			nStage = 2;
		}
		else
		{
			nStage = 0;
		}
		vTreasureCtrl.Init(vItemList[nIndex], vStrNum[nIndex]);
		m_Grid.Reposition();

		nIndex++;

		if (vItemList.Count == 1)
		{
			m_Grid.transform.localPosition = new Vector3(0, 0, 0);
		}
		else
		{
			m_Grid.transform.localPosition = new Vector3(-281, 38, 0);
		}

		Transform EffPStrans = TreasureItem.transform.Find("EffectPoint");
		GameObject theEffectPos = EffPStrans.gameObject;
		EffectManager.Instance.CreateEffect("UIEffect/BG_UI_baoxiang_01", theEffectPos.gameObject,0 , "BG_UI_baoxiang_03", 5000);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22013, 1.0f);
	}

	public void OnClickOk()
	{
		UIManager.CloseUI(251);
		UIManager.CloseUI(78);
		UIManager.CloseUI(79);
		UIManager.CloseUI(283);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);
	}

	public void OnClickOne()
	{
		// A stage of -1 selects CG_TreasureItem_Ask. Any other value is sent as PageId in
		// CG_ChaoFanXunBao_Ask, with Type 1 here and 2 from OnClickTen.
		if (GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage == -1)
		{
			GC_SearchFriend_Ret.CG_TreasureItem_Ask vMsg = new GC_SearchFriend_Ret.CG_TreasureItem_Ask();
			vMsg.Type = nStage;
			NetworkSystem.Instance.SendMessage(vMsg);
		}
		else
		{
			GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask vMsg = new GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask();
			vMsg.PageId = GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage;
			vMsg.Type = 1;
			NetworkSystem.Instance.SendMessage(vMsg);
		}
		OnClickOk();
		GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.IsSort = false;
		
	}

	public void OnClickTen()
	{
		// OnClickOne calls OnClickOk, but this closes only three windows, leaves out 251 and plays
		// no sound.
		UIManager.CloseUI(78);
		UIManager.CloseUI(79);
		UIManager.CloseUI(283);

		if (GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage == -1)
		{
			GC_SearchFriend_Ret.CG_TreasureItem_Ask vMsg = new GC_SearchFriend_Ret.CG_TreasureItem_Ask();
			// A ten-draw sends 1 after normal items and 3 after class 16 items, while OnClickOne
			// sends 0 or 2.
			vMsg.Type = 1 + nStage;
			NetworkSystem.Instance.SendMessage(vMsg);
		}
		else
		{
			GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask vMsg = new GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask();
			vMsg.PageId = GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage;
			vMsg.Type = 2;
			NetworkSystem.Instance.SendMessage(vMsg);
		}

		GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.IsSort = false;
	}
}
