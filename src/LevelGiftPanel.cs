/*
 * Builds and keeps up to date a scrolling list of level gifts, one row per gift-table entry of
 * Type 1. Awake sets up the row template, sends a request to the server, and subscribes to panel
 * activation events. While the panel is active, a level-up sends the request again, and an
 * OnLevelGiftChange event carrying a list of limits rebuilds the grid through UpdateLevelPanel.
 * Rows whose bit in the EMDI_DAILY_ONLINE_REWARD mission value is clear are listed first and rows
 * whose bit is set come after. Dispose removes every subscription.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGiftPanel : ComponentBase
{
    public int        nStage = 1; 


    public UIScrollView m_ScrollView;
    public UIGrid       m_Grid;
    public GameObject   m_LevelTag;
    public GameObject   m_Effect;

    bool bIsRet         = false;

    /// <summary>
    /// Runs the per-activation subscription once directly, so the level-up and gift-change handlers
    /// exist from the start without waiting for an OnPanelActive event.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        bIsRet = true;
        GetLevelLimit();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelActive, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelInactive, HandleOnDisable);
    }

    /// <summary>
    /// Wires the template row m_LevelTag to its child widgets. The template is the only row given
    /// m_Effect. Every child path used here must exist in the template, because the rows built
    /// later are clones of it and are searched with the same paths.
    /// </summary>
    private void InitInspector()
    {
        OperationLevelTag comp = CheckAndAddComp<OperationLevelTag>(m_LevelTag, false);
        comp.m_CanOpen = m_LevelTag.transform.Find("ActivityBtn").gameObject;
        comp.m_NoNum = m_LevelTag.transform.Find("Sprite2").gameObject;
        comp.m_NoOpen = m_LevelTag.transform.Find("NoActivityBtn").gameObject;
        comp.m_Opened = m_LevelTag.transform.Find("Sprite1").gameObject;
        comp.m_LabelLevel = m_LevelTag.transform.Find("Bg/LabelLevel").GetComponent<UILabel>();
        comp.m_CommonGrid = m_LevelTag.transform.Find ("Gift/CommonScrollView/Grid").GetComponent<UIGrid> ();
        comp.m_CommonScrollView = m_LevelTag.transform.Find("Gift/CommonScrollView").GetComponent<UIScrollView>();
        comp.m_CommonGiftObj = m_LevelTag.transform.Find("SignGiftItem").gameObject;
        comp.m_LabelLimlit = m_LevelTag.transform.Find("Bg/LabelNum").GetComponent<UILabel>();
        comp.m_Effect = m_Effect;
        comp.ProcessInit(null);
    }
    /// <summary>
    /// Panel events carry a panel name, and the handler only acts when IsEqualObjName accepts it
    /// for this panel. UnRegister in HandleOnDisable must use the same event types and handlers, or
    /// old subscriptions stay live.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.OnLevelUp, SetLevelUpDone);
        CEventManager.Instance.RegisterEvent<List<int>>(EEventType.OnLevelGiftChange, UpdateLevelPanel);
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    void HandleOnDisable( string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.OnLevelUp, SetLevelUpDone);
        CEventManager.Instance.UnRegisterEvent<List<int>>(EEventType.OnLevelGiftChange, UpdateLevelPanel);
        
    }
    /// <summary>
    /// Only sends the request message. The grid is not rebuilt here but when an OnLevelGiftChange
    /// event delivers its list to UpdateLevelPanel.
    /// </summary>
    private void GetLevelLimit()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenLevelGiftPanel_Ask ask
            = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenLevelGiftPanel_Ask();
        Shark.NetworkSystem.Instance.SendMessage(ask);
    }

    /// <summary>
    /// LevelLimit is indexed by the gift's position i in the filtered table list, so it needs an
    /// entry for every Type 1 gift. Each pass adds one clone per gift, and a bit flag in the
    /// mission value picks which pass adds it.
    /// </summary>
    void UpdateLevelPanel(List<int> LevelLimit)
    {
        // Clears the old rows so that repeated events don't stack duplicate rows.
        NGUITools.DestroyChildren(m_Grid.transform);
        List<Shark.Tab_OperationActivityGift> list = GetCommonGiftList(1);
        if (list.Count > 0)
        {
            // First pass: gifts whose bit i is clear. With four gifts and bits 0 and 2 set, the
            // grid order becomes gifts 1, 3, 0, 2.
            for(int i = 0; i < list.Count; ++i)
            {
                if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_REWARD), i))
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_LevelTag, true);
                item.SetActive(true);
                OperationLevelTag temp = CheckAndAddComp<OperationLevelTag>(item, false);
                temp.m_CanOpen = item.transform.Find("ActivityBtn").gameObject;
                temp.m_NoNum = item.transform.Find("Sprite2").gameObject;
                temp.m_NoOpen = item.transform.Find("NoActivityBtn").gameObject;
                temp.m_Opened = item.transform.Find("Sprite1").gameObject;
                temp.m_LabelLevel = item.transform.Find("Bg/LabelLevel").GetComponent<UILabel>();
                temp.m_CommonGrid = item.transform.Find ("Gift/CommonScrollView/Grid").GetComponent<UIGrid> ();
                temp.m_CommonScrollView = item.transform.Find("Gift/CommonScrollView").GetComponent<UIScrollView>();
                temp.m_CommonGiftObj = item.transform.Find("SignGiftItem").gameObject;
                temp.m_LabelLimlit = item.transform.Find("Bg/LabelNum").GetComponent<UILabel>();
                temp.ProcessInit(null);
                temp.Init(list[i], i, LevelLimit[i]);
            }
            // Second pass: gifts whose bit i is set go after all the others. They keep the same
            // index i and limit, so only their display order changes.
            for (int i = 0; i < list.Count; ++i)
            {
                if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_DAILY_ONLINE_REWARD), i))
                {
                    continue;
                }
                GameObject item = NGUITools.AddChild(m_Grid.gameObject, m_LevelTag, true);
                item.SetActive(true);
                OperationLevelTag temp = CheckAndAddComp<OperationLevelTag>(item, false);
                temp.m_CanOpen = item.transform.Find("ActivityBtn").gameObject;
                temp.m_NoNum = item.transform.Find("Sprite2").gameObject;
                temp.m_NoOpen = item.transform.Find("NoActivityBtn").gameObject;
                temp.m_Opened = item.transform.Find("Sprite1").gameObject;
                temp.m_LabelLevel = item.transform.Find("Bg/LabelLevel").GetComponent<UILabel>();
                temp.m_CommonGrid = item.transform.Find("Gift/CommonScrollView/Grid").GetComponent<UIGrid>();
                temp.m_CommonScrollView = item.transform.Find("Gift/CommonScrollView").GetComponent<UIScrollView>();
                temp.m_CommonGiftObj = item.transform.Find("SignGiftItem").gameObject;
                temp.m_LabelLimlit = item.transform.Find("Bg/LabelNum").GetComponent<UILabel>();
                temp.ProcessInit(null);
                temp.Init(list[i], i, LevelLimit[i]);
            }
        }
        // Repositions the grid after the rebuild, then fires the red-point events so indicators
        // elsewhere reflect the new state.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
        CEventManager.Instance.FireEvent(EEventType.UpdateActivityRed);
        CEventManager.Instance.FireEvent(EEventType.AchievementRed);
        GameManager.gameManager.UpAndRedPointManager.CheckLevelGift();
    }

    /// <summary>
    /// Scrolls so the first row whose m_CanOpen is active is at the top, clamped so the last five
    /// rows fill the view. Example: with 10 rows and the first open row at 7, noDown becomes 5. If
    /// 5 × cellHeight is at least the panel height, the view moves to y = 5 × cellHeight with
    /// clipOffset −5 × cellHeight. If no row is open, noDown stays −1 and nothing moves.
    /// </summary>
    void MoveScrollView()
    {
        UIPanel panel = m_ScrollView.GetComponent<UIPanel>();
        int count = m_Grid.transform.childCount;
        int noDown = -1;
        for (int i = 0; i < count; ++i)
        {
            OperationLevelTag tag = CheckAndAddComp<OperationLevelTag>(m_Grid.transform.GetChild(i).gameObject);
            if (tag != null&&tag.m_CanOpen.activeSelf)
            {
                noDown = i;
                if (noDown <= count - 5)
                {
                    break;
                }
                else
                {
                    noDown = count - 5;
                    break;
                }                
            }

        }
        float realCount = (float)(count - noDown);
        if (realCount * m_Grid.cellHeight < panel.height || noDown == -1)
        {
            return;
        }
        else
        {
            m_ScrollView.transform.localPosition = new Vector3(0, noDown * m_Grid.cellHeight, 0);
            panel.clipOffset = new Vector2(0, -noDown * m_Grid.cellHeight);
        }        
    }

    /// <summary>
    /// Filters the gift table by Type and keeps the dictionary's enumeration order. Positions in
    /// this list are the bit indices used in the mission flag.
    /// </summary>
    List<Shark.Tab_OperationActivityGift> GetCommonGiftList(int nGiftType)
    {
        List<Shark.Tab_OperationActivityGift> list = new List<Shark.Tab_OperationActivityGift>();
        Dictionary<int, Shark.Tab_OperationActivityGift>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_OperationActivityGift>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Shark.Tab_OperationActivityGift gift = enumerator.Current.Value;
            if (nGiftType == gift.Type)
            {
                list.Add(gift);
            }
        }
        return list;
    }

    void SetLevelUpDone()
    {
        GetLevelLimit();
    }

    /// <summary>
    /// Drops the activation-time subscriptions first, then the panel-event subscriptions added in
    /// Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelActive, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelInactive, HandleOnDisable);
    }
}
