/*
 * Shows the player's sell list as a fixed grid of slots, with items in the leading slots and empty
 * slots after them, and keeps a running sell price. m_CacheList holds the units still marked for
 * sale and feeds both UpdateSellPrice and ConfirmSell. Clicking a filled slot takes its unit out
 * of that list, starts a scale tween and reprices. When the tween finishes, RecycleItem clears the
 * oldest queued slot. Selling asks for confirmation first, then sends the remaining guids and
 * closes the window. InitAttr must run before InitContent because the lists and slot count are
 * created there.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenYuanSellUI : ComponentBase
{
	#region 数据
	UIScrollView m_ScrollView;
	UIGrid m_Grid;
	GameObject m_SellItemObj;
	UILabel m_PriceLabel;
	int m_Price;
	/// <summary>
	/// Number of slots always built; sell items at index 48 or above get no slot and never enter
	/// m_CacheList, so they are neither priced nor sent.
	/// </summary>
	int TOTAL_COUNT;
	List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> m_CacheList;
	/// <summary>
	/// Slots whose removal tween has started, in click order; each RecycleItem call dequeues and
	/// clears the oldest one.
	/// </summary>
	Queue<BenYuanItemCtrl> m_TweenCacheGo;
	GameObject m_AtlasGo;
	GameObject m_QualityGo;

	BenYuanData BenYuanData
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.BenYuanData;
		}
	}

	private void InitAttr()
	{
		TOTAL_COUNT = 48;
		m_CacheList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>();
		m_TweenCacheGo = new Queue<BenYuanItemCtrl>();
	}
	#endregion

	private void InitInspector()
	{
		AttributeList al = GetAttrList();
		List<GameObject> gs = al.m_lstGameObj;
		List<UIButton> bs = al.m_lstUIButton;
		List<UILabel> ls = al.m_lstLabel;
		// The indices into gs, ls and bs must match the order of entries in the window's
		// AttributeList.
		m_ScrollView = gs[0].GetComponent<UIScrollView>();
		m_Grid = gs[1].GetComponent<UIGrid>();
		m_SellItemObj = gs[2];
		m_AtlasGo = gs[3];
		m_QualityGo = gs[4];

		m_PriceLabel = ls[0];

		bs[0].onClick.Add(new EventDelegate(this.OnCloseBtnClick));
		bs[1].onClick.Add(new EventDelegate(this.OnSellBtnClick));
	}

	#region 生命周期
	public override void Awake()
	{
		InitAttr();
		InitInspector();
		// Builds the grid right after the fields and references are ready.
		Start();
	}

	private void Start()
	{
		InitContent();
	}
	#endregion

	#region 逻辑
	private void InitContent()
	{
		// Old slots are destroyed first so that a rebuild does not stack a second set of 48 on top
		// of them.
		NGUITools.DestroyChildren(m_Grid.transform);
		List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit> list = this.BenYuanData.GetSellItemList();
		m_CacheList.Clear();
		int cnt = list.Count;
		for(int i = 0;i < TOTAL_COUNT;i ++)
		{
			GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_SellItemObj, true);
			// With 5 sell items, slots 0 to 4 show items and are cached for sale, and slots 5 to
			// 47 are set empty.
			if(i < cnt)
			{
				BenYuanItemCtrl ctrl = this.CheckAndAddComp<BenYuanItemCtrl>(go);
				if(ctrl != null)
				{
					ctrl.SetAtlasPrefab(m_AtlasGo);
					ctrl.SetQualityEffectPrefab(m_QualityGo);
					Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = list[i];
					if(unit != null)
					{
						m_CacheList.Add(unit);
						ctrl.ChangeItem(unit);
						if(go.GetComponent<UIButton>() != null)
						{
							// Assigning rather than adding replaces any earlier click handler on
							// this slot; slots without a UIButton stay in the sale but cannot be
							// removed by clicking.
							UIEventListener.Get(go).onClick = OnCancelBtnClick;
						}
					}
				}
			}
			else
			{
				BenYuanItemCtrl ctrl = this.CheckAndAddComp<BenYuanItemCtrl>(go);
				if(ctrl != null)
				{
					ctrl.ChangeItem(null);
				}
			}
		}
		// Lays out the new children, then scrolls back to the start of the list.
		m_Grid.Reposition();
		m_ScrollView.ResetPosition();
		UpdateSellPrice();
	}

	private void UpdateSellPrice()
	{
		int total = 0;
		// Adds the table SellPrice of every cached unit; missing rows and non-positive prices add
		// nothing, so prices 30, 0 and 20 give 50.
		for(int i = 0;i < m_CacheList.Count;i ++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = m_CacheList[i];
			if(unit != null)
			{
				Shark.Tab_BenYuanItemBase tab = Shark.DataInstance<Shark.Tab_BenYuanItemBase>.Instance.GetDataById(unit.Id);
				if(tab != null)
				{
					int price = tab.SellPrice;
					if(price > 0)
					{
						total += price;
					}
				}
			}
		}
		m_Price = total;
		m_PriceLabel.text = m_Price.ToString();
	}

	private void ConfirmSell(object pram)
	{
		List<long> guids = new List<long>();
		for(int i = 0;i < m_CacheList.Count;i ++)
		{
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit unit = m_CacheList[i];
			if(unit != null)
			{
				long guid = unit.Guid;
				// Only non-negative guids go into the request.
				if(guid >= 0)
				{
					guids.Add(guid);
				}
			}
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanSell_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanSell_Ask();
		msg.SellList.AddRange(guids);
		Shark.NetworkSystem.Instance.SendMessage(msg);
		// The window closes as soon as the request is sent, without waiting for a reply.
		UIManager.CloseUI(UIInfo.BenYuanSellUI);
	}
	#endregion

	#region 事件响应
	public void OnCancelBtnClick(GameObject vObj)
	{
		BenYuanItemCtrl ctrl = this.CheckAndAddComp<BenYuanItemCtrl>(vObj);
		if(ctrl == null)
			return;

		TweenScale tween = vObj.GetComponent<TweenScale>();
		if(tween == null)
		{
			tween = vObj.AddComponent<TweenScale>();
		}
		// Dropping the handler stops a second click on the same slot from queuing it twice or
		// removing its unit again.
		UIEventListener.Get(vObj).onClick = null;
		m_TweenCacheGo.Enqueue(ctrl);
		// When this tween ends, RecycleItem clears the oldest queued slot.
		tween.SetOnFinished(RecycleItem);
		tween.enabled = true;
		ctrl.SetSelect(true);
		// The unit is removed by reference from the sale list, so the price below drops by its
		// sell price.
		m_CacheList.Remove(ctrl.Item);
		UpdateSellPrice();
	}

	public void RecycleItem()
	{
		if(m_TweenCacheGo != null && m_TweenCacheGo.Count > 0)
		{
			BenYuanItemCtrl ctrl = m_TweenCacheGo.Dequeue();
			if(ctrl != null)
			{
				ctrl.ChangeItem(null);
				// Clears the button's delegates and the tween's finish list, so the emptied slot
				// no longer calls RecycleItem.
				ctrl.rootObj.GetComponent<UIButton>().onClick.Clear();
				ctrl.rootObj.GetComponent<TweenScale>().onFinished.Clear();
			}
		}
	}

	public void OnSellBtnClick()
	{
		// With nothing left to sell, no dialog opens.
		if(m_CacheList.Count <= 0)
			return;

		MessageBoxLogic.CloseBox();
		// OK runs ConfirmSell; cancel has no handler and only closes the box.
		MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{25116}"),
			StrDictionary.GetClientDictionaryString("#{1663015}"),
			new MessageBoxLogic.OnOKClickParam(ConfirmSell),
			null,
			StrDictionary.GetClientDictionaryString("#{1663016}"),
			StrDictionary.GetClientDictionaryString("#{1663017}"),
			NGUIText.Alignment.Left);
	}

	public void OnCloseBtnClick()
	{
		UIManager.CloseUI(UIInfo.BenYuanSellUI);
	}
	#endregion
}
