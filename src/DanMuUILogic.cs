/*
 * Runs a scrolling message display with three lanes of reusable label items, one lane per king
 * slot. Awake puts each lane's child transforms into a free pool. When an open event names this
 * root, the component adds the mask and subscribes to the full-list and single-message events.
 * GetAllDanMu fills a message list per lane and starts one repeating timer for each non-empty
 * lane. On each tick the timer takes a random free item, fills it and plays its tween, and the
 * matching KingNTweenEnd puts the item back in the pool.
 */
using System;
using System.Collections.Generic;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class DanMuUILogic : ComponentBase
{
	private GameObject m_King1Root;

	private GameObject m_King2Root;

	private GameObject m_King3Root;

	/// <summary>
	/// Free item pools per lane. An item leaves its pool while its tween plays and comes back
	/// through the matching tween-end method.
	/// </summary>
	private List<Transform> m_King1List;

	private List<Transform> m_King2List;

	private List<Transform> m_King3List;

	/// <summary>
	/// Messages per lane. GetAllDanMu and UpdateDanMu add to them, and the lane's timer callback
	/// reads them in order.
	/// </summary>
	private List<string> m_King1MsgList;

	private List<string> m_King2MsgList;

	private List<string> m_King3MsgList;

	/// <summary>
	/// Index of the next message each lane shows. It wraps to 0 once it reaches the lane's message
	/// count.
	/// </summary>
	private int nKing1Count;

	private int nKing2Count;

	private int nKing3Count;

	public override void Awake()
	{
		// The AttributeList entries must hold lanes 1, 2 and 3 at indices 0 to 2, in that order.
		List<GameObject> lstGameObj = rootObj.GetComponent<AttributeList>().m_lstGameObj;
		this.m_King1Root = lstGameObj[0];
		this.m_King2Root = lstGameObj[1];
		this.m_King3Root = lstGameObj[2];
		this.m_King1List = new List<Transform>();
		this.m_King2List = new List<Transform>();
		this.m_King3List = new List<Transform>();
		this.m_King1MsgList = new List<string>();
		this.m_King2MsgList = new List<string>();
		this.m_King3MsgList = new List<string>();
		// Every child of a lane root starts out free.
		for (int i = 0; i < this.m_King1Root.transform.childCount; i++)
		{
			this.m_King1List.Add(this.m_King1Root.transform.GetChild(i));
		}
		for (int j = 0; j < this.m_King2Root.transform.childCount; j++)
		{
			this.m_King2List.Add(this.m_King2Root.transform.GetChild(j));
		}
		for (int k = 0; k < this.m_King3Root.transform.childCount; k++)
		{
			this.m_King3List.Add(this.m_King3Root.transform.GetChild(k));
		}
		// Called directly with the root's own name, so the mask and message subscriptions are set
		// at creation and not only when a later open event arrives.
		this.HandleOnEnable(this.rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OPEN, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.UI_CLOSE, new MyEventHandler<string>(this.HandleOnEnable));
	}

	private void HandleOnEnable(string str)
	{
		// Open and close events carry a UI object name, and only names that IsEqualObjName accepts
		// go on.
		if (!this.IsEqualObjName(str))
		{
			return;
		}
		UIManager.AddMask(UIPathData.GetUIPathData(300));
		CEventManager.Instance.RegisterEvent(EEventType.KingMsg, new MyEventHandler(this.GetAllDanMu));
		CEventManager.Instance.RegisterEvent<long, string>(EEventType.UpdateKingMsg, new MyEventHandler<long, string>(this.UpdateDanMu));
	}

	private void HandleOnDisable(string str)
	{
		if (!this.IsEqualObjName(str))
		{
			return;
		}
		UIManager.RemoveMask(UIPathData.GetUIPathData(300));
		CEventManager.Instance.UnRegisterEvent(EEventType.KingMsg, new MyEventHandler(this.GetAllDanMu));
		CEventManager.Instance.UnRegisterEvent<long, string>(EEventType.UpdateKingMsg, new MyEventHandler<long, string>(this.UpdateDanMu));
	}

	public override void Dispose()
	{
		// Removes the mask and message subscriptions first, passing the root's own name as Awake
		// does, then drops the open and close subscriptions.
		this.HandleOnDisable(this.rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OPEN, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CLOSE, new MyEventHandler<string>(this.HandleOnEnable));
		this.m_King1Root = null;
		this.m_King2Root = null;
		this.m_King3Root = null;
	}

	public void King1TweenEnd(Transform vTf)
	{
		// Keeps y so the item stays on its row, sets x and z to 0 and rewinds the tween so the
		// next PlayForward starts from the beginning. The item then rejoins the free pool.
		Vector3 localPosition = new Vector3(0f, vTf.localPosition.y, 0f);
		vTf.localPosition = localPosition;
		vTf.GetComponent<TweenPosition>().ResetToBeginning();
		this.m_King1List.Add(vTf);
	}

	public void King2TweenEnd(Transform vTf)
	{
		Vector3 localPosition = new Vector3(0f, vTf.localPosition.y, 0f);
		vTf.localPosition = localPosition;
		vTf.GetComponent<TweenPosition>().ResetToBeginning();
		this.m_King2List.Add(vTf);
	}

	public void King3TweenEnd(Transform vTf)
	{
		Vector3 localPosition = new Vector3(0f, vTf.localPosition.y, 0f);
		vTf.localPosition = localPosition;
		vTf.GetComponent<TweenPosition>().ResetToBeginning();
		this.m_King3List.Add(vTf);
	}

	private void King1DanMuStart(object o)
	{
		// Cycles through the messages. With 3 messages, ticks show indices 0, 1 and 2. The fourth
		// tick only resets the index to 0, and the fifth tick shows message 0 again. When no item
		// is free, the tick shows nothing and the index does not move.
		if (this.nKing1Count < this.m_King1MsgList.Count)
		{
			if (this.m_King1List.Count != 0)
			{
				// Range(0, Count) picks among the free items. Removing the pick keeps later ticks
				// from reusing an item that is still moving.
				int index = RandomHelper.Instance.Range(0, this.m_King1List.Count);
				Transform transform = this.m_King1List[index];
				this.m_King1List.RemoveAt(index);
				// GetKingName(0) finds the king whose base id ends in 0. If there is none, the
				// label reads just "To ".
				string kingName = this.GetKingName(0);
				transform.Find("KingName").GetComponent<UILabel>().text = "To " + kingName;
				transform.Find("Message").GetComponent<UILabel>().text = this.m_King1MsgList[this.nKing1Count];
				TweenPosition component = transform.GetComponent<TweenPosition>();
				component.enabled = true;
				component.PlayForward();
				this.nKing1Count++;
			}
		}
		else
		{
			this.nKing1Count = 0;
		}
	}

	private void King2DanMuStart(object o)
	{
		if (this.nKing2Count < this.m_King2MsgList.Count)
		{
			if (this.m_King2List.Count != 0)
			{
				int index = RandomHelper.Instance.Range(0, this.m_King2List.Count);
				Transform transform = this.m_King2List[index];
				this.m_King2List.RemoveAt(index);
				string kingName = this.GetKingName(1);
				transform.Find("KingName").GetComponent<UILabel>().text = "To " + kingName;
				transform.Find("Message").GetComponent<UILabel>().text = this.m_King2MsgList[this.nKing2Count];
				TweenPosition component = transform.GetComponent<TweenPosition>();
				component.enabled = true;
				component.PlayForward();
				this.nKing2Count++;
			}
		}
		else
		{
			this.nKing2Count = 0;
		}
	}

	private void King3DanMuStart(object o)
	{
		if (this.nKing3Count < this.m_King3MsgList.Count)
		{
			if (this.m_King3List.Count != 0)
			{
				int index = RandomHelper.Instance.Range(0, this.m_King3List.Count);
				Transform transform = this.m_King3List[index];
				this.m_King3List.RemoveAt(index);
				string kingName = this.GetKingName(2);
				transform.Find("KingName").GetComponent<UILabel>().text = "To " + kingName;
				transform.Find("Message").GetComponent<UILabel>().text = this.m_King3MsgList[this.nKing3Count];
				TweenPosition component = transform.GetComponent<TweenPosition>();
				component.enabled = true;
				component.PlayForward();
			}
			this.nKing3Count++;
		}
		else
		{
			this.nKing3Count = 0;
		}
	}

	private void GetAllDanMu()
	{
		// Sends every message of each king to that king's lane through GetKingIndex. Keys whose
		// index is -1 or above 2 match no case and are skipped.
		Dictionary<long, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit>>.Enumerator enumerator = GameManager.gameManager.ChatManager.GetAllKingMsg().GetEnumerator();
		while (enumerator.MoveNext())
		{
			long key = enumerator.Current.Key;
			int kingIndex = this.GetKingIndex(key);
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit> value = enumerator.Current.Value;
			switch (kingIndex)
			{
			case 0:
				for (int i = 0; i < value.Count; i++)
				{
					this.m_King1MsgList.Add(value[i].Message);
				}
				break;
			case 1:
				for (int j = 0; j < value.Count; j++)
				{
					this.m_King2MsgList.Add(value[j].Message);
				}
				break;
			case 2:
				for (int k = 0; k < value.Count; k++)
				{
					this.m_King3MsgList.Add(value[k].Message);
				}
				break;
			}
		}
		// The first-time flags let each lane's timer start only once for the component's life, and
		// later calls only add messages. The three timers differ only in their first argument (0,
		// 0.5 and 1) and their callback.
		if (this.m_King1MsgList.Count > 0 && this.m_bIsFirst_King1)
		{
			base.CreateAndAddTimer(0f, 1.5f, -1, false, "King1DanMuStart", new Timer.ProcessOnceCallBack(this.King1DanMuStart), null, null, null);
			this.m_bIsFirst_King1 = false;
		}
		if (this.m_King2MsgList.Count > 0 && this.m_bIsFirst_King2)
		{
			base.CreateAndAddTimer(0.5f, 1.5f, -1, false, "King2DanMuStart", new Timer.ProcessOnceCallBack(this.King2DanMuStart), null, null, null);
			this.m_bIsFirst_King2 = false;
		}
		if (this.m_King3MsgList.Count > 0 && this.m_bIsFirst_King3)
		{
			base.CreateAndAddTimer(1f, 1.5f, -1, false, "King3DanMuStart", new Timer.ProcessOnceCallBack(this.King3DanMuStart), null, null, null);
			this.m_bIsFirst_King3 = false;
		}
	}

	private void UpdateDanMu(long lGuid, string vMessage)
	{
		// Adds one new message to its lane and keeps at most 20. With 20 already stored, the 21st
		// is added and the oldest, at index 0, is removed. An index of -1 adds nothing.
		int kingIndex = this.GetKingIndex(lGuid);
		switch (kingIndex)
		{
		case 0:
			this.m_King1MsgList.Add(vMessage);
			if (this.m_King1MsgList.Count > 20)
			{
				this.m_King1MsgList.RemoveAt(0);
			}
			break;
		case 1:
			this.m_King2MsgList.Add(vMessage);
			if (this.m_King2MsgList.Count > 20)
			{
				this.m_King2MsgList.RemoveAt(0);
			}
			break;
		case 2:
			this.m_King3MsgList.Add(vMessage);
			if (this.m_King3MsgList.Count > 20)
			{
				this.m_King3MsgList.RemoveAt(0);
			}
			break;
		}
	}

	private int GetKingIndex(long lGuid)
	{
		List<Obj_NPC> list = Singleton<ObjManager>.Instance.FindNpcLstByType(NPCType.KING);
		for (int i = 0; i < list.Count; i++)
		{
			Obj_NPC obj_NPC = list[i];
			if (obj_NPC.m_KingAvatarData != null && obj_NPC.m_KingAvatarData.Guid == lGuid)
			{
				// The lane is the base id's last decimal digit, so an id of 1002 gives 1002 % 10 =
				// 2, the third lane. A result of -1 means no king NPC with avatar data has this
				// guid.
				return obj_NPC.RoleBaseId % 10;
			}
		}
		return -1;
	}

	private string GetKingName(int nIndex)
	{
		List<Obj_NPC> list = Singleton<ObjManager>.Instance.FindNpcLstByType(NPCType.KING);
		for (int i = 0; i < list.Count; i++)
		{
			Obj_NPC obj_NPC = list[i];
			if (obj_NPC.m_KingAvatarData != null && obj_NPC.RoleBaseId % 10 == nIndex)
			{
				return obj_NPC.m_KingAvatarData.Name;
			}
		}
		// This is the inverse of GetKingIndex. It returns the name of the first king whose base id
		// ends in nIndex, or null.
		return null;
	}

	private bool m_bIsFirst_King1 = true;

	private bool m_bIsFirst_King2 = true;

	private bool m_bIsFirst_King3 = true;
}
