/*
 * A popup that lists the backpack diamonds matching one diamond set type, for one slot of one
 * equipment item. Init records the equipment, slot and current diamond, rebuilds the grid, and
 * enables or disables the take-off button. Clicking a row runs a chain of checks and, if they all
 * pass, sends an inlay request. Take-off sends a removal request when the backpack has room. Both
 * requests use the same equip point: the equipment's Component value plus its ring index. Init
 * needs the widget fields that Awake binds, so it must run after Awake.
 */
using System;
using System.Collections.Generic;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;

using Games.GlobeDefine;
using Games.Item;

public class SelectDiamondListPane : ComponentBase
{
//--------------
// info data
	public struct DiamondInfo
	{
		public int nId;
		public int nCount;
		public int nLevel;

		public DiamondInfo(int id, int count, int level)
		{
			nId = id;
			nCount = count;
			nLevel = level;
		}

		/// <summary>
		/// Clear uses nId -1 to mark an empty entry, the same sentinel that Init tests on
		/// nDiamondId.
		/// </summary>
		public void Clear()
		{
			nId = -1;
			nCount = 0;
			nLevel = 0;
		}
	}

//--------------
//component data
	public UIScrollView m_scrollView;
	public UIGrid m_grid;
	public UIButton m_takeOffBtn;
	public UILabel m_tipsLabel;
	public GameObject m_prfbDiamondTableItem;

	
	/// <summary>
	/// Init sets SlotIndex and DiamondId, and TakeOffBtnOnClick sends them. A DiamondId of -1 means
	/// the slot holds nothing.
	/// </summary>
	public int SlotIndex { get; set;}
	public int DiamondId { get; set;}
//--------------
// private data

	private InlayPanel m_parentPanel;
	private InlayData m_inlayData;

	private CItemContainer m_backPack;
//--------------

	public CItem m_equipInfo;
	
	public override void Awake()
	{
		SetAttributes();
		
	}
	
