/*
 * Shows one sign-in reward item in two modes. Inititem_Daily binds a sign-in reward row and marks
 * it done by comparing its index with the day count stored in mission data. It resets that count
 * when the stored month differs from the server month. InitItem_Common shows an item with stars
 * and a compact count, and hooks two ancestor scroll views for dragging. SetDone and the effect
 * methods change the display afterwards.
 */
using System;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games.Item;


public class SignGiftItem : ComponentBase
{
    public CommonEffect m_Effect;
    public UIItemCtrl m_ItemCtrl;
    public UILabel m_Count;
    public GameObject m_Select;
    public GameObject m_Done;
    public GameObject m_Shadow;
    public GameObject m_Effect1;
    public UIDragScrollView m_SmallDrgeScrollView;
    public UIDragScrollView m_BigDrgeScrollView;
    public GameObject m_Star;
    public override void Awake()
    {
    }

    public Tab_SignInReward m_GiftData { get; set; }
    public bool IsDone { get; set; }
    public bool IsCommon {get;set;}
    public int ItemId { get; set; }
    public int Index { get; set; }

    public int SigninRewardDays { get; set; }

    public GameObject MySelf { get; set; }

    public void Inititem_Daily(Tab_SignInReward vData,int nIndex,bool bIsCommon)
    {
        m_GiftData = vData;
        Index = nIndex;
        IsCommon = bIsCommon;

        MySelf = rootObj;
        Tab_CommonItem vTable = DataInstance<Tab_CommonItem>.Instance.GetDataById(vData.ItemID);
        // An unknown item returns early, leaving the count and done markers as they were.
        if (vTable == null)
        {
            return;
        }
        CItem vItem = new CItem();
        vItem.ItemId = vTable.Id;

        m_ItemCtrl.ChangeItem(vItem);


        if (vData.ItemNum > 1)
        {
            m_Count.text = vData.ItemNum.ToString();
        }
        else
        {
            m_Count.gameObject.SetActive(false);
        }
        

        // The mission value packs a date stamp in all but its last two digits and the day count in
        // the last two. For example, a value ending in 05 means five days.
        SigninRewardDays = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_DAILY_SIGN_IN_DATE) % 100;
        
        // The server time is taken as milliseconds since 0001-01-01 UTC and turned into yyyymmdd.
        // The modulo keeps yymmdd so it matches the stored stamp.
        long nTime = ServerTimeHelper.CurServerTime;
        DateTime d1 = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime d2 = d1.AddMilliseconds(nTime);
        int nCurrentTime = d2.Year * 10000 + d2.Month * 100 + d2.Day;
        nCurrentTime = nCurrentTime % 1000000;
       int nMTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_DAILY_SIGN_IN_DATE) / 100;                 
        
        
        // A stored date earlier than today asks listeners to refresh the sign-in data. A stamp of
        // zero does not.
        if (nCurrentTime > nMTime && nMTime > 0)
        {       
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateSignData);
        }

        // Dividing by 100 drops the day and compares yymm, so a new month counts as zero signed
        // days.
        if (nCurrentTime / 100 != nMTime / 100)
        {
            SigninRewardDays = 0;
        }

        // With three signed days, indexes 0, 1 and 2 are marked done.
        if (nIndex < SigninRewardDays)
        {
            IsDone = true;
        }
        else
        {
            IsDone = false;
        }

        m_Done.SetActive(IsDone);
        m_Shadow.SetActive(IsDone);
    }

    /// <summary>
    /// Marks done without rechecking dates.
    /// </summary>
    public void SetDone()
    {
        IsDone = true;
        m_Done.SetActive(IsDone);
        m_Shadow.SetActive(IsDone);
    }


    public void InitItem_Common(int nItemId, int nItemCount, bool bIsCommon = true)
    {
        IsCommon = bIsCommon;

        ItemId = nItemId;

        MySelf = rootObj;


        if (DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId) == null)
        {
            return;
        }
        CItem vItem = new CItem();
        vItem.ItemId = nItemId;
        m_ItemCtrl.ChangeItem(vItem);

        Tab_EquipAttr vTableEquipAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(nItemId);
        int nItemStarCount = 0;
        if (vTableEquipAttr != null)
        {
            nItemStarCount = vTableEquipAttr.StarCount;
        }
        // Star children are looked up by the names "1" to n under m_Star.
        for (int i = 1; i <= nItemStarCount; ++i)
        {
            m_Star.transform.Find(i.ToString()).gameObject.SetActive(true);
        }




        // Counts from 100000 up use integer division by 10000 plus a suffix string, so 250000
        // shows as 25. Smaller counts are shown in full, hidden when 1 or less.
        if(nItemCount < 100000)
        {
        
            if(nItemCount <= 1)
            {
                m_Count.gameObject.SetActive(false);
            }
            else
            {
                m_Count.gameObject.SetActive(true);
            }
            m_Count.text = nItemCount.ToString();
        }
        else
        {            
            nItemCount = nItemCount / 10000;
            m_Count.text = nItemCount.ToString() + StrDictionary.GetClientDictionaryString("#{1669005}");          
        }


        // Both scroll views must be found, two and six levels up, before either drag target is
        // set.
        if (rootTransform.parent.parent.GetComponent<UIScrollView>() != null && rootTransform.parent.parent.parent.parent.parent.parent.GetComponent<UIScrollView>() != null)
        {
            m_SmallDrgeScrollView.scrollView = rootTransform.parent.parent.GetComponent<UIScrollView>();
            m_BigDrgeScrollView.scrollView = rootTransform.parent.parent.parent.parent.parent.parent.GetComponent<UIScrollView>();
        }
    }


    public void SetEffectTrue()
    {
        m_Effect.EffectActive();
    }

    public void SetEffectFalse()
    {
        m_Effect.EffectInactive();
    }

    public override void Dispose()
    {
    }
}
