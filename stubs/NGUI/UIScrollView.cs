// Replaces NGUI's UIScrollView, UIDragScrollView, SpringPanel and UICenterOnChild (written from
// their callers in src/). A scroll view moves its panel's object and shifts the panel's clipping
// the other way, so its content moves under a fixed window; SpringPanel does that move gradually
// on the frame loop; UICenterOnChild brings a child to the middle of the window.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public bool disableDragIfFits;
    public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;

    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    public OnDragNotification onMomentumMove;
    public OnDragNotification onStoppedMoving;

    private bool mPressed;

    // The panel on the same object (added when missing, as the scroll view requires one).
    public UIPanel panel
    {
        get
        {
            UIPanel p = GetComponent<UIPanel>();
            if (p == null)
            {
                p = gameObject.AddComponent<UIPanel>();
            }
            return p;
        }
    }

    // Bounds of the content (the active widgets under this object), in the panel's space.
    public Bounds bounds
    {
        get { return NGUIMath.CalculateRelativeWidgetBounds(transform); }
    }

    // The bounds are measured afresh each time they are read, so there is nothing to drop.
    public void InvalidateBounds()
    {
    }

    public bool isPressed
    {
        get { return mPressed; }
    }

    internal bool canMoveHorizontally
    {
        get { return movement == Movement.Horizontal; }
    }

    public bool canMoveVertically
    {
        get { return movement == Movement.Vertical; }
    }

    // Whether the content is taller than the window (and so would scroll).
    public bool shouldMoveVertically
    {
        get
        {
            float size = bounds.size.y;
            UIPanel p = panel;
            if (p.clipping == UIPanel.Clipping.SoftClip)
            {
                size += p.clipSoftness.y * 2f;
            }
            return size > p.GetViewSize().y;
        }
    }

    // Moves the content by `relative` (panel space).
    internal void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        Vector2 co = p.clipOffset;
        co.x -= relative.x;
        co.y -= relative.y;
        p.clipOffset = co;
    }

    // Puts the content's contentPivot point on the same point of the window.
    public void ResetPosition()
    {
        SpringPanel sp = NGUITools.Find<SpringPanel>(gameObject);
        if (sp != null)
        {
            sp.enabled = false;
        }
        Bounds b = bounds;
        Vector4 view = panel.finalClipRegion;
        Vector2 pv = UIWidget.GetPivotOffset(contentPivot);
        float viewX = view.x - view.z * 0.5f + view.z * pv.x;
        float viewY = view.y - view.w * 0.5f + view.w * pv.y;
        float contentX = Mathf.Lerp(b.min.x, b.max.x, pv.x);
        float contentY = Mathf.Lerp(b.min.y, b.max.y, pv.y);
        Vector3 offset = new Vector3(canMoveHorizontally ? viewX - contentX : 0f,
            canMoveVertically ? viewY - contentY : 0f, 0f);
        if (offset.sqrMagnitude > 0.0001f)
        {
            MoveRelative(offset);
        }
    }

    // Moves content that has left the window back into it, at once or with a spring. False when
    // nothing had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        Bounds b = bounds;
        Vector3 constraint = panel.CalculateConstrainOffset(b.min, b.max);
        if (!canMoveHorizontally)
        {
            constraint.x = 0f;
        }
        if (!canMoveVertically)
        {
            constraint.y = 0f;
        }
        if (constraint.sqrMagnitude <= 0.1f)
        {
            return false;
        }
        if (instant)
        {
            MoveRelative(constraint);
        }
        else
        {
            SpringPanel.Begin(gameObject, transform.localPosition + constraint, 13f);
        }
        return true;
    }

    internal void Press(bool pressed)
    {
        mPressed = pressed;
    }
}

// Passes presses on its object to the scroll view above it.
public class UIDragScrollView : MonoBehaviour
{
    private UIScrollView mScroll;

    public UIScrollView scrollView
    {
        get
        {
            if (mScroll == null)
            {
                mScroll = NGUITools.FindInParents<UIScrollView>(gameObject);
            }
            return mScroll;
        }
        set { mScroll = value; }
    }

    private void OnPress(bool pressed)
    {
        UIScrollView sv = scrollView;
        if (enabled && sv != null)
        {
            sv.Press(pressed);
        }
    }
}

// Moves a panel's object to a target position, a part of the remaining way each frame
// (`strength` per second), keeping the panel's clipping where it was; onFinished when there.
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    [SerializeField] private Vector3 target = Vector3.zero;
    [SerializeField] private float strength = 10f;
    public OnFinished onFinished;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = NGUITools.Find<SpringPanel>(go);
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    private void Update()
    {
        Transform t = transform;
        Vector3 before = t.localPosition;
        float fraction = 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime);
        Vector3 after = Vector3.Lerp(before, target, fraction);
        bool arrived = (after - target).sqrMagnitude < 0.01f;
        if (arrived)
        {
            after = target;
        }
        Vector3 delta = after - before;
        UIScrollView sv = NGUITools.Find<UIScrollView>(gameObject);
        if (sv != null)
        {
            sv.MoveRelative(delta);
        }
        else
        {
            t.localPosition = after;
            UIPanel p = NGUITools.Find<UIPanel>(gameObject);
            if (p != null)
            {
                p.clipOffset = new Vector2(p.clipOffset.x - delta.x, p.clipOffset.y - delta.y);
            }
        }
        if (arrived)
        {
            enabled = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}

// Brings a child of its object to the middle of the scroll window (on enable, the nearest one).
public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    [SerializeField] private float springStrength = 8f;
    public OnCenterCallback onCenter;

    private GameObject mCenteredObject;

    public GameObject centeredObject
    {
        get { return mCenteredObject; }
    }

    private void OnEnable()
    {
        Recenter();
    }

    // Centres on the active child nearest to the middle of the window.
    public void Recenter()
    {
        UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
        if (p == null)
        {
            return;
        }
        Vector3 middle = WindowMiddle(p);
        Transform closest = null;
        float best = float.MaxValue;
        Transform t = transform;
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!child.gameObject.activeInHierarchy)
            {
                continue;
            }
            float d = (child.position - middle).sqrMagnitude;
            if (d < best)
            {
                best = d;
                closest = child;
            }
        }
        if (closest != null)
        {
            CenterOn(closest);
        }
    }

    public void CenterOn(Transform target)
    {
        UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject);
        if (p == null || target == null)
        {
            return;
        }
        Transform pt = p.transform;
        Vector3 offset = pt.InverseTransformPoint(target.position) - pt.InverseTransformPoint(WindowMiddle(p));
        UIScrollView sv = NGUITools.Find<UIScrollView>(p.gameObject);
        if (sv != null)
        {
            if (!sv.canMoveHorizontally)
            {
                offset.x = 0f;
            }
            if (!sv.canMoveVertically)
            {
                offset.y = 0f;
            }
        }
        offset.z = 0f;
        SpringPanel.Begin(p.gameObject, pt.localPosition - offset, springStrength);
        mCenteredObject = target.gameObject;
        if (onCenter != null)
        {
            onCenter(mCenteredObject);
        }
    }

    private static Vector3 WindowMiddle(UIPanel p)
    {
        Vector3[] corners = p.worldCorners;
        return (corners[0] + corners[2]) * 0.5f;
    }
}
