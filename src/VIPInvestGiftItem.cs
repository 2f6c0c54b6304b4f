/*
 * Drives one row of the VIP invest gift list. Awake binds the row's widgets from the attribute
 * list and hooks both buttons; VIPInvestUILogic then calls InitOpenState or InitNoOpenState to
 * fill gift icons, the day label and the status button, and later UpdateByGCMsg to recompute only
 * the status. Each status decision reads the shared VIPInvestData in PlayerDataPool: this row's
 * bit in InvestTags and its position against GetDayTags.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.LogicObj;
using Games.Item;
using Shark;

public class VIPInvestGiftItem : ComponentBase
{
    public GameObject m_GiftRoot;
    public UILabel m_ZhouQi;
    public GameObject m_GetBtn;
    public GameObject m_NoOpenBtn;
    public GameObject m_DoneBtn;
    public GameObject m_MissBtn;
    public GameObject m_TouZiTitle;

    public GameObject m_RedPoint;
    public GameObject m_GetEffect;

    /// <summary>
    /// Zero-based day index, set only by InitOpenState; it is the bit tested in InvestTags, the
    /// value compared with GetDayTags and the Index sent when claiming.
    /// </summary>
    private int m_Index;

    private VIPInvestData m_VIPInvestData
    {
        get { return GameManager.gameManager.PlayerDataPool.VIPInvestData; }
    }

    public override void Awake()
    {
        // Entries 0 to 8 must be, in order, gift root, day label, get, not-open, done and missed
        // buttons, title, red point and effect template, or the fields bind to the wrong objects.
        List<GameObject> vObjList = GetAttrList().m_lstGameObj;
        m_GiftRoot = vObjList[0];
        m_ZhouQi = vObjList[1].GetComponent<UILabel>();
        m_GetBtn = vObjList[2];
        m_NoOpenBtn = vObjList[3];
        m_DoneBtn = vObjList[4];
        m_MissBtn = vObjList[5];
        m_TouZiTitle = vObjList[6];
        m_RedPoint = vObjList[7];
        m_GetEffect = vObjList[8];

        UIEventListener.Get(m_GetBtn).onClick = GetBtnOnClick;
        UIEventListener.Get(m_NoOpenBtn).onClick = NoOpenBtnOnClick;
    }

    public void InitOpenState(Tab_VIPInvestReward vData, int nIndex)
    {
        m_Index = nIndex;

        UpdateGiftList(vData);

        int vZhouQi = m_VIPInvestData.GetZhouQi();
        // Day numbers show one-based, so row index 0 reads as day 1.
        m_ZhouQi.text = StrDictionary.GetSimpleString(1662459) + vZhouQi + StrDictionary.GetSimpleString(1662460) + (nIndex + 1) + StrDictionary.GetSimpleString(1662461);
        m_TouZiTitle.SetActive(false);

        m_RedPoint.SetActive(false);
        // A set bit shows only the done button; otherwise a row before GetDayTags shows the missed
        // button, the row equal to it shows the get button with the red point and a copy of the
        // effect, and later rows show not-open. With GetDayTags 2 and no bits set, rows 0 and 1
        // are missed, row 2 is claimable, rows 3 on are not open.
        if (!BitOperator.GetBitFlag(m_VIPInvestData.InvestTags, m_Index))
        {
            int cVIPInvestDayIndex = m_VIPInvestData.GetDayTags();
            if (m_Index < cVIPInvestDayIndex)
            {
                m_DoneBtn.SetActive(false);
                m_GetBtn.SetActive(false);
                m_NoOpenBtn.SetActive(false);
                m_MissBtn.SetActive(true);
            }
            else if (m_Index == cVIPInvestDayIndex)
            {
                m_DoneBtn.SetActive(false);
                m_MissBtn.SetActive(false);

                m_GetBtn.SetActive(true);
                m_NoOpenBtn.SetActive(false);

                m_RedPoint.SetActive(true);
                NGUITools.AddChild(m_RedPoint, m_GetEffect);
            }
            else if (m_Index > cVIPInvestDayIndex)
            {
                m_DoneBtn.SetActive(false);
                m_MissBtn.SetActive(false);

                m_GetBtn.SetActive(false);
                m_NoOpenBtn.SetActive(true);
            }
        }
        else
        {
            m_MissBtn.SetActive(false);

            m_GetBtn.SetActive(false);
            m_NoOpenBtn.SetActive(false);
            m_DoneBtn.SetActive(true);
        }
    }

    public void InitNoOpenState(Tab_VIPInvestReward vData, int nIndex)
    {
        UpdateGiftList(vData);
        // Unlike InitOpenState, this shows the title and leaves m_Index, m_MissBtn and m_RedPoint
        // as they are.
        m_ZhouQi.text = StrDictionary.GetSimpleString(1662462) + (nIndex + 1) + StrDictionary.GetSimpleString(1662461);
        m_TouZiTitle.SetActive(true);
        m_GetBtn.SetActive(false);
        m_NoOpenBtn.SetActive(true);
        m_DoneBtn.SetActive(false);
    }

    /// <summary>
    /// Repeats the status rules of InitOpenState without touching icons or label, so it relies on
    /// m_Index set there earlier.
    /// </summary>
    public void UpdateByGCMsg()
    {
        m_RedPoint.SetActive(false);
        if (!BitOperator.GetBitFlag(m_VIPInvestData.InvestTags, m_Index))
        {
            int cVIPInvestDayIndex = m_VIPInvestData.GetDayTags();
            if (m_Index < cVIPInvestDayIndex)
            {
                m_GetBtn.SetActive(false);
                m_NoOpenBtn.SetActive(false);
                m_DoneBtn.SetActive(false);
                m_MissBtn.SetActive(true);
            }
            else if (m_Index == cVIPInvestDayIndex)
            {
                m_MissBtn.SetActive(false);

                m_GetBtn.SetActive(true);
                m_NoOpenBtn.SetActive(false);
                m_DoneBtn.SetActive(false);

                m_RedPoint.SetActive(true);
                NGUITools.AddChild(m_RedPoint, m_GetEffect);
            }
            else if (m_Index > cVIPInvestDayIndex)
            {
                m_GetBtn.SetActive(false);
                m_NoOpenBtn.SetActive(true);
                m_DoneBtn.SetActive(false);
                m_MissBtn.SetActive(false);
            }
        }
        else
        {
            m_MissBtn.SetActive(false);

            m_GetBtn.SetActive(false);
            m_NoOpenBtn.SetActive(false);
            m_DoneBtn.SetActive(true);
        }
    }

    private void UpdateGiftList(Tab_VIPInvestReward vData)
    {
        if (m_GiftRoot == null)
        {
            return;
        }
        // Slots are filled only when the gift id count equals the number of children under
        // m_GiftRoot; on a mismatch every slot keeps its prior content. GiftNumList is read at the
        // same index, so it needs at least as many entries.
        if (vData.GiftIDList.Count == m_GiftRoot.transform.childCount)
        {
            for (int i = 0; i < vData.GiftIDList.Count; ++ i)
            {
                int itemId = vData.GiftIDList[i];
                // An id of -1 hides its slot; item classes outside the listed cases leave the slot
                // as it is.
                if (itemId != -1)
                {
                    EItemClass itemClass = ItemTool.GetItemClass(itemId);
                    switch(itemClass)
                    {
                        case EItemClass.ItemClassShenShou:
                            // ShenShou-class gifts get a ShenShouItemCtrl set by id alone, without
                            // a count; the other listed classes get a UIItemCtrl showing a bound
                            // CItem with the configured count and no get-way link.
                            ShenShouItemCtrl cShenShouItemCtrl = this.CheckAndAddComp<ShenShouItemCtrl>(m_GiftRoot.transform.GetChild(i).gameObject, true);
                            cShenShouItemCtrl.SetItem(itemId);
                            break;
                        case EItemClass.ItemClassEquip:
                        case EItemClass.ItemClassProp:
                        case EItemClass.ItemClassHole:
                        case EItemClass.ItemClassStone:
                        case EItemClass.ItemClassTask:
                        case EItemClass.ItemClassVipCard:
                        case EItemClass.ItemClassDecompound:
                            UIItemCtrl cItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_GiftRoot.transform.GetChild(i).gameObject, true);
                            CItem newItem = new CItem();
                            newItem.ItemId = itemId;
                            newItem.ItemCount = vData.GiftNumList[i];
                            newItem.ItemShowGetPath = false;
                            newItem.BindFlag = true;
                            cItemCtrl.ChangeItem(newItem);
                            cItemCtrl.SetShowGetWay(false);
                            break;
                    }
                }
                else
                {
                    m_GiftRoot.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 领取礼包按钮点击
    /// </summary>
    /// <param name="vObj"></param>
    public void GetBtnOnClick(GameObject vObj)
    {
        // Without an active investment nothing happens; otherwise OptType 1 goes out with this
        // row's index and no UI changes here, as rows refresh when VIPInvestUILogic receives
        // Event_VIPInvestGet.
        if (m_VIPInvestData.IsHaveVIPInvest())
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundType.COMMON);
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_VIPInvest_Ask cMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_VIPInvest_Ask();
            cMsg.OptType = 1;
            cMsg.Index = m_Index;
            NetworkSystem.Instance.SendMessage(cMsg);
        }
    }

    /// <summary>
    /// 未开放的礼包点击
    /// </summary>
    /// <param name="vObj"></param>
    public void NoOpenBtnOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundType.COMMON);
        // The sound plays on every click; with an investment and the bit unset, earlier and later
        // rows get different tips and the current row none, and without an investment a third tip
        // shows.
        if (m_VIPInvestData.IsHaveVIPInvest())
        {
            if (!BitOperator.GetBitFlag(m_VIPInvestData.InvestTags, m_Index))
            {
                int cVIPInvestDayIndex = m_VIPInvestData.GetDayTags();
                if (m_Index < cVIPInvestDayIndex)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662463));
                }
                else if (m_Index > cVIPInvestDayIndex)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662464));
                }
            }
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662465));
        }
    }

}
