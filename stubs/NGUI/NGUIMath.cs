// Replaces NGUI's NGUIMath (written from its callers in src/): the bounds of the widgets under an
// object, and the constraining of a range within another.
using UnityEngine;

public static class NGUIMath
{
    // Bounds of every active widget under `trans` (itself included), in the space of `trans`.
    public static Bounds CalculateRelativeWidgetBounds(Transform trans)
    {
        return CalculateRelativeWidgetBounds(trans, false);
    }

    public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
    {
        if (trans == null)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }
        UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>(considerInactive);
        bool any = false;
        Bounds b = new Bounds(Vector3.zero, Vector3.zero);
        for (int i = 0; i < widgets.Length; ++i)
        {
            UIWidget w = widgets[i];
            if (!considerInactive && !w.enabled)
            {
                continue;
            }
            Vector3[] corners = w.worldCorners;
            for (int j = 0; j < 4; ++j)
            {
                Vector3 p = trans.InverseTransformPoint(corners[j]);
                if (!any)
                {
                    b = new Bounds(p, Vector3.zero);
                    any = true;
                }
                else
                {
                    b.Encapsulate(p);
                }
            }
        }
        return b;
    }

    // The shift that brings min..max inside areaMin..areaMax, or, when it is the larger of the
    // two, makes it cover the area.
    internal static float ConstrainAxis(float min, float max, float areaMin, float areaMax)
    {
        if (max - min <= areaMax - areaMin)
        {
            if (min < areaMin)
            {
                return areaMin - min;
            }
            if (max > areaMax)
            {
                return areaMax - max;
            }
            return 0f;
        }
        if (min > areaMin)
        {
            return areaMin - min;
        }
        if (max < areaMax)
        {
            return areaMax - max;
        }
        return 0f;
    }
}
