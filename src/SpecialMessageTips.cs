/*
 * Shows special tips through a pool of widgets taken from the children of the List transform, and
 * listens for OPEN_SPECIAL_TIP from Awake until Dispose. A request whose type is already on screen
 * goes to that tip. Otherwise it takes a free widget, and when none is free it waits in a queue
 * that keeps one entry per type. Each widget calls RecycleItem when it expires, which frees its
 * slot and at once shows the oldest waiting request.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;

/**
 *特殊的提示  
 * 
 *  每次处理最多3个
 * 
 * 
 * **/ 


public class SpecialMessageTips : ComponentBase
{
    private List<SpecialTipItem> m_UsingList = new List<SpecialTipItem>();

    private Queue<SpecialTipItem> m_AvailableQueue = new Queue<SpecialTipItem>();

    private Queue<WaitItem> m_WaitQueue = new Queue<WaitItem>();

    /// <summary>
    /// Searches the wait queue for the same tip type and, on a match, overwrites that entry's
    /// parameters with the newer ones, so a waiting type keeps only its latest text.
    /// </summary>
    private bool IsContains(ESpecialMessageTipType eType,string vParams)
    {
        foreach (var item in m_WaitQueue)
        {
            if (item.TipType == eType)
            {
                item.Params = vParams;
                return true;
            }
        }
        return false;
    }


    public override void Awake()
    {
        m_AvailableQueue = new Queue<SpecialTipItem>();
        Transform root = rootTransform.Find("List");
        for (int i = 0; i < root.childCount; ++i)
        {
            GameObject obj = root.GetChild(i).gameObject;
            SpecialTipItem item = CheckAndAddComp<SpecialTipItem>(obj);
            item.m_Logic = this;
            m_AvailableQueue.Enqueue(item);
        }
        m_UsingList = new List<SpecialTipItem>();
        m_WaitQueue = new Queue<WaitItem>();
        // Awake subscribes by calling OnEnable itself, and Dispose removes the subscription
        // through OnDisable.
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();
        m_AvailableQueue = null;
        m_UsingList = null;
        m_WaitQueue = null;
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<ESpecialMessageTipType, string>(EEventType.OPEN_SPECIAL_TIP, ShowTip);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<ESpecialMessageTipType, string>(EEventType.OPEN_SPECIAL_TIP, ShowTip);
    }

    public void RecycleItem(SpecialTipItem vItem)
    {
        m_UsingList.Remove(vItem);
        m_AvailableQueue.Enqueue(vItem);
        if (m_WaitQueue.Count > 0)
        {
            WaitItem wItem = m_WaitQueue.Dequeue();
            ShowTip(wItem.TipType, wItem.Params);
        }
    }

    private void ShowTip(ESpecialMessageTipType eType, string vParams)
    {
        if (m_UsingList.Count > 0)
        {
            for (int i = 0; i < m_UsingList.Count; ++i)
            {
                SpecialTipItem item = m_UsingList[i];
                if (item.TipType == eType)
                {
                    // For SPECIAL the visible tip is refreshed with the new text; for any other
                    // matching type the request is dropped by the return below.
                    switch (eType)
                    {
                        case ESpecialMessageTipType.SPECIAL: 
                            item.ReInit(eType, vParams);
                            break;
                    }
                    return;
                }
            }
        }

        if (m_AvailableQueue.Count > 0)
        {
            // The slot index comes from how many widgets are already taken. With three pooled
            // widgets the first tip gets 0, the next 1 and the third 2.
            int index = 3 - m_AvailableQueue.Count;
            SpecialTipItem item = m_AvailableQueue.Dequeue();
            item.Init(index, eType, vParams);
            m_UsingList.Add(item);
        }
        else
        { 
            if(!IsContains(eType, vParams))
            {
                WaitItem wItem = new WaitItem();
                wItem.TipType = eType;
                wItem.Params = vParams;
                m_WaitQueue.Enqueue(wItem);
            }
        }
    }
    public class WaitItem
    {
        public ESpecialMessageTipType TipType
        {
            get;
            set;
        }

        public string Params
        {
            get;
            set;
        }
    }

}
