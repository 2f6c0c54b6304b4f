/*
 * Fills one lucky-packet notice row with a timestamp, the sender's name and a text built from a
 * dictionary key. The key is made from the packet's Announcement id, and the arguments passed with
 * it depend on the packet Type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class GuildLuckyPacketNoticeUnit : ComponentBase 
{
    UILabel m_TimeLabel;
    UILabel m_NameLabel;
    UILabel m_ContentLabel;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList al = GetAttrList();
        List<GameObject> lstGameObj = al.m_lstGameObj;
        List<UILabel> lstLabel = al.m_lstLabel;
        List<UISprite> lstSprite = al.m_lstSprite;
        List<UITexture> lstTexture = al.m_lstTexture;
        List<UIButton> lstUIButton = al.m_lstUIButton;
        m_TimeLabel = lstLabel[0];
        m_NameLabel = lstLabel[1];
        m_ContentLabel = lstLabel[2];
    }

    /// <summary>
    /// After Dispose the labels are null, so calling SetGuildLuckyPacketNoticeUnit again would
    /// throw.
    /// </summary>
    public override void Dispose()
    {
        m_TimeLabel = null;
        m_NameLabel = null;
        m_ContentLabel = null;
    }

    public void SetGuildLuckyPacketNoticeUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket LuckyPacket)
    {
        // DateTime(long) reads Time as ticks, with no time zone conversion.
        DateTime dtOutput = new DateTime(LuckyPacket.Time);
        // Only the minute is zero-padded: hour 9 and minute 5 give "9:05", and month and day are
        // not padded.
        m_TimeLabel.text = dtOutput.Year + "-" + dtOutput.Month + "-" + dtOutput.Day + " " + dtOutput.Hour + ":" + (dtOutput.Minute >= 10 ? "" : "0") + dtOutput.Minute;
        m_NameLabel.text = LuckyPacket.SenderName;
        // The doubled braces produce literal braces, so an Announcement of 100 gives the key
        // "#{100}".
        string announcement = string.Format("#{{{0}}}", LuckyPacket.Announcement);
        // Create passes Recharge and MoneyNum when Recharge is specified, or only MoneyNum
        // otherwise. Share passes Content. Any other Type leaves the content label as it was.
        if (LuckyPacket.Type == (byte)(GuildLuckyPacketAnnouncement.Create))
        {
            if (LuckyPacket.RechargeSpecified)
            {
                m_ContentLabel.text = StrDictionary.GetClientDictionaryString(announcement, LuckyPacket.Recharge, LuckyPacket.MoneyNum);
            }
            else
            {
                m_ContentLabel.text = StrDictionary.GetClientDictionaryString(announcement, LuckyPacket.MoneyNum);
            }
        }
        else if (LuckyPacket.Type == (byte)(GuildLuckyPacketAnnouncement.Share))
        {
            m_ContentLabel.text = StrDictionary.GetClientDictionaryString(announcement, LuckyPacket.Content);
        }
    }
}
