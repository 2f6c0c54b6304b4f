/*
 * Shows one Tab_PeiShiCompoundBase row as a selectable cell. Awake binds the lock, selection, item
 * icon, name, exp and equipped widgets from fixed AttributeList indices. InitItem fills them from
 * a row and an owned flag. A click plays a sound and broadcasts the row through CEventManager. The
 * equipped marker compares the row with the player's current head or chat item, chosen by the
 * hundreds digit of Type.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

using Games.Item;
using Games.Mission;

using Object = UnityEngine.Object;


public class PeiShiItem : ComponentBase
{
    /// <summary>
    /// Returns -1 until InitItem has supplied a row.
    /// </summary>
    public int ID
    {
        get
        {
            if (m_Data != null)
                return m_Data.ID;
            return -1;
        }
    }

    private GameObject m_LockObj;
    private GameObject m_Select;
    private UIItemCtrl m_ItemCtrl;
    private GameObject m_ItemCtrlGo;
    private UILabel m_PeiShiName;
    private UILabel m_AvatarExp;
    private GameObject m_Equiped;

    private Tab_PeiShiCompoundBase m_Data = null;
    private bool m_bIsHave = false;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        m_bIsHave = false;
        // Reads m_lstGameObj indices 0–7 by position, with 6 and 7 being the quality-effect and
        // title prefabs; the cell's own click handler goes on m_lstUIButton[0].
        AttributeList attrList = (AttributeList)rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObject = attrList.m_lstGameObj;
        m_LockObj = lstGameObject[0];
        m_Select = lstGameObject[1];
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObject[2]);
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));
        m_ItemCtrl.SetQualityEffect(lstGameObject[6]);
        m_ItemCtrl.SetItemTitle(lstGameObject[7]);
        m_PeiShiName = lstGameObject[3].GetComponent<UILabel>();
        m_AvatarExp = lstGameObject[4].GetComponent<UILabel>();
        m_Equiped = lstGameObject[5];
        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
    }

    public void InitItem(Tab_PeiShiCompoundBase vData, bool bIsHave)
    {
        m_Data = vData;
        m_bIsHave = bIsHave;

        SetSelectFalse();

        if (m_bIsHave)
        {
            m_LockObj.SetActive(false);
        }
        else
        {
            m_LockObj.SetActive(true);
        }
        // The icon offers the get-path view whether or not the item is owned.
        CItem citem = new CItem();
        citem.ItemId = vData.ID;
        citem.ItemShowGetPath = true;
        m_ItemCtrl.ChangeItem(citem);
        m_ItemCtrl.SetShowGetWay(true);
        m_ItemCtrl.m_ShowGetPath = true;

        m_PeiShiName.text = vData.Name;
        m_AvatarExp.text = vData.AvatarExp.ToString();
        UpdateEquiped();
        // The cell becomes visible only after it has been filled.
        rootObj.SetActive(true);
    }

    public void UpdateEquiped()
    {
        m_Equiped.SetActive(false);

        if (m_Data != null)
        {
            // Type / 100 picks the slot. For example, Type 105 gives 1 and compares the head id,
            // and Type 203 gives 2 and compares the chat id. Any other quotient leaves the marker
            // off.
            switch (m_Data.Type / 100)
            {
                case 1:
                    if (GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID == m_Data.ID)
                    {
                        m_Equiped.SetActive(true);
                    }
                    break;
                case 2:
                    if (GameManager.gameManager.PlayerDataPool.PeiShiData.CurChatPeiShiID == m_Data.ID)
                    {
                        m_Equiped.SetActive(true);
                    }
                    break;
            }
        }
    }

    public void SetSelectFalse()
    {
        if (m_Select != null)
        {
            m_Select.SetActive(false);
        }
    }

    public void SetSelectTrue()
    {
        if (m_Select != null)
        {
            m_Select.SetActive(true);
        }
    }

    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        // A cell without a row only plays the sound.
        if (m_Data == null)
        {
            return;
        }
        // Shows the tab and marks this cell as selected before PeiShiSelectItem carries the row to
        // listeners.
        CEventManager.Instance.FireEvent(EEventType.PeiShiTabShow);
        SetSelectTrue();
        CEventManager.Instance.FireEvent<Tab_PeiShiCompoundBase>(EEventType.PeiShiSelectItem, m_Data);

    }

    public override void Dispose()
    {
        m_LockObj = null;
        m_Select = null;
        m_ItemCtrl = null;
        m_ItemCtrlGo = null;
        m_PeiShiName = null;
        m_AvatarExp = null;
        m_Equiped = null;
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(rootObj.GetComponent<UIButton>());
    }
}
