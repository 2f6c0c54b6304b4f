using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives a UICustomWrapContent: for a list of a given length, its rows show the items that fall in
/// the scrolled window. Row i shows the item at the first visible index plus i, placed where that
/// item lies in the whole list; rows past the end are hidden. OnRenderEvent fills a row with an
/// item each time the row changes item.
/// </summary>
public class UIWrapContentHelper
{
    public delegate void OnRenderItem(GameObject obj, int nIndex);

    public OnRenderItem OnRenderEvent;

    private UICustomWrapContent m_WrapContent;
    private UIScrollView m_ScrollView;
    private UIPanel m_Panel;
    // the panel's clip offset with the list at its start
    private Vector2 m_vStart;
    private List<Transform> m_lstRow = new List<Transform>();
    private int m_nCount = 0;
    private int m_nFirstIndex = -1;
    private bool m_bInvertOrder = false;
    private bool m_bNoStopSpring = false;
    private bool m_bRestrictWithinPanel = false;

    public static UIWrapContentHelper Create(UICustomWrapContent wrapContent)
    {
        UIWrapContentHelper helper = new UIWrapContentHelper();
        helper.m_WrapContent = wrapContent;
        helper.m_ScrollView = NGUITools.FindInParents<UIScrollView>(wrapContent.gameObject);
        if (helper.m_ScrollView != null)
        {
            helper.m_Panel = helper.m_ScrollView.panel;
            helper.m_Panel.onClipMove += helper.OnClipMove;
            helper.m_vStart = helper.m_Panel.clipOffset;
        }
        Transform trans = wrapContent.transform;
        for (int i = 0; i < trans.childCount; i++)
        {
            helper.m_lstRow.Add(trans.GetChild(i));
        }
        return helper;
    }

    /// <summary>
    /// Rows are laid out the other way along the scrolling direction (right to left, or bottom to
    /// top).
    /// </summary>
    public void SetInvertOrder(bool bInvert)
    {
        m_bInvertOrder = bInvert;
    }

    /// <summary>
    /// ResetScroll leaves a spring that is moving the view alone.
    /// </summary>
    public void SetNoStopSpring(bool bNoStop)
    {
        m_bNoStopSpring = bNoStop;
    }

    /// <summary>
    /// After a Refresh the view is pulled back inside the list when it shows past its end.
    /// </summary>
    public void SetRestrictWithinPanel(bool bRestrict)
    {
        m_bRestrictWithinPanel = bRestrict;
    }

    /// <summary>
    /// Shows a list of nCount items from where the view is; every row is filled again.
    /// </summary>
    public void Refresh(int nCount)
    {
        m_nCount = nCount;
        m_nFirstIndex = -1;
        UpdateRows();
        if (m_bRestrictWithinPanel && m_ScrollView != null)
        {
            m_ScrollView.RestrictWithinBounds(true);
        }
    }

    /// <summary>
    /// Brings the view back to the start of the list.
    /// </summary>
    public void ResetScroll()
    {
        if (m_ScrollView == null)
        {
            return;
        }
        SpringPanel spring = m_ScrollView.GetComponent<SpringPanel>();
        if (spring != null && !m_bNoStopSpring)
        {
            spring.enabled = false;
        }
        m_ScrollView.ResetPosition();
        m_vStart = m_Panel.clipOffset;
        m_nFirstIndex = -1;
    }

    private void OnClipMove(UIPanel panel)
    {
        UpdateRows();
    }

    private bool IsVertical
    {
        get { return m_ScrollView == null || m_ScrollView.canMoveVertically; }
    }

    private void UpdateRows()
    {
        if (m_WrapContent == null || m_lstRow.Count == 0)
        {
            return;
        }
        int nSize = Mathf.Max(1, m_WrapContent.itemSize);
        int nDirection = m_bInvertOrder ? -1 : 1;
        // How far the view has scrolled along the list, in items.
        float fScrolled = 0f;
        if (m_Panel != null)
        {
            fScrolled = IsVertical ? m_vStart.y - m_Panel.clipOffset.y : m_Panel.clipOffset.x - m_vStart.x;
        }
        int nFirst = Mathf.FloorToInt(fScrolled * nDirection / nSize);
        nFirst = Mathf.Clamp(nFirst, 0, Mathf.Max(0, m_nCount - m_lstRow.Count));
        if (nFirst == m_nFirstIndex)
        {
            return;
        }
        m_nFirstIndex = nFirst;

        for (int i = 0; i < m_lstRow.Count; i++)
        {
            Transform row = m_lstRow[i];
            if (row == null)
            {
                continue;
            }
            int nIndex = nFirst + i;
            float fPos = nIndex * nSize * nDirection;
            row.localPosition = IsVertical ? new Vector3(0f, -fPos, 0f) : new Vector3(fPos, 0f, 0f);
            bool bShow = nIndex < m_nCount;
            row.gameObject.SetActive(bShow);
            if (bShow && OnRenderEvent != null)
            {
                OnRenderEvent(row.gameObject, nIndex);
            }
        }
    }
}
