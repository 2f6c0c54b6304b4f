/*
 * Routes an item-compound result to the code that handles its kind. Equipment compounds fire
 * ECompound_Ret. Otherwise PeiShi compounds go to the inlay data. For the rest, the compound type
 * page is looked up from the item's table rows and either sent to an inlay handler, sent as the
 * event, or dropped.
 */
using System;
using Shark;
public class GC_NewCompound_RetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret _msg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret;
		if (_msg == null)
		{
			return;
		}
		if (_msg.IsEquipCompound)
		{
			CEventManager.Instance.FireEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.ECompound_Ret, _msg);
		}
		else if (_msg.IsPeiShiCompoundSpecified && _msg.IsPeiShiCompound)
		{
			GameManager.gameManager.PlayerDataPool.InlayData.PeiShi_Compound(_msg);
		}
		else
		{
			Tab_ItemCompoundBase tabCompound = DataInstance<Tab_ItemCompoundBase>.Instance.GetDataById(_msg.ItemId);
			if (tabCompound == null)
			{
				return;
			}
			// The page comes from two lookups: the compound row gives Type, and the
			// Tab_ItemCompoundType row for that Type gives Page, which is cast to ECompoundType.
			ECompoundType type = (ECompoundType)DataInstance<Tab_ItemCompoundType>.Instance.GetDataById(tabCompound.Type).Page;
			switch (type)
			{
				case ECompoundType.ECOMPOUND_TYPE_EMERALD:
					GameManager.gameManager.PlayerDataPool.InlayData.MenPiao_Compound(_msg);
					return;
				case ECompoundType.ECOMPOUND_TYPE_DIAMOND:
					GameManager.gameManager.PlayerDataPool.InlayData.Diamond_Compound(_msg);
					return;
				case ECompoundType.ECOMPOUND_TYPE_LIFEEQUIP:
					CEventManager.Instance.FireEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.ECompound_Ret, _msg);
					return;
                // EOPEN_ACT and ECOMPOUND_LEGENDEQUIP are the only cases that break out of the
                // switch to the event below; every other case returns inside it.
                case ECompoundType.EOPEN_ACT:
                    break;
                case ECompoundType.ECOMPOUND_LEGENDEQUIP:
                    break;
                case ECompoundType.ECOMPOUND_XINGHUN:
                    return;
                case ECompoundType.ECOMPOUND_TYPE_PRESTIGE:
                    return;
                default:
                    return;
            }
            // This event is reached only for EOPEN_ACT and ECOMPOUND_LEGENDEQUIP pages.
            CEventManager.Instance.FireEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret>(EEventType.ECompound_Ret, _msg);
		}
	}
	
}
