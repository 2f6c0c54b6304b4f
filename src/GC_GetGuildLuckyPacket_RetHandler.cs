/*
 * Client-side handlers for server replies, each a class whose static Execute casts the incoming
 * message to its own type and returns at once when the cast fails. Execute never reads the
 * connection argument. Most handlers change shared state held by
 * GameManager.gameManager.PlayerDataPool, such as the guild lucky packet list, the backpack, equip
 * pack, temporary pack and warehouse. The others act on scene characters found through ObjManager
 * by server object id. After the data is changed, they fire CEventManager events or show tips, so
 * listeners always read the updated state.
 */
using System.Collections.Generic;
using Shark;
using Lidgren.Network;
using Games.LogicObj;
using Games.Item;
using Games.GlobeDefine;
using UnityEngine;
/// <summary>
/// Handles the reply to a request for the guild lucky packet list, and opens the lucky packet panel
/// in most cases.
/// </summary>
public  class GC_GetGuildLuckyPacket_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        // The as cast yields null for any other message type, and the handler then drops the
        // message without effect.
        GC_DispatchEventList.GC_GetGuildLuckyPacket_Ret MsgInfo = msg as GC_DispatchEventList.GC_GetGuildLuckyPacket_Ret;
        if (MsgInfo == null)
            return;
      
        // The level-limit result only fires the tip event with true and returns early, so the
        // stored list is kept and the panel is not opened.
        if (MsgInfo.Result ==(int)OperateResultType.OTR_GetGuildLuckyPacketLevelLimit)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateGuildLuckyPacketTip, true);
            return;
        }
        // The shared list is replaced before the result is checked, so any failure other than the
        // level limit leaves it empty while the panel still opens.
        GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();
        GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.Clear();
        // Only a success result copies the server's packets, and they are sorted before the panel
        // or the alert check reads them.
        if (MsgInfo.Result ==(int)OperateResultType.OTR_Success)
        {
            GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.AddRange(MsgInfo.GuildLuckyPacketList);
            GuildLuckyPacketUI.SortGuildLuckyPacket();
        }
        UIManager.ShowUI(EUIType.UI_GuildLuckyPacket);
        // The tip flag is computed from the list just stored, so it matches what the opened panel
        // shows.
        CEventManager.Instance.FireEvent(EEventType.ET_UpdateGuildLuckyPacketTip, GuildLuckyPacketUI.CheckGuildLuckyPacketAlert());

    }
	/// <summary>
	/// 接收到红包信息
	/// </summary>
}
/// <summary>
/// Handles the reply to sending a VIP guild lucky packet.
/// </summary>
public  class GC_SendVipGuildLuckyPacket_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SendVipGuildLuckyPacket_Ret MsgInfo = msg as GC_DispatchEventList.GC_SendVipGuildLuckyPacket_Ret;
        if (MsgInfo == null)
            return;
       
        // A non-success result changes nothing and shows no tip; the existing list stays as it
        // was.
        if (MsgInfo.Result ==(int)OperateResultType.OTR_Success)
        {
			// The whole local list is swapped for the server's copy rather than merged with it.
			GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();
			GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.Clear();
            GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.AddRange(MsgInfo.GuildLuckyPacketList);
            GuildLuckyPacketUI.SortGuildLuckyPacket();
            MessageTipManager.ShowTips(1669079);
            // Fired after sorting, so listeners redraw from the ordered list.
            CEventManager.Instance.FireEvent(EEventType.ET_GuildLuckyPacketUpdate);
        }

    }
	/// <summary>
	/// 发送仙盟红包
	/// </summary>
}
public  class GC_SendSystemGuildLuckyPacket_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
/// <summary>
/// Handles the reply to an action on one lucky packet, either grabbing it or deleting it.
/// </summary>
public  class GC_OpGuildLuckyPacket_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_OpGuildLuckyPacket_Ret MsgInfo = msg as GC_DispatchEventList.GC_OpGuildLuckyPacket_Ret;
        if (MsgInfo == null)
            return;
		// The list is replaced and sorted before Op or Result is checked, so every reply, failed
		// ones included, overwrites local state. An Op value other than the two below updates the
		// list but fires no event.
		GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>();
		GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.Clear();
        GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.AddRange(MsgInfo.GuildLuckyPacketList);
        GuildLuckyPacketUI.SortGuildLuckyPacket();

        if (MsgInfo.Op ==(int)OperatType.OT_GetLuckyPacket)
        {
            
            // The result only decides which tip is shown; a result not matched here shows no tip,
            // but the events below still fire.
            if (MsgInfo.Result ==(int)OperateResultType.OTR_GetGuildLuckyPacketShowGift)
            {
                MessageTipManager.ShowTips(1669080);
            }
            else if (MsgInfo.Result ==(int)OperateResultType.OTR_Success)
            {
                MessageTipManager.ShowTips(1669081);
            }
            else if (MsgInfo.Result ==(int)OperateResultType.OTR_GetGuildLuckyPacketQiFuUpLimit)
            {
                MessageTipManager.ShowTips(1669082);
            }
            //显示抢红包成功
            CEventManager.Instance.FireEvent(EEventType.ET_OpGuildLuckyPacket, MsgInfo.GuildLuckyPacket);
            // The alert state is recomputed after every grab attempt, whatever the result.
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateGuildLuckyPacketTip, GuildLuckyPacketUI.CheckGuildLuckyPacketAlert());
        }
        else if (MsgInfo.Op ==(int)OperatType.OT_DeleteLuckyPacket)
        {
            // Only a successful delete shows a tip; both events fire on every delete reply.
            if (MsgInfo.Result ==(int)OperateResultType.OTR_Success)
            {
                MessageTipManager.ShowTips(1669083);
            }
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateGuildLuckyPacketTip, GuildLuckyPacketUI.CheckGuildLuckyPacketAlert());
            // The delete branch fires the general list-update event, while the grab branch passes
            // the single affected packet instead.
            CEventManager.Instance.FireEvent(EEventType.ET_GuildLuckyPacketUpdate);
        }
    }
	/// <summary>
	/// 抢夺红包
	/// </summary>
}
/// <summary>
/// Forwards the whole reply as the event payload and keeps no state of its own.
/// </summary>
public  class GC_GuildZhaoJi_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret MsgInfo = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret;
        if (MsgInfo == null)
            return;

        CEventManager.Instance.FireEvent(EEventType.ET_RetGuildZhaoJi, MsgInfo);
    }
}
/// <summary>
/// OBJ对身上的BUFF造成闪避
/// </summary>
public  class GC_Impact_Miss_Handler
{
    /// <summary>
    /// Shows a miss board over the target; a target not found in the scene is ignored.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_Impact_Miss MsgInfo = msg as GC_Impact_Miss;
        if (MsgInfo == null)
            return;
        
