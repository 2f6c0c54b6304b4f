/*
 * Drives one stone socket in an equipment stone panel. Awake binds the child objects by their
 * fixed positions in the root's AttributeList and hooks the root button, so it must run before
 * InitHole. InitHole draws the socket from an EquipSetStone and its index in one of three states:
 * locked, empty with an add prompt, or filled with the stone's icon, level and attribute bonus.
 * Along the way it sets IsRedPoint through CheckRedPoint, which reads the manager's cached
 * selected equipment and the backpack counts. A click writes the index into EquipSetStoneManager
 * and fires events, while m_IsSelect and m_SelectObj are kept in step.
 */
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

public class HoleItem : ComponentBase
{
    private UIItemCtrl m_HoleCtrl;
    private GameObject m_QualityIcon;
    private UILabel m_ItemName;
    private UILabel m_AttrLabel;
    private GameObject m_SelectObj;
    private GameObject m_ItemObj;
    private GameObject m_AddObj;
    /// <summary>
    /// 红点
    /// </summary>
    private GameObject m_WarnIcon;
    private GameObject m_LockObj;
    private int m_Index;

    /// <summary>
    /// 选中状态
    /// </summary>
    private bool m_IsSelect;

    private Games.Item.EquipSetStone m_HoleData;
    public Games.Item.EquipSetStone HoleData
    {
        get { return m_HoleData; }
    }
    public bool IsSelect
    {
        get { return m_IsSelect; }
    }
    public bool IsRedPoint;
    public override void Awake()
    {
        // Positions are fixed: 0 item control, 1 name, 2 attribute, 3 selection, 4 item, 5 add, 6
        // warning, 7 lock, 8 quality effect. Reordering the prefab list breaks every binding.
        List<GameObject> list = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_HoleCtrl = this.CheckAndAddComp<UIItemCtrl>(list[0], true, null);
        m_HoleCtrl.SetQualityEffect(list[8]);
        // Looked up by name under the item control's root; InitHole resets its sprite when a
        // filled socket turns empty.
        m_QualityIcon = m_HoleCtrl.rootTransform.Find("QualityIcon").gameObject;
        m_ItemName = list[1].GetComponent<UILabel>();
        m_AttrLabel = list[2].GetComponent<UILabel>();
        m_SelectObj = list[3];
        m_ItemObj = list[4];
        m_AddObj = list[5];
        m_WarnIcon = list[6];
        m_LockObj = list[7];

        this.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate( ItemBtnOnClcik));
    }
    /// <summary>
    /// nIndex indexes SlotAttrIDList and keys the slot attribute and cost lookups, so it must lie
    /// within those tables' ranges.
    /// </summary>
    public void InitHole(Games.Item.EquipSetStone vHole,int  nIndex)
    {
        // Cleared first so an effect from the previous render does not linger when the socket is
        // redrawn.
        m_HoleCtrl.ClearQualityEffect();
        this.m_HoleData = vHole;
        this.m_Index = nIndex;
        // Socket 1 stays locked below player level 300. The early return skips the red point and
        // warning icon, so IsRedPoint keeps its previous value.
        if (nIndex == 1 && GameManager.gameManager.PlayerDataPool.AttrData.Level < 300)
        {
            m_LockObj.SetActive(true);
            m_ItemObj.SetActive(false);
            m_AddObj.SetActive(false);
            return;
        }
        m_LockObj.SetActive(false);
        this.IsRedPoint = CheckRedPoint();
        m_WarnIcon.SetActive(IsRedPoint);
        // An Id of zero or less means the socket is empty.
        if (m_HoleData.Id <= 0)
        {
            // The border sprite is reset only on the transition from filled to empty, because the
            // activeSelf checks skip work when the state is unchanged.
            if (m_ItemObj.activeSelf)
            {
                m_ItemObj.SetActive(false);
                m_QualityIcon.GetComponent<UISprite>().spriteName = "common_border_0";
            }
            if (!m_AddObj.activeSelf)
            {
                m_AddObj.SetActive(true);
            }
            return;
        }
        else
        {
            if (!m_ItemObj.activeSelf)
            {
                m_ItemObj.SetActive(true);
            }
            if (m_AddObj.activeSelf)
            {
                m_AddObj.SetActive(false);
            }
            Shark.Tab_CommonItem itemData = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(m_HoleData.Id);
            // With an unknown item id the item object is shown, but the icon and labels keep
            // whatever they showed before.
            if (itemData == null)
                return;
            Shark.Tab_EquipSlotSet equipSlotSetData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetData();
            if (equipSlotSetData != null)
            {
                // The current slot set's attribute id for this socket; -1 leaves the icon and both
                // labels untouched.
                int nsetAttrId = equipSlotSetData.SlotAttrIDList[m_Index];
                if (nsetAttrId == -1)
                {
                    return;
                }
                // A fresh CItem carrying only the table id and a guid of -1 is handed to the item
                // control to show the stone.
                Games.Item.CItem citem = new Games.Item.CItem();
                citem.ItemId = itemData.Id;
                citem.ItemGuid = -1;
                m_HoleCtrl.ChangeItem(citem);
                m_ItemName.text = m_HoleData.Level + StrDictionary.GetSimpleString(1662039);
                Shark.Tab_EquipSetStoneAttr tableData = Shark.DataInstance<Shark.Tab_EquipSetStoneAttr>.Instance.GetDataById(nsetAttrId);
                int nAttrId = tableData.AttrID;
                if (nAttrId != -1)
                {
                    // LevelAttrList is read at Level - 1, so a level-3 stone reads element 2. The
                    // bracketed hex codes are NGUI colour tags.
                    m_AttrLabel.text = "[1c2832]" + StrDictionary.GetClientDictionaryString("#{" + nAttrId + "}") + "[1851a6]+" + tableData.LevelAttrList[m_HoleData.Level - 1];
                }
            }
        }
    }




    /// <summary>
    /// 改孔位是否可操作
    /// </summary>
    /// <returns></returns>
    private bool CheckRedPoint()
    {
        Games.Item.CItem citem = GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip;
        // The attribute and cost rows are keyed by the component that holds the cached selected
        // equipment and by this socket's index; if either is missing the result is false.
        int curEquipComIndex = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(citem.ItemGuid);

        Shark.Tab_EquipSlotSetAttr slotAttr = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrByComonentAndIndex(curEquipComIndex, m_Index);


        Shark.Tab_EquipSlotSetCost slotCost = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetCost(curEquipComIndex, m_Index);
        if (slotAttr != null && slotCost != null)
        {
            // Level 15 returns false before the cost lists are indexed by Level, e.g. a level-3
            // socket reads element 3 of each list.
            if (m_HoleData.Level >= 15)
                return false;
            int nLittileStoneId = slotAttr.ItemID;
            int nSpacialStoneId = 103200101;
            int nLittileStoneEmount = slotCost.ItemFirstLevelList[m_HoleData.Level];
            int nSpacialStoneEmount = slotCost.ItemSecondLevelList[m_HoleData.Level];

            int nCurLittileStoneCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nLittileStoneId);
            int nCurSpacialStoneCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nSpacialStoneId);

            // Socket 0 needs only enough stones. Other sockets also need player level 300, e.g.
            // needing 5 and 1 while holding 5 and 0 gives false.
            if (m_Index == 0)
            {
                if (nCurLittileStoneCount >= nLittileStoneEmount && nCurSpacialStoneCount >= nSpacialStoneEmount)
                {
                    return true;
                }
            }
            else
            {
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 300 && nCurLittileStoneCount >= nLittileStoneEmount && nCurSpacialStoneCount >= nSpacialStoneEmount)
                {
                    return true;
                }
            }
        }
        return false;
    }











    /// <summary>
    /// Only clears the flag and hides the marker; unlike a click it fires no events.
    /// </summary>
    public void SetSelectFalse()
    {
        m_IsSelect = false;
        if (m_SelectObj.activeSelf)
        {
            m_SelectObj.SetActive(false);
        }
    }
    public void SetSelectTrue()
    {
        m_IsSelect = true;
        if (!m_SelectObj.activeSelf)
        {
            m_SelectObj.SetActive(true);
        }
    }


    public void ItemBtnOnClcik()
    {
        // The index is stored before the refresh event fires, so listeners read the new selection.
        GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex = m_Index;
        //通知UI
        CEventManager.Instance.FireEvent(EEventType.RefreshEquipStoneLeftView);

        m_IsSelect = true;
        if (!m_SelectObj.activeSelf)
        {
            m_SelectObj.SetActive(true);
        }
        // 镶嵌
        if (m_HoleData.Id == 0)
        {
            CEventManager.Instance.FireEvent(EEventType.EquipSetStone, m_HoleData, true);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.EquipSetStone, m_HoleData, false);
        }
    }








    public override void Dispose()
    {
        this.m_HoleCtrl = null;
        this.m_ItemName = null;
        this.m_AttrLabel = null;
        this.m_SelectObj = null;
        this.m_ItemObj = null;
        this.m_AddObj = null;
        this.m_WarnIcon = null;
        this.m_LockObj = null;
        // Removes the click handler that Awake added to the root button.
        Utils.RemoveButtonOnClickEnvent(this.rootObj.GetComponent<UIButton>());
    }
}
