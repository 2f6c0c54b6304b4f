/*
 * Is a list entry for an equipment point, with paired selected and unselected backgrounds and name
 * labels. Pressing highlights it; releasing plays sound 22003 and removes the highlight, so the
 * highlight lasts only while the entry is held. EquipPoint and m_commonItem only store values for
 * whatever code uses the entry.
 */
using UnityEngine;

public class EquipPointTableItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public UIItemCtrl m_itemCtrl;
    public Shark.Tab_CommonItem m_commonItem;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_selectedBg = attrList.m_lstGameObj[0];
        m_unSelectedBg = attrList.m_lstGameObj[1];
        m_selectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        // The item icon's button opens the item through BtnOnClick.
        m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[4], true, (GameObject)null);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(m_itemCtrl.BtnOnClick)));
        m_itemCtrl.SetQualityEffect(attrList.m_lstGameObj[5]);
        m_itemCtrl.SetItemTitle(attrList.m_lstGameObj[6]);
        UIEventTrigger eventTrigger = rootObj.GetComponent<UIEventTrigger>();
        eventTrigger.onPress.Add(new EventDelegate(new EventDelegate.Callback(OnEquipPointPress)));
        eventTrigger.onRelease.Add(new EventDelegate(new EventDelegate.Callback(OnEquipPointRelease)));
    }

    public int EquipPoint { get; set; }

    /// <summary>
    /// Selection is read from the selected background's active flag, with no separate field. The
    /// setter toggles both backgrounds so exactly one is visible.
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
    /// Both labels get the same text, so the name stays the same when selection switches
    /// backgrounds.
    /// </summary>
    public void SetName(string sName)
    {
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }

    public void OnEquipPointPress()
    {
        Selected = true;
    }

    public void OnEquipPointRelease()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        Selected = false;
    }
}