        Obj_Character pObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(MsgInfo.TargetId);
        if (pObj == null)
            return;

        // The limit flag counts only when its Specified flag is also set; an absent field is read
        // as false.
        bool isMissLimit = MsgInfo.IsMissLimitSpecified && MsgInfo.IsMissLimit;
        // The board type depends on two things. The main player gets the evade or miss board, and
        // every other character gets the NPC evade or dodge board.
        if (pObj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAIN_PLAYER)
        {
            pObj.ShowDamageBoard(isMissLimit ? GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_EVADE_SHOW : GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_SHOWMISS);
        }
        else
        {
            pObj.ShowDamageBoard(isMissLimit ? GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_NPC_EVADE_SHOW : GameDefine_Globe.DAMAGEBOARD_TYPE.DMG_NPC_DODGE);
        }
    }
}
/// <summary>
/// 命中BUFF造成效果
/// </summary>
public  class GC_Impact_Hit_Handler
{
    /// <summary>
    /// Plays the hit effects for a skill on the receiver, and may flash the target.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_Impact_Hit MsgInfo = msg as GC_DispatchEventList.GC_Impact_Hit;
        if (MsgInfo == null)
            return;
        Obj_Character obj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(MsgInfo.ReceiverId);
        if (obj == null)
            return;

        // A skill id with no table row ends the handler before either the hit effect or the flash.
        Tab_SkillEx skillTabExInfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(MsgInfo.SkillId);
        if (skillTabExInfo == null)
            return;

        int hitEffect = skillTabExInfo.HitEffect;
        // A hit effect id of zero or below means the skill has no hit effect.
        if (hitEffect > 0)
        {
            //播放一组被击效果
            obj.PlayEffect(hitEffect);
            // Interval arrives in milliseconds and is turned into seconds for the delayed plays.
            float fInterval = (float)MsgInfo.Interval / 1000.0f;
            // The first play is immediate, so the loop starts at 1 and the total is Count plays.
            // For Count 3 and Interval 200, effects play at 0, 0.2 and 0.4 seconds. A Count of 0
            // or 1 gives only the immediate play.
            for (uint i = 1; i < MsgInfo.Count; ++i)
            {
                obj.PlayEffectDelay(hitEffect, fInterval * i);
            }
        }

        // Without a positive sender id there is no attacker to test, so the flash is skipped.
        if (MsgInfo.SenderId > 0)
        {
            Obj_Character attackerObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(MsgInfo.SenderId);
            // The flash needs the attacker to be the main player and the receiver an NPC; an
            // attacker not found in the scene fails the is test.
            if (attackerObj is Obj_MainPlayer && obj is Obj_NPC)
            {
                obj.PlayFlashLightEffect(2.5f, 0, 0);
            }
        }
    }
}
/// <summary>
/// 击飞
/// </summary>
public  class GC_JiFei_Handler
{
    /// <summary>
    /// Starts a knock-back on a character from the server's current position toward its target
    /// position.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_JiFei MsgInfo = msg as GC_DispatchEventList.GC_JiFei;
        if (MsgInfo == null)
            return;

