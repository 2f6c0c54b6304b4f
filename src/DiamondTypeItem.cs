/*
 * Selectable list entry for one compound type. Awake binds a name label and an arrow from
 * AttributeList indices 0 and 1. Selected stores the flag and sets the arrow to 180 degrees about
 * Z when selected, and back to 0 when not.
 */
using UnityEngine;

public class DiamondTypeItem : ComponentBase
{
    public int Index { get; set; }
    public UILabel m_nameLabel;
    public GameObject m_arrow;
    bool m_bSelected = false;

    public Shark.Tab_ItemCompoundType m_itemCompoundType;
    #region New v1.5
    public override void Awake()
    {
        SetAttributes();
    }
    #endregion
    void SetAttributes()
    {
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        m_nameLabel = attributeList.m_lstGameObj[0].GetComponent<UILabel>();
        m_arrow = attributeList.m_lstGameObj[1];
    }
    /// <summary>
    /// The getter returns the stored flag, not the arrow's rotation; the flag starts false.
    /// </summary>
    public bool Selected
    {
        get { return m_bSelected; }
        set
        {
            m_bSelected = value;
            if (value)
                m_arrow.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 180);
            else
                m_arrow.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 0);
        }
    }
}
