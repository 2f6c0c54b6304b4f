/*
 * Tab button view that binds four widgets by position from its attribute list (two backgrounds,
 * two name labels). It shows one background or the other to mark selection. It writes the same
 * name into both labels, so the text is right in either state.
 */
using UnityEngine;

public class PropTypeBtn : ComponentBase
{
    public UISprite m_unSelectedBg;
    public UISprite m_selectedBg;
    public UILabel m_unSelectedNameLabel;
    public UILabel m_selectedNameLabel;    

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_unSelectedBg = attrList.m_lstGameObj[0].GetComponent<UISprite>();
        m_selectedBg = attrList.m_lstGameObj[1].GetComponent<UISprite>();
        m_unSelectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_selectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
    }

    public override void Dispose()
    {
        m_unSelectedBg = null;
        m_selectedBg = null;
        m_unSelectedNameLabel = null;
        m_selectedNameLabel = null;
    }

    public int Index { get; set; }

    /// <summary>
    /// Selection is read back from the selected background's active flag, so there is no separate
    /// field. The setter turns one background on and the other off.
    /// </summary>
    public bool Selected
    {
        get {
            return m_selectedBg.gameObject.activeSelf;
        }
        set {
            m_selectedBg.gameObject.SetActive(value);
            m_unSelectedBg.gameObject.SetActive(!value);
        }
    }

    public void SetNameLabel(string name)
    {
        m_unSelectedNameLabel.text = name;
        m_selectedNameLabel.text = name;
    }
}