        Obj_Character pObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(MsgInfo.ObjId);
        if (pObj == null)
            return;
        // Both points are built with y 0; only the current point is snapped to the terrain before
        // use.
        Vector3 tarPos = new Vector3(MsgInfo.TarPosX, 0, MsgInfo.TarPosZ);
        Vector3 curPos = new Vector3(MsgInfo.CurPosX, 0, MsgInfo.CurPosZ);
        // The object is moved to the server's start point on the terrain before the motion begins,
        // so the knock-back starts from where the server has it.
        pObj.ObjTransform.position = Games.Scene.ActiveScene.GetTerrainPosition(curPos); 
        // Time and Delay arrive in milliseconds and are passed on in seconds.
        float time = MsgInfo.Time / 1000.0f;
        float delay = MsgInfo.Delay / 1000.0f;
        pObj.PlayJiFeiImpact(curPos, tarPos, MsgInfo.Speed, time, delay);
    }
}
/// <summary>
/// OBJ击飞结束
/// </summary>
public  class GC_JiFei_End_Handler
{
    /// <summary>
    /// Ends a knock-back and places the character at the server's final position.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_JiFei_End MsgInfo = msg as GC_DispatchEventList.GC_JiFei_End;
        if (MsgInfo == null)
            return;
        int id = MsgInfo.ObjId;

        Obj_Character pObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(id);
        if (pObj == null)
            return;
        // The final position is snapped to the terrain height and applied even when the object is
        // no longer flagged as knocked back.
        Vector3 pos = new Vector3(MsgInfo.CurPosX, 0, MsgInfo.CurPosZ);
        pos = Games.Scene.ActiveScene.GetTerrainPosition(pos);
        pObj.ObjTransform.position = pos;

        // EndJiFei runs only while the flag is still set, so a repeated end message only corrects
        // the position.
        if (pObj.IsJiFei)
        {
            pObj.EndJiFei();
        }
    }
}
/// <summary>
/// 创建一个trap
/// </summary>
public  class GC_Create_Trap_Handler
{
    /// <summary>
    /// Builds a trap object from the server's creation message.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_Create_Trap MsgInfo = msg as GC_DispatchEventList.GC_Create_Trap;
        if (MsgInfo == null)
            return;
        // A negative server object id is dropped before any object is created.
        if (MsgInfo.m_ServerObjId < 0)
            return;
        // Copies the server's model, facing, id, position, start effect and owner into the init
        // data that CreateTrapObj consumes.
        Obj_Trap_Init_Data data = new Obj_Trap_Init_Data();
        data.ModelId = MsgInfo.m_ModelId;
        data.m_fDir = MsgInfo.m_FaceDir;
        data.m_ServerID = MsgInfo.m_ServerObjId;
        data.m_fX = MsgInfo.m_posX;
        data.m_fZ = MsgInfo.m_posZ;
        data.EffectId = MsgInfo.m_StartEffectId;
        data.m_OwnerObjId = MsgInfo.m_OwnerId;
        ObjManager.Instance.CreateTrapObj(data);
    }
}
/// <summary>
/// OBJ移动速度改变
/// </summary>
public  class GC_MoveSpeedChangeHandler
{
    /// <summary>
    /// Applies a server move speed change to a scene character.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_MoveSpeedChange MsgInfo = msg as GC_DispatchEventList.GC_MoveSpeedChange;
        if (MsgInfo == null)
            return;

        // A character not in the scene is ignored, so the change is lost if it arrives before the
        // object exists.
        Obj_Character pObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(MsgInfo.ObjId);
        if (pObj == null)
            return;

        //测试牵引，不应该同步到自己
        if (pObj.ObjType  !=GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAIN_PLAYER)
        {
            pObj.OnMoveSpeedChange(MsgInfo.MoveSpeed);
        }

    }
}
/// <summary>
/// 接收到物品列表
/// </summary>
public  class GCItemListHandler
{
    /// <summary>
    /// Takes a full item snapshot and rebuilds every item container from it.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_ItemList MsgInfo = msg as GC_ItemList;
        if (MsgInfo == null)
            return;

        PlayerData pPlayer = GameManager.gameManager.PlayerDataPool;
        // The three containers are cleared first, so this message replaces their contents rather
        // than adding to them; the warehouse is rebuilt separately by InitWarehouseList.
        pPlayer.BackPack.ClearItem();
        pPlayer.EquipPack.ClearItem();
        pPlayer.TmpBackPack.ClearItem();

        // Bag equipment is added before bag common items, and the sort below depends on that
        // order.
        pPlayer.BackPack.AddItem(MsgInfo.m_lstEquipItemInBag);
        pPlayer.BackPack.AddItem(MsgInfo.m_lstComItemInBag);
        pPlayer.EquipPack.AddItem(MsgInfo.m_lstEquipItemEquiped);
        pPlayer.TmpBackPack.AddTmpComItem(MsgInfo.m_lstComItemInTmpBag);
        pPlayer.TmpBackPack.AddTmpEquipItem(MsgInfo.m_lstEquipItemInTmpBag);
        // The temporary pack is sorted once, after both its common and its equipment items are in.
        pPlayer.TmpBackPack.SortTmpItem();
        pPlayer.WarehouseData.InitWarehouseList(MsgInfo.m_lstWarehouseComItem,MsgInfo.m_lstWarehouseEquip);


        //根据拾取顺序排序（先排装备最后排物品）
        ItemTool.ItemSort(GameManager.gameManager.PlayerDataPool.BackPack.GetList());

