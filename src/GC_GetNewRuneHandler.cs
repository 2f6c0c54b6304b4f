/*
 * Adds newly gained runes to the rune bag and announces them. The first rune's id stands for the
 * whole batch in the tip and the chat notice, together with the batch count.
 */
using System;
using DataCenter;
using Shark;

public class GC_GetNewRuneHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetNewRune domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetNewRune;
        if (domainMsg == null)
        {
            return;
        }

        // An empty list returns early, which also keeps List[0] below from being read out of
        // range.
        if (domainMsg.List.Count <= 0)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.RuneData.RuneDataBag.AddRange(domainMsg.List);
        int item_typeid = domainMsg.List[0].Id;
        // IsNoTip silences only the pop-up tip; the chat notice, the update event and the
        // red-point check still run.
        if (!domainMsg.IsNoTip)
        {
            MessageTipManager.ShowItemTips(item_typeid, domainMsg.List.Count);
        }

        GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.GET_ITEM, item_typeid, domainMsg.List.Count);

        CEventManager.Instance.FireEvent(EEventType.ET_Rune_DataUpdata);

        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
