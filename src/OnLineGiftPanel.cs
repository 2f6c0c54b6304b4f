/*
 * Builds the online-time gift list from gift-table entries of Type 2 and keeps each row's state
 * current. Awake sets up the row template, builds the rows, and subscribes to panel activation
 * events. While the panel is active, OnLineTimeZero triggers a full rebuild through SetOnLineDone,
 * and UpdateSignStage refreshes row states through UpdateOnLineGiftList. Each row receives the
 * summed Param of all gifts before it in table order. Rows whose bit in the
 * EMDI_DAILY_ONLINE_SIGN_REWARD mission value is clear are listed first and rows whose bit is set
 * come after. Every rebuild ends with a state refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class OnLineGiftPanel : ComponentBase
{
    public UIScrollView m_CommonScrollView;
    public UIGrid       m_CommonGrid;
    public GameObject   m_CommonGiftObj;
    public GameObject   m_Effect;

    /// <summary>
    /// The template must be wired before UpdateCommonGiftList clones it. HandleOnEnable is then
    /// called directly, so the timer and stage handlers are subscribed without waiting for an
    /// OnPanelActive event.
    /// </summary>
    public override void Awake()
    {
        Init();
        UpdateCommonGiftList();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent < string >(EEventType.OnPanelActive, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelInactive, HandleOnDisable);
    }

    /// <summary>
    /// Acts only when IsEqualObjName accepts the event's panel name. The handlers added here must
    /// match those removed in HandleOnDisable exactly, or duplicate subscriptions pile up across
    /// activations.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.OnLineTimeZero, SetOnLineDone);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateSignStage, UpdateOnLineGiftList);
        m_CommonGrid.Reposition();
        m_CommonScrollView.ResetPosition();
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.OnLineTimeZero, SetOnLineDone);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateSignStage, UpdateOnLineGiftList);
    }

    /// <summary>
    /// Wires the template object to its child widgets and m_Effect. The clones made in the list
    /// builders are searched with these same child paths, so the paths must exist in the template.
    /// </summary>
    private void Init()
    {
        OnLineGiftTag temp = CheckAndAddComp<OnLineGiftTag>(m_CommonGiftObj, false);
        temp.m_CommonScrollView = m_CommonGiftObj.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
        temp.m_CommonGrid = m_CommonGiftObj.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
        temp.m_CommonGiftObj = m_CommonGiftObj.transform.Find("SignGiftItem").gameObject;
        temp.m_DoneIcon = m_CommonGiftObj.transform.Find("Stage/Opened").gameObject;
        temp.m_TimeBtn = m_CommonGiftObj.transform.Find("Stage/TimeInfo").gameObject;
        temp.m_ActivityBtn = m_CommonGiftObj.transform.Find("Stage/CanOpen").gameObject;
        temp.m_OnLineTime = m_CommonGiftObj.transform.Find("LeftInfo/Label1").GetComponent<UILabel>();
        temp.m_AllTime = m_CommonGiftObj.transform.Find("LeftInfo/Label2").GetComponent<UILabel>();
        temp.m_TimeLabel = m_CommonGiftObj.transform.Find("Stage/TimeInfo/TimeLabel").GetComponent<UILabel>();
        temp.m_Effect = m_Effect;
        temp.ProcessInit(null);
    }
    /// <summary>
    /// Rebuilds the rows in two passes over the Type 2 gifts, each pass restarting AllTime at zero.
    /// Both passes add every earlier gift's Param before checking the flag, so a row's AllTime
    /// depends on its table position, not on which rows are shown. Example: Params 10, 20, 30 give
    /// rows AllTime 0, 10, 30.
    /// </summary>
    void UpdateCommonGiftList()
    {
        // Clears the existing rows first, so repeated rebuilds don't stack duplicates.
        NGUITools.DestroyChildren(m_CommonGrid.transform);
        List<Shark.Tab_OperationActivityGift> list = GetCommonGiftList(2);
        if(list.Count > 0)
        {
            int AllTime = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                if(i != 0)
                {
                    AllTime += list[i - 1].Param;
                }
                
                // First pass skips gifts whose bit i is set, so those gifts appear only after
                // every unflagged gift.
                if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_SIGN_REWARD), i))
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_CommonGrid.gameObject, m_CommonGiftObj, true);
                item.gameObject.SetActive(true);
                OnLineGiftTag temp = CheckAndAddComp<OnLineGiftTag>(item, false);
                temp.m_CommonScrollView = item.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
                temp.m_CommonGrid = item.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
                temp.m_CommonGiftObj = item.transform.Find("SignGiftItem").gameObject;
                temp.m_DoneIcon = item.transform.Find("Stage/Opened").gameObject;
                temp.m_TimeBtn = item.transform.Find("Stage/TimeInfo").gameObject;
                temp.m_ActivityBtn = item.transform.Find("Stage/CanOpen").gameObject;
                temp.m_OnLineTime = item.transform.Find("LeftInfo/Label1").GetComponent<UILabel>();
                temp.m_AllTime = item.transform.Find("LeftInfo/Label2").GetComponent<UILabel>();
                temp.m_TimeLabel = item.transform.Find("Stage/TimeInfo/TimeLabel").GetComponent<UILabel>();
                temp.m_Effect = m_Effect;
                temp.ProcessInit(null);
                temp.InitItem(list[i], i, AllTime);
            }
            // Reset so the second pass recomputes the same cumulative values as the first for each
            // index.
            AllTime = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                if (i != 0)
                {
                    AllTime += list[i - 1].Param;
                }
                // Second pass adds only the gifts whose bit i is set, keeping their original index
                // and AllTime.
                if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_SIGN_REWARD), i))
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_CommonGrid.gameObject, m_CommonGiftObj, true);
                item.gameObject.SetActive(true);
                OnLineGiftTag temp = CheckAndAddComp<OnLineGiftTag>(item, false);
                temp.m_CommonScrollView = item.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
                temp.m_CommonGrid = item.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
                temp.m_CommonGiftObj = item.transform.Find("SignGiftItem").gameObject;
                temp.m_DoneIcon = item.transform.Find("Stage/Opened").gameObject;
                temp.m_TimeBtn = item.transform.Find("Stage/TimeInfo").gameObject;
                temp.m_ActivityBtn = item.transform.Find("Stage/CanOpen").gameObject;
                temp.m_OnLineTime = item.transform.Find("LeftInfo/Label1").GetComponent<UILabel>();
                temp.m_AllTime = item.transform.Find("LeftInfo/Label2").GetComponent<UILabel>();
                temp.m_TimeLabel = item.transform.Find("Stage/TimeInfo/TimeLabel").GetComponent<UILabel>();
                temp.m_Effect = m_Effect;
                temp.ProcessInit(null);
                temp.InitItem(list[i], i, AllTime);
            }
        }
        // Runs the state refresh after the grid is repositioned, so done marks and countdowns are
        // set on the rows that were just built.
        m_CommonGrid.Reposition();
        m_CommonScrollView.ResetPosition();
        UpdateOnLineGiftList();
    }

    /// <summary>
    /// Filters the gift table by Type in the dictionary's enumeration order. Positions in this list
    /// are the bit indices into the sign-reward mission value.
    /// </summary>
    List<Shark.Tab_OperationActivityGift> GetCommonGiftList(int nGiftType)
    {
        List<Shark.Tab_OperationActivityGift> list = new List<Shark.Tab_OperationActivityGift>();
        Dictionary<int, Shark.Tab_OperationActivityGift>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_OperationActivityGift>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Shark.Tab_OperationActivityGift gift = enumerator.Current.Value;
            if(nGiftType == gift.Type)
            {
                list.Add(gift);
            }
        }
        return list;
    }

    /// <summary>
    /// Performs the same two-pass rebuild as UpdateCommonGiftList when the online timer reaches
    /// zero, so flags changed since the last build take effect. It then fires the red-point events
    /// again after the refresh.
    /// </summary>
    void SetOnLineDone()
    {
        NGUITools.DestroyChildren(m_CommonGrid.transform);
        List<Shark.Tab_OperationActivityGift> list = GetCommonGiftList(2);
        if (list.Count > 0)
        {
            int AllTime = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                if (i != 0)
                {
                    AllTime += list[i - 1].Param;
                }

                if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_SIGN_REWARD), i))
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_CommonGrid.gameObject, m_CommonGiftObj, true);
                item.gameObject.SetActive(true);
                OnLineGiftTag temp = CheckAndAddComp<OnLineGiftTag>(item, false);
                temp.m_CommonScrollView = item.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
                temp.m_CommonGrid = item.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
                temp.m_CommonGiftObj = item.transform.Find("SignGiftItem").gameObject;
                temp.m_DoneIcon = item.transform.Find("Stage/Opened").gameObject;
                temp.m_TimeBtn = item.transform.Find("Stage/TimeInfo").gameObject;
                temp.m_ActivityBtn = item.transform.Find("Stage/CanOpen").gameObject;
                temp.m_OnLineTime = item.transform.Find("LeftInfo/Label1").GetComponent<UILabel>();
                temp.m_AllTime = item.transform.Find("LeftInfo/Label2").GetComponent<UILabel>();
                temp.m_TimeLabel = item.transform.Find("Stage/TimeInfo/TimeLabel").GetComponent<UILabel>();
                temp.m_Effect = m_Effect;
                temp.ProcessInit(null);
                temp.InitItem(list[i], i, AllTime);
            }
            AllTime = 0;
            for (int i = 0; i < list.Count; ++i)
            {
                if (i != 0)
                {
                    AllTime += list[i - 1].Param;
                }
                if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_SIGN_REWARD), i))
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_CommonGrid.gameObject, m_CommonGiftObj, true);
                item.gameObject.SetActive(true);
                OnLineGiftTag temp = CheckAndAddComp<OnLineGiftTag>(item, false);
                temp.m_CommonScrollView = item.transform.Find("ItemList/ScrollView").GetComponent<UIScrollView>();
                temp.m_CommonGrid = item.transform.Find("ItemList/ScrollView/Grid").GetComponent<UIGrid>();
                temp.m_CommonGiftObj = item.transform.Find("SignGiftItem").gameObject;
                temp.m_DoneIcon = item.transform.Find("Stage/Opened").gameObject;
                temp.m_TimeBtn = item.transform.Find("Stage/TimeInfo").gameObject;
                temp.m_ActivityBtn = item.transform.Find("Stage/CanOpen").gameObject;
                temp.m_OnLineTime = item.transform.Find("LeftInfo/Label1").GetComponent<UILabel>();
                temp.m_AllTime = item.transform.Find("LeftInfo/Label2").GetComponent<UILabel>();
                temp.m_TimeLabel = item.transform.Find("Stage/TimeInfo/TimeLabel").GetComponent<UILabel>();
                temp.m_Effect = m_Effect;
                temp.ProcessInit(null);
                temp.InitItem(list[i], i, AllTime);
            }
        }
        m_CommonGrid.Reposition();
        m_CommonScrollView.ResetPosition();
        UpdateOnLineGiftList();
        CEventManager.Instance.FireEvent(EEventType.UpdateActivityRed);
        CEventManager.Instance.FireEvent(EEventType.AchievementRed);
    }

    /// <summary>
    /// Walks the built rows in child order and sets each row's state. The flag is tested by the
    /// row's own Index rather than child position i, because the two-pass build makes child order
    /// differ from table order. A row with its bit set is shown as done. Because OnlineStuffNotOver
    /// is never set to true, every row whose bit is clear starts its countdown.
    /// </summary>
    void UpdateOnLineGiftList()
    {
        int SignFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_SIGN_REWARD);
        bool OnlineStuffNotOver = false;
        int AllTime = 0;
        for (int i = 0; i < m_CommonGrid.transform.childCount; ++i)
        {
            OnLineGiftTag temp = CheckAndAddComp<OnLineGiftTag>(m_CommonGrid.transform.GetChild(i).gameObject);
            if (temp == null)
            {
                continue;
            }
            if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_SIGN_REWARD), temp.Index))
            {
                temp.SetDoneBtnTrue();
                temp.SetDone(true);
            }
            else if(OnlineStuffNotOver == false)
            {
                if (CheckAndAddComp<OnLineGiftTag>(m_CommonGrid.transform.GetChild(i).gameObject) == null)
                {
                    continue;
                }
                long endTime = ServerTimeHelper.CurServerTime / 1000;
                long localStartTime = GameManager.gameManager.PlayerDataPool.CreateTime / (10000 * 1000);
                int startTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_TIMEVALUE);
                temp.StartCountDown();
            }

            // Rows whose m_Data is null are skipped in the Param sum.
            if(temp.m_Data != null)
            {
                AllTime += temp.m_Data.Param;
            }
        }
        // Fires the red-point events so indicators elsewhere reflect the refreshed row states.
        CEventManager.Instance.FireEvent(EEventType.UpdateActivityRed);
        CEventManager.Instance.FireEvent(EEventType.AchievementRed);
    }

    /// <summary>
    /// Removes the activation-time subscriptions through HandleOnDisable, then the panel-event
    /// subscriptions added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelActive, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelInactive, HandleOnDisable);
    }
}
