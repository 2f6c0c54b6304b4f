/*
 * Holds the widgets and data for one sub-entry in the compound lists: selection backgrounds,
 * names, an unlock-level label, a lock icon and an icon sprite. It also carries table rows and
 * properties that other code fills in and reads.
 */
using UnityEngine;

public class EquipSubTableItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public UILabel m_unlockLevelLabel;
    public GameObject m_lockIcon;
    public UISprite m_dianFengIcon;
    public Shark.Tab_CommonItem m_commonItem;
    public EquipTypeItem.EEquipType m_equipType;
    public Shark.Tab_ItemCompoundBase m_itemCompoundBase;
    public bool m_isNormalGold;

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
        // Indices 0 to 6 are fixed, so the prefab's AttributeList order must match.
        AttributeList attrList = GetAttrList();
        m_selectedBg = attrList.m_lstGameObj[0];
        m_unSelectedBg = attrList.m_lstGameObj[1];
        m_selectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_unlockLevelLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_lockIcon = attrList.m_lstGameObj[5];
        m_dianFengIcon = attrList.m_lstGameObj[6].GetComponent<UISprite>();
    }

    /// <summary>
    /// Selection is read back from the selected background's active flag; setting it shows exactly
    /// one of the two backgrounds.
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

    /// <summary>
    /// Writes both labels so either background shows the same name.
    /// </summary>
    public void SetName(string sName)
    {
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }
}
