/*
 * Routes a time-limit activity reply by its return type. Type 15 refreshes the shop lists in the
 * player pool, types 16 and 23 fire ok or wrong events by SubType, and type 25 passes SubType on
 * with its event. Type 26 announces lucky roll results. Any other specified type only stores rank
 * data and returns early. All other paths end by firing five refresh events, including a reply
 * whose RetType is not specified.
 */
using System;
using Lidgren.Network;
using Shark;
using Games.Events;
using System.Collections.Generic;

public class GC_TimeLimitActivity_RetHandler
{

	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_TimeLimitActivity_Ret receiveMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TimeLimitActivity_Ret;
		if (receiveMsg == null)
		{
			return;
		}
		if (receiveMsg.RetTypeSpecified)
		{
			if (receiveMsg.RetType == 15)
			{
				
				PlayerData _pool = GameManager.gameManager.PlayerDataPool;
				// SubType 2 also replaces the limited item list and fires the current-limit event.
				// Any other SubType refreshes the other three lists and leaves LimitShopInfo as it
				// was.
				if (receiveMsg.SubType == 2)
				{
					_pool.PurchaseInfo.Clear();
					_pool.PurchaseInfo.AddRange(receiveMsg.m_PurInfo);

					_pool.RandomShopData.Clear();
					_pool.RandomShopData.AddRange(receiveMsg.m_ShopInfo);

					_pool.LimitShopInfo.Clear();
					_pool.LimitShopInfo.AddRange(receiveMsg.m_LimitItem);

					_pool.CurPur.Clear();
					_pool.CurPur.AddRange(receiveMsg.m_CurLimit);

					CEventManager.Instance.FireEvent(EEventType.Evnet_ReFreshCurLimit);
				}
				else
				{
					_pool.PurchaseInfo.Clear();
					_pool.PurchaseInfo.AddRange(receiveMsg.m_PurInfo);

					_pool.RandomShopData.Clear();
					_pool.RandomShopData.AddRange(receiveMsg.m_ShopInfo);

					_pool.CurPur.Clear();
					_pool.CurPur.AddRange(receiveMsg.m_CurLimit);
				}

			}
			else if (receiveMsg.RetType == 16)
			{
				// Any SubType other than 1, including 0, takes the wrong branch.
				if (receiveMsg.SubType == 1)
				{
					CEventManager.Instance.FireEvent(EEventType.Event_NuessCountryOk);
				}
				else
				{
					CEventManager.Instance.FireEvent(EEventType.Event_NuessCountryWrong);
				}
			}
			else if (receiveMsg.RetType == 23)
			{

				// The same SelectIndex goes with either event.
				if (receiveMsg.SubType == 1)
				{
					CEventManager.Instance.FireEvent<int>(EEventType.Event_NuessClassOk, receiveMsg.SelectIndex);
				}
				else
				{
					CEventManager.Instance.FireEvent<int>(EEventType.Event_NuessClassWrong, receiveMsg.SelectIndex);
				}
			}
			else if (receiveMsg.RetType == 25)
			{
				CEventManager.Instance.FireEvent <int> (EEventType.Event_FreeTime, receiveMsg.SubType);
			}
			else if (receiveMsg.RetType == 26)
			{
				// Only counts of 10 and 1 are handled. Any other count, including 0, fires no roll
				// event and adds no chat message, but still reaches the refresh events below.
				if (receiveMsg.m_RollItem.Count == 10)
				{
					CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>>(EEventType.OnLuckyRoll10Return, receiveMsg.m_RollItem);

					for (int i = 0; i < receiveMsg.m_RollItem.Count; i++)
					{
						// Each rolled item is reported on its own with a count of 1.
						GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Type_LuckyRoll, receiveMsg.m_RollItem[i].ItemId, 1);
					}
				}
				else if (receiveMsg.m_RollItem.Count == 1)
				{
					CEventManager.Instance.FireEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>>(EEventType.OnLuckyRollReturn, receiveMsg.m_RollItem);

					for (int i = 0; i < receiveMsg.m_RollItem.Count; i++)
					{
						GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Type_LuckyRoll, receiveMsg.m_RollItem[i].ItemId, 1);
					}
				}
			}
			else
			{
				// Unlisted types return before the refresh events, so only the rank data changes.
				GameManager.gameManager.PlayerDataPool.SetActRankData(receiveMsg.m_RankActData);
                return;
			}

		}
        // Reached for types 15, 16, 23, 25 and 26, and when RetType is not specified.
        CEventManager.Instance.FireEvent(EEventType.Event_ActDataChanged);
        CEventManager.Instance.FireEvent(EEventType.OnBillingListChanged);
        CEventManager.Instance.FireEvent(EEventType.OpenActivityUIAndShowCount);
        CEventManager.Instance.FireEvent(EEventType.Event_Recharge_Data);
        CEventManager.Instance.FireEvent(EEventType.Event_NuessActRefresh);
	}
}
