/*
 * Is a category header in the compound lists that acts either as a plain selectable entry or as an
 * expandable group. In single mode, Selected swaps the two backgrounds. In group mode the
 * backgrounds stay in their unselected look and the arrow's rotation shows whether the group is
 * selected.
 */
using UnityEngine;

public class EquipTypeItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public GameObject m_arrow;
    public Shark.Tab_EquipCompoundType m_equipCompoundType;
    public Shark.Tab_ItemCompoundType m_itemCompoundType;
    /// <summary>
    /// The selection is stored in this field because in group mode the backgrounds do not reflect
    /// it.
    /// </summary>
    private bool m_bSelected;

    public EEquipType m_equipType;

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

    public bool Selected
    {
        get { return m_bSelected; }
        set
        {
            m_bSelected = value;
            // IsSingle must be set before Selected, since the setter reads it only at the moment
            // of assignment.
            if (IsSingle)
            {
                m_selectedBg.SetActive(value);
                m_unSelectedBg.SetActive(!value);
                return;
            }
            // In group mode the arrow turns to 180 degrees when selected and back to 0 when not.
            m_selectedBg.SetActive(false);
            m_unSelectedBg.SetActive(true);
            if (value)
            {
                m_arrow.transform.rotation = Quaternion.Euler(0f, 0f, 180f);
                return;
            }
            m_arrow.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        }
    }

    public void SetName(string sName)
    {
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }

    public enum EEquipType
    {
        Normal,
        TaiGuWeapond,
        Ring
    }
}
