/*
 * Holds a subtype tab whose selected state swaps between two backgrounds, with one name written to
 * both labels; Awake binds all four from attribute list slots 0 to 3.
 */
using UnityEngine;
using Shark;

public class PeiShiSubTypeItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;

    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;

    public Tab_PeiShiCompoundType m_peiShiCompoundType;
    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_selectedBg = attrList.m_lstGameObj[0];
        m_unSelectedBg = attrList.m_lstGameObj[1];

        m_selectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
    }

    public bool Selected
    {
        get
        {
            // Selection is read from the selected background's active flag, which the setter keeps
            // opposite to the unselected one.
            return m_selectedBg.activeSelf;
        }
        set
        {
            m_selectedBg.SetActive(value);
            m_unSelectedBg.SetActive(!value);
        }
    }

    public void SetName(string sName)
    {
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }
}
