/*
 * Shows one piece of equipment as a list entry. Init stores the item, loads it into the item
 * control and labels it with its table name. Press and release switch the highlight only while the
 * entry is held, and the press plays sound 22003.
 */
using UnityEngine;

public class EquipTableItem : ComponentBase
{
    private GameObject m_unSelectedBg;
    private GameObject m_selectedBg;
    private UIItemCtrl m_itemCtrl;
    private UILabel m_nameLabel;
    public Games.Item.CItem m_equipInfo;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_unSelectedBg = attrList.m_lstGameObj[0];
        m_selectedBg = attrList.m_lstGameObj[1];
        m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[2], true, (GameObject)null);
        // The item icon's button is routed to NoneBtnOnClick.
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(m_itemCtrl.NoneBtnOnClick)));
        m_nameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_itemCtrl.SetQualityEffect(attrList.m_lstGameObj[4]);
        m_itemCtrl.SetItemTitle(attrList.m_lstGameObj[5]);
        UIEventTrigger eventTrigger = rootObj.GetComponent<UIEventTrigger>();
        eventTrigger.onPress.Add(new EventDelegate(new EventDelegate.Callback(OnTableItemPress)));
        eventTrigger.onRelease.Add(new EventDelegate(new EventDelegate.Callback(OnTableItemRelease)));
    }

    /// <summary>
    /// Selection is read from the selected background's active flag; setting it shows exactly one
    /// of the two backgrounds.
    /// </summary>
    public bool Selected
    {
        get { return m_selectedBg.gameObject.activeSelf; }
        set
        {
            m_selectedBg.gameObject.SetActive(value);
            m_unSelectedBg.gameObject.SetActive(!value);
        }
    }

    public void OnTableItemPress()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        Selected = true;
    }

    public void OnTableItemRelease()
    {
        Selected = false;
    }

    public void Init(Games.Item.CItem vCItem)
    {
        // Kept public so the owner can read back which item this entry shows.
        m_equipInfo = vCItem;
        m_itemCtrl.ChangeItem(vCItem);
        m_itemCtrl.SetShowGetWay(false);
        Shark.Tab_CommonItem commonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vCItem.ItemId);
        // If the item has no table row, the name label keeps its previous text.
        if (commonItem != null)
        {
            m_nameLabel.text = commonItem.Name;
        }
    }
}
