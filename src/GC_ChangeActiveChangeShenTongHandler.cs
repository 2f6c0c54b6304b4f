/*
 * Hands the message's ChangeShenTongInfo to the player data pool's InitChangeShenTongInfo.
 * Messages of other types are skipped, and this handler fires no event.
 */
using Shark;


public class GC_ChangeActiveChangeShenTongHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeActiveChangeShenTong gC_ChangeActiveChangeShenTong;
		if ((gC_ChangeActiveChangeShenTong = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeActiveChangeShenTong)) != null)
        {
            GameManager.gameManager.PlayerDataPool.InitChangeShenTongInfo(gC_ChangeActiveChangeShenTong.ChangeShenTongInfo);
        }
	}
}