        // The events fire only after every container and the warehouse are rebuilt, so listeners
        // see a consistent snapshot.
        CEventManager.Instance.FireEvent(EEventType.ET_ReceiveItemList);
        CEventManager.Instance.FireEvent(EEventType.ET_OnPlayerPropChange);     //背包物品数量变化
        Obj_MainPlayer pMainP = Singleton<ObjManager>.Instance.MainPlayer;
        if (pMainP != null)
        {
            //都有AutoEquip刷新，必须放在后面
            pMainP.OnItemChange();
        }
    }
}
/// <summary>
/// 掉落物信息
/// </summary>
public  class GCDropItemInfoHandler
{
    /// <summary>
    /// Creates a drop object in the scene and may play a sound when the drop belongs to the main
    /// player.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DROPITEM_INFO dropItem = msg as GC_DROPITEM_INFO;
        if (dropItem == null)
            return;
        // An existing object with the same id is removed first, so a repeated message recreates
        // the drop instead of duplicating it.
        if (ObjManager.GetInstance().IsObjExist(dropItem.objId))
        {
            ObjManager.GetInstance().RemoveObj(dropItem.objId);
        }
        Obj_DropItemData data = new Obj_DropItemData();
        data.m_fX = dropItem.pos_x;
        data.m_fZ = dropItem.pos_z;
        data.m_MonObjId = dropItem.MonObjId;
        // The drop's height comes from the terrain at its x and z, because the message carries no
        // y value.
        data.m_fY = Games.Scene.ActiveScene.GetTerrainPosition(new Vector3(data.m_fX, 0, data.m_fZ)).y;
        data.m_nItemIds = dropItem.dropItemIds.ToArray();
        data.m_nServerID = dropItem.objId;
        data.m_OwnerGuidList.AddRange(dropItem.ownerGuid);
        data.m_nLeftTime = dropItem.LeftTime;
        // The object is created before the ownership check, so drops belonging to other players
        // still appear.
        ObjManager.GetInstance().NewDropObj(GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_DROPITEM, data);

        bool mustAutoSelect = false;
        Obj_MainPlayer pMainP = Singleton<ObjManager>.Instance.MainPlayer;
        // The sound check runs only when the main player's GUID is among the owners.
        for (int i = 0; i < dropItem.ownerGuid.Count; i++)
        {
            if(pMainP != null && dropItem.ownerGuid[i] == pMainP.GUID)
            {
                mustAutoSelect = true;
                break;
            }
        }
        // The highest item quality decides the sound. Items with no table row, or with an item
        // class not listed below, count as quality 0.
        int maxQuality = 0;
        if (mustAutoSelect)
        {
            for (int i = 0; i < data.m_nItemIds.Length; i++)
            {
                int quality = 0;
                int itemTypeID = data.m_nItemIds[i];
                EItemClass itemClass = ItemTool.GetItemClass(itemTypeID);

                // For ShenShou and BenYuan equipment, quality counts only when the table's
                // Component is above zero; common items count their quality directly.
                if (itemClass == EItemClass.EquipShenShou)
                {
                    Tab_ShenShouEquipBase tabShenShou = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(itemTypeID);
                    if (tabShenShou != null)
                    {
                        if (tabShenShou.Component > 0)
                        {
                            quality = tabShenShou.Quality;
                        }
                    }
                }
                else if (itemClass == EItemClass.EquipBenYuan)
                {
                    Tab_BenYuanItemBase tabBenYuan = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(itemTypeID);
                    if (tabBenYuan != null)
                    {
                        if (tabBenYuan.Component > 0)
                        {
                            quality = tabBenYuan.Quality;
                        }
                    }
                }
                else if (itemClass == EItemClass.ComItem)
                {
                    Tab_CommonItem pTabCommItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemTypeID);
                    if (pTabCommItem != null)
                    {
                        quality = pTabCommItem.Quality;
                    }
                }

                if(quality > maxQuality)
                {
                    maxQuality = quality;
                }
            }

            // Only the highest quality picks a sound. For items of quality 2, 5 and 4, the maximum
            // is 5 and the second sound plays. Qualities other than 4 and 5 play nothing.
            switch(maxQuality)
            {
                case 4: //紫
                    GameManager.gameManager.SoundManager.PlaySoundEffect(52901);
                    break;
                case 5: //橙
                    GameManager.gameManager.SoundManager.PlaySoundEffect(52902);
                    break;
                default:
                    break;
            }
        }
    }
}
/// <summary>
/// 更新掉落物
/// </summary>
public  class GC_UpdateDropItemHandler
{
    /// <summary>
    /// Updates the owners of an existing drop and removes picked-up entries from it.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_UpdateDropItem dropItem = msg as GC_UpdateDropItem;
        if (dropItem == null)
            return;

        // The as cast gives null when the id is missing or is not a drop item, and nothing is
        // updated then.
        Obj_DropItem obj = ObjManager.GetInstance().FindObjInScene(dropItem.objId) as Obj_DropItem;
        if (obj)
        {
            obj.UpdateOwner(dropItem.ownerList);
            // Owners are updated on every message, but entries are deleted only when a non-empty
            // index list is sent.
            if(dropItem.delIndexs != null && dropItem.delIndexs.Count > 0)
            {
                obj.UpdateDropItemDel(dropItem.delIndexs, dropItem.pickupGuid);
            }
        }

    }
}
/// <summary>
/// 增加物品
/// </summary>
public  class GCAddItemHandler
{
    /// <summary>
    /// Adds items to the backpack, works out how many of each were gained for the tips, and feeds
    /// the new items to auto-equip.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_Add_ITEM MsgInfo = msg as GC_Add_ITEM;
        if (MsgInfo == null)
            return;

