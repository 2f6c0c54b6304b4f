/*
 * Unlocks a new emotion class for the player. The class must exist in Tab_EmotionClass; it is then
 * added to EmotionData, the TipEmotion UI opens with the class and false, and ENET_NEW_EMOTION
 * fires with the class id.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using UnityEngine;
public class GC_GetNewEmotionHandler
{
	public static void Execute(object msg, Lidgren.Network.NetConnection conn)
	{
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetNewEmotion _msg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetNewEmotion;
		if (_msg == null)
		{
			return;
		}
		// Unknown class ids are dropped before any state changes.
		if (Shark.DataInstance<Shark.Tab_EmotionClass>.Instance.GetDataById(_msg.Class) == null)
		{
			return;
		}
		GameManager.gameManager.PlayerDataPool.EmotionData.AddEmotinoClass(_msg.Class);
		UIManager.ShowUI(UIInfo.TipEmotion, new UIManager.OnOpenUIDelegate(TipEmotion.OnShowUI), new object[]
		{
			_msg.Class,
			false
		});
		CEventManager.Instance.FireEvent<int>(EEventType.ENET_NEW_EMOTION, _msg.Class);
	}
}
