/*
 * Handles the reply to a session reconnect. Success marks the player as logged in and, if the
 * scene has lost its main player, clears scene objects and asks the server to recreate them for
 * the running scene. Failure with guest type 1 resends that request and reconnects to the back
 * server; any other failure resets the network and offers a way back to login.
 */
using Shark;
using Lidgren.Network;
using Games.GlobeDefine;
using Games.LogicObj;
using UnityEngine;

public class GC_ReconnectWithSession_Ret_handler
{
    static public void Execute(object msg, NetConnection conn)
    {
        var rec = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReconnectWithSession_Ret;
        if (null == rec) return;

        if (rec.result == 0) //reconnect to server
        {
            NetworkSystem.Instance.IsLogin = true;

            Debug.Log("reconnect to server!");

            var mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            // A main player with a truthy rootObj means the scene survived the drop, so nothing is
            // rebuilt.
            if (mainPlayer != null && (bool)mainPlayer.rootObj)
                return;

            Singleton<ObjManager>.Instance.ClearSceneObj();

            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectCreateObj_Ask askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectCreateObj_Ask();
            askMsg.SceneId = GameManager.gameManager.RunningScene;
            NetworkSystem.Instance.SendMessage(askMsg);
        }
        else
        {
            if (NetworkSystem.Instance.m_GuestType == 1)
            {
                // The guest type is reset to 0 first, so a second failed reconnect falls to the
                // message box branch instead of retrying again.
                NetworkSystem.Instance.m_GuestType = 0;
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectCreateObj_Ask askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectCreateObj_Ask();
                askMsg.SceneId = GameManager.gameManager.RunningScene;
                NetworkSystem.Instance.SendMessage(askMsg);
                NetworkSystem.Instance.ConnectBackServer();
            }
            else
            {
                string title = StrDictionary.GetClientDictionaryString("#{11151}");

                string sellocalize = StrDictionary.GetClientDictionaryString("#{11153}");

                // Both the OK and close callbacks of the box return to login.
                NetworkSystem.Instance.Reset();

                MessageBoxLogic.OpenOKBox(title, null, GameManager.gameManager.BackToLogin,
                NGUIText.Alignment.Center, sellocalize, -1, GameManager.gameManager.BackToLogin);
            }
        }
    }
}
