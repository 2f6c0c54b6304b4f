/*
 * Row in the auction deal record list. SetDealItemInfo picks one of three item controls by the
 * item's class and builds a display item from the record. It then fills the name, price and count,
 * plus a countdown shown while the record is in the Ready state. Awake binds every control from
 * the AttributeList before any record is set, and Dispose drops the references.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;
using Games.GlobeDefine;
using Vector3 = UnityEngine.Vector3;
using Time = UnityEngine.Time;

public class DealItem : ComponentBase
{
    //控件
    JieYuanItemCtrl m_ItemCtrl_JieYuan = null;          //结缘道具
    BenYuanItemCtrl m_ItemCtrl_BenYuan = null;          //本源道具
    UIItemCtrl m_ItemCtrl = null;                       //非本源非结缘道具
    UILabel m_ItemName = null;
    UILabel m_PriceLabel = null;
    UILabel m_LimitLabel = null;
    UILabel m_CDTimeLabel = null;
    GameObject m_TimeObj = null;

    #region Inspector
    public override void Awake()
    {
        InitInspector();
    }

    void InitInspector()
    {
        // Slots 0 to 9 are read, so the list needs ten objects: 0 to 2 are item controls, 3 to 6
        // labels, 7 the timer group, and 8 and 9 the quality effect and title of m_ItemCtrl.
        List<GameObject> vGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;

        //结缘道具
        m_ItemCtrl_JieYuan = CheckAndAddComp<JieYuanItemCtrl>(vGameObj[0], true, null);
        //本源道具
        m_ItemCtrl_BenYuan = CheckAndAddComp<BenYuanItemCtrl>(vGameObj[1], true, null);
        //道具图标
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(vGameObj[2], true, null);

        if (m_ItemCtrl == null)
        {
            m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(vGameObj[2], true, null);
        }
        m_ItemCtrl.SetQualityEffect(vGameObj[8]);
        m_ItemCtrl.SetItemTitle(vGameObj[9]);
        m_ItemName = vGameObj[3].GetComponent<UILabel>();
        m_PriceLabel = vGameObj[4].GetComponent<UILabel>();

        m_LimitLabel = vGameObj[5].GetComponent<UILabel>();
        m_CDTimeLabel = vGameObj[6].GetComponent<UILabel>();

        m_TimeObj = vGameObj[7];
    }

    #endregion

    #region 识别、名字、价格

    public void SetDealItemInfo(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionDealRecord nData)
    {
        // All three item controls are hidden first, so a reused row never keeps showing the
        // control from a previous record.
        m_ItemCtrl_BenYuan.rootObj.SetActive(false);
        m_ItemCtrl.rootObj.SetActive(false);
        m_ItemCtrl_JieYuan.rootObj.SetActive(false);

        int vItemId = nData.ItemId;
        EItemClass vItemClass = ItemTool.GetItemClass(vItemId);
        // Relies on EItemClass ordering: every class below YuanBao is shown as a common item
        // through UIItemCtrl.
        if ((int)vItemClass < (int)EItemClass.YuanBao)
        {
            Tab_CommonItem vTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(vItemId);
            CItem vItem = new CItem();
            vItem.ItemId = vTab.Id;
            // The display item is built locally from the record's id, count and StartCount, not
            // taken from a bag.
            vItem.ItemGuid = 1;
            vItem.ItemCount = nData.Count;
            vItem.StartCount = nData.StartCount;
            m_ItemCtrl.rootObj.SetActive(true);
            m_ItemCtrl.ChangeItem(vItem);

            m_ItemName.text = vTab.Name;
        }
        else if (vItemClass == EItemClass.BenYuanItem)
        {
            Tab_BenYuanItemBase vTab = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vItemId);

            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vItem = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit();
            vItem.Id = vItemId;
            // Shown at level 0, with the record's StartCount used as its star count.
            vItem.Level = 0;
            vItem.StarCount = nData.StartCount;
            m_ItemCtrl_BenYuan.rootObj.SetActive(true);
            m_ItemCtrl_BenYuan.ChangeItem(vItem);


            m_ItemName.text = vTab.Name;
        }
        else if (vItemClass == EItemClass.JieYuanItem)
        {
            Tab_JieYuanBase vTab = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(vItemId);
            // A JieYuan item with no table row leaves all three controls hidden, and the name
            // label keeps its previous text.
            if (vTab != null)
            {
                m_ItemCtrl_JieYuan.rootObj.SetActive(true);
                m_ItemCtrl_JieYuan.ChangeItem(vItemId);
                m_ItemName.text = vTab.Name;
            }
        }

        m_PriceLabel.text = nData.Price.ToString();

        // The count label appears only for two or more items; a single item hides it.
        if (nData.Count > 1)
        {
            if (!m_LimitLabel.gameObject.activeSelf)
            {
                m_LimitLabel.gameObject.SetActive(true);
            }
            m_LimitLabel.text = nData.Count.ToString();
        }
        else
        {
            if (m_LimitLabel.gameObject.activeSelf)
            {
                m_LimitLabel.gameObject.SetActive(false);
            }
        }

        if (nData.State == (int)DealItemState.Ready)
        {
            if (!m_TimeObj.activeSelf)
            {
                m_TimeObj.SetActive(true);
            }

            // Remaining review time in milliseconds: the start time plus
            // AuctionManager.ItemReviewTime minus the current server time. At zero or below, the
            // timer group is hidden instead.
            long vTime = nData.BeginTime + GameManager.gameManager.AuctionManager.ItemReviewTime - ServerTimeHelper.CurServerTime;
            if (vTime > 0)
            {
                // The milliseconds become ticks counted from DateTime's zero point, so Hour and
                // Minute are the hour and minute parts of the remaining duration; for example,
                // 5,400,000 ms shows as "01:30".
                DateTime vDateTime = new System.DateTime(vTime * TimeSpan.TicksPerMillisecond);
                m_CDTimeLabel.text = FormatTime(vDateTime.Hour) + ":" + FormatTime(vDateTime.Minute);
            }
            else
            {
                m_TimeObj.SetActive(false);
            }
        }
        else
        {
            if (m_TimeObj.activeSelf)
            {
                m_TimeObj.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pads to two digits: 7 gives "07" and 12 gives "12".
    /// </summary>
    string FormatTime(int vTime)
    {
        if (vTime >= 10)
        {
            return vTime.ToString();
        }
        else
        {
            return "0" + vTime;
        }
    }
    #endregion

    public override void Dispose()
    {
        base.Dispose();

        m_ItemCtrl_JieYuan = null;
        m_ItemCtrl_BenYuan = null;
        m_ItemCtrl = null;
        m_ItemName = null;
        m_PriceLabel = null;
        m_LimitLabel = null;
        m_CDTimeLabel = null;
        m_TimeObj = null;
    }
}
