/*
 * Applies a rune compose result. The new rune, if any, goes into the rune bag with an item tip and
 * a chat notice. Then the consumed runes are removed, and the synthesis event fires with the
 * returned Exp.
 */
using DataCenter;
using Shark;

public class GC_ComposeRuneHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ComposeRune domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ComposeRune;
        if (domainMsg == null)
        {
            return;
        }

        RuneData runeData = GameManager.gameManager.PlayerDataPool.RuneData;
        if (domainMsg.RuneUnit != null)
        {
            runeData.RuneDataBag.Add(domainMsg.RuneUnit);

            MessageTipManager.ShowItemTips(domainMsg.RuneUnit.Id, 1);

            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.GET_ITEM, domainMsg.RuneUnit.Id, 1);
        }

        // The removal and the event run even when RuneUnit is null.
        runeData.RemoveRuneUnit(domainMsg.RemoveList);
        CEventManager.Instance.FireEvent<int>(EEventType.ET_RuneOperateSucceed_SynthesisSucceed, domainMsg.Exp);
    }
}
