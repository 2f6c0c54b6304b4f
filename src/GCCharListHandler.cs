/*
 * Takes the server's character list after login. It records the server id and, for most channels,
 * reports the server choice to the channel connector. It then closes UIs 168 and 88, stores the
 * role count and opens UI 90, whose load callback hands the list to SelectRoleUILogic.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;
using Games.Item;
using ixlavo.hotfix;
using UnityEngine;

///return char list to client;
public class GCCharListHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_CharList vMsg = msg as GC_CharList;
        if (null == vMsg)
        {
            return;
        }
        GameManager.gameManager.LoginInfo.AccData.m_nServerId = vMsg.ServerId;
        // The channel report is skipped for channel ids "301", "300", "310" and "1000"; any other
        // id calls onSelectServer.
        if (!ChanConnector.GetChannelId().Equals("301") && !ChanConnector.GetChannelId().Equals("300") && !ChanConnector.GetChannelId().Equals("310") && !ChanConnector.GetChannelId().Equals("1000"))
        {
            ChanConnector.onSelectServer(vMsg.ServerId, GameManager.gameManager.LoginInfo.AccData.m_strServerName, string.Empty, string.Empty, 1);
        }
        UIManager.CloseUI(168);
        UIManager.CloseUI(88);

        // A null list counts as zero roles.
        GameManager.gameManager.PlayerDataPool.RoleCount = vMsg.CharLst != null ? vMsg.CharLst.Count : 0;
        UIManager.ShowUI(90, (b, param) =>
            {
                GameObject vSelectRoleUI = UIManager.GetUIByUIInfo(90);
                SelectRoleUILogic vSelectRoleUILogic = ComponetFactory.Inst.CheckAndCreateComponent<SelectRoleUILogic>(vSelectRoleUI);
                // param[0] is vMsg.CharLst, passed as ShowUI's last argument; the list is loaded
                // before ProcessInit runs.
                vSelectRoleUILogic.InitByCharList(param[0] as List<CharListUnit>);
                vSelectRoleUILogic.ProcessInit();
            }, vMsg.CharLst);
    }
}
