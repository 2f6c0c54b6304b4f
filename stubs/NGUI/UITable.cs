// Replaces NGUI's UITable (written from its callers in src/): lays out the active children of its
// object by their own widget sizes, `columns` to a row (all in one row when 0), each cell padded
// by `padding` on every side, rows going down. It lays out on Start, on Reposition, and on the
// next frame after repositionNow is set.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    [SerializeField] internal int columns;
    public Vector2 padding = Vector2.zero;
    [SerializeField] internal bool hideInactive = true;
    public bool repositionNow;

    public List<Transform> GetChildList()
    {
        Transform t = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < t.childCount; ++i)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int count = list.Count;
        if (count == 0)
        {
            return;
        }
        int cols = columns > 0 ? columns : count;
        int rows = (count + cols - 1) / cols;
        Bounds[] bounds = new Bounds[count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[rows];
        for (int i = 0; i < count; ++i)
        {
            Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i], !hideInactive);
            bounds[i] = b;
            int c = i % cols;
            int r = i / cols;
            colWidth[c] = Mathf.Max(colWidth[c], b.size.x);
            rowHeight[r] = Mathf.Max(rowHeight[r], b.size.y);
        }
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols; ++c)
            {
                int i = r * cols + c;
                if (i >= count)
                {
                    break;
                }
                Bounds b = bounds[i];
                Transform t = list[i];
                Vector3 pos = t.localPosition;
                pos.x = x + padding.x - b.min.x;
                pos.y = y - padding.y - b.max.y;
                t.localPosition = pos;
                x += colWidth[c] + padding.x * 2f;
            }
            y -= rowHeight[r] + padding.y * 2f;
        }
    }

    private void Start()
    {
        Reposition();
    }

    private void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
    }
}
