/*
 * Reacts to a level-up message for a character found in the scene. It plays a level-up effect on
 * that character. For the main player it then updates the pooled attribute data, fires refresh
 * events, reports a real increase through ChanConnector and may add the 11101 impact entry. For
 * any other player it only updates the base level and the head hint. The function-preparation
 * check and the role-rank hint run for both kinds of character.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Lidgren.Network;
using ManagerDef;
using Shark;

public class GCUserLevelUpHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
		Shark.GC_DispatchEventList.GC_UserLevelUp Msg = msg as Shark.GC_DispatchEventList.GC_UserLevelUp;

		if (Msg == null)
        {
           return;
        }

		// If ObjId is not in the scene, the method returns at once and the shared checks at its
		// end do not run either.
		Games.LogicObj.Obj_Character user = ObjManager.GetInstance().FindObjCharacterInScene(Msg.ObjId);
        if (user == null)
        {
            return;
        }

		// Worked example: level 371 plays effect 347, while level 370 plays effect 303.
		if ( Msg.Level > 370 )
        {
            user.PlayEffect(347);
        }
        else
	    {
		    user.PlayEffect(303);
	    }

        if (user.ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
        {

            Games.LogicObj.Obj_MainPlayer main_player = user as Games.LogicObj.Obj_MainPlayer;
            // An object typed as main player that is not an Obj_MainPlayer returns early here,
            // skipping the shared checks at the end of the method.
            if (main_player == null)
            {
                return;
            }
            // oldLevel must be read before both level fields are overwritten, because the increase
            // test below depends on it.
            int oldLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            GameManager.gameManager.PlayerDataPool.AttrData.Level = Msg.Level;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level = Msg.Level;
            // CurExp is set to the leftover exp from the message, not added to.
            GameManager.gameManager.PlayerDataPool.AttrData.CurExp = Msg.ExpLeft;
            // Only a real increase runs this block. A repeated or lower level, for example old 50
            // and new 50, skips these events and the ChanConnector calls but still refreshes exp
            // and the UI below.
            if (Msg.Level > oldLevel)
            {
                CEventManager.Instance.FireEvent(EEventType.UPDATE_TIAN_GUAN_LEVEL, Msg.Level);
                CEventManager.Instance.FireEvent(EEventType.FATE_SWITCH_CHANGE, Msg.Level);
                CEventManager.Instance.FireEvent(EEventType.UPDATE_PLAYER_COUNTER, Msg.Level);
                CEventManager.Instance.FireEvent(EEventType.CHECK_WING_BREAK_BTN_HINT, GameManager.gameManager.PlayerDataPool.WingData.CheckWingBreakBtnHint());
                GameManager.gameManager.UpAndRedPointManager.CheckWingLevelUp();
				main_player.OptLevelChange();
                main_player.OnSkillChange();
                var AccData = GameManager.gameManager.LoginInfo.AccData;
                ChanConnector.setAccountInfo(AccData.m_account, AccData.m_accountName, main_player.GUID.ToString(), main_player.BaseAttr.RoleName, Msg.Level, 0, 0, "" + AccData.m_nServerId);
                // Multiplying by 10000 reads CurServerTime as milliseconds and turns it into
                // DateTime ticks of 100 ns before ConvertDateTimeInt converts it.
                long serTime = Convert.ToInt64(ServerTimeHelper.ConvertDateTimeInt(new System.DateTime(ServerTimeHelper.CurServerTime * 10000)));
                ChanConnector.onLevelUp(main_player.GUID.ToString(), main_player.BaseAttr.RoleName, Msg.Level.ToString(), serTime);
            }
			CEventManager.Instance.FireEvent(EEventType.EXP_CHANGE, GameManager.gameManager.PlayerDataPool.AttrData.CurExp, GameManager.gameManager.PlayerDataPool.AttrData.MaxExp);
			CEventManager.Instance.FireEvent(EEventType.EET_ExpLabelUpdate);
			CEventManager.Instance.FireEvent(EEventType.OnLevelChange);
            CEventManager.Instance.FireEvent(EEventType.ROLE_ATTR_CHANGE);
            CEventManager.Instance.FireEvent(EEventType.ENERGY_CHANGE);
            main_player.ShowPlayerLevelUpLabel();
            main_player.UpdatePlayerTeamInfo();
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.LevelUp, Msg.Level);
            GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();

               main_player.UpdateBetterLevel();
            //封印
               List<Games.ImpactModle.ClientImpactInfo> list = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
               bool hasparm = false;
               for (int i = 0; i < list.Count; i++)
               {
                   if (list[i].ImpactId == 11101)
                   {
                       hasparm = true;
                       break;
                   }
               }
               if (!hasparm && GameManager.gameManager.PlayerDataPool.Seal)
               {
                   if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 110)
                   {
                       Games.ImpactModle.ClientImpactInfo clientImpactInfo = new Games.ImpactModle.ClientImpactInfo(11101, -1, ServerTimeHelper.CurServerTime, GameManager.gameManager.ServerCfg.SealEndlong - ServerTimeHelper.CurServerTime, -1, new List<int>());
                       list.Add(clientImpactInfo);
                   }
               }
			CEventManager.Instance.FireEvent(EEventType.SET_MAIN_PLAYER_FUSION);
        }
		else
		{
            // Other players only get their base level set, their better-level state refreshed and
            // a head hint fired with ServerID and the new level.
            user.BaseAttr.Level = Msg.Level;
			(user as Games.LogicObj.Obj_OtherPlayer).UpdateBetterLevel();
            CEventManager.Instance.FireEvent(EEventType.UPDATE_HEAD_PLAYER_HINT, user.ServerID, user.BaseAttr.Level);
		}
        GameManager.gameManager.FuncPerManager.CheckFuncPerpare();
        CEventManager.Instance.FireEvent(EEventType.UPDATE_ROLERANK_HINT);
    }
}
