/*
 * Asks the server for drop notices when the panel is enabled, then rebuilds a grid of rows when
 * the update event delivers two lists. Awake caches the scroll view, the grid and the row
 * template, registers UpdateDropNoticeList for the event and sends the first request. Dispose
 * removes the handler. Each refresh fills the top list first and then the common list, using one
 * running row index that spans both lists. It then repositions the grid and scrolls it back to the
 * start.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;

/// <summary>
/// Shows the latest rare-drop announcements; each refresh reuses grid children in place, only
/// adds new ones when the list grows, and removes those left over when it shrinks.
/// </summary>
public class NoticeUILogic : ComponentBase
{
    UIScrollView m_NoticeScrollView;
    UIGrid m_NoticeGrid;
    GameObject m_DropNocticItemObj;

    public override void Awake()
    {
        InitAttribute();
        // Dispose unregisters this handler, so both calls must use the same event type and the
        // same type arguments.
        CEventManager.Instance.RegisterEvent<
           List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>,
           List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>
          >(EEventType.ET_ClientUpdateDropLogList, UpdateDropNoticeList);
        // OnEnable is called directly, so the first request goes out only after the handler is
        // registered to receive the reply.
        OnEnable();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<
         List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>,
         List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice>
        >(EEventType.ET_ClientUpdateDropLogList, UpdateDropNoticeList);
    }
    private void InitAttribute()
    {
        m_NoticeScrollView = rootTransform.Find("List/Scroll View").GetComponent<UIScrollView>();
        m_NoticeGrid = rootTransform.Find("List/Scroll View/Grid").GetComponent<UIGrid>();
        // The first entry of the root's AttributeList game-object list is the template cloned for
        // each row beyond the existing children.
        m_DropNocticItemObj = rootObj.GetComponent<AttributeList>().m_lstGameObj[0];
    }

    public void OnEnable()
    {
        SendMessage();
    }

    private void SendMessage()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_DropNotice_Ask msg
            = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DropNotice_Ask();
        msg.AskType = 0;
        NetworkSystem.Instance.SendMessage(msg);
    }

    private void UpdateDropNoticeList(List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice> vTopList, List<GC_DispatchEventList.GC_SearchFriend_Ret.DropItemNotice> vCommonList)
    {
        // The index carries over from the top loop to the common loop and ends as the row count.
        // For example, 2 top and 3 common notices fill rows 0–4 and leave index at 5, so a grid
        // that had 7 children drops children 6 and 5.
        int index = 0;
        if (vTopList.Count > 0)
        {
            // Iteration runs from the last element to the first, so each list appears in reverse
            // order, with its last entry in the lowest row.
            for (int i = vTopList.Count - 1; i >= 0; i--)
            {
                GameObject newChild = null;
                if (index < m_NoticeGrid.transform.childCount)
                {
                    newChild = m_NoticeGrid.transform.GetChild(index).gameObject;
                }
                else
                { 
                    newChild = NGUITools.AddChild(m_NoticeGrid.gameObject, m_DropNocticItemObj);
                }
                // The true flag marks top-list rows, and index is the row's position across both
                // lists.
                CheckAndAddComp<DropNoticeItem>(newChild).InitNotice(vTopList[i], true, index);
                index++;
            }
        }

        if (vCommonList.Count > 0)
        {
            for (int i = vCommonList.Count - 1; i >= 0; i--)
            {
                GameObject newChild = null;
                if (index < m_NoticeGrid.transform.childCount)
                {
                    newChild = m_NoticeGrid.transform.GetChild(index).gameObject;
                }
                else
                {
                    newChild = NGUITools.AddChild(m_NoticeGrid.gameObject, m_DropNocticItemObj);
                }
                CheckAndAddComp<DropNoticeItem>(newChild).InitNotice(vCommonList[i], false, index);
                index++;
            }
        }
        // Rows left over from a longer earlier list are removed, so only this refresh's notices show.
        for (int i = m_NoticeGrid.transform.childCount - 1; i >= index; i--)
        {
            NGUITools.Destroy(m_NoticeGrid.transform.GetChild(i).gameObject);
        }
        // Repositioning runs after surplus rows are removed, so the layout matches the final
        // children.
        m_NoticeGrid.Reposition();
        m_NoticeScrollView.ResetPosition();
    }

}
