// Replaces NGUI's UIRoot (written from its callers in src/): the top of the UI, sized in virtual
// pixels (manualWidth x manualHeight, fitted to the screen by fitWidth/fitHeight). Every enabled
// root is in UIRoot.list.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    public int manualWidth = 1280;
    public int manualHeight = 720;
    public bool fitWidth;
    public bool fitHeight = true;

    // The height of the screen in UI units: the manual height, or, when only the width is fitted
    // (or the screen is narrower than the design when both are), the height the width gives.
    public int activeHeight
    {
        get
        {
            float aspect = Screen.height > 0 ? Screen.width / (float)Screen.height : manualWidth / (float)manualHeight;
            float designAspect = manualWidth / (float)manualHeight;
            if (fitWidth && (!fitHeight || aspect < designAspect))
            {
                return Mathf.RoundToInt(manualWidth / aspect);
            }
            return manualHeight;
        }
    }

    private void OnEnable()
    {
        if (!list.Contains(this))
        {
            list.Add(this);
        }
    }

    private void OnDisable()
    {
        list.Remove(this);
    }
}
