/*
 * Lets the player put a chosen ring into the left or right ring slot. Before a slot button is
 * clicked, OnOpenUI must fire ChangeRing with the chosen ring, which the handler registered in
 * Awake stores. Awake also shows the currently equipped rings. Clicking either slot equips the
 * chosen ring, passing the guid of the ring already there or -1 when the slot is empty, and then
 * closes the UI.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;

public class UIEquipRing : ComponentBase
{
    public GameObject m_DressBtnL;
    public GameObject m_DressBtnR;

    public GameObject m_ChangeBtnL;
    public GameObject m_ChangeBtnR;

    /// <summary>
    /// Both item controls use the same quality-effect object, entry 6.
    /// </summary>
    public UIItemCtrl m_ItemCtrlL;
    public UIItemCtrl m_ItemCtrlR;

    /// <summary>
    /// Filled from the equipped rings in Start, and left null when there are too few rings.
    /// </summary>
    CItem m_CItemL;
    CItem m_CItemR;

    /// <summary>
    /// Set only by the ChangeRing event. While it is null, slot clicks do nothing.
    /// </summary>
    CItem m_SelectedItem;
    
    public override void Awake()
    {
        AttributeList group = GetAttrList();

        m_DressBtnL = group.m_lstGameObj[0];
        m_DressBtnR = group.m_lstGameObj[1];

        m_ChangeBtnL = group.m_lstGameObj[2];
        m_ChangeBtnR = group.m_lstGameObj[3];
        
        m_ItemCtrlL = CheckAndAddComp<UIItemCtrl>(group.m_lstGameObj[4]);
        m_ItemCtrlL.SetParam(true, false, false, false);
        m_ItemCtrlL.SetOnEquipedItemBtnClick();
        m_ItemCtrlL.SetQualityEffect(group.m_lstGameObj[6]);

        m_ItemCtrlR = CheckAndAddComp<UIItemCtrl>(group.m_lstGameObj[5]);
        m_ItemCtrlR.SetParam(true, false, false, false);
        m_ItemCtrlR.SetOnEquipedItemBtnClick();
        m_ItemCtrlR.SetQualityEffect(group.m_lstGameObj[6]);

        CEventManager.Instance.RegisterEvent<CItem>(EEventType.ChangeRing, SetChangeRingItem);

        // This private Start fills the slots once, during Awake.
        Start();

        // The Dress and Change buttons on the same side share a handler. Start shows only one of
        // them, depending on whether that slot holds a ring.
        EventDelegate.Add(m_DressBtnL.GetComponent<UIButton>().onClick, OnClickBtnL);
        EventDelegate.Add(m_ChangeBtnL.GetComponent<UIButton>().onClick, OnClickBtnL);
        EventDelegate.Add(m_DressBtnR.GetComponent<UIButton>().onClick, OnClickBtnR);
        EventDelegate.Add(m_ChangeBtnR.GetComponent<UIButton>().onClick, OnClickBtnR);

        EventDelegate.Add(group.m_lstUIButton[0].onClick, OnCloseBtnClick);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.ChangeRing, SetChangeRingItem);
    }
    
    /// <summary>
    /// With one equipped ring, the left side shows the item and its Change button and the right
    /// side shows Dress. With none, both sides show Dress.
    /// </summary>
    void Start()
    {
        List<CItem> items = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedRings();

        // 左边
        if(items.Count > 0)
        {
            m_CItemL = items[0];
            m_ItemCtrlL.ChangeItem(m_CItemL);
        }
        m_ItemCtrlL.rootObj.SetActive(items.Count > 0);
        m_DressBtnL.SetActive(items.Count <= 0);
        m_ChangeBtnL.SetActive(items.Count > 0);

        // 右边
        if (items.Count > 1)
        {
            m_CItemR = items[1];
            m_ItemCtrlR.ChangeItem(m_CItemR);
        }
        m_ItemCtrlR.rootObj.SetActive(items.Count > 1);
        m_DressBtnR.SetActive(items.Count <= 1);
        m_ChangeBtnR.SetActive(items.Count > 1);
    }

    public void SetChangeRingItem(CItem vCItem)
    {
        m_SelectedItem = vCItem;
    }

    public void OnClickBtnL()
    {
        if(m_SelectedItem == null)
        {
            return;
        }
        // -1 marks an empty left slot.
        long m_CItemLGuid = m_CItemL == null ? -1 : m_CItemL.ItemGuid;
        Singleton<ObjManager>.Instance.MainPlayer.EquipEquip(m_SelectedItem, m_CItemLGuid);

        UIManager.CloseUI(UIInfo.UIEquipRing);
    }

    public void OnClickBtnR()
    {
        if (m_SelectedItem == null)
        {
            return;
        }
        long m_SelectedItemGuid = m_CItemR == null ? -1 : m_CItemR.ItemGuid;
        Singleton<ObjManager>.Instance.MainPlayer.EquipEquip(m_SelectedItem, m_SelectedItemGuid);

        UIManager.CloseUI(UIInfo.UIEquipRing);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.UIEquipRing);
    }

    public static void OnOpenUI(bool bSucc, object[] param)
    {
        // If param[0] is not a CItem, null is stored and the slot buttons do nothing.
        CEventManager.Instance.FireEvent<CItem>(EEventType.ChangeRing, param[0] as CItem);
    }
}
