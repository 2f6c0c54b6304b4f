/*
 * Sub-category button for achievements. It finds its two backgrounds and their labels by child
 * path, and takes its red dot from attribute slot 4. Selection is stored only as which background
 * is active.
 */
using System;
using Shark;
using UnityEngine;

public class AchvSubTypeTableItemBtn : ComponentBase
{
    public UISprite m_unSelectedBg;
    public UISprite m_selectedBg;
    public UILabel m_unSelectedNameLabel;
    public UILabel m_selectedNameLabel;

    public GameObject m_redPoint;

    public Tab_AchievementSubClass m_as;

	public int MainClassId { set; get; }

	public int SubClassId { set; get; }

	public int Index { set; get; }

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList alist = GetAttrList();

        // These children are looked up by name, so renaming UnSelectedBg, SelectedBg or their
        // Label children in the prefab breaks this lookup.
        m_unSelectedBg = rootTransform.Find("UnSelectedBg").GetComponent<UISprite>();
        m_selectedBg = rootTransform.Find("SelectedBg").GetComponent<UISprite>();

        m_unSelectedNameLabel = rootTransform.Find("UnSelectedBg/Label").GetComponent<UILabel>();
        m_selectedNameLabel = rootTransform.Find("SelectedBg/Label").GetComponent<UILabel>();

        m_redPoint = alist.m_lstGameObj[4];
    }

    public bool Selected
    {
        set
        {
            m_selectedBg.gameObject.SetActive(value);
            m_unSelectedBg.gameObject.SetActive(!value);
        }

        // Reads state back from the selected background's activeSelf, so activating that object
        // elsewhere also changes this value.
        get { return m_selectedBg.gameObject.activeSelf; }
    }

    public void ShowRedPoint(bool isShow)
    {
        m_redPoint.SetActive(isShow);
    }

    public void SetNameLabel(String name)
    {
        m_unSelectedNameLabel.text = name;
        m_selectedNameLabel.text = name;
    }

    //获得标题名称
    public string GetNameLabelTxt()
    {
        // Reads the unselected label; SetNameLabel keeps both labels equal.
        return m_unSelectedNameLabel.text;
    }

    public override void Dispose()
    {
    }
}
