/*
 * A list row that takes its card-name label from the first entry of its attribute list.
 */
using UnityEngine;


public class CardNameTableItem : ComponentBase
{
    public UILabel m_nameLabel;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_nameLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
    }
}
