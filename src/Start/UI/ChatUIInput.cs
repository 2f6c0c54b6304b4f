using UnityEngine;

/// <summary>
/// A chat input box that grows with its text: each change tells OnSetHeight how tall its label now
/// is, and sending the text tells OnResetHeight to bring the box back to one line.
/// </summary>
public class ChatUIInput : UIInput
{
    public delegate void SetHeightDelegate(GameObject go, float fHeight);
    public delegate void ResetHeightDelegate(GameObject go);

    public SetHeightDelegate OnSetHeight;
    public ResetHeightDelegate OnResetHeight;

    void Awake()
    {
        EventDelegate.Add(onChange, OnInputChange);
        EventDelegate.Add(onSubmit, OnInputSubmit);
    }

    private void OnInputChange()
    {
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null && OnSetHeight != null)
        {
            OnSetHeight(gameObject, label.height);
        }
    }

    private void OnInputSubmit()
    {
        if (OnResetHeight != null)
        {
            OnResetHeight(gameObject);
        }
    }
}
