/*
 * Passes a server speed-up result, with its wing power, to another player found by object id. It
 * is skipped when the player is missing, dead, or bound to a parent still present in the scene.
 */
using Shark;
using Games.LogicObj;
public class GCFlySpeedUpRetHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		GC_DispatchEventList.GC_FlySpeedUpRet _msg = msg as GC_DispatchEventList.GC_FlySpeedUpRet;
		if (_msg == null)
		{
			return;
		}
		Obj_OtherPlayer otherPlayer = Singleton<ObjManager>.Instance.FindObjCharacterInScene(_msg.ObjId) as Obj_OtherPlayer;
		if (otherPlayer == null)
		{
			return;
		}
		if (otherPlayer.IsDie())
		{
			return;
		}
		// A BindParent of zero or less means no binding, so the parent lookup is skipped.
		if (otherPlayer.BindParent > 0)
		{
			if (Singleton<ObjManager>.Instance.FindObjCharacterInScene(otherPlayer.BindParent) != null)
			{
				return;
			}
		}
		otherPlayer.SetSpeedUpResponse(_msg.IsSpeedUp, _msg.WingPow);
	}
}
