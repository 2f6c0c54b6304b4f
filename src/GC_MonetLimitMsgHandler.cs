/*
 * Tells the player that a money type has hit its cap. The message's Type is cast to MONEYTYPE. For
 * each of the six listed types, the matching text id is shown both as a popup tip and as a normal
 * personal chat message.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
using System;


public class GC_MonetLimitMsgHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoneyLimitMsg re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoneyLimitMsg;
        if (re == null)
        {
            return;
        }
        // Casting an int to an enum does not throw in C#, so an unlisted or undefined Type matches
        // no case, and with no default branch the message produces no output.
        switch ((MONEYTYPE)re.Type)
        {
            
            // Ids run from 530001 to 530006 in case order, and each case passes one id to both
            // calls, so the popup and the chat line use the same text entry.
            case MONEYTYPE.MT_CASH:
                {
                    MessageTipManager.ShowTips(530001);//钻石已达上限 
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Normal, 530001, null, null);
                }
                break;
            case MONEYTYPE.MT_GOLD:
                {
                    MessageTipManager.ShowTips(530002);        //金币已达上限，无法获得
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Normal, 530002, null, null);
                }
                break;
            case MONEYTYPE.MT_COST_MAT2:
                {
                    MessageTipManager.ShowTips(530003);        //灵芯已达上限，无法获得
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Normal, 530003, null, null);
                }
                break;
            // Supporting another capped type means adding a case here with its own id.
            case MONEYTYPE.MT_COST_MAT3:
                {
                    MessageTipManager.ShowTips(530004);        //灵元已达上限，无法获得
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Normal, 530004, null, null);
                }
                break;
            case MONEYTYPE.MT_COST_MAT4:
                {
                    MessageTipManager.ShowTips(530005);        //灵力已达上限，无法获得
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Normal, 530005, null, null);
                }
                break;
            case MONEYTYPE.MT_COST_MAT5:
                {
                    MessageTipManager.ShowTips(530006);        //历练已达上限，无法获得
                    GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.Normal, 530006, null, null);
                }
                break;
        }
       
    }
}
