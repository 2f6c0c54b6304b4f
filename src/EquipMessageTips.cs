/*
 * Shows queued equipment tips one at a time through a fixed pool of tip widgets. Items wait in a
 * queue owned by MessagtTipManager. While that queue is non-empty, Update releases one item about
 * every 1.1 seconds. ShowTip pairs the item with a free widget and moves the widget into the
 * in-use list, and RecycleItem puts a widget back in the free queue.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.Item;


public class EquipMessageTips : ComponentBase 
{
    private List<EquipTipItem> m_TipList;

    private List<EquipTipItem>  m_UsingList;

    private Queue<EquipTipItem> m_AvailableQueue;

    private float m_TotalTime;

    private Queue<CItem> CacheEquipQueue
    {
        get
        {
            return GameManager.gameManager.MessagtTipManager.CacheEquipTips;
        }
    }


    private void InitAttr()
    {
        m_TipList = new List<EquipTipItem>();
        m_UsingList = new List<EquipTipItem>();
        m_AvailableQueue = new Queue<EquipTipItem>();
    }

    private void InitInspector()
    {
        List<GameObject> gos = GetAttrList().m_lstGameObj;
        // Takes exactly the first five entries of the attribute list, so that list needs at least
        // five objects.
        for (int i = 0; i < 5; ++i)
        {
            m_TipList.Add(CheckAndAddComp<EquipTipItem>(gos[i]));
        }
    }
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        for (int i = 0; i < m_TipList.Count; ++i)
        {
            m_AvailableQueue.Enqueue(m_TipList[i]);
        }
    }

    public override void Update()
    {
        if (CacheEquipQueue.Count > 0)
        {
            m_TotalTime += Time.deltaTime;
            // The timer is reset even when ShowTip finds no free widget, so the waiting item is
            // tried again only after another 1.1 seconds.
            if (m_TotalTime > 1.1f)
            {
                ShowTip();
                m_TotalTime = 0;
            }
        }
    }

    // 显示消息
    public void ShowTip()
    {
        if (CacheEquipQueue.Count > 0 && m_AvailableQueue.Count > 0)
        {
            CItem item = CacheEquipQueue.Dequeue();
            EquipTipItem logic = m_AvailableQueue.Dequeue();
            logic.Init(item);
            m_UsingList.Add(logic);
        }

    }


    public void RecycleItem(EquipTipItem vItem)
    {
        m_UsingList.Remove(vItem);
        m_AvailableQueue.Enqueue(vItem);
    }

}
