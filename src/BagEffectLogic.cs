/*
 * Pools the item-fly effects found under BagEffect/List and plays them on request. Each
 * ItemFly_EnQueue event adds an id to m_CacheBagEffect. Update starts at most one effect per
 * frame, and only while a request is waiting and a pooled effect is free. Each BagEffect hands
 * itself back through RecycleItemFly after about a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using Games;
using Games.LogicObj;
/// <summary>
/// 背包装备飞动特效
/// </summary>
public class BagEffectLogic : ComponentBase
{
    public List<BagEffect> ItemFlyList;                         //装备飞动的队列
    private Queue<BagEffect> m_AvailableItemFlyList;            //当前可用装备飞动队列
    private Queue<int> m_CacheBagEffect;
    public override void Awake()
    {
        ItemFlyList = new List<BagEffect>();
        Transform vTempTrans = rootTransform.Find("BagEffect/List");
        for (int i = 0; i < vTempTrans.childCount; i++)
        {
            GameObject vChildObj = vTempTrans.GetChild(i).gameObject;
            // Each child gets a BagEffect linked back to this pool, so it can return itself when
            // it finishes.
            BagEffect BagEffect = this.CheckAndAddComp<BagEffect>(vChildObj, true);
            BagEffect.BagEffectLogic = this;
            ItemFlyList.Add(BagEffect);
        }
        m_AvailableItemFlyList = new Queue<BagEffect>();
        m_CacheBagEffect = new Queue<int>();
        for (int i = 0; i < ItemFlyList.Count; ++i)
        {
            m_AvailableItemFlyList.Enqueue(ItemFlyList[i]);
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.ItemFly_EnQueue, EnQueueEffect);
    }
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ItemFly_EnQueue, EnQueueEffect);
        ItemFlyList = null;
        m_AvailableItemFlyList = null;
        m_CacheBagEffect = null;
    }

    public override void Update()
    {
        CreateEffect();
    }

    /// <summary>
    /// 播放特效
    /// </summary>
    private void CreateEffect()
    {
        // The request id is dequeued and dropped, so only the number of requests matters. Example:
        // 3 requests with 2 pooled effects start 2 effects over two frames, and the third waits
        // until one is recycled.
        if (m_CacheBagEffect != null && m_CacheBagEffect.Count > 0 && m_AvailableItemFlyList.Count > 0)
        {
            m_CacheBagEffect.Dequeue();
            BagEffect Effect = m_AvailableItemFlyList.Dequeue();
            Effect.InitEffect();
        }
    }

    public void EnQueueEffect(int nId)
    {
        m_CacheBagEffect.Enqueue(nId);
    }
    /// <summary>
    /// 回收特效
    /// </summary>
    /// <param name="vObj">需要回收的对象</param>
    public void RecycleItemFly(BagEffect vObj)
    {
        vObj.rootObj.SetActive(false);
        m_AvailableItemFlyList.Enqueue(vObj);
    }
}
