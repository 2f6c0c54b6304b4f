using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One tab of a group of tabs: the tabs under the same parent. A tab shows its "ActivityBtn" child
/// while it is the group's current page and its "InactiveBtn" child otherwise; clicking the
/// inactive button (a ProUIButton) makes the tab current.
/// </summary>
public class UIAttributePage : MonoBehaviour
{
    public const string ActiveBtnName = "ActivityBtn";
    public const string InactiveBtnName = "InactiveBtn";

    // the current page of each group, by the group's parent
    private static readonly Dictionary<Transform, UIAttributePage> s_dicCurPage = new Dictionary<Transform, UIAttributePage>();

    /// <summary>
    /// The current page of this tab's group; until a tab is made current, the first tab that woke.
    /// </summary>
    public UIAttributePage curActivePage
    {
        get
        {
            UIAttributePage page;
            s_dicCurPage.TryGetValue(GroupKey, out page);
            return page;
        }
    }

    private Transform GroupKey
    {
        get { return transform.parent != null ? transform.parent : transform; }
    }

    void Awake()
    {
        if (!s_dicCurPage.ContainsKey(GroupKey))
        {
            s_dicCurPage[GroupKey] = this;
        }
        Transform inactive = transform.Find(InactiveBtnName);
        if (inactive != null)
        {
            ProUIButton button = inactive.GetComponent<ProUIButton>();
            if (button != null)
            {
                button.onClickObj = OnClickInactiveBtn;
            }
        }
    }

    void OnDestroy()
    {
        UIAttributePage page;
        if (s_dicCurPage.TryGetValue(GroupKey, out page) && page == this)
        {
            s_dicCurPage.Remove(GroupKey);
        }
    }

    private void OnClickInactiveBtn(ProUIButton button)
    {
        SetActivity();
    }

    /// <summary>
    /// Makes this tab its group's current page: its active button shows, every other tab of the
    /// group shows its inactive one.
    /// </summary>
    public void SetActivity()
    {
        s_dicCurPage[GroupKey] = this;
        if (transform.parent == null)
        {
            ShowActive(true);
            return;
        }
        foreach (UIAttributePage page in transform.parent.GetComponentsInChildren<UIAttributePage>(true))
        {
            if (page.transform.parent == transform.parent)
            {
                page.ShowActive(page == this);
            }
        }
    }

    private void ShowActive(bool bActive)
    {
        Transform active = transform.Find(ActiveBtnName);
        if (active != null)
        {
            active.gameObject.SetActive(bActive);
        }
        Transform inactive = transform.Find(InactiveBtnName);
        if (inactive != null)
        {
            inactive.gameObject.SetActive(!bActive);
        }
    }
}
