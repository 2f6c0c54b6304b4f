/*
 * Shows a server tip in one of several ways, chosen by its content and fields, and can also copy
 * it into a chat channel. Without TipsType, the tip clears the world-transfer request flag. It is
 * then routed by its leading dictionary key or by IntParam1. With TipsType, it opens the alert tip
 * panel and fires a refresh event carrying the type and the text.
 */
using System;
using Shark;
using DataCenter;

public class GCTipsHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_Tips vMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_Tips;

        // The formatted server string is computed once and reused by the default tip and by the
        // alert panel callback.
        string strServerMsg = StrDictionary.GetServerDictionaryFormatString(vMsg.StrContent);
        if (!vMsg.TipsTypeSpecified)
        {
            GameManager.Instance.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
            // The prefix checks run in order, so a StrContent that starts with either key never
            // reaches the IntParam1 branch.
            if(vMsg.StrContent.StartsWith("#{8503}"))
            {
                // 屏蔽非法移动数值激活传送时提示。
                if (UIManager.GetUIByUIInfo(UIInfo.MatchingHud) == null && UIManager.GetUIByUIInfo(UIInfo.DojoMatchingHud) == null && !GameManager.gameManager.PlayerDataPool.IsTopRightAutoExitOnShow)
                {
                    MessageTipManager.ShowTips(strServerMsg);
                }
            }
            else if (vMsg.StrContent.StartsWith("#{30629}"))
            {
                // 账号被强制下线
                GameManager.gameManager.BackToLogin();
                // This branch returns to login and starts a new login flow without showing any
                // tip.
                ChanConnector.StartLogin();
            }
            else if(vMsg.IntParam1Specified)
            {
                // IntParam1 is looked up as a common item id; an unknown id shows no tip at all.
                Tab_CommonItem e = DataInstance<Tab_CommonItem>.Instance.GetDataById(vMsg.IntParam1);
                if (e != null)
                {
                    // The item name is substituted into the client dictionary string, replacing
                    // the text formatted by the server.
                    strServerMsg = StrDictionary.GetClientDictionaryString(vMsg.StrContent, e.Name);
                    MessageTipManager.ShowTips(strServerMsg);
                }
            }
            else
            {
                MessageTipManager.ShowTips(strServerMsg);
            }
                
        }
        else
        {
            // 紫色提示
            UIManager.ShowUI(UIInfo.PvPAlertTip, (bSync, vParams) =>
                {
                    // The closure captures vMsg and strServerMsg, so the event fires with them
                    // when the panel's load callback runs.
                    CEventManager.Instance.FireEvent<int, string>(EEventType.ET_RefreshAlertTip, vMsg.TipsType, strServerMsg);
                });
        }

        if (vMsg.ChannelIdSpecified && vMsg.ChannelId > 0)
        {
            // Any positive ChannelId adds the text to that local chat channel whichever tip branch
            // ran. StrContent is formatted again here, so the item-name text from the IntParam1
            // branch is not used.
            GameManager.gameManager.ChatManager.AddLocalChat((EChannalType)vMsg.ChannelId, StrDictionary.GetServerDictionaryFormatString(vMsg.StrContent), StrDictionary.GetClientDictionaryString("#{1672014}"));
        }
    }
}
