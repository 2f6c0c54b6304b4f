/*
 * Applies the reply to a mail attachment claim against the cached PlayerDataPool.Mails list.
 * Mail-not-found and no-attachment results fire OnMessageDestroy with a fixed text and stop. A
 * partial success swaps in the server's copy of the mail, and a full success marks the cached mail
 * UnPackedAndReaded and opens the battle mail box UI. Every result that reaches the end fires
 * OnGetMailAttachment. The two static helpers build tip text from attachment lists.
 */
using System;
using System.Collections.Generic;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.GlobeDefine;
public class GC_GetMailAttachment_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_GetMailAttachment_Ret vMsg = msg as GC_GetMailAttachment_Ret;
        if (vMsg == null)
        {
            return;
        }
        // These two errors return early, so OnGetMailAttachment never fires for them.
        if ((int)ERetMailErrcode.MailNotFoundErr == vMsg.Result)
        {
            CEventManager.Instance.FireEvent(EEventType.OnMessageDestroy, "邮件未找到！");
            return;
        }
        else if ((int)ERetMailErrcode.AttachmentNotFoundErr == vMsg.Result)
        {
            CEventManager.Instance.FireEvent(EEventType.OnMessageDestroy, "无可领取附件！");
            return;
        }
        else if ((int)ERetMailErrcode.PartAttachmentReceivedSuceess == vMsg.Result)
        {
            // This is a linear search by MailGuid. The first match is replaced by vMsg.MailData,
            // and a mail absent from the cache leaves the list unchanged.
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.Mails.Count; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.Mails[i].MailGuid == vMsg.MailData.MailGuid)
                {
                    GameManager.gameManager.PlayerDataPool.Mails[i] = vMsg.MailData;
                    break;
                }
            }
        }
        // A partial success skips this block and goes straight to the final event.
        if (vMsg.Result == (int)ERetMailErrcode.Success)
        {
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.Mails.Count; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.Mails[i].MailGuid == vMsg.MailData.MailGuid)
                {
                    // Only the state field changes here, whereas the partial case swaps the whole
                    // entry.
                    GameManager.gameManager.PlayerDataPool.Mails[i].MailState = (int)MailState.UnPackedAndReaded;
                    break;
                }
            }
            CEventManager.Instance.FireEvent(EEventType.OpenBattleMailBoxUI);
        }
        // Fires for success, for partial success and for any other result code, passing the code
        // to listeners.
        CEventManager.Instance.FireEvent(EEventType.OnGetMailAttachment, vMsg.Result);
    }

    /// <summary>
    /// Builds a received-items tip. It starts with dictionary string #{1669084} and adds one
    /// fragment per attachment: amount plus unit text for YuanBao, bind money and exp, count plus
    /// item name for common items, and the name alone for equipment.
    /// </summary>
    static string CreateSuccessTip(List<SMDMailAttachment> ReceivedMailAttachments)
    {
        string MailTip = StrDictionary.GetClientDictionaryString("#{1669084}");
        for (int i = 0; i < ReceivedMailAttachments.Count; i++)
        {
            switch (ReceivedMailAttachments[i].MailAttachmentType)
            {
                // For example, a YuanBao attachment of 50 appends "50" followed by the #{11307}
                // text.
                case (int)MailAttachmentType.YuanBao:
                    {
                        MailTip += ReceivedMailAttachments[i].YuanBao.ToString() + StrDictionary.GetClientDictionaryString("#{11307}");
                    }
                    break;
                case (int)MailAttachmentType.BindMoney:
                    {
                        MailTip += ReceivedMailAttachments[i].BindMoney.ToString() + StrDictionary.GetClientDictionaryString("#{11306}");
                    }
                    break;
                case (int)MailAttachmentType.Exp:
                    {
                        MailTip += ReceivedMailAttachments[i].Exp.ToString() + StrDictionary.GetClientDictionaryString("#{1662003}");
                    }
                    break;
                case (int)MailAttachmentType.ComPackageItem:
                    {
                        // Both common and equipment items take their names from Tab_CommonItem by
                        // ItemId; attachment types not listed add nothing.
                        MailTip += ReceivedMailAttachments[i].ComItem.ItemCount.ToString() +
                            DataInstance<Tab_CommonItem>.Instance.GetDataById(ReceivedMailAttachments[i].ComItem.ItemId).Name + " ";
                    }
                    break;
                case (int)MailAttachmentType.EquipPackageItem:
                    {
                        MailTip += DataInstance<Tab_CommonItem>.Instance.GetDataById(ReceivedMailAttachments[i].EquipItem.ItemId).Name + " ";
                    }
                    break;
                default:
                    break;
            }
        }
        return MailTip;
    }

    /// <summary>
    /// Builds a not-received tip. It starts with the #{1669085} prefix and adds count plus name for
    /// each unreceived common item and the name for each unreceived equipment item; currency and
    /// exp attachments are not listed.
    /// </summary>
    static string CreateFailureTip(SMDMailData MailData)
    {
        string MailTip = StrDictionary.GetClientDictionaryString("#{1669085}");
        for (int i = 0; i < MailData.Attachments.Count; i++)
        {
            // Attachments already received are skipped.
            if (!MailData.Attachments[i].IsReceived)
            {
                switch (MailData.Attachments[i].MailAttachmentType)
                {
                    case (int)MailAttachmentType.ComPackageItem:
                        {
                            MailTip += MailData.Attachments[i].ComItem.ItemCount.ToString() +
                                DataInstance<Tab_CommonItem>.Instance.GetDataById(MailData.Attachments[i].ComItem.ItemId).Name + " ";
                        }
                        break;
                    case (int)MailAttachmentType.EquipPackageItem:
                        {
                            MailTip += DataInstance<Tab_CommonItem>.Instance.GetDataById(MailData.Attachments[i].EquipItem.ItemId).Name + " ";
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        return MailTip;
    }

}
