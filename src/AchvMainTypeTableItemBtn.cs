/*
 * Header button for an achievement main category. It holds a selected and an unselected
 * background, each with its own label, plus an arrow and a red dot. Callers drive the visuals
 * through the show, arrow and name methods. The IsTotal, Index, Selected and IsSpringUp properties
 * are plain storage and change nothing on screen.
 */
using System;
using Shark;
using UnityEngine;

public class AchvMainTypeTableItemBtn : ComponentBase
{
    public UISprite m_unSelectedBg;
    public UISprite m_selectedBg;
    public UILabel m_unSelectedNameLabel;
    public UILabel m_selectedNameLabel;
    public UISprite m_arrow;

    public GameObject m_redPoint;

    public Tab_AchievementClass m_ac;

    public bool IsTotal { set; get; }

	public int Index { set; get; }

    public bool Selected { set; get; }

    public bool IsSpringUp { set; get; }

    public override void Awake()
    {
        SetAttributes();
    }

    /// <summary>
    /// Slots 0 to 5 of the attribute list must match this order in the prefab.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList alist = GetAttrList();
        m_unSelectedBg = alist.m_lstGameObj[0].GetComponent<UISprite>();
        m_selectedBg = alist.m_lstGameObj[1].GetComponent<UISprite>();
        m_unSelectedNameLabel = alist.m_lstGameObj[2].GetComponent<UILabel>();
        m_selectedNameLabel = alist.m_lstGameObj[3].GetComponent<UILabel>();
        m_arrow = alist.m_lstGameObj[4].GetComponent<UISprite>();
        m_redPoint = alist.m_lstGameObj[5];
    }

    /// <summary>
    /// Shows exactly one of the two backgrounds at a time; each background carries its own label.
    /// </summary>
    public void ShowSelectedBtn(bool isShow)
    {
        m_selectedBg.gameObject.SetActive(isShow);
        m_unSelectedBg.gameObject.SetActive(!isShow);
    }

    public void HideArrow()
    {
        m_arrow.gameObject.SetActive(false);
    }

    public void DownArrow()
    {
        // DownArrow and UpArrow differ only by a 180-degree turn about z. Neither one re-shows the
        // arrow after HideArrow.
        m_arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void UpArrow()
    {
        m_arrow.transform.rotation = Quaternion.Euler(0, 0, 180);
    }

    public void ShowRedPoint(bool isShow)
    {
        m_redPoint.SetActive(isShow);
    }

    /// <summary>
    /// Writes both labels so the text stays the same whichever background is active.
    /// </summary>
    public void SetNameLabel(String name)
    {
        m_unSelectedNameLabel.text = name;
        m_selectedNameLabel.text = name;
    }

    public override void Dispose()
    {
        m_unSelectedBg = null;
        m_selectedBg = null;
        m_unSelectedNameLabel = null;
        m_selectedNameLabel = null;
        m_arrow = null;
        m_redPoint = null;
    }
}
