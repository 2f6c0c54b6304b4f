// Replaces NGUI's UIRect and UIWidget (written from their callers in src/): a rectangle on a
// GameObject with colour, alpha, size, depth and pivot, whose edges can be anchored to other
// objects. Nothing is drawn; the values are kept for the code that reads them.
using UnityEngine;

/// <summary>
/// Keeps a widget's rectangle as a width, height and pivot around its transform position.
/// GetPivotOffset turns the pivot into a fraction of the size, and the corners, centre, pivot
/// changes and anchored placement are all derived from that fraction. ResetAndUpdateAnchors runs
/// the widget's UpdateAnchors. That method places each anchored edge at the target's rectangle in
/// the parent's space, interpolated by relative and moved by absolute pixels. It keeps the
/// unanchored edges, then sets the size (at least 2 each way) and the position from the new edges.
/// It does nothing when the widget has no parent.
/// </summary>
public abstract class UIRect : MonoBehaviour
{
    // One anchored edge: the edge sits at `relative` (0 = left/bottom, 1 = right/top) of the
    // target's rectangle, moved by `absolute` pixels.
    public class AnchorPoint
    {
        internal Transform target;
        internal float relative;
        internal int absolute;

        internal AnchorPoint(float relative)
        {
            this.relative = relative;
        }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    // The nearest rectangle (widget or panel) above this one.
    public UIRect parent
    {
        get
        {
            Transform p = transform.parent;
            for (; p != null; p = p.parent)
            {
                UIRect r = NGUITools.Find<UIRect>(p.gameObject);
                if (r != null)
                {
                    return r;
                }
            }
            return null;
        }
    }

    internal bool isAnchored
    {
        get
        {
            return leftAnchor.target != null || rightAnchor.target != null ||
                bottomAnchor.target != null || topAnchor.target != null;
        }
    }

    // Places the anchored edges now (edges whose anchor has no target stay where they are).
    public void ResetAndUpdateAnchors()
    {
        UpdateAnchors();
    }

    protected virtual void UpdateAnchors()
    {
    }

    // The rectangle of a target, in the space of `relativeTo`: its widget's or panel's, or a
    // point at the target's position when it holds neither.
    protected static Bounds TargetRect(Transform relativeTo, Transform target)
    {
        UIWidget w = NGUITools.Find<UIWidget>(target.gameObject);
        if (w != null)
        {
            Vector3[] corners = w.worldCorners;
            Vector3 min = relativeTo.InverseTransformPoint(corners[0]);
            Bounds b = new Bounds(min, Vector3.zero);
            b.Encapsulate(relativeTo.InverseTransformPoint(corners[2]));
            return b;
        }
        UIPanel p = NGUITools.Find<UIPanel>(target.gameObject);
        if (p != null)
        {
            Vector3[] corners = p.worldCorners;
            Bounds b = new Bounds(relativeTo.InverseTransformPoint(corners[0]), Vector3.zero);
            b.Encapsulate(relativeTo.InverseTransformPoint(corners[2]));
            return b;
        }
        return new Bounds(relativeTo.InverseTransformPoint(target.position), Vector3.zero);
    }
}

public class UIWidget : UIRect
{
    public enum Pivot
    {
        TopLeft,
        Top,
        TopRight,
        Left,
        Center,
        Right,
        BottomLeft,
        Bottom,
        BottomRight,
    }

    public enum AspectRatioSource
    {
        Free,
        BasedOnHeight = 2,
    }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;
    [SerializeField] internal float aspectRatio = 1f;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set
        {
            if (mPivot == value)
            {
                return;
            }
            // The rectangle stays where it is on screen: the position follows the pivot.
            Vector3 before = WorldCorner0();
            mPivot = value;
            Vector3 after = WorldCorner0();
            transform.position += before - after;
        }
    }

    // The pivot as a fraction of the size: (0,0) bottom-left, (1,1) top-right.
    internal Vector2 pivotOffset
    {
        get { return GetPivotOffset(mPivot); }
    }

    public int width
    {
        get { return mWidth; }
        set
        {
            mWidth = Mathf.Max(value, minWidth);
        }
    }

    public int height
    {
        get { return mHeight; }
        set
        {
            int h = Mathf.Max(value, minHeight);
            mHeight = h;
            if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
            {
                mWidth = Mathf.RoundToInt(mHeight * aspectRatio);
            }
        }
    }

    public int minWidth
    {
        get { return 2; }
    }

