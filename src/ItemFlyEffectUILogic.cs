/*
 * Pools the fly-effect slots found under the "List" child and feeds them items queued in the
 * MessageTipManager. Awake wires each slot's item control, fade tween and back-reference. Update
 * polls about every 0.3 seconds and starts at most one flight per poll. RecycleItemFly hides a
 * finished slot and returns it to the queue. Items wait in the manager's queue while every slot is
 * busy.
 */
using UnityEngine;
using Shark;
using System.Collections;
using System.Collections.Generic;
using Games.Item;

public class ItemFlyEffectUILogic : ComponentBase
{   
    //定时查询，是否有要飞的东西
    Queue<ItemFlyEffectLogic> m_AvailableItemFlyList = new Queue<ItemFlyEffectLogic>();
    /// <summary>
    /// Starts at -1 so the first Update polls immediately.
    /// </summary>
    float UpdateTime = -1f;

    public bool IsBagEffect = false;

    private MessageTipManager MsgTipManager
    {
        get { return GameManager.gameManager.MessagtTipManager; }
    }

    public override void Awake()
    {
        m_AvailableItemFlyList = new Queue<ItemFlyEffectLogic>();

        Transform itemFlyList = rootTransform.Find("List");

        for (int i = 0; i < itemFlyList.childCount; ++i)
        {
            GameObject itemFlyObj = itemFlyList.GetChild(i).gameObject;

            ItemFlyEffectLogic flyEffectLogic = CheckAndAddComp<ItemFlyEffectLogic>(itemFlyObj);

            // Each slot's UIItemCtrl lives on its first child's first child, so the prefab layout
            // must keep that depth.
            GameObject itemCtrlObj = itemFlyObj.transform.GetChild(0).GetChild(0).gameObject;
            flyEffectLogic.m_ItemCtrl = flyEffectLogic.CheckAndAddComp<UIItemCtrl>(itemCtrlObj);
            flyEffectLogic.m_EffectAlpha = itemFlyObj.GetComponent<TweenAlpha>();
            // Clears existing callbacks before adding OnTweenEnd, so each finished fade recycles
            // the slot once.
            flyEffectLogic.m_EffectAlpha.onFinished.Clear();//动画完成方法
            flyEffectLogic.m_EffectAlpha.AddOnFinished(flyEffectLogic.OnTweenEnd);

            flyEffectLogic.m_Logic = this;

            m_AvailableItemFlyList.Enqueue(flyEffectLogic);
        }
    }

    void CreateEffect()
    {
        // Checks both queues first, so an item is only dequeued when a free slot exists to show
        // it.
        if (MsgTipManager.ContainItemFlyEffect() && m_AvailableItemFlyList.Count > 0)
        {            
            CItem vItem = MsgTipManager.DequeueItemFlyEffect();

            if (vItem == null) return;
                        
            m_AvailableItemFlyList.Dequeue().InitFlyEffect(vItem);
        }
                           
    }

    public override void Update()
    {
        if (Time.time > UpdateTime)
        {
            //判断是否可用
            CreateEffect();
            
            // Throttles polling to one check per 0.3 seconds of game time.
            UpdateTime = Time.time + 0.3f;
        }
    }

    public void RecycleItemFly(ItemFlyEffectLogic vObj)
    {               
        // Hidden before re-queuing, so a reused slot always starts inactive until InitFlyEffect
        // activates it.
        vObj.rootObj.SetActive(false);

        m_AvailableItemFlyList.Enqueue(vObj);
    }

    public override void Dispose()
    {
        // Removes this component from the TimerManager on disposal.
        TimerManager.Inst.RemoveComponentBase(this);
    }
}
