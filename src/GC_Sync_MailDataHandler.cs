/*
 * Replaces the cached mail list with the server's full list and fires MailUnPackUpdate with 13. It
 * queues function event 13 when any mail is in state 1 or 2, may open the battle mail box UI, and
 * finally fires OnSyncMailData.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.GlobeDefine;

public class GC_Sync_MailDataHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_Sync_MailData vMsg = msg as GC_Sync_MailData;
        if (vMsg == null)
        {
            return;
        }

        // A fresh list is assigned, so any reference to the earlier list held elsewhere still sees
        // the old mails.
        GameManager.gameManager.PlayerDataPool.Mails = new List<SMDMailData>();
        GameManager.gameManager.PlayerDataPool.Mails.Clear();
        GameManager.gameManager.PlayerDataPool.Mails.AddRange(vMsg.Mails);
        CEventManager.Instance.FireEvent(EEventType.MailUnPackUpdate,13);
        for (int i = 0; i < vMsg.Mails.Count; i++)
        {
            // The loop stops at the first mail that queues event 13; if 13 is already in the
            // current list, nothing is queued.
            if (vMsg.Mails[i].MailState == 2 || vMsg.Mails[i].MailState == 1)
            {
                if (!GameManager.gameManager.FuncEventManager.IsContainsCurList(13))
                {
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue(13);
                    break;
                }
            }
        }

        if(vMsg.TypeSpecified)
        {
            // Only an explicitly set Type of 1 or 2 opens the mailbox UI.
            if(vMsg.Type==1||vMsg.Type==2)
            {
                CEventManager.Instance.FireEvent(EEventType.OpenBattleMailBoxUI);
            }
        }

        CEventManager.Instance.FireEvent(EEventType.OnSyncMailData);
    }
}
