/*
 * Passes the message's Version to GameManager.Instance.CheckUpdate and does nothing else. Messages
 * of other types are ignored.
 */
using Shark;

public class GC_RefreshVersionInfo_Handler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
	    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshVersionInfo gC_RefreshVersionInfo;
		if ((gC_RefreshVersionInfo = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshVersionInfo)) != null)
        {
            GameManager.Instance.CheckUpdate(gC_RefreshVersionInfo.Version);
		}
	}
}
