/*
 * Shows world drop notices in a scrolling grid. On enable it registers for the
 * UpdateWorldDropNotice event and sends a CG_WorldDropNotice_Ask with AskType 0. When the event
 * delivers a top list and a common list, it rebuilds the grid rows from a template item.
 * Unregistering happens in OnDisable, which Dispose also calls.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class WorldNoticeUILogic : ComponentBase
{
    private UIScrollView m_NoticeScrollView;
    private UIGrid m_NoticeGrid;
    GameObject m_DropNocticItemObj;

    public override void Awake()
    {
        // AttributeList order: 0 is the scroll view, 1 the grid, and 2 the template copied for
        // each notice row.
        List<GameObject> gameObjs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_NoticeScrollView = gameObjs[0].GetComponent<UIScrollView>();
        m_NoticeGrid = gameObjs[1].GetComponent<UIGrid>();
        m_DropNocticItemObj = gameObjs[2];

        CEventManager.Instance.RegisterEvent<List<GC_SearchFriend_Ret.DropItemNotice>, List<GC_SearchFriend_Ret.DropItemNotice>>(EEventType.UpdateWorldDropNotice, UpdateDropNoticeList);
        OnEnable();
    }

    /// <summary>
    /// Public so the tab controller can call it directly when the notice tab is shown. Each call
    /// registers the handler and asks the server again.
    /// </summary>
    public void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<List<GC_SearchFriend_Ret.DropItemNotice>, List<GC_SearchFriend_Ret.DropItemNotice>>(EEventType.UpdateWorldDropNotice, UpdateDropNoticeList);
        SendMessage();
    }

    void OnDisable()
    {
        // Only the event is unregistered here. OnEnable registers it again, so a panel
        // that is disabled and then enabled again still receives updates.
        CEventManager.Instance.UnRegisterEvent<List<GC_SearchFriend_Ret.DropItemNotice>, List<GC_SearchFriend_Ret.DropItemNotice>>(EEventType.UpdateWorldDropNotice, UpdateDropNoticeList);
    }

    /// <summary>
    /// The reply is not handled here. It reaches the panel through the UpdateWorldDropNotice event.
    /// </summary>
    void SendMessage()
    {
        GC_SearchFriend_Ret.CG_WorldDropNotice_Ask vMsg = new GC_SearchFriend_Ret.CG_WorldDropNotice_Ask();
        vMsg.AskType = 0;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    void UpdateDropNoticeList(List<GC_SearchFriend_Ret.DropItemNotice> vTopList, List<GC_SearchFriend_Ret.DropItemNotice> vCommonList)
    {
        NGUITools.DestroyChildren(m_NoticeGrid.transform);
        // childenNumber is the running row index across both lists, so common notices follow the
        // top ones. For two top and three common notices, top[1] is row 0 and top[0] row 1, then
        // common[2], common[1] and common[0] fill rows 2 to 4.
        int childenNumber = 0;
        //这里vTopList 和 vCommonList 有区别， vTopList是有颜色标记的
        if (vTopList.Count > 0)
        {
            // Walks each list from its end, so the last entry of a list is shown first.
            for (int i = vTopList.Count - 1; i >= 0; --i)
            {
                GameObject noticeItem = null;
                // Reuses the grid child at this row index when one exists, and only adds a copy of
                // the template when the grid has run out of children.
                if (childenNumber >= m_NoticeGrid.transform.childCount)
                {
                    noticeItem = NGUITools.AddChild(m_NoticeGrid.gameObject, m_DropNocticItemObj);
                }
                else
                {
                    noticeItem = m_NoticeGrid.transform.GetChild(childenNumber).gameObject;
                }
                DropNoticeItem tmpDropNotice = CheckAndAddComp<DropNoticeItem>(noticeItem);
                // The flag true marks the row as a top notice; the common loop passes false.
                tmpDropNotice.InitNotice_Other(vTopList[i], true, childenNumber);

                childenNumber++;
            }
        }

        if (vCommonList.Count > 0)
        {
            for (int i = vCommonList.Count - 1; i >= 0; --i)
            {
                GameObject noticeItem = null;
                if (childenNumber >= m_NoticeGrid.transform.childCount)
                {
                    noticeItem = NGUITools.AddChild(m_NoticeGrid.gameObject, m_DropNocticItemObj);
                }
                else
                {
                    noticeItem = m_NoticeGrid.transform.GetChild(childenNumber).gameObject;
                }
                DropNoticeItem tmpDropNotice = CheckAndAddComp<DropNoticeItem>(noticeItem);
                tmpDropNotice.InitNotice_Other(vCommonList[i], false, childenNumber);

                childenNumber++;
            }
        }

        // Reposition lays out the rows once all are filled, and ResetPosition scrolls the view
        // back to its start.
        m_NoticeGrid.Reposition();
        m_NoticeScrollView.ResetPosition();
    }

    
    public override void Dispose()
    {
        OnDisable();
        m_NoticeScrollView = null;
        m_NoticeGrid = null;
        m_DropNocticItemObj = null;
    }
}
