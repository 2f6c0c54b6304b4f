/*
 * Applies a confirmed rename in every place it touches: the cached role name, the team member
 * entry and both name boards. These updates happen before UpdateZhuJueInfo fires, so listeners see
 * the new name. It then closes UI 351 and shows tip 48101. On channel "19" it also reports the
 * role's id, name, level and a time value to the channel connector.
 */
using Shark;


public class GC_ChangeName_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeName_Ret gC_ChangeName_Ret;
        if ((gC_ChangeName_Ret = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeName_Ret)) == null)
            return;

        Games.LogicObj.Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        // Without a main player, nothing is updated, not even the cached role name.
        if (mainPlayer == null)
            return;
        
        //名字修改
        GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName = gC_ChangeName_Ret.Name;

        //组队
        if (mainPlayer.IsInTeam())
        {
            // Looked up only while the player is in a team; if no member entry is found, this step
            // is skipped.
            TeamMemberUnit teamMemberUnit = GameManager.gameManager.TeamManager.GetMemberByGuid(mainPlayer.GUID);
            if (teamMemberUnit != null)
            {
                teamMemberUnit.Name = gC_ChangeName_Ret.Name;
            }
        }

        mainPlayer.ShowNameBoard();

        if (mainPlayer.StarSoulObj != null)
        {
            mainPlayer.StarSoulObj.ShowNameBoard();
        }

        CEventManager.Instance.FireEvent(EEventType.UpdateZhuJueInfo);

        UIManager.CloseUI(351, true, false, null, new object[0]);

        //飘字提示设置名字成功
        MessageTipManager.ShowTips(48101);
        if (ChanConnector.GetChannelId().Equals("19"))
        {
            string accID = GameManager.gameManager.LoginInfo.AccData.m_account;
            string roleId = mainPlayer.GUID.ToString();
            string roleName = mainPlayer.BaseAttr.RoleName;
            string roleLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level.ToString();
            // Multiplying by 10000 turns milliseconds into DateTime ticks of 100 ns each. For
            // example, 1,500 ms becomes 15,000,000 ticks, which is 1.5 s.
            long roleCTime = System.Convert.ToInt64(ServerTimeHelper.ConvertDateTimeInt(new System.DateTime(ServerTimeHelper.CurServerTime * 10000)));
            ChanConnector.onLevelUp(roleId, roleName, roleLevel, roleCTime);
        }
    }
}