	void SetAttributes()
	{
        AttributeList tAttributeList = rootObj.GetComponent<AttributeList>();

        m_scrollView = tAttributeList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_grid = tAttributeList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_takeOffBtn = tAttributeList.m_lstGameObj[2].GetComponent<UIButton>();
        m_tipsLabel = tAttributeList.m_lstGameObj[3].GetComponent<UILabel>();
        m_prfbDiamondTableItem = tAttributeList.m_lstGameObj[4];
        tAttributeList.m_lstGameObj[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        m_takeOffBtn.onClick.Add(new EventDelegate(this.TakeOffBtnOnClick));
    }

    public void CloseBtnOnClick()
    {

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The root object is deactivated only in OnCloseFinished, after the close animation
        // reports completion.
        UIAnimationUtil.CommonCloseUI(rootObj, new EventDelegate.Callback(this.OnCloseFinished));
    }
    private void OnCloseFinished()
    {
        this.rootObj.SetActive(false);
    }

	public void TakeOffBtnOnClick()
	{
		// A full backpack stops take-off with a tip before any message is built, because the
		// removed diamond needs a free cell.
		if(GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() <= 0)
		{
			MessageTipManager.ShowTips(1617);
			return;
		}

		CG_DiamondTakeOff_Ask msg = new CG_DiamondTakeOff_Ask();
		int ringIdx = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipRingIdx(m_equipInfo);

		// Example: a Component of 8 and a ring index of 1 give equipPoint 9.
		msg.equipPoint = m_equipInfo.GetEquipAttrTab.Component + ringIdx;
		msg.slotIndex = SlotIndex;
		msg.diamondId = DiamondId;
	  Shark.NetworkSystem.Instance.SendMessage(msg);
		// The popup closes as soon as the request is sent, without waiting for the reply.
		CloseBtnOnClick();
	}

	/// <summary>
	/// This comparer orders ints in descending order. Compare(3, 5) returns 2, so 5 sorts before 3.
	/// </summary>
	private class SortByItemId : Comparer<int>
	{
		public override int Compare(int x, int y)
		{
			return y - x;
		}
	}

	/// <summary>
	/// This comparison sorts by item id descending, then by level descending, and ignores the guid.
	/// Example: (101, lv2), (101, lv5) and (100, lv9) sort to 101 lv5, 101 lv2, 100 lv9. List.Sort
	/// is not stable, so entries that tie on both keys keep no guaranteed order.
	/// </summary>
	private int CompareTo(KeyValuePair<long, DiamondInfo> data1, KeyValuePair<long, DiamondInfo> data2)
	{
		int id1 = data1.Value.nId;
		int id2 = data2.Value.nId;
		int lv1 = data1.Value.nLevel;
		int lv2 = data2.Value.nLevel;
		if (id1 != id2)
		{
			if (id1 > id2)
			{
				return -1;
			}
			else
			{
				return 1;
			}
		}
		else 
		{
			if (lv1 != lv2)
			{
				if (lv1 > lv2)
				{
					return -1;
				}
				else
				{
					return 1;
				}
			}

			return 0;
		}
	}

	public void Init(InlayPanel vParentPanel, int nDiamondSetType, int nDiamondId, CItem vEquip, int nSlotIndex)
	{
		m_tipsLabel.text = StrDictionary.GetClientDictionaryString("#{1638}");

		m_backPack = GameManager.gameManager.PlayerDataPool.BackPack;
		m_inlayData = GameManager.gameManager.PlayerDataPool.InlayData;

		m_parentPanel = vParentPanel;
		DiamondId = nDiamondId;

		m_equipInfo = vEquip;
		SlotIndex = nSlotIndex;

		List<KeyValuePair<long, DiamondInfo>> listDiamond = new List<KeyValuePair<long, DiamondInfo>>();

		// Only diamonds that have a Tab_DiamondBase row and the requested SetType are kept. Each
		// backpack stack becomes its own entry keyed by its guid, so one id held in two stacks
		// gives two rows.
		foreach (CItem item in GameManager.gameManager.PlayerDataPool.BackPack.ItemList)
		{
			if(item.IsDiamond())
			{
				long diamondGuid = item.ItemGuid;

				Tab_DiamondBase diamondInfo = DataInstance<Tab_DiamondBase>.Instance.GetDataById(item.ItemId);
				if(diamondInfo != null)
				{
					if(diamondInfo.SetType == nDiamondSetType)
					{
						DiamondInfo info = new DiamondInfo(item.ItemId, item.ItemCount,item.CuiLianLevel);
						listDiamond.Add(new KeyValuePair<long, DiamondInfo>(diamondGuid, info));
					}

				}
			}
		}

		listDiamond.Sort(this.CompareTo);

		// The old rows are destroyed first, so repeated Init calls do not pile up entries.
		NGUITools.DestroyChildren(this.m_grid.transform);

		Tab_DiamondBase t = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nDiamondId);

		for(int i = 0; i < listDiamond.Count; ++i )
		{
			GameObject diamondItem = NGUITools.AddChild(this.m_grid.gameObject, this.m_prfbDiamondTableItem);
			DiamondTableItem comDiamondTableItem = this.CheckAndAddComp<DiamondTableItem>(diamondItem);
			if(comDiamondTableItem != null)
			{
				// Each row's click goes to DiamondTableItemOnClick, and its Init receives the guid
				// and level that the click path later reads back.
				UIEventListener.Get(diamondItem).onClick = this.DiamondTableItemOnClick;
				comDiamondTableItem.Init(listDiamond[i].Value.nId, listDiamond[i].Value.nCount, false, vEquip, nSlotIndex, listDiamond[i].Key, listDiamond[i].Value.nLevel);
			}
		}

		// The grid is laid out once, after all rows exist, and the scroll view then resets to its
		// start.
		this.m_grid.Reposition();
		this.m_scrollView.ResetPosition();
		listDiamond.Clear();

		// A current diamond of -1 disables take-off. The button, its scale effect and the
		// Enable/Disable child visuals are all switched together so they stay consistent.
		if(nDiamondId == -1)
		{
			m_takeOffBtn.enabled = false;
			m_takeOffBtn.gameObject.GetComponent<UIButtonScale>().enabled = false;
			m_takeOffBtn.transform.Find("Enable").gameObject.SetActive(false);
			m_takeOffBtn.transform.Find("Disable").gameObject.SetActive(true);
		}
		else
		{
			m_takeOffBtn.enabled = true;
			m_takeOffBtn.gameObject.GetComponent<UIButtonScale>().enabled = true;
			m_takeOffBtn.transform.Find("Enable").gameObject.SetActive(true);
			m_takeOffBtn.transform.Find("Disable").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The checks run only when the row's level-up container is hidden. Each failed check shows a
	/// tip, or for a missing guid returns silently, and returns without closing. On success the
	/// request is sent, and the popup then closes, as it also does when the level-up container is
	/// visible.
	/// </summary>
	private void DiamondTableItemOnClick(GameObject vGo)
	{
		if(vGo == null)
		{
			return;
		}

		DiamondTableItem comDiamondTableItem = this.CheckAndAddComp<DiamondTableItem>(vGo);
		if(comDiamondTableItem == null)
		{
			return;
		}

		if(!comDiamondTableItem.m_canLevelUpContainer.activeSelf)
		{
			Tab_DiamondSet setInfo = DataInstance<Tab_DiamondSet>.Instance.GetDataById(comDiamondTableItem.m_equipInfo.GetEquipAttrTab.Component);
			//该属性的文本锁是否解锁
			bool isUnLock = InlayData.IsSlotUnLock(comDiamondTableItem.m_equipInfo, comDiamondTableItem.m_equipInfo.GetEquipAttrTab.Component, comDiamondTableItem.SlotIndex);
			if(!isUnLock)
			{
				MessageTipManager.ShowTips(1611);
				return;
			}
			else
			{

				if(GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(comDiamondTableItem.DiamondGuid) == null)
				{
					return;
				}

				int nRingIdx = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipRingIdx(comDiamondTableItem.m_equipInfo);
				int nEquipPoint = comDiamondTableItem.m_equipInfo.GetEquipAttrTab.Component + nRingIdx;
				// The equip point must fall in 0 to 15 before it is used to index
				// m_inlayData.m_Data.
				if(nEquipPoint <= -1 || nEquipPoint >= 16)
				{
					MessageTipManager.ShowTips(1614);
					return;
				}
				// The slot index must fall inside that equip point's SlotArray, which the replace
				// test below indexes.
				if(comDiamondTableItem.SlotIndex < 0 || comDiamondTableItem.SlotIndex >= m_inlayData.m_Data[nEquipPoint].SlotArray.Count)
				{
					MessageTipManager.ShowTips(1615);
					return;
				}

				// Equip point 10 is refused with its own tip.
				if(nEquipPoint == 10)
				{
					MessageTipManager.ShowTips(1613);
					return;
				}

				//没有这个宝石了
				if(!m_backPack.IsHaveItem(comDiamondTableItem.DiamondId))
				{
					MessageTipManager.ShowTips(1618);
					return;
				}

				//如果要替换并且背包没有空间了
				if(m_inlayData.m_Data[nEquipPoint].SlotArray[comDiamondTableItem.SlotIndex] != 0)
				{
					if(GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() <= 0)
					{
						MessageTipManager.ShowTips(1617);
						return;
					}	
				}

				CG_DiamondInlay_Ask send_msg = new CG_DiamondInlay_Ask();
				send_msg.equipPoint = nEquipPoint;
				send_msg.slotIndex = comDiamondTableItem.SlotIndex;
				send_msg.diamondId = comDiamondTableItem.DiamondId;
				// isReplace comes from the same nonzero test as the backpack-space check above.
				send_msg.isReplace = m_inlayData.m_Data[nEquipPoint].SlotArray[comDiamondTableItem.SlotIndex] != 0;
				send_msg.diamondGuid = comDiamondTableItem.DiamondGuid;
				Shark.NetworkSystem.Instance.SendMessage(send_msg);
			}
		}

		this.CloseBtnOnClick();
	}
}
