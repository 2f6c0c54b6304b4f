using UnityEngine;

/// <summary>
/// On an item of a scroll view: moves the view so the item sits at the middle of the window, off by
/// a given distance along the view's scrolling direction, as NGUI's centring does with a spring.
/// </summary>
public class ScrollviewItemFit : MonoBehaviour
{
    public float springStrength = 8f;

    /// <summary>
    /// fOffset: where the item ends up from the window's middle, along the scrolling direction
    /// (negative is up for a vertical view, left for a horizontal one).
    /// </summary>
    public void MoveToCenter(float fOffset)
    {
        UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scrollView == null)
        {
            return;
        }
        UIPanel panel = scrollView.panel;
        Transform panelTrans = panel.transform;
        Vector4 clip = panel.finalClipRegion;
        Vector3 itemPos = panelTrans.InverseTransformPoint(transform.position);
        Vector3 move = Vector3.zero;
        if (scrollView.canMoveVertically)
        {
            move.y = clip.y - fOffset - itemPos.y;
        }
        else
        {
            move.x = clip.x + fOffset - itemPos.x;
        }
        SpringPanel.Begin(panel.gameObject, panelTrans.localPosition + move, springStrength);
    }
}
