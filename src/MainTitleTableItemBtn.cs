/*
 * A title-category tab button that, in Awake, pulls two backgrounds, two name labels and a
 * red-point object by index from its AttributeList. Selection shows one background and hides the
 * other.
 */
using Shark;
using UnityEngine;

public class MainTitleTableItemBtn : ComponentBase
{
    public UISprite m_unSelectedBg;
    public UISprite m_selectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public GameObject m_redPoint;
    public Tab_TitleClass m_tc=null;

    public int Index
    {
        get;
        set;
    }

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attr = GetAttrList();
        this.m_unSelectedBg = attr.m_lstGameObj[0].GetComponent<UISprite>();
        this.m_selectedBg = attr.m_lstGameObj[1].GetComponent<UISprite>();
        this.m_selectedNameLabel = attr.m_lstGameObj[2].GetComponent<UILabel>();
        this.m_unSelectedNameLabel = attr.m_lstGameObj[3].GetComponent<UILabel>();
        this.m_redPoint = attr.m_lstGameObj[4];
       
    }

    /// <summary>
    /// The getter reads the selected background's activeSelf. The setter keeps the two backgrounds
    /// mutually exclusive.
    /// </summary>
    public bool Selected
    {
        get
        {
            return m_selectedBg.gameObject.activeSelf;
        }

        set
        {
            m_selectedBg.gameObject.SetActive(value);
            m_unSelectedBg.gameObject.SetActive(!value);
        }

    }

    /// <summary>
    /// Both labels get the same text, so the name reads the same in either selection state.
    /// </summary>
    public void SetNameLabel(string name)
    {
        this.m_selectedNameLabel.text = name;
        this.m_unSelectedNameLabel.text = name;
    }

}
