/*
 * Caches the low and high scene counts, the guild point and the high and low times from the
 * message in the player data pool, then fires UpdateDuomaomaoInfo. UpdateDuoMaoMaoUI also fires,
 * but only when the current scene class id is 100.
 */
using Lidgren.Network;
public class GC_UpdateDuoMaoMaoInfo_Handler
{
	public static void Execute(object msg, NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateDuoMaoMaoInfo gC_UpdateDuoMaoMaoInfo;
		if ((gC_UpdateDuoMaoMaoInfo = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateDuoMaoMaoInfo)) != null)
        {
            GameManager.gameManager.PlayerDataPool.DuoMaoMaoSceneLowNum = gC_UpdateDuoMaoMaoInfo.LowNum;
            GameManager.gameManager.PlayerDataPool.DuoMaoMaoSceneHighNum = gC_UpdateDuoMaoMaoInfo.HighNum;
            GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoPoint = gC_UpdateDuoMaoMaoInfo.Point;
            GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoHighTime = gC_UpdateDuoMaoMaoInfo.HighTime;
            GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoLowTime = gC_UpdateDuoMaoMaoInfo.LowTime;

            CEventManager.Instance.FireEvent(EEventType.UpdateDuomaomaoInfo);

            // In any other scene the stored values still change; only this UI event is skipped.
            if(GameManager.gameManager.PlayerDataPool.CurSceneClassId == 100)
                CEventManager.Instance.FireEvent(EEventType.UpdateDuoMaoMaoUI);
        }
	}
}
