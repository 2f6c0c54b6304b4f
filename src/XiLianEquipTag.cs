/*
 * Shows one equipment slot for XiLian. Init reads its widgets from the AttributeList by index,
 * then sorts the slot into a state from the item, a per-slot unlock bit and the player's level,
 * and turns on the matching state object. nState drives the click handler: states 1 and 4 fire
 * UI_GetSelectEquip, state 2 sends the unlock request, and any other value shows the level needed.
 * UpdateRedPoint lights the dot from item counts and free-use data, but only while the can-open,
 * locked and no-equip objects are all inactive.
 */
using UnityEngine;
using Games.Item;
using Shark;
using System.Collections.Generic;
using Games.GlobeDefine;
using System;

/// <summary>
/// 洗练装备ItemLogic, 现在直接在填充界面完成了
/// </summary>
public class XiLianEquipTag : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;
    public GameObject m_Open;
    public GameObject m_CanOpen;
    public GameObject m_NoOpen;
    public GameObject m_NoEquip;


    public GameObject m_Active;
    public GameObject m_UnActive;


    public UILabel m_ItemName;
    public UILabel m_ItemState;

    public GameObject m_Effect;
    public GameObject RedPoint;
    public GameObject m_MySelf;
    public int nStarNum;
    public CItem vEquipItem;
    private bool bMark = false;
    /// <summary>
    /// Init sets this to 1, 2, 3 or 4, where 4 means an empty slot; the click handler and
    /// UpdateRedPoint read it. If Init returns early on a missing table row, the old value is kept.
    /// </summary>
    public int nState;
    public int EquipPoint;
    public int nIndex;
    //名字颜色
    private const string NameLabelColor = "[1C2832FF]";

    /// <summary>
    /// Reads thirteen objects from the AttributeList by fixed index, with 12 as the quality effect,
    /// and reattaches click listeners on every call. A null item takes the empty-slot path.
    /// Otherwise the unlock level comes from the function table row nEquipPoint + 71; if that row
    /// is missing, Init stops before vEquipItem and nState change.
    /// </summary>
    public void Init(CItem vItem, int nEquipPoint, int StarNum, int Index)
    {
        List<GameObject> vobjgos = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(vobjgos[0]);
        m_ItemCtrl.SetQualityEffect(vobjgos[12]);
        m_Open = vobjgos[1];
        m_CanOpen = vobjgos[2];
        m_NoOpen = vobjgos[3];
        m_NoEquip = vobjgos[4];
        m_Active = vobjgos[5];
        m_UnActive = vobjgos[6];
        m_ItemName = vobjgos[7].GetComponent<UILabel>();
        m_ItemState = vobjgos[8].GetComponent<UILabel>();
        m_Effect = vobjgos[9];
        RedPoint = vobjgos[10];
        m_MySelf = vobjgos[11];
        UIEventListener.Get(m_MySelf).onClick = OnClickSelectEquip;
        UIEventListener.Get(m_ItemCtrl.rootTransform.gameObject).onClick = OnClickItem;
        nIndex = Index;

        RedPoint.SetActive(false);
        EquipPoint = nEquipPoint;
        nStarNum = StarNum;
        // Both bracelet slots share one name string. A slot with no case leaves the name empty
        // inside string 9123.
        if (vItem == null)
        {
            nState = 4;
            m_Open.SetActive(false);
            m_CanOpen.SetActive(false);
            m_NoOpen.SetActive(false);
            m_NoEquip.SetActive(true);
            string strEquipName = "";
            switch (nEquipPoint)
            {
                case (int)EnumEquipSlot.SLOT_HEAD:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662406}");
                    break;
                case (int)EnumEquipSlot.SLOT_SHOULDER:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662407}");
                    break;
                case (int)EnumEquipSlot.SLOT_GLOVE:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662408}");
                    break;
                case (int)EnumEquipSlot.SLOT_POSITION:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662409}");
                    break;
                case (int)EnumEquipSlot.SLOT_WAIST:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662410}");
                    break;
                case (int)EnumEquipSlot.SLOT_LEG:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662411}");
                    break;
                case (int)EnumEquipSlot.SLOT_BOOT:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662412}");
                    break;
                case (int)EnumEquipSlot.SLOT_AMULET:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1662413}");
                    break;
                case (int)EnumEquipSlot.SLOT_BRACELET_1:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1669134}");
                    break;
                case (int)EnumEquipSlot.SLOT_BRACELET_2:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1669134}");
                    break;
                case (int)EnumEquipSlot.SLOT_RING:
                    strEquipName = StrDictionary.GetClientDictionaryString("#{1669145}");
                    break;
            }
            m_ItemName.text = StrDictionary.GetClientDictionaryString("#{9123}", strEquipName);
            m_ItemState.text = StrDictionary.GetClientDictionaryString("#{9120}");
            return;
        }
        Tab_FunctionBase vItemData = DataInstance<Tab_FunctionBase>.Instance.GetDataById(nEquipPoint + 71);
        if (vItemData == null)
        {
            return;
        }
        vEquipItem = vItem;
        // Unlockable means the row's UnlockParam is at or below the player level; UnlockParam 40
        // with level 45 gives true.
        bool bCanOpen = vItemData.UnlockParam <= GameManager.gameManager.PlayerDataPool.AttrData.Level;

        // This bit takes priority: an opened slot ignores the level check entirely.
        bool bIsUnlock = BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)787), nEquipPoint);//first param = 洗练状态的id,第二个参数为装备位置
        m_ItemName.text = NameLabelColor + vItem.GetCommonItemTab.Name;
        if (bIsUnlock)
        {
            //0 锁定 1 开启 2 可开启 3 不可开启
            nState = 1;
            m_Open.SetActive(true);
            m_CanOpen.SetActive(false);
            m_NoOpen.SetActive(false);
            m_NoEquip.SetActive(false);
            m_ItemCtrl.ChangeItem(vItem);
            UpdateRedPoint();

            // Counts this slot's filled entries in EquipXiLianAttrAndValue, read with a stride of
            // 11 from the slot index; -1 marks an empty entry. Slot 2 in a 44-entry list checks
            // indexes 2, 13, 24 and 35.
            int t = 0;
            for (int i = EquipPoint; i < GameManager.Instance.PlayerDataPool.EquipXiLianAttrAndValue.Count; i += 11)
            {
                if (GameManager.Instance.PlayerDataPool.EquipXiLianAttrAndValue[i] != -1)
                    t++;
            }
            m_ItemState.text = StrDictionary.GetClientDictionaryString("#{9108}", t);
            return;
        }

        if (bCanOpen)
        {
            nState = 2;
            // The state objects are switched off before UpdateRedPoint runs, so a stale state from
            // an earlier Init cannot make it return early. Its nState == 2 test then lights the dot.
            m_Open.SetActive(false);
            m_CanOpen.SetActive(false);
            m_NoOpen.SetActive(false);
            m_NoEquip.SetActive(false);
            UpdateRedPoint();
            m_CanOpen.SetActive(true);
            m_ItemState.text = StrDictionary.GetClientDictionaryString("#{9102}");
            return;
        }

        // Falls here only when the slot is neither opened nor within level. The needed level is
        // shown in string 9119.
        nState = 3;
        m_Open.SetActive(false);
        m_CanOpen.SetActive(false);
        m_NoOpen.SetActive(true);
        m_NoEquip.SetActive(false);
        m_ItemState.text = StrDictionary.GetClientDictionaryString("#{9119}", vItemData.UnlockParam);
    }

    /// <summary>
    /// Anchors the tip at the top-right of the ItemQuality child. Its world position is converted
    /// into the first UIRoot's space, then half the sprite width is added to x, and half its height
    /// plus 3.5 to y. An 80x80 sprite at (100, 50) gives (140, 93.5).
    /// </summary>
    public void OnClickItem(GameObject go)
    {
        go = go.transform.Find("ItemQuality").gameObject;
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSound.UI_Sound_Button_1);
        Vector3 vPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        vPos.x += go.GetComponent<UISprite>().width / 2;
        vPos.y += go.GetComponent<UISprite>().height / 2 +3.5f;
        PopTip.Instance.ToPopItemTips(vEquipItem, null, vPos);
    }

    /// <summary>
    /// Uses the row at EquipPoint + 71 again to report the unlock level; no tip shows if the row is
    /// missing.
    /// </summary>
    public void OnClickLock()
    {
        Tab_FunctionBase vItemData = DataInstance<Tab_FunctionBase>.Instance.GetDataById(EquipPoint + 71);
        if (vItemData != null)
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{9111}", vItemData.UnlockParam));
    }

    /// <summary>
    /// Sends only the slot index as OpenPoint. Nothing changes locally, so nState stays 2 until
    /// Init runs again.
    /// </summary>
    public void OnClickCanUnLock()//发送开启洗练请求
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenEquipXiLian_Ask temp = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenEquipXiLian_Ask();
        temp.OpenPoint = EquipPoint;
        NetworkSystem.Instance.SendMessage(temp);
    }

    /// <summary>
    /// State 3, and any value other than 1, 2 or 4, falls through to the lock tip.
    /// </summary>
    public void OnClickSelectEquip(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EnumSound.UI_Sound_Button_1);
        if (nState == 1 || nState == 4)
        {
            CEventManager.Instance.FireEvent<int, int>(EEventType.UI_GetSelectEquip, EquipPoint, nState);
            return;
        }
        else if (nState == 2)
        {
            OnClickCanUnLock();
            return;
        }
        OnClickLock();
    }

    public void SelectEquip()
    {
        //通知选中一栏装备洗练
        CEventManager.Instance.FireEvent<int, int>(EEventType.UI_GetSelectEquip, EquipPoint, nState);
    }

    /// <summary>
    /// SetActive and SetUnActive switch the two highlight objects as an exclusive pair.
    /// </summary>
    public void SetActive()
    {
        m_Active.SetActive(true);
        m_UnActive.SetActive(false);
    }


    public void SetUnActive()
    {
        m_Active.SetActive(false);
        m_UnActive.SetActive(true);
    }


    public void SetOpenEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xilian_NEW_04", m_Effect, 0, "BG_FirstEffect", 1000);
    }

    /// <summary>
    /// Leaves the dot as it is, rather than hiding it, when any of the three non-open state objects
    /// is active.
    /// </summary>
    public void UpdateRedPoint()
    {
        if (m_CanOpen.activeSelf || m_NoOpen.activeSelf || m_NoEquip.activeSelf)
        {
            return;
        }
        int bItemType = 0;//可洗练属性数量
        // Counts the set bits among the low four of the slot's mission data 788 + EquipPoint; the
        // count 0 to 4 selects the Tab_EquipRecast row. A flag of binary 1010 gives 2.
        int SneakFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(788 + EquipPoint));//窥探属性
        for (int i = 0; i < 4; i++)
        {
            if (BitOperator.GetBitFlag(SneakFlag, i))
                bItemType++;
        }
        Tab_EquipRecast temp = DataInstance<Tab_EquipRecast>.Instance.GetDataById(bItemType);//洗练需要的道具数量
        if (temp != null)
        {
            // The dot lights when the backpack holds enough of the row's required item, when the
            // last two decimal digits of mission data 798 are non-zero, or when the slot is
            // unlockable. A missing row leaves the dot unchanged.
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(temp.MustItemId) >= temp.MustItemNum || (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)798) % 100) > 0 || nState == 2)
                RedPoint.SetActive(true);
            else
            {
                // Mission data 798 keeps a stored value above the last two digits and a count in
                // them, so 1234 splits into 12 and 34. This path is reached only when the stored
                // count is 0, so the dot lights only when CheckRefreshTime returns something other
                // than the stored upper part, which sets the count to 3.
                int CountsAndTimeData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)798);//免费次数
                int nTempCounts = TimeCheckHelp.CheckRefreshTime(CountsAndTimeData / 100, ERefreshType.Day);
                int nCounts = 0;
                if (CountsAndTimeData / 100 != nTempCounts)
                {
                    nCounts = 3;
                }
                else
                    nCounts = CountsAndTimeData % 100;
                if (nCounts > 0)
                    RedPoint.SetActive(true);
                else
                    RedPoint.SetActive(false);
            }
        }
    }
}
