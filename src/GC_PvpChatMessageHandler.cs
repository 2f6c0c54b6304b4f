/*
 * Adds PvP chat messages to the player's system messages as PVP_MESSAGE entries; a message whose
 * channelId is not the PvP type is dropped.
 */
using Shark;
using DataCenter;

internal class GC_PvpChatMessageHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_PvpChatMessage domainMsg = msg as GC_DispatchEventList.GC_PvpChatMessage;
        if (domainMsg == null)
        {
            return;
        }

        if (domainMsg.channelId == (int)EPvpChatMessageType.EPT_PvP)
        {
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.PVP_MESSAGE, domainMsg.msg);
        }
    }
}
