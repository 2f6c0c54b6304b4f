/*
 * Maps the server's numeric result for joining a guild by invitation onto player-facing tips.
 * Success broadcasts a tip-content event, while codes 65, 60 and 105 each show a numbered tip.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_AgreeInviteGuild_RetHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
		GC_DispatchEventList.GC_AgreeInviteGuild_Ret pGCMsg = msg as GC_DispatchEventList.GC_AgreeInviteGuild_Ret;
        if (null == pGCMsg)
        {
            return;
        }
		//加入工会才能进行剩余的操作
		if (pGCMsg.Result == 0)
        {
			CEventManager.Instance.FireEvent<string>(EEventType.ON_TIP_CONTENT_CHANGED, StrDictionary.GetClientDictionaryString("#{3264}"));
		}

        //对应工会不存在
        if (pGCMsg.Result == 65) {
            MessageTipManager.ShowTips(3203);
        }

        //不能进入其他工会
        if (pGCMsg.Result == 60) {
            MessageTipManager.ShowTips(3206);
        }

        //军团成员已达上限
        if (pGCMsg.Result == 105) {
            //军团成员已达上限
            MessageTipManager.ShowTips(3240);
        }
    }
}
