/*
 * Drives one equipment row in a stone-setting list. InitEquipSetStone fills the row from a CItem,
 * and UpdateByInsertStone refreshes it after a stone changes. Clicking the row stores the item as
 * the cached selection on EquipSetStoneManager and then fires several events. Awake must run
 * first, because it binds the child widgets by fixed index from the root AttributeList and wires
 * the click. The red point always mirrors EquipSetStoneManager.CheckEquipSlotStone for the held
 * item's guid, and the selection flag and marker are kept in step by SetSelectTrue, SetSelectFalse
 * and the click handler.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;
using ixlavo.hotfix;

 
public class EquipSetStoneItem : ComponentBase
{
    private UIItemCtrl m_EquipCtrl;

    private UILabel m_ItemName;

    private GameObject m_DressOnTitle;
    
    private GameObject m_SelectObj;

    private GameObject m_RedPoint;
 
    private UIGrid m_StoneGrid;

    private GameObject m_LittleStoneObj;

    private GameObject m_NoStone;

    private CItem m_Item;

    private bool m_IsEquip;

    public CItem EquipItem
    {
        get
        {
            return this.m_Item;
        }
    }

    public bool IsSelect
    {
        get
        {
            return this.m_IsSelect;
        }
    }

    private bool m_IsSelect;

    public bool IsEquip
    {
        get
        {
            return this.m_IsEquip;
        }
    }

    public override void Awake()
    {
        this.InitAttrbutes();
        
    }

    /// <summary>
    /// Binds widgets by their position in the root's AttributeList, so the prefab's list order
    /// (indices 0 to 9) must match. Index 0 is the item icon control, which also receives indices 8
    /// and 9 as its quality effect and title objects.
    /// </summary>
    private void InitAttrbutes()
    {
        AttributeList items = this.rootObj.GetComponent<AttributeList>();
        List<GameObject> itemObjs = items.m_lstGameObj;

        this.m_EquipCtrl = this.CheckAndAddComp<UIItemCtrl>(itemObjs[0]);
        this.m_EquipCtrl.SetQualityEffect(itemObjs[8]);
        this.m_EquipCtrl.SetItemTitle(itemObjs[9]);
       
        this.m_ItemName = itemObjs[1].GetComponent<UILabel>();
        this.m_DressOnTitle = itemObjs[2];
        this.m_SelectObj = itemObjs[3];
        this.m_RedPoint = itemObjs[4];
        
        this.m_StoneGrid = itemObjs[5].GetComponent<UIGrid>();
        
        this.m_LittleStoneObj = itemObjs[6];
        this.m_NoStone = itemObjs[7];

        Utils.RegistButtonOnClickEnvent(rootObj.GetComponent<UIButton>(), ItemBtnOnClick);
    }

    /// <summary>
    /// Fills the row for vItem. If the item has no common-item table row, it returns after storing
    /// the item and leaves the icon, name, stones and red point as they were.
    /// </summary>
    public void InitEquipSetStone(CItem vItem)
    {
        m_Item = vItem;
        Shark.Tab_CommonItem m_CommonItem = m_Item.GetCommonItemTab;
        if (m_CommonItem == null)
        {
            return;
        }

        m_EquipCtrl.ChangeItem(vItem);
        
        m_ItemName.text = m_CommonItem.Name;

        // Stones are looked up by the equipment slot (component) that the item occupies, not by
        // the item itself.
        int equipComponent = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vItem.ItemGuid);

        List<EquipSetStone> equipStoneList = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(equipComponent);

        if (equipStoneList != null && equipStoneList.Count != 0)
        {
            m_NoStone.SetActive(false);
            // The grid is rebuilt from scratch on each call. Old children are destroyed, then one
            // LittileStone is cloned from m_LittleStoneObj per entry and given its list index.
            // With a null or empty list, only the no-stone marker is turned on and any existing
            // grid children stay.
            NGUITools.DestroyChildren(m_StoneGrid.transform);
            for (int i = 0; i < equipStoneList.Count; i++)
            {
               GameObject littleStone = NGUITools.AddChild(m_StoneGrid.gameObject, m_LittleStoneObj);

               LittileStone littleDgt = this.CheckAndAddComp<LittileStone>(littleStone);

               littleDgt.InitLittleStone(equipStoneList[i], i);
	        }

            // Repositioning runs after all children are added, so the grid lays out the full set
            // at once.
            m_StoneGrid.Reposition();
        }
        else
        {
            m_NoStone.SetActive(true);
        }

        m_RedPoint.SetActive(EquipSetStoneManager.CheckEquipSlotStone(m_Item.ItemGuid));
    }

    /// <summary>
    /// Performs the same refresh as InitEquipSetStone, for use after a stone is inserted. In
    /// addition, when CheckEquipSlotStone returns false for this item, it fires
    /// OnMakeEquipSuiteSuccess with the item guid before the red point is updated.
    /// </summary>
    public void UpdateByInsertStone(CItem vItem)
    {
        m_Item = vItem;

        Shark.Tab_CommonItem m_CommonItem = m_Item.GetCommonItemTab;
        if (m_CommonItem == null)
        {
            return;
        }

        m_EquipCtrl.ChangeItem(vItem);

        m_ItemName.text = m_CommonItem.Name;

        int equipComponent = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vItem.ItemGuid);

        List<EquipSetStone> equipStoneList = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(equipComponent);

        if (equipStoneList != null && equipStoneList.Count != 0)
        {
            m_NoStone.SetActive(false);
            NGUITools.DestroyChildren(m_StoneGrid.transform);
            for (int i = 0; i < equipStoneList.Count; i++)
            {
                GameObject littleStone = NGUITools.AddChild(m_StoneGrid.gameObject, m_LittleStoneObj);

                LittileStone littleDgt = this.CheckAndAddComp<LittileStone>(littleStone);

                littleDgt.InitLittleStone(equipStoneList[i], i);
            }

            m_StoneGrid.Reposition();
        }
        else
        {
            m_NoStone.SetActive(true);
        }

        bool type = EquipSetStoneManager.CheckEquipSlotStone(m_Item.ItemGuid);

        if (type == false)
        {
            CEventManager.Instance.FireEvent(EEventType.OnMakeEquipSuiteSuccess, m_Item.ItemGuid);
        }
       
        m_RedPoint.SetActive(type);
    }

    /// <summary>
    /// Needs a prior InitEquipSetStone or UpdateByInsertStone call, because m_Item is null until
    /// one of them runs.
    /// </summary>
    public void UpdateRedPoint()
    {
       m_RedPoint.SetActive(EquipSetStoneManager.CheckEquipSlotStone(m_Item.ItemGuid));
    }

    /// <summary>
    /// Only touches the marker object when its active state actually differs from the target.
    /// </summary>
    public void SetSelectFalse()
    {
        m_IsSelect = false;

        if (m_SelectObj.activeSelf)
            m_SelectObj.SetActive(false);
    }

    public void SetSelectTrue()
    {
        m_IsSelect = true;

        if (!m_SelectObj.activeSelf)
        {
            m_SelectObj.SetActive(true);
        }
    }

    /// <summary>
    /// Stores the item as the cached selection and resets the cached hole index to -1 before firing
    /// the events, so handlers see the new selection. This row is marked selected, but other rows
    /// are not cleared here. The final event carries the item itself.
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        GameManager.gameManager.EquipSetStoneManager.CacheSelectEquip = m_Item;
        GameManager.gameManager.EquipSetStoneManager.CacheSelectHoleIndex = -1;

        CEventManager.Instance.FireEvent(EEventType.OnUpdateEquipSetStoneList);
        CEventManager.Instance.FireEvent(EEventType.OnChangeStonePackBtnState);
        CEventManager.Instance.FireEvent(EEventType.OnSelectEquipSetStone);

        m_IsSelect = true;

        if (!m_SelectObj.activeSelf)
        {
            m_SelectObj.SetActive(true);
        }

        CEventManager.Instance.FireEvent<CItem>(EEventType.OnSelectEquipSuitStone, m_Item);
    }

    /// <summary>
    /// Converts the widget's world position into the local space of the first UIRoot. It then
    /// shifts x and y by half the widget's width and height plus 3.5. The halving is integer
    /// division: a 101x80 widget at local (0,0) gives (53.5, 43.5). After showing the tip, it also
    /// performs the same selection as a click on this row.
    /// </summary>
    public void ShowEquipTips(GameObject vObj)
    {
        Vector3 tipsPos = UIRoot.list[0].transform.InverseTransformPoint(vObj.transform.position);
        tipsPos.x = tipsPos.x + vObj.GetComponent<UIWidget>().width / 2 + 3.5f;
        tipsPos.y = tipsPos.y + vObj.GetComponent<UIWidget>().height / 2 + 3.5f;
        PopTip.Instance.ToPopItemTips(m_Item, null, tipsPos, true, false, true);

        ItemBtnOnClick();
    }
}
