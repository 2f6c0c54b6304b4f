/*
 * Shows item tips for chat links the player clicked, once the server has returned the item data.
 * Nothing happens before the main player exists. The link type picks the tip: plain equipment,
 * ShenShou equipment, or a star-soul item. Each shown item is also cached in the chat manager
 * under the message guid. All tips open at the stored ChatUrlPosition.
 */
using System;
using Shark;
using Games.Item;
using System.Runtime.InteropServices;
using Games;
using ixlavo.hotfix;

class GC_ChatClickUrl_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_ChatClickUrl_Ret _msg = msg as Shark.GC_DispatchEventList.GC_ChatClickUrl_Ret;
		if (_msg == null)
		{
			return;
		}
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            return;
        }
		// Type arrives as an int and is cast to EChatUrlType; values without a case fall into
		// default and do nothing.
		switch (((EChatUrlType)_msg.Type))
		{
            case EChatUrlType.EChatUrlType_EquipDetail:
                if (_msg.Equip != null)
				{
					ShowItem showItem = new ShowItem(_msg.Equip);
					// The last tip argument is false only when the friend UI is open and FriendTip
					// is set; in every other case it is true.
					if (UIManager.GetUIByUIInfo(UIInfo.FriendUI) != null && GameManager.gameManager.PlayerDataPool.FriendTip)
					{
						PopTip.Instance.ToPopOtherItemTips(showItem, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, false);
					}
					else
					{
						PopTip.Instance.ToPopOtherItemTips(showItem, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true);
					}
					GameManager.gameManager.ChatManager.AddChatShowEquip(_msg.Guid, showItem);
				}
                break;
			// Both Equip and its ShenShouItem must be present; the tip reads the item from
			// PlayerDataPool.TipShenShouEquipItem, so that field is set first.
			case EChatUrlType.ECHATURLTYPE_SHENSHOU_EQUIP_INFO:
				if (_msg.Equip != null && _msg.Equip.ShenShouItem != null)
				{
					ShowItem showItem = new ShowItem(_msg.Equip);
					GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem = showItem.ShenShouItem;
					PopTip.Instance.ToPopShenShouEquipTip(GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true, false, false, -1);
					GameManager.gameManager.ChatManager.AddChatShowEquip(_msg.Guid, showItem);
				}
				break;
			case EChatUrlType.EChatUrlType_newStarSoulPeifang:
			{
				if (_msg.Equip != null)
				{
					ShowItem showItem = new ShowItem(_msg.Equip);
					GameManager.gameManager.ChatManager.AddChatShowEquip(_msg.Guid, showItem);
					// A temporary CItem carries only the shown item's id, with guid -1; star-soul
					// level and trait data are passed to the tip separately.
					global::Games.Item.CItem _Item = new global::Games.Item.CItem();
					_Item.ItemId = showItem.Id;
					_Item.ItemGuid = -1;
					if (_Item != null)
					{
						PopTip.Instance.ToPopNewStarSoulEquipTip(_Item, null, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true, true, showItem.XingHunLevel, showItem.TeZhiList,showItem.TeZhiAllStrengthLvl);
					}
				}
			}
			break;
			// These two link types, like any unknown type, show nothing.
			case EChatUrlType.EChatUrlType_equipShuxingluan:
			case EChatUrlType.EChatUrlType_equipXingHun:
			default:
				break;
        }
	}
}
