/*
 * Clears the grid's children, then copies mail titles and send times from the player's data pool
 * into labels under the grid. Finally it repositions the grid and resets the parent scroll view.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using System;

public class MailUI : MonoBehaviour
{
    //邮件显示区
    public UIGrid m_Grid;
    //数据池中的邮件列表
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData> m_Mails;
    //邮件信息
    public Dictionary<long, List<MailUnit>> m_MailDict;

    public UIScrollView m_MailsScrollView;
    public UIScrollView m_MailContentScrollView;
    void Start()
    {
    }

    //显示邮件列表
    void ShowMails()
    {
        if(m_Grid.transform.childCount != 0)
        {
            NGUITools.DestroyChildren(m_Grid.transform);
        }
        
        this.m_Mails = GameManager.gameManager.PlayerDataPool.Mails;
        for (int i = 0; i < 20; ++i)
        {
            m_Grid.transform.Find("Title").GetComponent<UILabel>().text = m_Mails[i].Title;
            // SendTime is taken as DateTime ticks and printed in the default format.
            DateTime dt = new DateTime(m_Mails[i].SendTime);
            m_Grid.transform.Find("DateTime").GetComponent<UILabel>().text = dt.ToString();
        }
            m_Grid.GetComponent<UIGrid>().Reposition();
            m_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
}
