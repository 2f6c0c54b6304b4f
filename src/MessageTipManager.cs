/*
 * Queues on-screen notices and item fly effects so a UI loop can pull them one at a time. Text,
 * money and item tips share one queue of CacheTipInfo values; item gains can instead be parked in
 * a silent queue and released later by ShowCacheNoTips, which also fires fly effects. Static
 * helpers reach the instance through GameManager, and GetTipsInterval shortens the display
 * interval as the backlog grows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;

//缓存提示
public struct CacheTipInfo
{
    private int m_Quality;
    private long m_Count;
    private string m_ItemIcon;
    private string m_Message;
    private int m_ItemId;
    private int m_Type;

    public int Type 
    {
        get { return m_Type;}
        set { m_Type= value;}
    }
    public int ItemId
    {
        get { return m_ItemId; }
        set { m_ItemId = value; }
    }

    //Getter&Setter
    public string ItemIcon
    {
        get { return m_ItemIcon; }
        set { m_ItemIcon = value; }
    }
    public int Quality
    {
        get { return m_Quality; }
        set { m_Quality = value; }
    }
    public string Message
    {
        get { return m_Message; }
        set { m_Message = value; }
    }
    public long Count
    {
        get { return m_Count; }
        set { m_Count = value; }
    }

    /// <summary>
    /// Used for text tips (type 2) and money tips (type 0) by the callers below; ItemId is set to
    /// -1.
    /// </summary>
    public CacheTipInfo(string vItemIcon, int vQual, string vMsg, long vCount, int nType)
    {
        m_ItemIcon = vItemIcon;
        m_Quality = vQual;
        m_Message = vMsg;
        m_Count = vCount;
        m_ItemId = -1;
        m_Type = nType;
    }

    /// <summary>
    /// Item tips carry only the id and count, with type 1 and quality -1.
    /// </summary>
    public CacheTipInfo(int nItemId, long nCount)
    {
        m_ItemIcon = null;
        m_Quality = -1;
        m_Message = null;
        m_Count = nCount;
        m_ItemId = nItemId;
        m_Type = 1;
    }
}

public partial class MessageTipManager
{
    /// <summary>
    /// Main tip queue, filled by ShowTip, CsShowTip, ShowMoneyTip and ShowItemTip and drained by
    /// DequeueTips.
    /// </summary>
    private Queue<CacheTipInfo> m_lstCachedTips = new Queue<CacheTipInfo>();
    private Queue<CItem> m_CacheItemFlyList = new Queue<CItem>();
    /// <summary>
    /// Item gains held back without a visible tip until ShowCacheNoTips runs.
    /// </summary>
    private Queue<CacheTipInfo> m_CacheNoTips = new Queue<CacheTipInfo>();
    private Queue<CItem> m_CacheEquipTips = new Queue<CItem>();

    public Queue<CItem> CacheEquipTips
    {
        get { return m_CacheEquipTips; }
    }

    public float TipsIntervalTime
    {
        get;
        set;
    }

    public MessageTipManager()
    {
        // Starts with empty queues and an interval of 1, then subscribes ShowTip,
        // CreateItemFlyEffect and ShowMoneyTip to their events so other code can raise tips
        // without holding this object.
        CleanUp();

        //Regist Event
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_ShowTips, ShowTip);
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.CreateItemFlyEffect, CreateItemFlyEffect);
        CEventManager.Instance.RegisterEvent<string, string, int, long>(EEventType.Event_ShowMoneyTips, ShowMoneyTip);
    }

    ~MessageTipManager()
    {
        //UnRegist Event
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_ShowTips, ShowTip);
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.CreateItemFlyEffect, CreateItemFlyEffect);
        CEventManager.Instance.UnRegisterEvent<string, string, int, long>(EEventType.Event_ShowMoneyTips, ShowMoneyTip);
    }

    public void CleanUp()
    {
        m_lstCachedTips.Clear();
        m_CacheItemFlyList.Clear();
        m_CacheEquipTips.Clear();
        m_CacheNoTips.Clear();
        TipsIntervalTime = 1f;
    }

    //每次切换场景，清空提示队列
    public void OnChangeScenClearTips()
    {
        // Only a queue holding more than 5 entries is emptied; shorter backlogs carry over, so 6
        // pending tips are dropped but 5 survive.
        if (m_lstCachedTips.Count > 5)
        {
            m_lstCachedTips.Clear();
        }
        if (m_CacheItemFlyList.Count > 5)
        {
            m_CacheItemFlyList.Clear();
        }
        if (m_CacheNoTips.Count > 5)
        {
            m_CacheNoTips.Clear();
        }
        if (m_CacheEquipTips.Count > 5)
        {
            m_CacheEquipTips.Clear();
        }
    }

    public void ShowEquipTip(CItem vItem)
    {
        m_CacheEquipTips.Enqueue(vItem);
    }

    public void ShowTip(string strTips)
    {
        CacheTipInfo vInfo = new CacheTipInfo(null, -1, strTips, 0, 2);
        m_lstCachedTips.Enqueue(vInfo);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22004, 1f);
    }

    private void CsShowTip(string strTips)
    {
        // Same as ShowTip but prefixes a fixed markup tag to the text and plays no sound.
        CacheTipInfo vInfo = new CacheTipInfo(null, -1, "[e97500]"+ strTips, 0, 2);
        m_lstCachedTips.Enqueue(vInfo);
    }

    void ShowMoneyTip(string strTips, string nItemIcon, int nQual, long nCount)
    {
        CacheTipInfo vInfo = new CacheTipInfo(nItemIcon, nQual, strTips, nCount,0);
        m_lstCachedTips.Enqueue(vInfo);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22004, 1f);
    }

    void ShowItemTip(int nItemId, long nCount)
    {
        CacheTipInfo vInfo = new CacheTipInfo(nItemId, nCount);
        m_lstCachedTips.Enqueue(vInfo);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22004, 1f);
    }

    public void CreateItemFlyEffect(CItem vItem)
    {
        m_CacheItemFlyList.Enqueue(vItem);
    }

    public bool ContainCachedTips()
    {
        return m_lstCachedTips.Count > 0;
    }

    public CacheTipInfo DequeueNoTips()
    {
        if (m_CacheNoTips.Count > 0)
        {
            return m_CacheNoTips.Dequeue();
        }
        // On an empty queue this returns a default struct with every field zero or null, so ItemId
        // is 0 rather than -1; check the queue first.
        return new CacheTipInfo();
    }

    public CacheTipInfo DequeueTips()
    {
        if (m_lstCachedTips.Count > 0)
        {
            return m_lstCachedTips.Dequeue();
        }
        // Same empty-queue result as DequeueNoTips; callers can test ContainCachedTips beforehand.
        return new CacheTipInfo();
    }

    public bool ContainItemFlyEffect()
    {
        return m_CacheItemFlyList.Count > 0;
    }

    public CItem DequeueItemFlyEffect()
    {
        if (m_CacheItemFlyList.Count > 0)
        {
            return m_CacheItemFlyList.Dequeue();
        }
        return null;
    }

    //缓存不提示
    public void AddCacheNoTips(int nItemId, int nCount)
    {
        CacheTipInfo vInfo = new CacheTipInfo(nItemId, nCount);
        m_CacheNoTips.Enqueue(vInfo);   
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);//获得道具音效  静音 22003 非静音 22004
    }

    //缓存中不提示的都提示出来
    public void ShowCacheNoTips()
    {
        // Each parked item becomes a visible item tip, which plays its own sound, plus a
        // CreateItemFlyEffect event carrying a new CItem with only ItemId set; the constructor
        // subscribed CreateItemFlyEffect to that event, so this can feed the fly queue.
        while (m_CacheNoTips.Count != 0)
        {
            var vInfo = DequeueNoTips();
            ShowItemTip(vInfo.ItemId, vInfo.Count);
            CItem vItem = new CItem();
            vItem.ItemId = vInfo.ItemId;
            CEventManager.Instance.FireEvent<CItem>(EEventType.CreateItemFlyEffect, vItem);
        }
        // This extra sound plays once after the loop, even when nothing was parked.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22004, 1f);
    }

    public static void ShowTips(string strCon)
    {
        GameManager.gameManager.MessagtTipManager.ShowTip(strCon);
    }

    public static void ShowTips(int nDicId, params object[] param)
    {
        // The id is wrapped as a dictionary key, so 1234 becomes "#{1234}", with param passed
        // along to the lookup.
        string sMsg = StrDictionary.GetClientDictionaryString("#{" + nDicId + "}", param);
        GameManager.gameManager.MessagtTipManager.ShowTip(sMsg);
    }

    public static void ShowMoneyTips(string strTips, string nItemIcon, int nQual, long nCount)
    {
        GameManager.gameManager.MessagtTipManager.ShowMoneyTip(strTips, nItemIcon, nQual, nCount);
    }

    public static void ShowItemTips(int nItemId, int nCount)
    {
        GameManager.gameManager.MessagtTipManager.ShowItemTip(nItemId, nCount);
    }

    public float GetTipsInterval()
    {
        // Picks the gap between tips from the main queue's size: 1 to 10 gives 0.5, 11 to 20 gives
        // 0.25, 21 to 40 gives 0.125 and over 40 gives 0.075; 25 queued tips, for example, yield
        // 0.125. An empty queue returns 0.5 without firing MessageTipTimeSpeedUp, which every
        // non-empty case fires. TipsIntervalTime is not read here.
        float fResult = 0.5f;
        if (m_lstCachedTips.Count > 0 && m_lstCachedTips.Count <= 10)
        {
            fResult = 0.5f;
            CEventManager.Instance.FireEvent(EEventType.MessageTipTimeSpeedUp);
        }
        else if (m_lstCachedTips.Count > 10 && m_lstCachedTips.Count <= 20)
        {
            fResult = 0.25f;
            CEventManager.Instance.FireEvent(EEventType.MessageTipTimeSpeedUp);
        }
        else if (m_lstCachedTips.Count > 20 && m_lstCachedTips.Count <= 40)
        {
            fResult = 0.125f;
            CEventManager.Instance.FireEvent(EEventType.MessageTipTimeSpeedUp);
        }
        else if (m_lstCachedTips.Count > 40)
        {
            fResult = 0.075f;
            CEventManager.Instance.FireEvent(EEventType.MessageTipTimeSpeedUp);
        }
        return fResult;
    }
}
