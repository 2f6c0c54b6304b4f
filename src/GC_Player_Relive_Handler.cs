/*
 * Reacts to the server's relive result code. Each known code is tested by its own if, and because
 * the codes differ, at most one block runs; any other code is ignored. Depending on the code, the
 * blocks fire OnPlayerRelive with a client dictionary text and clear cached UI and the full-screen
 * black panel, or they record who killed the player and post it to chat.
 */
using Lidgren.Network;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games;
using Shark;

public class GC_Player_Relive_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_Player_ReLive vMsg = msg as GC_Player_ReLive;
        if (vMsg == null)
            return;

        if (vMsg.Result == 1)
        {
            CEventManager.Instance.FireEvent(EEventType.OnPlayerRelive, StrDictionary.GetClientDictionaryString("#{12132}"));
        }
        if (vMsg.Result == 98)
        {
            CEventManager.Instance.FireEvent(EEventType.OnPlayerRelive, StrDictionary.GetClientDictionaryString("#{1662000}"));
            CEventManager.Instance.FireEvent(EEventType.UpdateShowingNpcState);//通知NPC管理类
            UIManager.ClearAllCacheUI();
            UIManager.CloseUI(UIInfo.FullScreenBlackPanel);
        }
        // Same steps as the result 98 block, with only a different dictionary key.
        if (vMsg.Result == 63)
        {
            CEventManager.Instance.FireEvent(EEventType.OnPlayerRelive, StrDictionary.GetClientDictionaryString("#{1669073}"));
            CEventManager.Instance.FireEvent(EEventType.UpdateShowingNpcState);//通知NPC管理类
            UIManager.ClearAllCacheUI();
            UIManager.CloseUI(UIInfo.FullScreenBlackPanel);
        }
        if (vMsg.Result == 7)
        {
            //隐藏目标的门派图标
            if (Singleton<ObjManager>.Instance.MainPlayer.SelectTarget != null)
            {
                int targetID = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget.ServerID;
                Singleton<ObjManager>.Instance.MainPlayer.HideSelectedTargetBoardWhenTargetDead(targetID);

                GameManager.gameManager.SoundManager.PlaySoundEffect((int)EResId.EffectReliveEnemy, 1f);
            }

            // Cached UI is cleared and the black panel closed whether or not a target is selected;
            // only the board hiding and the sound depend on having a target.
            UIManager.ClearAllCacheUI();
            UIManager.CloseUI(UIInfo.FullScreenBlackPanel);

        }

        if (vMsg.Result == 3)
        {
            // The killer's name and GUID are kept on the data pool as well as being posted to chat
            // below.
            GameManager.gameManager.PlayerDataPool.KillerName = vMsg.KillerName;
            GameManager.gameManager.PlayerDataPool.KillerGuid = vMsg.KillerGuid;

            // CostType is optional in the message; when it is absent, the chat entry gets -1 in
            // its place.
            if (vMsg.CostTypeSpecified)
            {
                GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ReliveBattle, vMsg.KillerName, vMsg.KillerGuid, vMsg.CostType);
            }
            else
            {
                GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ReliveBattle, vMsg.KillerName, vMsg.KillerGuid, -1);
            }

            GameManager.gameManager.SoundManager.PlaySoundEffect((int)EResId.EffectReliveEnemy, 1f);
        }
    }
}
