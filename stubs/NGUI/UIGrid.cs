// Replaces NGUI's UIGrid (written from its callers in src/): lays out the active children of its
// object in cells of cellWidth x cellHeight, row by row with maxPerLine cells a row (all in one
// row when 0), in the order that onCustomSort gives when `sorting` is Custom. It lays out on
// Start, on Reposition, and on the next frame after repositionNow is set.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Sorting
    {
        None,
        Custom = 4,
    }

    public Sorting sorting = Sorting.None;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    [SerializeField] internal bool hideInactive = true;
    public bool repositionNow;
    public Comparison<Transform> onCustomSort;

    // The children to lay out, in layout order.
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
        if (sorting == Sorting.Custom && onCustomSort != null)
        {
            // children that compare equal keep their order
            list = list.OrderBy(c => c, Comparer<Transform>.Create(onCustomSort)).ToList();
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            int col = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            Transform t = list[i];
            float z = t.localPosition.z;
            t.localPosition = new Vector3(cellWidth * col, 0f - cellHeight * row, z);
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
