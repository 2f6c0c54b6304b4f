/*
 * Drives one pressable entry: Awake binds backgrounds, name labels and an item control from
 * attribute list slots, then hooks press and release so the entry shows as selected only while
 * held.
 */
using UnityEngine;
using Shark;

public class PeiShiPointTableItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;

    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;

    public UIItemCtrl m_itemCtrl;

    public Tab_CommonItem m_commonItem;

    public Tab_PeiShiCompoundBase m_peiShiCompoundBase;

    public int EquipPoint { get; set; }
    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Reads the AttributeList straight from rootObj; slots 0 to 6 must all be filled in this
        // order.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_selectedBg = attrList.m_lstGameObj[0];
        m_unSelectedBg = attrList.m_lstGameObj[1];

        m_selectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();

        m_itemCtrl = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[4]);
        // Clicks on the item's button are routed to the item control's own handler.
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.BtnOnClick));
        m_itemCtrl.SetQualityEffect(attrList.m_lstGameObj[5]);
        m_itemCtrl.SetItemTitle(attrList.m_lstGameObj[6]);

        UIEventTrigger uieventTrigger = rootObj.GetComponent<UIEventTrigger>();
        uieventTrigger.onPress.Add(new EventDelegate(OnPeiShiPointPress));
        uieventTrigger.onRelease.Add(new EventDelegate(OnPeiShiPointRelease));
    }

    public bool Selected
    {
        get
        {
            // The selected background's active flag is the only stored selection state; the setter
            // keeps the two backgrounds opposite.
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
        // Both labels get the same text so the name shows in either state.
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }

    public void OnPeiShiPointPress()
    {
        Selected = true;
    }

    public void OnPeiShiPointRelease()
    {
        // Release plays sound effect 22003 at volume 1.0 before clearing the highlight.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        Selected = false;
    }
}