    internal int minHeight
    {
        get { return 2; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    /// <summary>
    /// Both the mainTexture and material setters ignore the value here, whereas NGUI's base widget
    /// throws NotImplementedException from them.
    /// </summary>
    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    public virtual Material material
    {
        get { return null; }
        set { }
    }

    // Seen when its object is active, it is enabled, it is not transparent, and it sits inside
    // the clipping of every panel above it.
    public bool isVisible
    {
        get
        {
            if (!isActiveAndEnabled || mColor.a < 0.001f)
            {
                return false;
            }
            Vector3 centre = transform.TransformPoint(LocalCenter());
            for (UIPanel p = NGUITools.FindInParents<UIPanel>(gameObject); p != null; p = p.parentPanel)
            {
                if (p.alpha < 0.001f || !p.IsVisible(centre))
                {
                    return false;
                }
            }
            return true;
        }
    }

    // Corners in the object's own space: bottom-left, top-left, top-right, bottom-right.
    internal Vector3[] localCorners
    {
        get
        {
            Vector2 o = pivotOffset;
            float x0 = -o.x * mWidth;
            float y0 = -o.y * mHeight;
            float x1 = x0 + mWidth;
            float y1 = y0 + mHeight;
            return new Vector3[]
            {
                new Vector3(x0, y0, 0f),
                new Vector3(x0, y1, 0f),
                new Vector3(x1, y1, 0f),
                new Vector3(x1, y0, 0f),
            };
        }
    }

    internal Vector3[] worldCorners
    {
        get
        {
            Vector3[] c = localCorners;
            for (int i = 0; i < 4; ++i)
            {
                c[i] = transform.TransformPoint(c[i]);
            }
            return c;
        }
    }

    // Sets the size to the natural size of what the widget shows (kept as is when unknown).
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        pos.x = Mathf.Round(pos.x);
        pos.y = Mathf.Round(pos.y);
        pos.z = Mathf.Round(pos.z);
        transform.localPosition = pos;
    }

    /// <summary>
    /// This does nothing here; in NGUI it marks the widget's draw call to be rebuilt.
    /// </summary>
    public virtual void SetDirty()
    {
    }

    internal Vector3 LocalCenter()
    {
        Vector2 o = pivotOffset;
        return new Vector3((0.5f - o.x) * mWidth, (0.5f - o.y) * mHeight, 0f);
    }

    private Vector3 WorldCorner0()
    {
        Vector2 o = pivotOffset;
        return transform.TransformPoint(new Vector3(-o.x * mWidth, -o.y * mHeight, 0f));
    }

    protected override void UpdateAnchors()
    {
        Transform parent = transform.parent;
        if (parent == null || !isAnchored)
        {
            return;
        }
        Vector3 pos = transform.localPosition;
        Vector2 o = pivotOffset;
        float left = pos.x - o.x * mWidth;
        float bottom = pos.y - o.y * mHeight;
        float right = left + mWidth;
        float top = bottom + mHeight;
        if (leftAnchor.target != null)
        {
            Bounds b = TargetRect(parent, leftAnchor.target);
            left = Mathf.Lerp(b.min.x, b.max.x, leftAnchor.relative) + leftAnchor.absolute;
        }
        if (rightAnchor.target != null)
        {
            Bounds b = TargetRect(parent, rightAnchor.target);
            right = Mathf.Lerp(b.min.x, b.max.x, rightAnchor.relative) + rightAnchor.absolute;
        }
        if (bottomAnchor.target != null)
        {
            Bounds b = TargetRect(parent, bottomAnchor.target);
            bottom = Mathf.Lerp(b.min.y, b.max.y, bottomAnchor.relative) + bottomAnchor.absolute;
        }
        if (topAnchor.target != null)
        {
            Bounds b = TargetRect(parent, topAnchor.target);
            top = Mathf.Lerp(b.min.y, b.max.y, topAnchor.relative) + topAnchor.absolute;
        }
        mWidth = Mathf.Max(Mathf.RoundToInt(right - left), minWidth);
        mHeight = Mathf.Max(Mathf.RoundToInt(top - bottom), minHeight);
        pos.x = left + o.x * mWidth;
        pos.y = bottom + o.y * mHeight;
        transform.localPosition = pos;
    }

    internal static Vector2 GetPivotOffset(Pivot pv)
    {
        float x = 0.5f;
        float y = 0.5f;
        if (pv == Pivot.TopLeft || pv == Pivot.Left || pv == Pivot.BottomLeft)
        {
            x = 0f;
        }
        else if (pv == Pivot.TopRight || pv == Pivot.Right || pv == Pivot.BottomRight)
        {
            x = 1f;
        }
        if (pv == Pivot.BottomLeft || pv == Pivot.Bottom || pv == Pivot.BottomRight)
        {
            y = 0f;
        }
        else if (pv == Pivot.TopLeft || pv == Pivot.Top || pv == Pivot.TopRight)
        {
            y = 1f;
        }
        return new Vector2(x, y);
    }
}
