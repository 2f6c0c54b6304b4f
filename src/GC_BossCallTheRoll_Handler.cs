/*
 * Turns a boss call-the-roll message into a local chat line and a UI refresh. The text is looked
 * up by dictionary id, with the user name substituted when the server supplied one. It is posted
 * to the whole-world chat channel under a fixed sender name. A UI is then opened by id, and its
 * callback sends the same text to it with the value 1.
 */
using System;
using ixlavo.hotfix;
using Games.GlobeDefine;
using Lidgren.Network;
using Shark;
using Games.Events;

public class GC_BossCallTheRoll_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossCallTheRoll receiveMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossCallTheRoll;
		if (receiveMsg == null)
		{
			return;
		}
		
        
		int SysMsgId = receiveMsg.nIdString;
		string Msg = null;
        if (receiveMsg.UserNameSpecified)
        {
            // The key is built as "#{" + id + "}"; an id of 42 gives "#{42}".
            Msg = Utils.GetClientDictionaryString_WithNameSex("#{" + SysMsgId + "}", receiveMsg.UserName);
        }
        else
        {
            Msg = Utils.GetClientDictionaryString_WithNameSex("#{" + SysMsgId + "}");
        }
        EChannalType channel = EChannalType.Chat_Entire;
        string pName = StrDictionary.GetClientDictionaryString("#{1672014}");
        GameManager.gameManager.ChatManager.AddLocalChat(channel, Msg, pName);
		
        // Msg is captured by the lambda, so the callback sends the text built above whenever it
        // runs.
        UIManager.ShowUI(175, (bool bSync, object[] vParams) =>
        {
            CEventManager.Instance.FireEvent<int, string>(EEventType.Event_RefreshBossCallTheRollContent, 1, Msg);
        });
	}
}
