/*
 * Shows the tip that matches the result code of a request to invite a player into the guild. Each
 * known code maps to one numbered tip, and unknown codes show nothing.
 */
using UnityEngine;
using Lidgren.Network;
using Shark;

public class GC_InvitePlayerGuild_RetHandler
{
	static public void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_InvitePlayerGuild_Ret pGCMsg = msg as GC_DispatchEventList.GC_InvitePlayerGuild_Ret;
        if (null == pGCMsg)
        {
            return;
        }

        //邀请信息发送成功
        if(pGCMsg.Result == 0)
        {
            // Result holds one value, so although every check is a separate if, only one tip can
            // show.
            MessageTipManager.ShowTips(3200); 
        }

        //目标玩家不存在
        if (pGCMsg.Result == 65)
        {
            MessageTipManager.ShowTips(3203);
        }

        //你在五分钟内已经拒绝过该工会
        if(pGCMsg.Result == 60)
        {
            MessageTipManager.ShowTips(3206);
        }

        //军团成员已达上限
		if (pGCMsg.Result == 105)
        {
			//军团成员已达上限
			MessageTipManager.ShowTips(3240);
		}

        //无权限，禁止邀请
        if (pGCMsg.Result == 59)
        {
            // Codes 65, 60 and 105 show the same tips 3203, 3206 and 3240 as the guild join reply
            // handler.
            MessageTipManager.ShowTips(3205);
        }

        //不允许邀请自己加入
		if (pGCMsg.Result == 66) {

            //不能邀自己加入军团
            MessageTipManager.ShowTips(3212);
		}

        //目标军团不存在
        if (pGCMsg.Result == 147)
        {
            //军团不存在或该成员已不在军团里面
            MessageTipManager.ShowTips(3342);
        }

    }
}
