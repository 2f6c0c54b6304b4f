/*
 * Stores the current guild dinner question in the player data pool and fires the question event.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_SendGuildDinnerQuestionHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_SendGuildDinnerQuestion pGCMsg = msg as GC_DispatchEventList.GC_SendGuildDinnerQuestion;
		
		if(null == pGCMsg)
		{
			return;
		}
		
		// All four fields are written before the event fires, so listeners find the question id,
		// player name, player number and time already set.
		GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionId = pGCMsg.QuestionId;
		GameManager.gameManager.PlayerDataPool.GuildDinnerAnswerPlayerName = pGCMsg.QuestionPlayerName;
		GameManager.gameManager.PlayerDataPool.GuildDinnerAnswerPlayerNum = pGCMsg.QuestionPlayerNum;
        GameManager.gameManager.PlayerDataPool.GuildDinnerQuestionTime = pGCMsg.QuestionTime;
		
		CEventManager.Instance.FireEvent(EEventType.ON_GUILD_DINNER_QUESTION);
    }
}