        Obj_MainPlayer _MainP = ObjManager.Instance.MainPlayer;
        CItemContainer pBackPack = GameManager.gameManager.PlayerDataPool.BackPack;

        // Maps each item id to its GUIDs, and each GUID to a count. It is filled from the message
        // and then reduced by what the backpack already holds.
        Dictionary<int, Dictionary<long, int>> dicAddCountCache = new Dictionary<int, Dictionary<long, int>>();
        
        // Entries sharing an id and GUID are summed, so duplicates in one message add up.
        for (int i = 0; i < MsgInfo.m_lstComItem.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem item = MsgInfo.m_lstComItem[i];
            int itemId = item.ItemId;
            long guid = item.ItemGuid;
            if (dicAddCountCache.ContainsKey(itemId))
            {
                if (dicAddCountCache[itemId].ContainsKey(guid))
                {
                    dicAddCountCache[itemId][guid] += item.ItemCount;
                }
                else
                {
                    dicAddCountCache[itemId].Add(guid, item.ItemCount);
                }
            }
            else
            {
                Dictionary<long, int> dic = new Dictionary<long, int>();
                dic.Add(guid, item.ItemCount);
                dicAddCountCache.Add(itemId, dic);
            }
        }
        // This must run before AddItem, while the backpack still holds the old counts. If the
        // message sends GUID G with count 5 and the bag holds G with 3, the cached value becomes
        // 2, and that is the number later reported.
        for (int i = 0; i < pBackPack.ItemList.Count; i++)
        {
            CItem item = pBackPack.ItemList[i];
            if (dicAddCountCache.ContainsKey(item.ItemId) && dicAddCountCache[item.ItemId].ContainsKey(item.ItemGuid))
            {
                dicAddCountCache[item.ItemId][item.ItemGuid] -= item.ItemCount;
            }
        }

        // Common items go in first, then equipment; both lists are passed unchanged in the event
        // below.
        pBackPack.AddItem(MsgInfo.m_lstComItem);
        pBackPack.AddItem(MsgInfo.m_lstEquip);
        CEventManager.Instance.FireEvent(EEventType.ET_ItemAdded, (List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>)(MsgInfo.m_lstEquip),
            (List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem>)(MsgInfo.m_lstComItem));
        CEventManager.Instance.FireEvent(EEventType.ET_EquipBagItem);
        CEventManager.Instance.FireEvent(EEventType.ET_OnPlayerPropChange); //背包物品数量变化
        // For each item id, the per-GUID values are summed into one count, so several stacks of
        // one id give a single tip.
        var begameEndor = dicAddCountCache.GetEnumerator();
		while (begameEndor.MoveNext())
		{
			// 消息提示
			int addCount = 0;
			foreach (var guid in begameEndor.Current.Value.Keys)
			{
				addCount += begameEndor.Current.Value[guid];
			}
			// The tip uses one backpack item of that id, found through its data id, to name the
			// gain.
			CItem addItem = pBackPack.GetItemByGuid(pBackPack.GetItemGuidByDataID(begameEndor.Current.Key));

			// IsNoTip sends the count to the cached merged tips; otherwise a console tip event and
			// a chat message are produced.
			if (MsgInfo.IsNoTip)
			{
				//添加显示获得的物品重叠在一起
				GameManager.gameManager.MessagtTipManager.AddCacheNoTips(addItem.ItemId, addCount);
			}
			else
			{
				//添加2015.9.28
				CEventManager.Instance.FireEvent(EEventType.ET_AddItemConsoleTips, addItem);
				//发送系统提示
				GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.AddItem, addItem.ItemId, addCount);
			}
		}
		begameEndor.Dispose();
		// Each piece of equipment is looked up by its own GUID and reported with a count of 1.
		for (int j = 0; j < MsgInfo.m_lstEquip.Count; j++)
        {
            CItem addItem = pBackPack.GetItemByGuid(MsgInfo.m_lstEquip[j].ItemGuid);

            if (MsgInfo.IsNoTip)
            {
                //添加显示获得的物品重叠在一起
                int quality = addItem.GetQuality();
                GameManager.gameManager.MessagtTipManager.AddCacheNoTips(addItem.ItemId, 1);
            }
            else
            {
                // Equipment of quality 3 or higher gets the equip tip window instead of the
                // console tip; both kinds still get the chat message.
                if (addItem.GetQuality() >= 3)
                {
                    GameManager.gameManager.MessagtTipManager.ShowEquipTip(addItem);
                }
                else
                {
                    //添加2015.9.28
                    CEventManager.Instance.FireEvent(EEventType.ET_AddItemConsoleTips, addItem);
                }
                //发送系统提示
                GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.AddItem, addItem.ItemId, 1);
            }
        }

        // Without a main player, the item and skill refresh and the auto-equip checks are skipped;
        // the red point events below still fire.
        if (_MainP != null)
        {
            _MainP.OnItemChange();
            _MainP.OnSkillChange();
            int mainPlayerMenPai = _MainP.MenPai;
            int mainPlayerMenPaiLevel = GameManager.gameManager.PlayerDataPool.RealmData.Level;

            // Auto-equip receives the new equipment along with the player's MenPai, level and
            // realm level.
            _MainP.AutoEquip.AddEquip(MsgInfo.m_lstEquip, mainPlayerMenPai, _MainP.BaseAttr.Level, mainPlayerMenPaiLevel);

            begameEndor = dicAddCountCache.GetEnumerator();
            while (begameEndor.MoveNext())
            {
                using (var equipit = begameEndor.Current.Value.GetEnumerator())
                {
                    while (equipit.MoveNext())
                    {
                        // Each common item GUID from the cache is offered to auto-equip, including
                        // ones whose computed gain is zero or negative.
                        _MainP.AutoEquip.AddItem(equipit.Current.Key, mainPlayerMenPai, _MainP.BaseAttr.Level, mainPlayerMenPaiLevel);
                    }
                }
            }
            begameEndor.Dispose();
        }
        // Red point events fire last, after all containers and tips are updated.
        CEventManager.Instance.FireEvent(EEventType.ET_UpdateQiyuRedpoint);
		CEventManager.Instance.FireEvent(EEventType.ET_AddItemHiddenRedPoint);
    }
}
/// <summary>
/// 删除一个物品
/// </summary>
public  class GCDeleteItemHandler
{
    /// <summary>
    /// Removes a count of one item by GUID and tells listeners which item changed.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_Delet_ITEM MsgInfo = msg as GC_Delet_ITEM;
        if (MsgInfo == null)
            return;

