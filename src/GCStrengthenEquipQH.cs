/*
 * Applies a server reply to an equipment strengthen request, keyed by equip slot (EquipComponent).
 * On success it stores the new level and exp. It then finds the equipped item in that slot and
 * checks whether its JieLvl is below what the strengthen table requires at the new level, and
 * passes that flag to the red-point event. Afterwards it refreshes red points and fires the events
 * that redraw strengthen views. Failure results only show a tip and fire MSG_NoClickEvent; the
 * in-count-time result stores exp and level without firing any event.
 */
using UnityEngine;
using Shark;
using Lidgren.Network;
 
    using Games.Item;
using Games.GlobeDefine;
public class GCStrengthenEquipQH
    {
        /// <summary>
        /// 收到消息
        /// </summary>
        /// <param name="msg">消息.</param>
        /// <param name="conn">连接.</param>
        public static void Execute(object msg, NetConnection conn)
        {
           Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret retMsg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret;
            if (retMsg == null)
                return;


           // Result is an int cast to the message's own enum; values without a case do nothing.
           switch ((Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret.StrengthenEquipQH_Enum)retMsg.Result)
            {
                case Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret.StrengthenEquipQH_Enum.CStrengthenEquipQH_Enum_Success:
                    {
                        // Compared before the overwrite below; the MSG_Equip_OnStreghtenHasChanged
                        // event carries !isSameLvl so listeners can tell a level change from an
                        // exp-only gain.
                        bool isSameLvl = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[retMsg.EquipComponent] == retMsg.EquipLvl;
                        //更新装备信息
                        GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[retMsg.EquipComponent] = retMsg.EquipLvl;
                        GameManager.gameManager.PlayerDataPool.EquipStrengthenExp[retMsg.EquipComponent] = retMsg.EquipExp;

                        bool isFlashRedPrint = false;
                        // Walks the equip pack for the item whose slot matches EquipComponent;
                        // every branch breaks on the first match, so at most one item decides the
                        // flag.
                        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipPack.GetList().Count; i++)
                        {
                            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(GameManager.gameManager.PlayerDataPool.EquipPack.GetList()[i].ItemGuid) == retMsg.EquipComponent)
                            {
                                // The row id combines slot and level: slot 3 at level 12 gives 3 *
                                // 1000 + 12 = 3012. Ids stay distinct across slots only while
                                // levels are below 1000.
                                Shark.Tab_EquipSlotStrengthen strengthenNextTab = Shark.DataInstance<Shark.Tab_EquipSlotStrengthen>.Instance.GetDataById(retMsg.EquipComponent * 1000 + retMsg.EquipLvl);
                                // With no row for this slot and level, the scan ends with the flag
                                // still false.
                                if (strengthenNextTab == null)
                                {
                                    break;
                                }
                                
                                // Items below golden quality are checked against
                                // LowEquipNeedLevel; golden and above against HighEquipNeedLevel.
                                if (GameManager.gameManager.PlayerDataPool.EquipPack.GetList()[i].GetCommonItemTab.Quality < (int)QualityType.GOLDEN)
                                {
                                    // The flag is set when the item's JieLvl is under the
                                    // requirement, e.g. JieLvl 4 against a LowEquipNeedLevel of 5.
                                    if (GameManager.gameManager.PlayerDataPool.EquipPack.GetList()[i].GetEquipAttrTab.JieLvl < strengthenNextTab.LowEquipNeedLevel)
                                    {
                                        isFlashRedPrint = true;
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                else
                                {
                                    if (GameManager.gameManager.PlayerDataPool.EquipPack.GetList()[i].GetEquipAttrTab.JieLvl < strengthenNextTab.HighEquipNeedLevel)
                                    {
                                        isFlashRedPrint = true;
                                        break;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                
                            }
                        }
                        // Red points are rechecked after the stored level and exp have already
                        // been updated.
                        GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
                        CEventManager.Instance.FireEvent<bool>(EEventType.MSG_QiangHua_Equip_GetBestEquip, isFlashRedPrint);
                        CEventManager.Instance.FireEvent<int, int>(EEventType.MSG_CurrEquip_OnEquipSelectedEvent, -1, -1);
                        CEventManager.Instance.FireEvent<int, bool>(EEventType.MSG_Equip_OnStreghtenHasChanged, retMsg.EquipComponent,!isSameLvl);                        
                        CEventManager.Instance.FireEvent(EEventType.MSG_RefreshNewPlayerDragonFeatherEffect);
                        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
                    }
                    break;
                case Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret.StrengthenEquipQH_Enum.CStrengthenEquipQH_Enum_Failed:
                    {
                        // Failure paths leave the stored level and exp unchanged.
                        CEventManager.Instance.FireEvent(EEventType.MSG_NoClickEvent);
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips, StrDictionary.GetClientDictionaryString("#{2149}"));
                    }
                    break;
                case Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret.StrengthenEquipQH_Enum.CStrengthenEquipQH_Enum_NotInQHCountTime:
                    {
                        CEventManager.Instance.FireEvent(EEventType.MSG_NoClickEvent);
                        CEventManager.Instance.FireEvent<string>(EEventType.ShowTips, StrDictionary.GetClientDictionaryString("#{2150}"));
                    }
                    break;
                case Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret.StrengthenEquipQH_Enum.CStrengthenEquipQH_Enum_InQHCountTime:
                    {
                        // Exp and level are stored here, but no event fires, so open views are not
                        // told of the change.
                        GameManager.gameManager.PlayerDataPool.EquipStrengthenExp[retMsg.EquipComponent] = retMsg.EquipExp;
                        GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[retMsg.EquipComponent] = retMsg.EquipLvl;
                    }
                    break;
            }
        }
    }
