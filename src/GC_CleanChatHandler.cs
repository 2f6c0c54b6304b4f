/*
 * Clears chat through the chat manager, then fires ClearChatMessageAboutGuild so that
 * guild-related chat listeners clear too.
 */
using Shark;
class GC_CleanChatHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
        Shark.GC_DispatchEventList.GC_CleanChat _msg = msg as Shark.GC_DispatchEventList.GC_CleanChat;
		if (_msg == null)
		{
			return;
        }
        GameManager.gameManager.ChatManager.CleanChat();
        CEventManager.Instance.FireEvent(EEventType.ClearChatMessageAboutGuild);
	}
}
