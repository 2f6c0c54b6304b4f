/*
 * Holds a name label and a value label, bound by index from the attribute list in Awake; callers
 * set their text directly.
 */
using UnityEngine;

public class PropertyTableItem : ComponentBase
{
    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_nameLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_valueLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
    }

    public UILabel m_nameLabel;
    public UILabel m_valueLabel;
}
