/*
 * Runs a sell-confirmation panel that lists items, lets the player drop some, and sends the rest
 * to the server. Awake registers for the tip show and hide events. While the panel with this
 * object's name is shown, it listens for InitTipSellItem, which appends the sorted items to
 * m_CacheList and rebuilds the grid and total. Tapping an item removes it from the cache and
 * recomputes the total, the sell button sends the guids still cached, and the close, sell and
 * go-to-settings buttons all close through UIManager.
 */
using UnityEngine;
using System.Collections;
using Shark;
using Games.Item;
using System;
using System.Collections.Generic;
using static Shark.GC_DispatchEventList;

public class TipSellItemUILogic : ComponentBase
{
    private GameObject m_SellItemObj;
    private UIScrollView m_SellScrollView;
    private UIGrid m_SellGrid;
    private UILabel m_SellPrice;
    /// <summary>
    /// Number of grid slots built; slots past the cached item count stay empty, and cached items
    /// past this count get no slot.
    /// </summary>
    private int TOTAL_COUNT;
    private int m_nSellPrice;
    private List<CItem> m_CacheList;

    /// <summary>
    /// Objects whose remove tween is running, in tap order; RecyeleItem hides them from the front.
    /// </summary>
    Queue<GameObject> mTweenGoCache;
    private void InitAttr()
    {
        m_CacheList = new List<CItem>();
        m_nSellPrice = 0;
        TOTAL_COUNT = 48;
        mTweenGoCache = new Queue<GameObject>();
    }
    private void InitInspector()
    {
        AttributeList vAttrList = GetAttrList();
        List<GameObject> vGOList = vAttrList.m_lstGameObj;
        List<UILabel> vLabelList = vAttrList.m_lstLabel;
        List<UIButton> vButtonList = vAttrList.m_lstUIButton;

        m_SellItemObj = vGOList[0];
        m_SellScrollView = vGOList[1].GetComponent<UIScrollView>();
        m_SellGrid = vGOList[2].GetComponent<UIGrid>();
        m_SellPrice = vLabelList[0];

        vButtonList[0].onClick.Clear();
        vButtonList[1].onClick.Clear();
        vButtonList[2].onClick.Clear();

        vButtonList[0].onClick.Add(new EventDelegate(GotoSetUIBtnOnClick));
        vButtonList[1].onClick.Add(new EventDelegate(SellBtnOnClick));
        vButtonList[2].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }
    /// <summary>
    /// HandleOnEnable is called once directly so the InitTipSellItem listener exists for the first
    /// showing, before any refresh event arrives.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.AfterTipRefreshView, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.BeforeTipHideView, HandleOnDisable);
    }
    /// <summary>
    /// Show and hide events carry a name; events whose name fails IsEqualObjName for this object
    /// are ignored.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<List<CItem>>(EEventType.InitTipSellItem, InitTipSellItem);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<List<CItem>>(EEventType.InitTipSellItem, InitTipSellItem);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AfterTipRefreshView, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.BeforeTipHideView, HandleOnDisable);
    }
    /// <summary>
    /// Slot children are found by the name "Item". Each filled slot's Item child gets a UIItemCtrl
    /// and a click handler that passes that child to CancelItem.
    /// </summary>
    private void InitTipSellItem(List<CItem> vList)
    {
        SellItemCompare vSort = new SellItemCompare();
        // Only the incoming batch is sorted before it is appended, so the cache holds each batch
        // sorted in turn.
        vList.Sort(vSort);
        m_CacheList.AddRange(vList);

        NGUITools.DestroyChildren(m_SellGrid.transform);
        int listCount = m_CacheList.Count;
        m_nSellPrice = 0;
        for (int i = 0; i < TOTAL_COUNT; i++)
        {
            GameObject vObj = NGUITools.AddChild(m_SellGrid.gameObject, m_SellItemObj);
            if (i < listCount)
            {
                CItem vItem = m_CacheList[i];
                CheckAndAddComp<UIItemCtrl>(vObj.transform.Find("Item").gameObject).ChangeItem(vItem);
                UIEventListener.Get(vObj.transform.Find("Item").gameObject).onClick = CancelItem;
            }
        }
        // The total is rebuilt from zero over the whole cache, including items past TOTAL_COUNT, as
        // CancelItem does.
        for (int i = 0; i < listCount; i++)
        {
            m_nSellPrice += m_CacheList[i].GetCommonItemTab.SellPrice;
        }
        UpdateSellPrice();

        m_SellGrid.Reposition();
        m_SellScrollView.ResetPosition();
    }

    public void CancelItem(GameObject vObj)
    {
        UIItemCtrl vItemCtrl = CheckAndAddComp<UIItemCtrl>(vObj);
        TweenScale vTS = vObj.GetComponent<TweenScale>();
        if (vTS == null)
        {
            vTS = vObj.AddComponent<TweenScale>();
        }
        // Clearing the click handler makes a second tap on the same slot do nothing while it
        // animates out.
        UIEventListener.Get(vObj).onClick = null;
        
        mTweenGoCache.Enqueue(vObj);
        vTS.SetOnFinished(RecyeleItem);
        vTS.enabled = true;
        vItemCtrl.SetSelect(true);
        // vItemCtrl.Item is the item this slot was given in InitTipSellItem. The total is then
        // rebuilt from the remaining cache: prices 30, 50 and 20 with the 50 removed give 50.
        m_CacheList.Remove(vItemCtrl.Item);

        int price = 0;
        for (int i = 0; i < m_CacheList.Count; i++)
        {
            price += m_CacheList[i].GetCommonItemTab.SellPrice;
        }
        m_nSellPrice = price;
        UpdateSellPrice();
    }

    /// <summary>
    /// Called when a tween finishes; it hides the oldest queued object, and a null entry is skipped
    /// after being dequeued.
    /// </summary>
    public void RecyeleItem()
    {
        if (mTweenGoCache != null && mTweenGoCache.Count > 0)
        {
            GameObject go = mTweenGoCache.Dequeue();
            if (go != null)
            {
                go.SetActive(false);
            }
        }
    }
    private void UpdateSellPrice()
    {
        m_SellPrice.text = m_nSellPrice.ToString();
    }
    public void GotoSetUIBtnOnClick()
    {
        CloseUIBtnOnClick();
        UIManager.ShowUI(UIInfo.SetUI, (bool bSync, object[] vParams) => { CEventManager.Instance.FireEvent(EEventType.OpenBagSetEquipPage); });
    }
    public void SellBtnOnClick()
    {
        // An empty cache sends nothing and leaves the panel open.
        if (m_CacheList.Count == 0)
        {
            return;
        }

        List<long> vGuidList = new List<long>();
        for (int i = 0; i < m_CacheList.Count; i++)
        {
            vGuidList.Add(m_CacheList[i].ItemGuid);
        }

        CG_ShopSell_Ask msg = new CG_ShopSell_Ask();
        msg.Type = 1;
        msg.ItemGuids.AddRange(vGuidList);

        NetworkSystem.Instance.SendMessage(msg);

        CloseUIBtnOnClick();
    }
    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.TipSellItem);
    }

    /// <summary>
    /// Orders by quality ascending, then by the equip table's Component ascending, using
    /// subtraction: qualities 2 and 3 give -1, so the quality-2 item comes first.
    /// </summary>
    public class SellItemCompare : IComparer<CItem>
    {
        public int Compare(CItem x, CItem y)
        {
            if (x.GetQuality() == y.GetQuality())
            {
                return x.GetEquipAttrTab.Component - y.GetEquipAttrTab.Component;
            }
            else
            {
                return x.GetQuality() - y.GetQuality();
            }
        }
    }
}
