/*
 * Selectable list entry for one level. Awake binds two backgrounds and two labels from
 * AttributeList indices 0 to 3. Selected swaps which background is active, and SetName writes the
 * same text to both labels so it shows in either state.
 */
using UnityEngine;

public class DiamondLevelItem : ComponentBase
{
    public int DiamondId { get; set; }
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;


    public Shark.Tab_CommonItem m_comItem;
    public Shark.Tab_ItemCompoundBase m_itemCompoundBase;
    #region New v1.5
    public override void Awake()
    {
        SetAttributes();
    }
    #endregion

    void SetAttributes()
    {
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        m_selectedBg = attributeList.m_lstGameObj[0];
        m_unSelectedBg = attributeList.m_lstGameObj[1];
        m_selectedNameLabel = attributeList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attributeList.m_lstGameObj[3].GetComponent<UILabel>();
    }

    /// <summary>
    /// The getter reads the selected background's activeSelf, so it reports whatever state that
    /// object was last given.
    /// </summary>
    public bool Selected
    {
        get { return m_selectedBg.activeSelf; }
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
