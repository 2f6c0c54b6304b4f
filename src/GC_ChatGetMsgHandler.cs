/*
 * Handles an incoming chat message: it drops invalid ones, resolves dictionary placeholders in
 * server-generated text, shows a tip for failed sends, and otherwise caches the message as own or
 * received before firing ChatGetMessage.
 */
using System;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.GlobeDefine;
using ProtoBuf;
using Lidgren.Network;

// 聊天协议处理
class GC_ChatGetMsgHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_ChatGetMsg pChatMsg = msg as GC_DispatchEventList.GC_ChatGetMsg;
        if (pChatMsg == null)
            return;

        Obj_MainPlayer pMainPlayer = ObjManager.Instance.MainPlayer;
        if (pMainPlayer == null)
            return;

        if (string.IsNullOrEmpty(pChatMsg.Message))
            return;

        // Messages are dropped in this scene while the client is away from the main server.
        if (55 == GameManager.gameManager.RunningScene &&
            NetworkSystem.Instance.IsLeaveMainServer())
        { return; }

        // A negative sender id or empty sender name marks server-generated text; only text
        // containing "#{" is formatted.
        if (pChatMsg.SenderId < 0 ||
            string.IsNullOrEmpty(pChatMsg.SenderName))
        {
            // 解析服务器返回的字符串需要特殊处理
            if (pChatMsg.Message.Contains("#{"))
            {
                pChatMsg.Message = StrDictionary.GetServerDictionaryFormatString(pChatMsg.Message);
            }
        }

        // Failed results only show a tip for the channel; nothing is cached.
        EChatSendResult eSendResult = (EChatSendResult)pChatMsg.Result;
        if (eSendResult != EChatSendResult.Result_Success)
        {
            GameManager.gameManager.ChatManager.SendChatMessageTips((EChannalType)pChatMsg.MsgType, eSendResult);
            return;
        }

        // 将获得的聊天消息放入对应聊天缓存
        if (pMainPlayer.GUID == pChatMsg.SenderId)
        {
            // The flag tells the cache whether the main player sent the message, by matching GUID
            // against SenderId.
            GameManager.gameManager.ChatManager.AddChatMessageToCache(pChatMsg, true);
        }
        else
        {
            GameManager.gameManager.ChatManager.AddChatMessageToCache(pChatMsg, false);
        }

        CEventManager.Instance.FireEvent(EEventType.ChatGetMessage);
    }
}
