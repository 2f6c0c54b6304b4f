/*
 * Handles the server's answer to a fly-state change for the local player. A failed result clears
 * IsFlying when the message says flying, and it tells auto-search that the change failed if a
 * search is running. A successful result changes nothing here.
 */
using Shark;
using UnityEngine;
using Games.LogicObj;
public class GC_FlyStateResultHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.GC_FlyStateResult _msg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_FlyStateResult;
		if (_msg == null)
		{
			return;
		}
		Obj_MainPlayer mainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
		if (mainPlayer == null)
		{
			return;
		}
		// Only a failed request with IsFlying set resets the flag; a failed request with IsFlying
		// unset leaves IsFlying as it was.
		if (!_msg.Result && _msg.IsFlying)
		{
			mainPlayer.IsFlying = false;
		}
        if (GameManager.gameManager.AutoSearch.IsAutoSearching && !_msg.Result)
            {
                GameManager.gameManager.AutoSearch.ChangeFlyStateFailed();
            }
	}
}
