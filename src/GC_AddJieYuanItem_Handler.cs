/*
 * Adds newly gained JieYuan items to the player's data, rechecks their red point and fires a
 * refresh event, then shows one item tip and one personal chat message for each received item.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

        public class GC_AddJieYuanItem_Handler
        {
            public static void Execute( object msg, NetConnection conn )
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJieYuanItem re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJieYuanItem;
                if (re == null)
                {
                    return;
                }
                GameManager.gameManager.PlayerDataPool.JieYuanData.AddJieYuanItem(re.ItemList);
                GameManager.gameManager.UpAndRedPointManager.CheckJieYuanRedPoint();
                CEventManager.Instance.FireEvent<long>(EEventType.JieYuanRefresh, 0);
                // An empty ItemList still runs the data, red-point and refresh steps but produces
                // no tips.
                for (int i = 0; i < re.ItemList.Count; i++)
                {
                    int ID = re.ItemList[i].Id;
                    MessageTipManager.ShowItemTips(ID, 1);//有新的节元获得
                    // Count 1 is used for every entry, so three entries with the same Id give
                    // three separate tips and chat lines.
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ItemGet, ID, 1, null);
                }  
            }
        }
