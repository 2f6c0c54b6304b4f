// Replaces NGUI's UIToggle (written from its callers in src/): an on/off value that a click flips.
// Toggles of the same non-zero group are radio buttons: turning one on turns the others off, and
// clicking the one that is on leaves it on. Every change runs onChange, and so does the toggle's
// start, once, with the value it starts with: the callers build what that value shows from this
// first call (CardGamePanel's card list, the create screen's name).
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> s_List = new List<UIToggle>();

    [SerializeField] internal int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] private bool mIsActive;

    public bool value
    {
        get { return mIsActive; }
        set { Set(value, true); }
    }

    public void Set(bool state)
    {
        Set(state, true);
    }

    public void Set(bool state, bool notify)
    {
        if (mIsActive == state)
        {
            return;
        }
        if (state && group != 0)
        {
            UIToggle[] others = s_List.ToArray();
            for (int i = 0; i < others.Length; ++i)
            {
                UIToggle t = others[i];
                if (t != this && t.group == group && t.mIsActive)
                {
                    t.Set(false, notify);
                }
            }
        }
        mIsActive = state;
        if (notify)
        {
            EventDelegate.Execute(onChange);
        }
    }

    private void Start()
    {
        bool state = mIsActive;
        mIsActive = !state;
        Set(state, true);
    }

    private void OnEnable()
    {
        if (!s_List.Contains(this))
        {
            s_List.Add(this);
        }
    }

    private void OnDisable()
    {
        s_List.Remove(this);
    }

    private void OnClick()
    {
        if (!enabled || !UICamera.TakesInput(gameObject))
        {
            return;
        }
        UICamera.Touched(gameObject);
        if (group == 0 || !mIsActive)
        {
            value = !mIsActive;
        }
        UICamera.Clicked(gameObject);
    }
}
