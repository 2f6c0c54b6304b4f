/*
 * Handles the reply to a create-character request. On every result the select-role button is
 * unlocked and UI 168 is closed. An invalid name shows tip 11303. A success that carries character
 * data selects the new role at once and reports it to the channel connector.
 */
using System;
using Lidgren.Network;
using Shark;
using ixlavo.hotfix;

public class GCRetCreateCharHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_RetCreateChar vMsg = msg as GC_RetCreateChar;
        if (vMsg == null)
        {
            return;
        }

        // This reset comes before any branch so that a failed create leaves the button usable;
        // success locks it again below.
        SelectRoleUILogic.ButtonLocked = false;
        string roleName = "";
        UIManager.CloseUI(168);
        if (vMsg.CreateResult == (int)ERetCreateCharType.InvalidRoleName)
        {
            MessageTipManager.ShowTips(11303);
            return;
        }
        if (vMsg.CreateResult == (int)ERetCreateCharType.Success && vMsg.CharData != null)
        {
            GameStatics.DeviceActivationMonitor(600);
            roleName = vMsg.CharData.CharName;
            NetworkSystem.Instance.SelectRole(roleName, vMsg.CharData.CharGuid, 1);
            GameManager.Instance.PreLoadMgr.IsNewBorn = true;
            SelectRoleUILogic.LockButton();
            if (!string.IsNullOrEmpty(roleName))
            {
                LoginData.AccountData data = GameManager.gameManager.LoginInfo.AccData;
                ChanConnector.setAccountInfo(data.m_account, data.m_accountName, vMsg.CharData.CharGuid.ToString(), roleName, 1, 0, 0, data.m_nServerId.ToString());
                // Multiplying by 10000 turns a millisecond count into DateTime ticks; for example,
                // 1000 ms gives 10,000,000 ticks, which is one second.
                long timeInt = Convert.ToInt64(ServerTimeHelper.ConvertDateTimeInt(new DateTime(ServerTimeHelper.CurServerTime * 10000)));
                ChanConnector.onSelectRole(vMsg.CharData.CharGuid, roleName, timeInt, data.m_nServerId, data.m_strServerName);
            }
        }
    }
}
