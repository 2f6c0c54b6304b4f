/*
 * Replaces PlayerDataPool.Poses with the pose data carried by the server message.
 */
using Shark;
class GC_UpdatePosesHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdatePoses _msg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdatePoses;
		if (_msg == null)
		{
			return;
		}
		GameManager.gameManager.PlayerDataPool.Poses = _msg.Poses;
	}
}