        GameManager.gameManager.PlayerDataPool.BackPack.DeleteItem(MsgInfo.m_nItemGuid, MsgInfo.m_nItemCount);
        // The item and skill refresh runs only when a main player exists; the events fire either
        // way.
        if (Singleton<ObjManager>.Instance.MainPlayer != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnItemChange();
            Singleton<ObjManager>.Instance.MainPlayer.OnSkillChange();
        }

        CEventManager.Instance.FireEvent(EEventType.ET_DeleItem, MsgInfo.m_nItemGuid, MsgInfo.m_nItemCount);
        CEventManager.Instance.FireEvent(EEventType.ET_EquipBagItem);
        CEventManager.Instance.FireEvent(EEventType.ET_UpdateQiyuRedpoint);
        // The GUID is passed so a highlight on the deleted item can be cleared.
        CEventManager.Instance.FireEvent(EEventType.ET_UsePackRemoveHighlightItem, MsgInfo.m_nItemGuid);
    }
}
/// <summary>
/// 使用物品的返回
/// </summary>
public  class GCUseItemRetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_USE_ITEM_RET MsgInfo = msg as GC_USE_ITEM_RET;
    }
}
/// <summary>
/// 增加进背包的返回
/// </summary>
public  class GCAddBackPackCapacityRetHandler
{
    /// <summary>
    /// Applies new warehouse or bag capacity from the server and always ends with a tip.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_Add_BackPack_Capacity_Ret MsgInfo = msg as GC_Add_BackPack_Capacity_Ret;
        if (MsgInfo == null)
            return;

        // With no main player, nothing is stored and no tip is shown.
        if(Singleton<ObjManager>.Instance.MainPlayer == null)
            return;

        PlayerData pPlayer = GameManager.gameManager.PlayerDataPool;
        // Each size is applied only when its Specified flag is set, so one message can change the
        // warehouse, the bag or both.
        if(MsgInfo.WarehouseSizeUnlockedSpecified)
        {
            pPlayer.WarehouseSizeUnLocked = MsgInfo.WarehouseSizeUnlocked;
            // The container is resized to TotalWarehouseSize after the unlocked count is stored.
            pPlayer.WarehouseData.ChangeSize(pPlayer.TotalWarehouseSize);
            CEventManager.Instance.FireEvent(EEventType.ET_WarehouseSizeChanged);
        }

        if(MsgInfo.YBUnlockedSpecified)
        {
            pPlayer.BagSizeYBUnlock = MsgInfo.YBUnlocked;
            // The bag is resized to TotalBagSize after the unlocked count is stored.
            pPlayer.BackPack.SetContainerSize(pPlayer.TotalBagSize);
            CEventManager.Instance.FireEvent(EEventType.ET_ItemSizeChanged);
        }

        // The tip appears even when neither field was present.
        MessageTipManager.ShowTips(11615);
    }
}
/// <summary>
/// 刷新装备信息
/// </summary>
public  class GC_Equiped_EquipHandler
{
    /// <summary>
    /// Replaces the whole equip pack with the server's list, then rechecks equipment red points
    /// when that manager exists.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_Equiped_Equip MsgInfo = msg as GC_Equiped_Equip;
        if (MsgInfo == null)
            return;
        
