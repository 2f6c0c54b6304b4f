/*
 * A selectable type entry built from five attribute list slots. Selected either swaps the
 * backgrounds (single entries) or keeps the unselected background and rotates the arrow. SetName
 * writes the same text to both labels, so the name shows whichever background is active.
 */
using Shark;
using UnityEngine;

public class PetEquipTypeItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public GameObject m_arrow;
    public Tab_ItemCompoundType m_itemCompoundType;
    private bool m_bSelected;

    public int Index { get; set; }
    public bool IsSingle { get; set; }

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
        m_arrow = attrList.m_lstGameObj[4];
    }
    public override void Dispose()
    {
        m_selectedBg = null;
        m_unSelectedBg = null;
        m_selectedNameLabel = null;
        m_unSelectedNameLabel = null;
        m_arrow = null;
    }
    /// <summary>
    /// The flag is stored in m_bSelected, so the getter returns the last value set even when the
    /// backgrounds were not changed.
    /// </summary>
    public bool Selected
    {
        get
        {
            return m_bSelected;
        }
        set
        {
            m_bSelected = value;
            if (IsSingle)
            {
                m_selectedBg.SetActive(value);
                m_unSelectedBg.SetActive(!value);
            }
            else
            {
                m_selectedBg.SetActive(false);
                m_unSelectedBg.SetActive(true);
                if (value)
                {
                    m_arrow.transform.rotation = Quaternion.Euler(0, 0, 180);
                }
                else
                {
                    m_arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
        }
    }
    public void SetName(string sName)
    {
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }
}
