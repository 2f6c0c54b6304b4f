// Replaces NGUI's UIPanel (written from its callers in src/): the container of widgets with its
// alpha, depth, sorting and clipping rectangle (baseClipRegion moved by clipOffset). Without
// clipping, the view is the whole screen.
using UnityEngine;

public class UIPanel : UIRect
{
    internal enum Clipping
    {
        None,
        SoftClip = 2,
    }

    public delegate void OnClippingMoved(UIPanel panel);

    public OnClippingMoved onClipMove;
    [SerializeField] internal Clipping clipping = Clipping.None;
    public string sortingLayerName;
    public int sortingOrder;

    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth;
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;
    [SerializeField] private Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] private Vector2 mClipSoftness = new Vector2(4f, 4f);

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (Mathf.Abs(mClipOffset.x - value.x) > 0.001f || Mathf.Abs(mClipOffset.y - value.y) > 0.001f)
            {
                mClipOffset = value;
                if (onClipMove != null)
                {
                    onClipMove(this);
                }
            }
        }
    }

    // Centre (x, y) and size (z = width, w = height) of the clipping rectangle.
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set
        {
            if (clipping == Clipping.None)
            {
                clipping = Clipping.SoftClip;
            }
            mClipRange = value;
        }
    }

    public Vector2 clipSoftness
    {
        get { return mClipSoftness; }
        set { mClipSoftness = value; }
    }

    // The clipping rectangle moved by the offset, in the panel's own space.
    public Vector4 finalClipRegion
    {
        get
        {
            if (clipping == Clipping.None)
            {
                Vector2 size = ScreenSize();
                return new Vector4(0f, 0f, size.x, size.y);
            }
            return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
        }
    }

    public float width
    {
        get { return GetViewSize().x; }
    }

    public float height
    {
        get { return GetViewSize().y; }
    }

    public UIPanel parentPanel
    {
        get
        {
            Transform p = transform.parent;
            return p != null ? NGUITools.FindInParents<UIPanel>(p.gameObject) : null;
        }
    }

    // Corners of the view in world space: bottom-left, top-left, top-right, bottom-right.
    public Vector3[] worldCorners
    {
        get
        {
            Vector4 r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f;
            float y0 = r.y - r.w * 0.5f;
            float x1 = x0 + r.z;
            float y1 = y0 + r.w;
            Transform t = transform;
            return new Vector3[]
            {
                t.TransformPoint(new Vector3(x0, y0, 0f)),
                t.TransformPoint(new Vector3(x0, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y1, 0f)),
                t.TransformPoint(new Vector3(x1, y0, 0f)),
            };
        }
    }

    public Vector2 GetViewSize()
    {
        if (clipping != Clipping.None)
        {
            return new Vector2(mClipRange.z, mClipRange.w);
        }
        return ScreenSize();
    }

    // Whether a world position falls inside the clipping rectangle.
    public bool IsVisible(Vector3 worldPos)
    {
        if (mAlpha < 0.001f)
        {
            return false;
        }
        if (clipping == Clipping.None)
        {
            return true;
        }
        Vector3 p = transform.InverseTransformPoint(worldPos);
        Vector4 r = finalClipRegion;
        return p.x >= r.x - r.z * 0.5f && p.x <= r.x + r.z * 0.5f &&
            p.y >= r.y - r.w * 0.5f && p.y <= r.y + r.w * 0.5f;
    }

    // How far content spanning min..max (panel space) must move to sit within the view: content
    // smaller than the view is brought inside it, larger content is made to cover it.
    public virtual Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 r = finalClipRegion;
        float offsetX = r.z * 0.5f;
        float offsetY = r.w * 0.5f;
        Vector2 areaMin = new Vector2(r.x - offsetX, r.y - offsetY);
        Vector2 areaMax = new Vector2(r.x + offsetX, r.y + offsetY);
        if (clipping == Clipping.SoftClip)
        {
            areaMin += mClipSoftness;
            areaMax -= mClipSoftness;
        }
        return new Vector3(NGUIMath.ConstrainAxis(min.x, max.x, areaMin.x, areaMax.x),
            NGUIMath.ConstrainAxis(min.y, max.y, areaMin.y, areaMax.y), 0f);
    }

    private static Vector2 ScreenSize()
    {
        UIRoot root = UIRoot.list.Count > 0 ? UIRoot.list[0] : null;
        float h = root != null ? root.activeHeight : Screen.height;
        float w = Screen.height > 0 ? h * Screen.width / Screen.height : h;
        return new Vector2(w, h);
    }
}