        GameManager.gameManager.PlayerDataPool.EquipPack.ClearItem();
        GameManager.gameManager.PlayerDataPool.EquipPack.AddItem(MsgInfo.m_lstEquip);

        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
        }
    }
}
/// <summary>
/// 装备穿戴结果
/// </summary>
public  class GC_EQUIP_ITEM_RETHandler
{
    /// <summary>
    /// Applies the result of equipping an item, moving items between the backpack and the equip
    /// pack according to the result type.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_EQUIP_ITEM_RET MsgInfo = msg as GC_EQUIP_ITEM_RET;
        if (MsgInfo == null)
            return;

        Obj_MainPlayer pObjPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if(pObjPlayer == null)
            return;

        PlayerData pPlayer = GameManager.gameManager.PlayerDataPool;

        // The item is read from the backpack by EquipGuid before any move, so every branch below
        // works on that backpack item.
        CItem item = pPlayer.BackPack.GetItemByGuid(MsgInfo.EquipGuid);
        pPlayer.SetTipItemNoPop(item);//刷新宝石TIP

        int optResult = MsgInfo.OptResult;
        // Result codes other than the three below change nothing beyond the tip item set above.
        switch ((OperateResult)optResult)
        {
            case OperateResult.OR_INLAY_EQUIP_RESULT:
                {
                    #region 更改物品位置，达到可使用状态
                    // The star count is saved before the move so OnEquipStarCountChange can
                    // compare it with the count after.
                    pPlayer.OldStarCount = pPlayer.EquipPack.GetEquipStarCount();

                    // The item is added to the equip pack before it is deleted from the backpack,
                    // and the new star count is taken in between.
                    pPlayer.EquipPack.AddItem(item, 1); //宝物增加到装备包
                    int equipStarCount = pPlayer.EquipPack.GetEquipStarCount();
                    pPlayer.BackPack.DeleteItem(item.ItemGuid, 1); //移除背包包宝物
                    #endregion
                    CEventManager.Instance.FireEvent(EEventType.ET_InlayEquipItem, item.ItemGuid);
                    if (GameManager.gameManager.UpAndRedPointManager != null)
                    {
                        GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
                    }
                    CEventManager.Instance.FireEvent(EEventType.ET_LightEffect);
                    ixlavo.hotfix.Utils.OnEquipStarCountChange(pObjPlayer, pPlayer.OldStarCount, equipStarCount, pObjPlayer.MenPai);

                    break;
                }
            case OperateResult.OR_EQUIP_ITEM_EQUIP:
                {
                    #region 刷新装备星数量
                    pPlayer.OldStarCount = pPlayer.EquipPack.GetEquipStarCount();

                    Tab_EquipAttr tbAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
                    // A ring goes into the list from GetList through Insert or Add, not through
                    // AddItem. It lands in front of the ring it replaces only when that ring sits
                    // at ring index 0; otherwise it is appended.
                    if (tbAttr != null && (tbAttr as Tab_EquipAttr).Component == (int)EquipComponent.EquipComponentRing)
                    {//特殊处理戒指,戒指是优先放在前面的
                        List<CItem> listEquip = pPlayer.EquipPack.GetList();
                        CItem RingFirst = null;
                        int insertIndex = -1;
                        if (MsgInfo.UnEquipGuid > 0)
                        {
                            RingFirst = pPlayer.EquipPack.GetItemByGuid(MsgInfo.UnEquipGuid);
                        }
                        if (RingFirst != null
                            && (pPlayer.EquipPack.GetEquipRingIdx(RingFirst) == 0))
                        {
                            // The loop keeps the last index where the replaced ring appears.
                            for (int i = 0; i < listEquip.Count; i++)
                            {
                                if (listEquip[i] == RingFirst)
                                {
                                    insertIndex = i;
                                }
                            }
                        }
                        if (insertIndex >= 0)
                        {
                            // If the old ring sits at index 2, the new ring is inserted at 2 and
                            // the old one moves to 3. It is then removed by GUID in the unequip
                            // step below.
                            listEquip.Insert(insertIndex, item);
                        }
                        else
                        {
                            listEquip.Add(item);
                        }
                    }
                    else
                    {
                        pPlayer.EquipPack.AddItem(item, 1); //装备增加到装备包
                    }


                    // The new item leaves the backpack only after it is in the equip pack.
                    pPlayer.BackPack.DeleteItem(item.ItemGuid, 1); //移除背包包装备

                    // A positive UnEquipGuid means a piece was swapped out, and that piece is
                    // moved back into the backpack.
                    if (MsgInfo.UnEquipGuid > 0)
                    {
                        CItem unEquipItem = pPlayer.EquipPack.DeleteItem(MsgInfo.UnEquipGuid, 1); //从装备包移除要脱下的装备
                        pPlayer.BackPack.AddItem(unEquipItem, 1); //背包包增加脱下来的装备
                    }
                    // The star count is read after both moves, so the comparison reflects the full
                    // swap.
                    int currStarCount = pPlayer.EquipPack.GetEquipStarCount();
                    #endregion
                    pPlayer.InlayData.CheckEquipAndUnEquipForInlayTips(item);
                    CEventManager.Instance.FireEvent(EEventType.ET_EquipItem, item.ItemGuid, MsgInfo.UnEquipGuid);
                    CEventManager.Instance.FireEvent(EEventType.ET_LightEffect);
                    
                    GameManager.gameManager.UpAndRedPointManager.CheckChangeEquip();
                    ixlavo.hotfix.Utils.OnEquipStarCountChange(pObjPlayer, pPlayer.OldStarCount, currStarCount, pObjPlayer.MenPai);

                    break;
                }
            // Takes off the item named by UnEquipGuid and does not equip EquipGuid.
            case OperateResult.OTR_EquipGod:
                {
                    #region 刷新装备星数量
                    pPlayer.OldStarCount = pPlayer.EquipPack.GetEquipStarCount();

                    //脱下背包的装备
                    pPlayer.BackPack.AddItem(pPlayer.EquipPack.GetItemByGuid(MsgInfo.UnEquipGuid), 1);
                    // The item is read from the equip pack and added to the backpack first,
                    // because after this delete the equip pack no longer holds it.
                    pPlayer.EquipPack.DeleteItem(MsgInfo.UnEquipGuid, 1);
                    
                    int currStarCount = pPlayer.EquipPack.GetEquipStarCount();
                    #endregion

                    ixlavo.hotfix.Utils.OnEquipStarCountChange(pObjPlayer, pPlayer.OldStarCount, currStarCount, pObjPlayer.MenPai);
                    
                    GameManager.gameManager.FuncEventManager.CheckNewEventQueue();

                    // The name for the tip is read from the backpack copy made above.
                    CItem takeOffEquip = pPlayer.BackPack.GetItemByGuid(MsgInfo.UnEquipGuid);
                    MessageTipManager.ShowTips(93203, takeOffEquip.GetCommonItemTab.Name);
                    break;
                }
        }
    }
}
/// <summary>
/// 触发 脱装备
/// </summary>
public  class GC_UNEQUIP_ITEM_RETHandler
{
	/// <summary>
    /// 脱装备
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        // Applies a successful unequip; any other result does nothing.
        GC_UNEQUIP_ITEM_RET MsgInfo = msg as GC_UNEQUIP_ITEM_RET;
        if (MsgInfo == null)
            return;
        if (MsgInfo.optresult == (int)OperateResult.OR_SUCCEEDED)
        {
            long guid = MsgInfo.equipguid;
            // The removed item is moved into the backpack and also sent with the event.
            CItem item = GameManager.gameManager.PlayerDataPool.EquipPack.DeleteItem(guid, 1);
            GameManager.gameManager.PlayerDataPool.BackPack.AddItem(item, 1);
            CEventManager.Instance.FireEvent(EEventType.ET_UnEquipItem, item);
            int realmLevel = GameManager.gameManager.PlayerDataPool.RealmData.Level;
            Obj_MainPlayer pMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if(pMainPlayer != null)
            {
                // The removed piece is offered back to auto-equip with the player's MenPai, level
                // and realm level.
                pMainPlayer.AutoEquip.AddEquip(item, pMainPlayer.MenPai, pMainPlayer.BaseAttr.Level, realmLevel);
            }

            //显示脱下装备的提示
            MessageTipManager.ShowTips(item.GetCommonItemTab.Name + StrDictionary.GetClientDictionaryString("#{8106}"));
        }
    }
}
/// <summary>
/// 整理背包的返回
/// </summary>
public  class GC_SortItemBagRetHandler
{
    /// <summary>
    /// Passes the sort result to the main player and announces which warehouse index was sorted.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SortItemBag_Ret MsgInfo = msg as GC_SortItemBag_Ret;
        if (MsgInfo == null)
            return;

        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        // With no main player, the result is dropped and no event fires.
        if (mainPlayer == null)
            return;

