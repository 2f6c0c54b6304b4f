/*
 * One row in the pet equipment selection list, showing an item's icon and name. Pressing the row
 * plays a sound and highlights it, and releasing it removes the highlight. Init stores the item in
 * m_equipInfo, which the list panel reads when the row is clicked.
 */
using Games.Item;
using UnityEngine;
using Shark;

public class PetEquipTableItem : ComponentBase
{
    public GameObject m_unSelectedBg;
    public GameObject m_selectedBg;
    public ShenShouItemCtrl m_itemCtrl;
    public UILabel m_nameLabel;

    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem m_equipInfo;
    
    public override void Awake()
    {
        SetAttributes();
    }
    public override void Dispose()
    {
        m_unSelectedBg = null;
        m_selectedBg = null;
        m_itemCtrl = null;
        m_nameLabel = null;
    }
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_unSelectedBg = attrList.m_lstGameObj[0];
        m_selectedBg = attrList.m_lstGameObj[1];
        // Slot 2 gets a ShenShouItemCtrl added if it has none, and its button forwards clicks to
        // that control.
        m_itemCtrl = CheckAndAddComp<ShenShouItemCtrl>(attrList.m_lstGameObj[2]);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.OnBtnClick));
        m_nameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        
        // The row root must carry a UIEventTrigger; press and release drive the highlight through
        // Selected.
        UIEventTrigger tr = rootObj.GetComponent<UIEventTrigger>();
        tr.onPress.Add(new EventDelegate(OnPetEquipTableItemPress));
        tr.onRelease.Add(new EventDelegate(OnPetEquipTableItemRelease));
    }
    public bool Selected
    {
        get
        {
            return m_selectedBg.gameObject.activeSelf;
        }
        set
        {
            m_selectedBg.gameObject.SetActive(value);
            m_unSelectedBg.gameObject.SetActive(!value);
        }
    }
    public void OnPetEquipTableItemPress()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Selected = true;
    }
    public void OnPetEquipTableItemRelease()
    {
        Selected = false;
    }
    /// <summary>
    /// The item control is filled before the table lookup. If no Tab_ShenShouEquipBase row exists
    /// for the Id, the icon is shown but the name label keeps its old text.
    /// </summary>
    public void Init(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vCItem)
    {
        m_equipInfo = vCItem;
        m_itemCtrl.SetItem(vCItem);
        var tabEquipAttr = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vCItem.Id);
        if (tabEquipAttr == null)
        {
            return;
        }
        m_nameLabel.text = tabEquipAttr.Name;
    }
}
