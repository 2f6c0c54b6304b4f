/*
 * Builds a boss tip text and routes it to a popup and to chat. Which format arguments are used
 * depends on optional fields: a dividend means capital and dividend, otherwise capital alone if
 * set, otherwise none. When the boss id is set, a sound event fires, open popups and tips are
 * closed, and a UI is opened that receives the boss id and the text. The chat sender name comes
 * from the role table when a role base id is positive. Otherwise it comes from the fake object's
 * character model, falling back to a fixed dictionary name.
 */
using System;
using ixlavo.hotfix;
using Games.GlobeDefine;
using Lidgren.Network;
using Shark;
using Games.Events;

public class GC_BossTip_Handler
{
	public static void Execute(System.Object msg, NetConnection conn)
	{
		Shark.GC_BossTip vMsg = msg as Shark.GC_BossTip;
		if (vMsg == null)
		{
			return;
		}
		
        
		int SysMsgId = vMsg.nIdString;
		string Msg = null;
		// Dividend is checked first, and that branch passes Capital as well whether or not
		// CapitalSpecified is set. Capital 500 and dividend 20 give the arguments "500" and "20".
		if (vMsg.DividendSpecified)
		{
			Msg = Utils.GetClientDictionaryString_WithNameSex("#{" + SysMsgId + "}", vMsg.Capital.ToString(), vMsg.Dividend.ToString());
		}
		else if (vMsg.CapitalSpecified)
		{
			Msg = Utils.GetClientDictionaryString_WithNameSex("#{" + SysMsgId + "}", vMsg.Capital.ToString());
		}
		else
		{
			Msg = Utils.GetClientDictionaryString_WithNameSex("#{" + SysMsgId + "}");
		}
		if (vMsg.nIdBossSpecified)
		{
            CEventManager.Instance.FireEvent(EEventType.Event_PlayBossTipSoundAgain);
            int npcId = vMsg.nIdBoss;
            // Popups and tips are closed before the tip UI is opened, so it is not shown under
            // them.
            UIManager.Instance().CloseAllPopUI();
            UIManager.CloseAllTipUI();
            UIManager.ShowUI(175, (bool bSync, object[] vParams) =>
            {
				CEventManager.Instance.FireEvent<int, string>(EEventType.Event_RefrshBossTipContent, vMsg.nIdBoss, Msg);
            });
		}
        EChannalType channel = EChannalType.Chat_Entire;
        if (vMsg.BossRoleBaseId > 0)
        {
			Tab_RoleBaseAttr roleAttrInfo = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vMsg.BossRoleBaseId);
            // If the role id is positive but missing from the table, no chat line is added at all.
            if (null != roleAttrInfo)
            {
                GameManager.gameManager.ChatManager.AddLocalChat(channel, Msg, roleAttrInfo.Name);
            }
        }
        else
        {
            string szName = StrDictionary.GetClientDictionaryString("#{1672014}");
            // The chain runs nIdBoss to Tab_FakeObject to CharModelId to Tab_CharModel; any
            // missing step keeps the default name.
            if (vMsg.nIdBossSpecified)
            {
				Tab_FakeObject pFakeObj = DataInstance<Tab_FakeObject>.Instance.GetDataById(vMsg.nIdBoss);
                if (null != pFakeObj)
                {
					Tab_CharModel pCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(pFakeObj.CharModelId);
                    if (null != pCharModel)
                    {
                        szName = pCharModel.Name;
                    }
                }
            }
            GameManager.gameManager.ChatManager.AddLocalChat(channel, Msg, szName);
        }
		
		
	}
}