        mainPlayer.SortItemRet(MsgInfo.SortResult, MsgInfo.WarehouseIndex);
        
        CEventManager.Instance.FireEvent(EEventType.ET_ItemSorted, MsgInfo.WarehouseIndex);
    }
}
/// <summary>
/// 增加一个临时物品并提示
/// </summary>
public  class GC_AddTmpItemHandler
{
    /// <summary>
    /// Adds items to the temporary pack, sorts it, and may queue a new-item event.
    /// </summary>
    public static void Execute(object msg, NetConnection conn)
    {
        GC_AddTmpItem MsgInfo = msg as GC_AddTmpItem;
        if (MsgInfo == null)
            return;
        CItemContainer pTmpBackPack = GameManager.gameManager.PlayerDataPool.TmpBackPack;
        if (pTmpBackPack == null)
            return;
        // The count is taken before adding, so the check below knows whether the pack was empty.
        int beforeCount = pTmpBackPack.ItemList.Count;
        pTmpBackPack.AddTmpComItem(MsgInfo.ComTmpBagItemList);
        pTmpBackPack.AddTmpEquipItem(MsgInfo.EquipTmpBagItemList);
        pTmpBackPack.SortTmpItem();
        // The event is queued only when the pack goes from empty to non-empty, and only if the
        // event is not already in the current list, so it is never queued twice.
        if (beforeCount == 0)
        {
            if (!GameManager.gameManager.FuncEventManager.IsContainsCurList(FuncEventCode.NewItemItemGot))
            {
                GameManager.gameManager.FuncEventManager.AddCacheEventQueue(FuncEventCode.NewItemItemGot);
            }
        }
        CEventManager.Instance.FireEvent(EEventType.ET_ReceiveItemList);
    }
}
