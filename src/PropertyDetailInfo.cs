/*
 * Binds the name, value and description labels of one property detail entry from attribute list
 * slots 0 to 2 in Awake. Dispose drops all three references, so the entry no longer holds the
 * labels.
 */
using Games.FakeObject;

public class PropertyDetailInfo : ComponentBase
{
    /// <summary>
    /// 界面组件成员
    /// </summary>
    public UILabel m_nameLabel;
    public UILabel m_valueLabel;
    public UILabel m_descLabel;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList data = GetAttrList();

        m_nameLabel = data.m_lstGameObj[0].GetComponent<UILabel>();
        m_valueLabel = data.m_lstGameObj[1].GetComponent<UILabel>();
        m_descLabel = data.m_lstGameObj[2].GetComponent<UILabel>();
    }

    public override void Dispose()
    {
        m_nameLabel = null;
        m_valueLabel = null;
        m_descLabel = null;
    }
}
