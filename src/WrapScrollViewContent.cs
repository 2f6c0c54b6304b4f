/*
 * Activates the children of a scroll view's content that lie within the panel's clip area plus an
 * itemSize margin, and deactivates the rest, rerunning on every clip move through
 * UIPanel.onClipMove. Awake caches the content transform from AttributeList entry 1, the scroll
 * view and panel from entry 0, and the axis from the scroll movement. Init sets the margin and an
 * optional name filter, then calls ResetPosition, which reactivates children, repositions a UIGrid
 * or UITable on this object, resets the scroll and wraps once.
 */
using UnityEngine;

public class WrapScrollViewContent : ComponentBase
{
    private Transform mTrans;
    private UIScrollView mScroll;
    private UIPanel mPanel;
    /// <summary>
    /// Only Horizontal movement sets this true; any other movement leaves it false and the vertical
    /// branch runs.
    /// </summary>
    private bool mHorizontal = false;

    /// <summary>
    /// Margin in content-local units kept active beyond each clip edge.
    /// </summary>
    public int itemSize = 100;
    private Vector3[] corners;

    /// <summary>
    /// Name substring; when it is non-empty, children whose names lack it are left alone by both
    /// wrapping and reset.
    /// </summary>
    public string Contain = "";
    private bool mIsContain = false;

    public override void Awake()
    {
        CacheScrollView();
        // Plain assignment, so this replaces any handler already set on the panel's onClipMove.
        mPanel.onClipMove = new UIPanel.OnClippingMoved(OnMove);
    }

    public override void Dispose()
    {
        mTrans = null;
        mScroll = null;
        mPanel = null;
        corners = null;
    }

    public void Init(int nSize, string strContain)
    {
        itemSize = nSize;
        SetContain(strContain);
        ResetPosition();
    }

    public void SetContain(string str)
    {
        Contain = str;
        mIsContain = !string.IsNullOrEmpty(Contain);
    }

    public void CacheScrollView()
    {
        AttributeList mAttri = rootObj.GetComponent<AttributeList>();
        mTrans = mAttri.m_lstGameObj[1].transform;
        mScroll = mAttri.m_lstGameObj[0].GetComponent<UIScrollView>();
        mPanel = mAttri.m_lstGameObj[0].GetComponent<UIPanel>();
        if (mScroll.movement == UIScrollView.Movement.Horizontal)
        {
            mHorizontal = true;
        }
        else if (mScroll.movement == UIScrollView.Movement.Vertical)
        {
            mHorizontal = false;
        }
        corners = new Vector3[4];
    }

    public void OnMove(UIPanel UIpanel)
    {
        WrapContent();
    }

    // 对Item项进行重新定位  
    public void WrapContent()
    {
        if (mPanel == null)
        {
            return;
        }
        // The clip corners are moved into content-local space so they can be compared with each
        // child's localPosition; NGUI orders them bottom-left first and top-right third.
        for (int i = 0; i < 4; ++i)
        {
            Vector3 v = mPanel.worldCorners[i];
            v = mTrans.InverseTransformPoint(v);
            corners[i] = v;
        }
        Bounds b = mScroll.bounds;
        // CalculateConstrainOffset gives the shift that would bring the content back inside the
        // panel, and the limits below subtract it.
        Vector3 offset = mPanel.CalculateConstrainOffset(b.min, b.max);

        // 物体排列（水平或垂直）  
        if (mHorizontal)
        {
            // For example, corners at x = -200 and 200 with itemSize 72 and no offset keep
            // children whose centre x lies in [-272, 272] active.
            float left = corners[0].x - itemSize - offset.x;
            float right = corners[2].x + itemSize - offset.x;
            for (int i = 0; i < mTrans.childCount; i++)
            {
                Transform t = mTrans.GetChild(i);
                if (mIsContain && !t.name.Contains(Contain))
                {
                    continue;
                }
                Vector3 pos = t.localPosition;

                UIWidget widget = t.GetComponent<UIWidget>();
                if (widget != null)
                {
                    // For left or right pivots the position is shifted by half the width so the
                    // test uses the widget's centre.
                    if (widget.pivot == UIWidget.Pivot.Left || widget.pivot == UIWidget.Pivot.BottomLeft || widget.pivot == UIWidget.Pivot.TopLeft)
                    {
                        pos.x += widget.width / 2;
                    }
                    else if (widget.pivot == UIWidget.Pivot.Right || widget.pivot == UIWidget.Pivot.BottomRight || widget.pivot == UIWidget.Pivot.TopRight)
                    {
                        pos.x -= widget.width / 2;
                    }
                }
				
                NGUITools.SetActive(t.gameObject, !((pos.x > right) || (pos.x < left)), false);
            }
        }
        else
        {
            float top = corners[2].y + itemSize - offset.y;
            float bottom = corners[0].y - itemSize - offset.y;
            for (int i = 0; i < mTrans.childCount; i++)
            {
                Transform t = mTrans.GetChild(i);
                if (mIsContain && !t.name.Contains(Contain))
                {
                    continue;
                }
                Vector3 pos = t.localPosition;

                UIWidget widget = t.GetComponent<UIWidget>();
                if (widget != null)
                {
                    if (widget.pivot == UIWidget.Pivot.Bottom || widget.pivot == UIWidget.Pivot.BottomLeft || widget.pivot == UIWidget.Pivot.BottomRight)
                    {
                        pos.y += widget.height / 2;
                    }
                    else if (widget.pivot == UIWidget.Pivot.Top || widget.pivot == UIWidget.Pivot.TopLeft || widget.pivot == UIWidget.Pivot.TopRight)
                    {
                        pos.y -= widget.height / 2;
                    }
                }
				
                NGUITools.SetActive(t.gameObject, !((pos.y > top) || (pos.y < bottom)), false);
            }
        }
        // Bounds are invalidated because the set of active children has changed.
        mScroll.InvalidateBounds();
    }

    // 重新设置ScrollView的位置  
    public void ResetPosition()
    {
        // Iterates this object's own children and reactivates every one that passes the filter, so
        // the grid or table lays them all out before wrapping hides the off-screen ones.
        for (int i = 0; i < rootTransform.childCount; i++)
        {
            GameObject child = rootTransform.GetChild(i).gameObject;
            if(mIsContain && !child.name.Contains(Contain))
            {
                continue;
            }
            child.SetActive(true);
        }

        UIGrid Grid = rootObj.GetComponent<UIGrid>();
        if (Grid != null) { Grid.Reposition(); }

        UITable Table = rootObj.GetComponent<UITable>();
        if (Table != null) { Table.Reposition(); }

        if(mScroll != null)
        {
            mScroll.ResetPosition();
        }

        WrapContent();
    }
}
