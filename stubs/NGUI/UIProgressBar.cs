// Replaces NGUI's UIProgressBar and UISlider (written from their callers in src/): a value from 0
// to 1, in numberOfSteps steps when that is above 1, shown as the fill of the foreground sprite.
// Each change runs onChange (unless Set is told not to notify).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int numberOfSteps;

    [SerializeField] private float mValue = 1f;
    private UIWidget mFG;

    public UIWidget foregroundWidget
    {
        get { return mFG; }
        set
        {
            mFG = value;
            ShowValue();
        }
    }

    public float value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    public void Set(float val)
    {
        Set(val, true);
    }

    public void Set(float val, bool notify)
    {
        float v = Mathf.Clamp01(val);
        if (numberOfSteps > 1)
        {
            v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
        }
        if (Mathf.Abs(v - mValue) < 0.00001f)
        {
            return;
        }
        mValue = v;
        ShowValue();
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }

    private void ShowValue()
    {
        UIBasicSprite sp = mFG as UIBasicSprite;
        if (sp != null && sp.type == UIBasicSprite.Type.Filled)
        {
            sp.fillAmount = mValue;
        }
    }
}

public class UISlider : UIProgressBar
{
}
