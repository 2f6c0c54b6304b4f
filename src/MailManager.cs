/*
 * Exposes mail data kept in two MailContainer objects: a dictionary of mail lists keyed by long
 * from one, and a flat mail list from the other.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using static Shark.GC_DispatchEventList;

public class MailManager
{
    private MailContainer m_MailContainerForPlayer;
    private MailContainer m_MailContainerForMails;

    public Dictionary<long, List<MailUnit>> MailDict
    {
        get { return m_MailContainerForMails.MailDict; }
    }
    public List<MailUnit> Mails
    {
        get { return m_MailContainerForPlayer.Mails; }
    }

    public void OpenMail(long PlayerId, long MailGuid)
    {

    }
}
