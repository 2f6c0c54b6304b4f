/*
 * Shows two kinds of floating text, both driven by CEventManager events: property changes reported
 * with an id and a value, and experience gains. A property change takes the next grid child in
 * round-robin order, waits, then fades and slides right, and a tween callback retires the oldest
 * active entry. Experience gains are queued and released one at a time from Update. The release
 * interval shortens as the queue grows, and each value goes onto an idle child under the
 * experience root. Awake builds the lists and registers the events, and Dispose unregisters them
 * and drops the references.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PropertyChangeLogic : ComponentBase
{
    /// <summary>
    /// Active property-change entries in the order they were started; MoveOver always removes from
    /// the front.
    /// </summary>
    private List<PropertyChangeItem> m_list;
    public UIGrid m_grid;
    /// <summary>
    /// Index of the next grid child to use; it wraps to 0 at the child count and resets to 0 once
    /// the last active entry is retired.
    /// </summary>
    private int m_nSN = 0;
    //掠夺经验对象池
    public Transform m_ExpRoot;
    //飘字队列
    private Queue<long> m_ExpCache;
    /// <summary>
    /// Seconds between two experience displays, set by ShowGetExp from the queue length;
    /// m_FixedTime accumulates frame time toward it.
    /// </summary>
    private float m_EvenyTime = 0.5f;
    private float m_FixedTime = 0f;

    public override void Awake()
    {
        m_grid = rootTransform.Find("Panel/Grid").GetComponent<UIGrid>();
        m_ExpRoot = rootTransform.Find("ExpPanel/Grid");
        m_list = new List<PropertyChangeItem>();
        m_ExpCache = new Queue<long>();
        GameObject obj;
        // Grid children are renamed to their index so each name matches the m_nSN value that later
        // selects it.
        for (int i = 0; i < m_grid.transform.childCount; i++)
        {
            obj = m_grid.transform.GetChild(i).gameObject;
            obj.name = i.ToString();
            this.CheckAndAddComp<PropertyChangeItem>(obj, true);
        }

        for (int i = 0; i < m_ExpRoot.childCount; i++)
        {
            obj = m_ExpRoot.GetChild(i).gameObject;
            PropertyChangeItem item = this.CheckAndAddComp<PropertyChangeItem>(obj, true);
            item.Logic = this;
            // Each experience child calls its own RecycleGameObj when its position tween ends;
            // clearing onFinished first keeps a repeated Awake from stacking callbacks.
            UITweener twn = obj.GetComponent<TweenPosition>();
            twn.onFinished.Clear();
            twn.AddOnFinished(item.RecycleGameObj);
        }

        OnEnable();
    }


    public override void Dispose()
    {
        OnDisable();
        m_grid = null;
        m_ExpRoot = null;
        m_list = null;
        m_ExpCache = null;
    }

    private void AddPropertyChanges(int nPropertyId, long nValue)
    {
        // After the wrap, the second check can only return when the grid has no children.
        if (m_nSN >= m_grid.transform.childCount)
        {
            m_nSN = 0;
        }

        if (m_nSN >= m_grid.transform.childCount)
            return;

        GameObject t = m_grid.transform.GetChild(m_nSN).gameObject;

        if (t == null)
            return;

        PropertyChangeItem item = ComponetFactory.Inst.GetComponent<PropertyChangeItem>(t);

        if (item == null)
            return;

        // If the slot is still animating, the change is dropped and m_nSN is not advanced, so the
        // same slot is tried again on the next report.
        if (item.m_bIsMoving)
            return;

        t.SetActive(true);
        t.name = m_nSN.ToString();
        m_list.Add(item);
        // Index is the entry's position among active entries and sets its delay: the third active
        // entry gets Index 2 and waits 0.5 + 2 × 0.15 = 0.8 seconds.
        item.Index = m_list.Count - 1;
        item.Init(nPropertyId, nValue);
        m_nSN += 1;
        item.m_bIsMoving = true;
        StartCoroutineManager.inst.StartCoroutine(DelayToDisappeared(item));
    }

    private System.Collections.IEnumerator DelayToDisappeared(PropertyChangeItem vItem)
    {
        yield return new WaitForSeconds(0.5f + vItem.Index * 0.15f);
        TweenAlpha twa = vItem.rootObj.GetComponent<TweenAlpha>();

        if (twa != null)
        {
            twa.enabled = true;
            twa.from = 1f;
            twa.to = 0f;
            twa.PlayForward();
        }

        TweenPosition twp = vItem.rootObj.GetComponent<TweenPosition>();

        if (twp != null)
        {
            twp.enabled = true;
            twp.from = vItem.rootTransform.localPosition;
            twp.to = vItem.rootTransform.localPosition + new Vector3(80, 0, 0);
            // MoveOver removes the head of m_list rather than this exact item, so it relies on
            // entries finishing in the order they were added, which the growing per-index delay
            // supports.
            twp.SetOnFinished(MoveOver);
            twp.PlayForward();
        }
    }

    private void MoveOver()
    {
        if (m_list.Count > 0)
        {
            PropertyChangeItem item = m_list[0];
            if (item != null)
            {
                item.m_bIsMoving = false;
                TweenAlpha twa = item.rootObj.GetComponent<TweenAlpha>();
                if (twa != null)
                {
                    twa.ResetToBeginning();
                    twa.enabled = false;
                }

                TweenPosition twp = item.rootObj.GetComponent<TweenPosition>();
                if (twp != null)
                {
                    twp.ResetToBeginning();
                    twp.enabled = false;
                }
            }
            m_list[0].rootObj.SetActive(false);
            m_list.RemoveAt(0);
        }

        if (m_list.Count == 0)
        {
            m_nSN = 0;
        }
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int, long>(EEventType.ReportPropertyChanges, AddPropertyChanges);
        CEventManager.Instance.RegisterEvent<long>(EEventType.ReportExp, ShowGetExp);
        CEventManager.Instance.RegisterEvent(EEventType.ClearExp, ClearExpQueue);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int, long>(EEventType.ReportPropertyChanges, AddPropertyChanges);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.ReportExp, ShowGetExp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ClearExp, ClearExpQueue);
    }

    public override void Update()
    {
        if (m_ExpCache.Count == 0)
            return;

        // Time only accumulates while something is queued, so the first display after an idle
        // spell waits a full interval.
        m_FixedTime += Time.deltaTime;
        if (m_FixedTime < m_EvenyTime)
            return;

        m_FixedTime = 0;
        DisplayExp();
    }

    //清理队列
    void ClearExpQueue()
    {
        m_ExpCache.Clear();
    }

    /// <summary>
    /// The queue length picks the interval: fewer than 10 items gives 0.5s, fewer than 20 gives
    /// 0.3s, and 200 or more gives 0.05s. For example, the 15th queued value sets 0.3s. The
    /// interval is recomputed only on enqueue, so it stays short while the queue drains.
    /// </summary>
    void ShowGetExp(long nExp)
    {
        m_ExpCache.Enqueue(nExp);

        if (m_ExpCache.Count < 10)
        {
            m_EvenyTime = 0.5f;
            return;
        }

        if (m_ExpCache.Count < 20)
        {
            m_EvenyTime = 0.3f;
            return;
        }

        if (m_ExpCache.Count < 50)
        {
            m_EvenyTime = 0.25f;
            return;
        }

        if (m_ExpCache.Count < 100)
        {
            m_EvenyTime = 0.2f;
            return;
        }

        if (m_ExpCache.Count < 200)
        {
            m_EvenyTime = 0.1f;
            return;
        }

        m_EvenyTime = 0.05f;
    }

    void DisplayExp()
    {
        // The value is dequeued before an idle child is found, so if every child is still moving,
        // this value is not shown.
        long nExp = m_ExpCache.Dequeue();

        for (int i = 0; i < m_ExpRoot.childCount; i++)
        {
            GameObject t = m_ExpRoot.GetChild(i).gameObject;
            PropertyChangeItem item = ComponetFactory.Inst.GetComponent<PropertyChangeItem>(t);

            if (item == null || item.m_bIsMoving)
            {
                continue;
            }

            t.SetActive(true);
            item.Init_Exp(nExp);
            item.m_bIsMoving = true;

            TweenAlpha twa = t.GetComponent<TweenAlpha>();

            if (twa != null)
            {
                twa.enabled = true;
                twa.from = 1f;
                twa.to = 0f;
                twa.PlayForward();
            }

            TweenPosition twp = t.GetComponent<TweenPosition>();

            if (twp != null)
            {
                twp.enabled = true;
                // These points match the position RecycleItem restores, so every reuse starts from
                // the same spot.
                twp.from = new Vector3(0, -370, 0);
                twp.to = new Vector3(0, -320, 0);
                twp.PlayForward();
            }
            break;
        }
    }

    /// <summary>
    /// Returns an experience child to rest: start position, tweens rewound and disabled, object
    /// hidden, and marked idle so DisplayExp can pick it again.
    /// </summary>
    public void RecycleItem(PropertyChangeItem vObj)
    {
        vObj.rootTransform.localPosition = new Vector3(0, -370, 0);
        vObj.m_bIsMoving = false;

        TweenAlpha twa = vObj.rootObj.GetComponent<TweenAlpha>();
        if (twa != null)
        {
            twa.ResetToBeginning();
            twa.enabled = false;
        }

        TweenPosition twp = vObj.rootObj.GetComponent<TweenPosition>();
        if (twp != null)
        {
            twp.ResetToBeginning();
            twp.enabled = false;
        }

        vObj.rootObj.SetActive(false);
    }
}
