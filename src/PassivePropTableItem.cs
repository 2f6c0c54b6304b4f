/*
 * Binds the name and value labels of one passive property row from attribute list slots 0 and 1
 * during Awake. Dispose clears both references.
 */
using UnityEngine;
using Games.FakeObject;

public class PassivePropTableItem : ComponentBase
{
    /// <summary>
    /// 界面绑定成员
    /// </summary>
    public UILabel m_nameLabel;
    public UILabel m_valueLabel;

    public override void Awake()
    {
        SetAttributes();
    }

    public override void Dispose()
    {
        m_nameLabel = null;
        m_valueLabel = null;
    }

    private void SetAttributes()
    {
        AttributeList data = GetAttrList();

        m_nameLabel = data.m_lstGameObj[0].GetComponent<UILabel>();
        m_valueLabel = data.m_lstGameObj[1].GetComponent<UILabel>();
    }
}
