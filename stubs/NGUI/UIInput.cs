// Replaces NGUI's UIInput (written from its callers in src/): a text field. While selected
// (OnSelect from the engine's input) it takes the typed characters of Input.inputString: a
// backspace removes the last character, a return submits (onSubmit), the rest is appended. Each
// change of the value shows in its label and runs onChange.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public string defaultText = "";
    public UILabel label;

    [SerializeField] private string mValue = "";
    private bool mSelected;

    public string value
    {
        get { return mValue; }
        set
        {
            string v = value ?? "";
            if (v == mValue)
            {
                return;
            }
            mValue = v;
            if (label != null)
            {
                label.text = v;
            }
            EventDelegate.Execute(onChange);
        }
    }

    private void OnSelect(bool selected)
    {
        if (!enabled || !UICamera.TakesInput(gameObject))
        {
            return;
        }
        mSelected = selected;
    }

    private void Update()
    {
        if (!mSelected)
        {
            return;
        }
        string typed = Input.inputString;
        if (string.IsNullOrEmpty(typed))
        {
            return;
        }
        for (int i = 0; i < typed.Length; ++i)
        {
            char ch = typed[i];
            if (ch == '\b')
            {
                if (mValue.Length > 0)
                {
                    value = mValue.Substring(0, mValue.Length - 1);
                }
            }
            else if (ch == '\n' || ch == '\r')
            {
                EventDelegate.Execute(onSubmit);
            }
            else if (ch >= ' ')
            {
                value = mValue + ch;
            }
        }
    }
}
