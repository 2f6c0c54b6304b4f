/*
 * Runs a mail window. It copies the player's mails from the data pool, builds up to 50 list rows,
 * and shows the title, body and attachments of the row that is clicked. Awake links widgets from
 * the root object's AttributeList by fixed position, then listens for panel open and close events.
 * OnEnable and OnDisable act only when the event's name matches this panel, and they register or
 * drop the mail handlers. Two pieces of state feed the claim and delete requests:
 * m_SelectMailList, which holds the guids ticked in the list, and m_CurClickMailMember, which is
 * the row being read.
 */
using Shark;
using System;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

public class MailPanel : ComponentBase
{
    /// <summary>
    /// Copy of the pool's mails made by UpdateMails. List rows and attachment rows refer to mails
    /// by index into this list, so indices stay valid only until the next rebuild.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData> m_Mails;
    /// <summary>
    /// Index last shown by ShowMails, redrawn when GetMailAttachment receives result 91.
    /// </summary>
    int m_CurIndex;

    public UIScrollView m_MailScrollView;
    public UIScrollView m_MailContentScrollView;
    public UIScrollView m_MailAttachmentView;
    public UILabel m_MailTitle;
    public UILabel m_MailContent;
    public UISprite m_StampSprite;
    public UILabel m_StampLabel;
    public UISprite m_MailOpBtnSprite;
    public UILabel m_MailOpBtnLabel;
    public UIGrid m_MailGrid;
    public UIGrid m_MailAttachmentGrid;
    public GameObject m_PrefMailListMember;
    public GameObject m_PrefMailAttachmentMember;
    public MailListMember m_CurClickMailMember;             //当前点击的邮件
    public GameObject m_NoMailNotice;
    public GameObject m_RightMailTitle;
    public GameObject m_RightAttachmentTitle;
    public GameObject m_NoneBtn;
    GameObject m_FirstMail;
    GameObject m_CurMail;
    public GameObject m_SelectAll;
    /// <summary>
    /// Guids of ticked mails. SelectMail toggles entries; CleanUpMailUI and the select-all button
    /// clear it.
    /// </summary>
    List<long> m_SelectMailList;
    public override void Awake()
    {
        if (m_SelectMailList == null)
        {
            m_SelectMailList = new List<long>();
        }

        InitAttrbutes();
        // Calls the open handler once with the panel's own name, so the name check passes and the
        // list is built at once.
        OnEnable(rootObj.name);  
        CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_OPEN_GO_UIPANEL, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EVENT_CLOSE_GO_UIPANEL, OnDisable);
        Start();
    }

    void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
       
        // Cleanup runs before the rebuild, so each opening starts with nothing ticked and the
        // reading area hidden.
        CleanUpMailUI();
        UpdateMails();
      
        CEventManager.Instance.RegisterEvent(EEventType.EVENT_MAIL_CLEANUP, CleanUpMailUI);
        CEventManager.Instance.RegisterEvent(EEventType.EVENT_MAIL_UPDATES, UpdateMails);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EVENT_MAIL_SELECT, ShowMails);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.EVENT_CLICK_SHOW_ATTACHMENT, ShowAttachment);
        CEventManager.Instance.RegisterEvent<int>(EEventType.EVENT_GetMailAttachment, GetMailAttachment);
        CEventManager.Instance.RegisterEvent<long>(EEventType.EVENT_SELECT_MAIL, SelectMail);

    }

    void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.EVENT_MAIL_CLEANUP, CleanUpMailUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.EVENT_MAIL_UPDATES, UpdateMails);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EVENT_MAIL_SELECT, ShowMails);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.EVENT_CLICK_SHOW_ATTACHMENT, ShowAttachment);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.EVENT_GetMailAttachment, GetMailAttachment);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.EVENT_SELECT_MAIL, SelectMail);
    }

    void Start()
    {

    }

    public override void Update()
    {

    }

    public override void Dispose()
    {
        // Passes its own name so OnDisable's check passes and the mail handlers are removed.
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_OPEN_GO_UIPANEL, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EVENT_CLOSE_GO_UIPANEL, OnDisable);

        m_MailScrollView = null;
        m_MailContentScrollView = null;
        m_MailAttachmentView = null;
        m_MailTitle = null;
        m_MailContent = null;
        m_StampSprite = null;
        m_StampLabel = null;
        m_MailOpBtnSprite = null;
        m_MailOpBtnLabel = null;
        m_MailGrid = null;
        m_MailAttachmentGrid = null;
        m_PrefMailListMember = null;
        m_PrefMailAttachmentMember = null;
        m_CurClickMailMember = null;
        m_NoMailNotice = null;
        m_RightMailTitle = null;
        m_RightAttachmentTitle = null;
        m_NoneBtn = null;
        // Strips the click handlers from every listed button, including the three added in
        // InitAttrbutes.
        List<UIButton> btns = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < btns.Count; ++i)
        {
            Utils.RemoveButtonOnClickEnvent(btns[i]);
        }
    }

    void InitAttrbutes()
    {
        if (m_Mails == null)
        {
            m_Mails = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData>();
        }


        // AttributeList is read by position: game objects 0 to 14 and buttons 0 to 2 must stay in
        // the order assigned here, or fields get the wrong widget.
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        List<GameObject> lstGo = attr.m_lstGameObj;
        m_MailScrollView = lstGo[0].GetComponent<UIScrollView>();
        m_MailContentScrollView = lstGo[1].GetComponent<UIScrollView>();
        m_MailAttachmentView = lstGo[2].GetComponent<UIScrollView>();

        m_MailTitle = lstGo[3].GetComponent<UILabel>();
        m_MailContent = lstGo[4].GetComponent<UILabel>();
        m_MailOpBtnSprite = lstGo[5].GetComponent<UISprite>();


        m_MailOpBtnLabel = lstGo[6].GetComponent<UILabel>();
        m_MailGrid = lstGo[7].GetComponent<UIGrid>();
        m_MailAttachmentGrid = lstGo[8].GetComponent<UIGrid>();
        m_PrefMailListMember = lstGo[9];
        m_PrefMailAttachmentMember = lstGo[10];
        m_NoMailNotice = lstGo[11];
        m_RightAttachmentTitle = lstGo[12];
        m_NoneBtn = lstGo[13];
        m_SelectAll = lstGo[14];
        // Button 0 claims attachments, button 1 deletes, button 2 toggles select-all.
        attr.m_lstUIButton[0].onClick.Add(new EventDelegate(MailOpBtnSpriteOnClick));
        attr.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickDeleteBtn));
        attr.m_lstUIButton[2].onClick.Add(new EventDelegate(OnClickSelectAllBtn));
    }

    //清空面板上的邮件
    public void CleanUpMailUI()
    {
        m_MailTitle.gameObject.SetActive(false);
        m_MailContent.gameObject.SetActive(false);
        m_NoMailNotice.SetActive(false);
        m_RightAttachmentTitle.SetActive(false);
        m_SelectMailList.Clear();
        m_SelectAll.SetActive(false);
    }

    //更新邮件
    public void UpdateMails()
    {
        m_Mails.Clear();
        m_Mails.AddRange(GameManager.gameManager.PlayerDataPool.Mails);
        // With no mail, both grids are emptied and hidden and the notice is shown. The method
        // returns before any row is clicked, so m_CurClickMailMember keeps its previous value.
        if (m_Mails.Count == 0)
        {
            m_NoMailNotice.SetActive(true);
            m_MailTitle.gameObject.SetActive(false);
            m_MailContentScrollView.gameObject.SetActive(false);
            m_RightAttachmentTitle.SetActive(false);
			
            NGUITools.DestroyChildren(m_MailGrid.transform);
            m_MailGrid.gameObject.SetActive(false);
            NGUITools.DestroyChildren(m_MailAttachmentGrid.transform);
            m_MailAttachmentGrid.gameObject.SetActive(false);
            m_MailAttachmentGrid.transform.parent.parent.gameObject.SetActive(false);
            m_MailOpBtnSprite.gameObject.SetActive(false);          
            return;
        }

        // Cleared so that only a row from this rebuild can be reopened.
        m_CurMail = null;
        m_NoMailNotice.SetActive(false);
        m_RightAttachmentTitle.SetActive(true);
        NGUITools.DestroyChildren(m_MailGrid.transform);
        m_MailGrid.gameObject.SetActive(true);
        // Builds at most 50 rows, from index min(count, 50) - 1 down to 0. For example, with 3
        // mails rows are added for indices 2, 1, 0 in that order. Each row keeps its index into
        // m_Mails.
        for (int i = (m_Mails.Count > 50 ? 50 : m_Mails.Count) - 1; i > -1; --i)
        {
            GameObject go = NGUITools.AddChild(m_MailGrid.gameObject, m_PrefMailListMember);
            MailListMember mem = CheckAndAddComp<MailListMember>(go);
            mem.SetMailList(m_Mails[i], i);
            // A row comes back ticked if its guid is still in m_SelectMailList, so ticks survive
            // an update that arrives without a cleanup.
            mem.SetMailSelect(m_SelectMailList.Contains(mem.m_MailData.MailGuid));            
            UIEventListener.Get(go).onClick = MailListMemberOnClick;
            // Matches the first row built, so m_FirstMail always points at a row of this rebuild.
            if (i == (m_Mails.Count > 50 ? 50 : m_Mails.Count) - 1)
            {
                m_FirstMail = go;
            }
            // Matching by guid rather than by index keeps the mail being read selected even if its
            // position moved in the refreshed list.
            if (m_CurClickMailMember != null && m_CurClickMailMember.m_MailData.MailGuid == mem.m_MailData.MailGuid)
            {
                m_CurMail = go;
            }
        }
        m_MailGrid.transform.GetComponent<UIGrid>().Reposition();
        // Reopens the mail that was being read if it is still listed, otherwise the first row
        // built.
        if (m_CurMail != null)
        {
            MailListMemberOnClick(m_CurMail);
            return;
        }
        MailListMemberOnClick(m_FirstMail);
    }

    /// <summary>
    /// Restores the look of the previous row, highlights the clicked one, records it and shows its
    /// mail. A null object is ignored, which covers a rebuild that built no row.
    /// </summary>
    public void MailListMemberOnClick(GameObject go)
    {
        if (go == null)
        {	
            return;
        }
        if(m_CurClickMailMember != null)
        {
            m_CurClickMailMember.m_SpriteChoose.SetActive(false);
            m_CurClickMailMember.SetMailFontColor();
        }

        MailListMember curMem = CheckAndAddComp<MailListMember>(go);
        curMem.m_SpriteChoose.SetActive(true);
        curMem.m_SpriteRead.SetActive(false);
        curMem.m_SpriteNotRead.SetActive(false);

        curMem.m_Title.color = Utils.GetColorByString("1C2832");
        curMem.m_DateTime.color = Utils.GetColorByString("1C2832");
        
        // Must be set before ShowMails, which updates this row's icons when the mail is unread.
        m_CurClickMailMember = curMem;
        ShowMails(curMem.GetMailIndex());
    }

    //显示选择的邮件
    public void ShowMails(int MailIndex)
    {
        // An index at or past the end of m_Mails, such as one from a stale row, is ignored.
        if (m_Mails.Count <= MailIndex)
        {
            return;
        }

        m_CurIndex = MailIndex;
        m_MailTitle.text = m_Mails[MailIndex].Title;
        // The "#r" markers in the body become line breaks.
        m_MailContent.text = m_Mails[MailIndex].Content.Replace("#r", "\n");

        m_MailTitle.gameObject.SetActive(true);
        m_MailContent.gameObject.SetActive(true);
        m_MailContentScrollView.ResetPosition();

        // Starts from defaults: claim button hidden, m_NoneBtn shown, attachment area hidden. The
        // branches below reopen what applies.
        m_MailOpBtnSprite.gameObject.SetActive(false);
        m_MailOpBtnLabel.gameObject.SetActive(false);
        m_NoneBtn.SetActive(true);

        m_MailAttachmentGrid.gameObject.SetActive(false);
        m_MailAttachmentGrid.transform.parent.parent.gameObject.SetActive(false);

        // If AttachmentNum > 0, the claim button is shown and only attachments not yet received
        // get rows, marked unclaimed. Otherwise, if NpcId <= 0, every attachment gets a row marked
        // claimed and there is no claim button. If AttachmentNum is 0 and NpcId > 0, the
        // attachment area stays hidden.
        if (m_Mails[MailIndex].AttachmentNum > 0)
        {
			m_MailOpBtnSprite.gameObject.SetActive(true);
			m_MailOpBtnLabel.gameObject.SetActive(true);
			m_NoneBtn.SetActive(false);
			NGUITools.DestroyChildren(m_MailAttachmentGrid.gameObject.transform);
			m_MailAttachmentGrid.gameObject.SetActive(true);
			m_MailAttachmentGrid.transform.parent.parent.gameObject.SetActive(true);
			for (int i = 0; i < m_Mails[MailIndex].Attachments.Count; ++i)
			{
				if(!m_Mails[MailIndex].Attachments[i].IsReceived)
				{
					GameObject go = NGUITools.AddChild(m_MailAttachmentGrid.gameObject, m_PrefMailAttachmentMember);
					MailAttachmentMember mem = CheckAndAddComp<MailAttachmentMember>(go);
					// Each attachment row keeps both its mail index and its attachment index.
					mem.SetMailAttachment(m_Mails[MailIndex].Attachments[i], MailIndex, i);
					mem.SetYiLingQu(false);
				}
			}
			
			m_MailAttachmentGrid.transform.GetComponent<UIGrid>().Reposition();
			m_MailAttachmentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
        else if (m_Mails[MailIndex].NpcId <= 0)
        {
            NGUITools.DestroyChildren(m_MailAttachmentGrid.gameObject.transform);
            m_MailAttachmentGrid.gameObject.SetActive(true);
            m_MailAttachmentGrid.transform.parent.parent.gameObject.SetActive(true);
            for (int i = 0; i < m_Mails[MailIndex].Attachments.Count; ++i)
            {
                GameObject go = NGUITools.AddChild(m_MailAttachmentGrid.gameObject, m_PrefMailAttachmentMember);
                MailAttachmentMember mem = CheckAndAddComp<MailAttachmentMember>(go);
                mem.SetMailAttachment(m_Mails[MailIndex].Attachments[i], MailIndex, i);
                mem.SetYiLingQu(true);
            }

            m_MailAttachmentGrid.transform.GetComponent<UIGrid>().Reposition();
            m_MailAttachmentGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        //如果这封邮件未读取，打开以后向服务器发送查看此邮件的消息
        if (1 == m_Mails[MailIndex].MailState)
        {
            if (m_CurClickMailMember != null)
            {
                m_CurClickMailMember.m_State.spriteName = "2";
                m_CurClickMailMember.m_RedAlert.SetActive(false);
                m_CurClickMailMember.m_MailData.MailState = 4;
            }

            GC_DispatchEventList.CG_OpenMail cg = new GC_DispatchEventList.CG_OpenMail();
            cg.MailGuid = m_Mails[MailIndex].MailGuid;
            NetworkSystem.Instance.SendMessage(cg);
        }
    }

    //显示选择的附件
    public void ShowAttachment(int MailIndex, int AttachmentIndex)
    {

    }

    /// <summary>
    /// Builds the claim request from the ticked guids plus the mail being read, if it is not
    /// already listed. With A and B ticked while reading C, the list is [A, B, C]; while reading A,
    /// it is [A, B]. Nothing is sent if the list is empty.
    /// </summary>
    public void MailOpBtnSpriteOnClick()
    {
        GC_DispatchEventList.CG_GetMailAttachment cg = new GC_DispatchEventList.CG_GetMailAttachment();
        if(m_SelectMailList != null || m_SelectMailList.Count > 0)
        {
            cg.MailGuid.AddRange(m_SelectMailList);
        }
        if(m_CurClickMailMember!=null && !cg.MailGuid.Contains(m_CurClickMailMember.m_MailData.MailGuid))
        {
             cg.MailGuid.Add(m_CurClickMailMember.m_MailData.MailGuid);
        }
        
        if(cg.MailGuid.Count>0)
        {
            NetworkSystem.Instance.SendMessage(cg);
        }
       
    }

    /// <summary>
    /// Builds the delete list by the same rule as the claim request, and sends only when it is
    /// non-empty.
    /// </summary>
    public void OnClickDeleteBtn()
    {
        GC_DispatchEventList.CG_DeleteMail cg = new GC_DispatchEventList.CG_DeleteMail();
        if (m_SelectMailList != null || m_SelectMailList.Count > 0)
        {
            cg.MailGuid.AddRange(m_SelectMailList);
        }
        if (m_CurClickMailMember != null && !cg.MailGuid.Contains(m_CurClickMailMember.m_MailData.MailGuid))
        {
            cg.MailGuid.Add(m_CurClickMailMember.m_MailData.MailGuid);
        }

        if (cg.MailGuid.Count > 0)
        {
            NetworkSystem.Instance.SendMessage(cg);
        }
    }

    /// <summary>
    /// Result 0 hides the claim button and the attachment grid. Result 91 redraws the current mail.
    /// Any other value changes nothing.
    /// </summary>
    public void GetMailAttachment(int Result)
    {
        if(0==Result)
        {
            m_MailOpBtnSprite.gameObject.SetActive(false);
			m_MailAttachmentGrid.transform.parent.parent.gameObject.SetActive(true);
            m_MailOpBtnLabel.gameObject.SetActive(false);
            m_MailAttachmentGrid.gameObject.SetActive(false);
        }
        if( 91 == Result)
        {
            ShowMails(m_CurIndex);
        }
    }

    /// <summary>
    /// Toggles the guid: the first call adds it and a second call removes it, so the list holds no
    /// duplicates.
    /// </summary>
    public void SelectMail(long Guid)
    {
        if(m_SelectMailList.Contains(Guid))
        {
            m_SelectMailList.Remove(Guid);
            return;
        }
        
        m_SelectMailList.Add(Guid);
    }

    /// <summary>
    /// Flips the select-all marker, then empties the list. If the marker is now on, every built row
    /// (at most 50) is ticked and its guid added; if it is off, every row is unticked.
    /// </summary>
    public void OnClickSelectAllBtn()
    {
        m_SelectAll.SetActive(!m_SelectAll.activeSelf);
        m_SelectMailList.Clear();
        for (int i = 0; i < m_MailGrid.GetChildList().Count; ++i)
        {
            MailListMember mem = CheckAndAddComp<MailListMember>(m_MailGrid.GetChildList()[i].gameObject);
            mem.SetMailSelect(m_SelectAll.activeSelf);
            if(m_SelectAll.activeSelf)
            {
                m_SelectMailList.Add(mem.m_MailData.MailGuid);
            }
        }
    }



}
