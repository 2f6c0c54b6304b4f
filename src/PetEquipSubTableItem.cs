/*
 * A sub-entry of the pet equipment list that swaps between a selected and an unselected background
 * and shows the same name on both labels. Its widgets come from attribute list slots 0 to 3 when
 * Awake runs. ItemId, PinJie, Index and IsAboutToUnLock are plain properties set from outside.
 */
using Games.Item;
using Shark;
using System;
using UnityEngine;

public class PetEquipSubTableItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public Tab_CommonItem m_commonItem;
    public int ItemId { get; set; }
    public int PinJie { get; set; }
    public int Index { get; set; }
    public bool IsAboutToUnLock { get; set; }
    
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
    public override void Dispose()
    {
        m_selectedBg = null;
        m_unSelectedBg = null;
        m_selectedNameLabel = null;
        m_unSelectedNameLabel = null;
    }
    /// <summary>
    /// There is no separate flag. Selected is read back from the selected background's active
    /// state, so it always matches what is shown.
    /// </summary>
    public bool Selected
    {
        get
        {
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
