/*
 * Stores the offline-exp total from the server in the player's attribute data. Depending on the
 * optional fields, it also posts a system chat entry through FriendManager. The amount shown is
 * the difference from the total stored before.
 */
using Lidgren.Network;
using static Shark.GC_DispatchEventList;
using UnityEngine;
using ManagerDef;
using Shark;

public class GC_OffLineExpHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_OffLineExp info = msg as GC_OffLineExp;
        if (info == null)
        {
            return;
        }
        RoleAttrData data = GameManager.gameManager.PlayerDataPool.AttrData;
        int nOldExp = data.OffLineExp;
        data.OffLineExp = info.OffLineExp;
        // Example: a stored total of 1200 and a message total of 1500 give nAddExp 300.
        int nAddExp = data.OffLineExp - nOldExp;
        // With no level limit, Minute must be present for a post. With LevelLimit specified and
        // true, content code 8 is posted with the flag appended. LevelLimit specified but false
        // posts nothing.
        if (!info.LevelLimitSpecified && info.MinuteSpecified)
        {
            ChatInfo chat = ChatTool.AllocChat();
            chat.SendTime = ServerTimeHelper.CurServerTime;
            chat.Channal = EChannalType.SYSTEM;
            chat.Contents = 9 + "," + info.Minute + "," + nAddExp;
            GameManager.gameManager.FriendManager.AddFriendSysMsg(chat);
        }
        else if (info.LevelLimitSpecified && info.LevelLimit)
        {
            ChatInfo chat = ChatTool.AllocChat();
            chat.SendTime = ServerTimeHelper.CurServerTime;
            chat.Channal = EChannalType.SYSTEM;
            chat.Contents = 8 + "," + info.Minute + "," + nAddExp + "," + info.LevelLimit.ToString();
            GameManager.gameManager.FriendManager.AddFriendSysMsg(chat);
        }
    }
}
