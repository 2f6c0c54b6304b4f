/*
 * Builds the month card list panel: Awake binds widgets from the AttributeList and hooks the panel
 * show and hide events. Init fills the grid with one YueKaTag row per Tab_YueKa entry, grouped by
 * claim stage, and UpdateTopInfo refreshes the currency labels and picks which top block to show.
 * Both the stage and the top block come from the whole days between the server clock and the card
 * start day stored in mission data. While visible, the panel listens for ET_YueKaTabChanged to
 * rebuild the list, and Dispose removes the show and hide hooks added in Awake.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;

/// <summary>
/// 月卡分值资料
/// </summary>
public class YueKaPanel : ComponentBase
{
    // 状态
    enum EStageType : int
    {
        /// <summary>
        /// Values must match YueKaTag.EStageType, since this class groups rows by its own GetStage
        /// while YueKaTag displays them by its copy.
        /// </summary>
        Type_Opened = 1,    // 开
        Type_CanOpen = 2,    // 可开
        Type_NoOpen = 3,    // 不可开
        Type_Miss = 4,      //漏掉
    }

    /// <summary>
    /// These fields are filled in Awake from AttributeList slots 0 to 9, so any inspector
    /// assignment is overwritten.
    /// </summary>
    public GameObject m_CanActiveYueKa;
    public GameObject m_NoActiveYueKa;
    public UILabel m_BindYuanBaoNum;
    public UILabel m_YuanBaoNum;
    public UIGrid m_Grid;
    public UIScrollView m_ScrollView;
    
    public GameObject m_YueKaTag;
    public GameObject m_YuanBaoInvest;
	public UIItemCtrl m_ItemCtrl;
	public UIGrid m_ItemList;

    public override void Awake()
    {
		// Precondition: the root's AttributeList holds at least ten objects in exactly this order;
		// slot 8 gets a UIItemCtrl added if it has none.
		List<GameObject> ObjArray = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_CanActiveYueKa = ObjArray[ 0 ];
        m_NoActiveYueKa = ObjArray[ 1 ];
        m_BindYuanBaoNum = ObjArray[ 2 ].GetComponent<UILabel>();
        m_YuanBaoNum = ObjArray[ 3 ].GetComponent<UILabel>();
        m_Grid = ObjArray[ 4 ].GetComponent<UIGrid>();
        m_ScrollView = ObjArray[ 5 ].GetComponent<UIScrollView>();
        m_YueKaTag = ObjArray[ 6 ];
        m_YuanBaoInvest = ObjArray[ 7 ];
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(ObjArray[ 8 ]);
		m_ItemList = ObjArray[ 9 ].GetComponent<UIGrid>();
        // The click target is the child named Bg of the activation block, not the block itself;
        // the investment block is wired the same way.
        UIEventListener.Get(ObjArray[0].transform.Find("Bg").gameObject).onClick = OnClickKaiTong;
        UIEventListener.Get(m_YuanBaoInvest.transform.Find( "Bg" ).gameObject).onClick = OnClickYuanBaoInvest;
        UIEventListener.Get(rootTransform.Find("Panel/Help").gameObject).onClick = OnClickHelp;
        // Init runs before the event hooks are registered, so the list is built once at load even
        // if the panel-active event never arrives.
        Init();
        // Active and not-active events are broadcast with a panel name for every panel, so both
        // handlers first filter with IsEqualObjName.
        CEventManager.Instance.RegisterEvent<string>((EEventType)EEventType.ET_UIPanelActive, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>((EEventType)EEventType.ET_UIPanelNotActive, new MyEventHandler<string>(HandleOnDisable));
    }
	
	public void HandleOnEnable(string str)
	{
        if (!IsEqualObjName(str))
        {
		    return;
        }
        // The red-dot flag is cleared before the two events fire, so the entry button and
        // red-point display read the cleared value.
        GameManager.gameManager.PlayerDataPool.IsYueKaRedPoint = false;
        CEventManager.Instance.FireEvent((EEventType)EEventType.ET_ReloadYueKaBtn);
        CEventManager.Instance.FireEvent((EEventType)EEventType.ET_UpdataRedPoint);
        // The tab-changed subscription lives only while the panel is visible; HandleOnDisable
        // removes it, so a hidden panel does not rebuild its grid.
        CEventManager.Instance.RegisterEvent((EEventType)EEventType.ET_YueKaTabChanged, new MyEventHandler(Init));
        UpdateTopInfo();
    }
       
	public void HandleOnDisable(string str)
	{
        if (!IsEqualObjName(str))
        {
		    return;
        }
		// A new delegate instance can unregister the earlier one because delegates with the same
		// target and method compare equal.
		CEventManager.Instance.UnRegisterEvent((EEventType)EEventType.ET_YueKaTabChanged, new MyEventHandler(Init));
	}

    // 初始化面板信息
    public void Init()
    {
        //重置列表
        NGUITools.DestroyChildren(m_Grid.transform);
        // 生成月卡父控件
        #region 加载可开通月卡
        var tData = DataInstance<Tab_YueKa>.Instance.GetData().GetEnumerator();
        var nIndex = -1;
        // Three passes over the same table fix the row order: claimable cards first, then cards
        // not reached yet, then opened and missed cards; within a pass, rows follow the table's
        // enumeration order.
        while (tData.MoveNext())
        {
            Tab_YueKa vCurTab = tData.Current.Value as Tab_YueKa;
            if (vCurTab == null)
            {
                continue;
            }
            if ((int)EStageType.Type_CanOpen != GetStage(vCurTab))
            {
                continue;
            }
            // Each row is a clone of the m_YueKaTag template, and CheckAndAddComp makes sure it
            // has a YueKaTag before Init(vCurTab) stores the table row and draws its state.
            GameObject m_YueKaTagClone = NGUITools.AddChild(m_Grid.gameObject, m_YueKaTag);
            YueKaTag tTag = CheckAndAddComp<YueKaTag>(m_YueKaTagClone);
            tTag.Init(vCurTab);
            if (nIndex == -1)
            {
                nIndex = vCurTab.ID;
            }
        }
        #endregion
        #region 加载未开通的月卡
        // A new enumerator is needed for each pass because the previous one is already exhausted.
        tData = DataInstance<Tab_YueKa>.Instance.GetData().GetEnumerator();
        while (tData.MoveNext())
        {
            Tab_YueKa vCurTab = tData.Current.Value as Tab_YueKa;
            if (vCurTab == null)
            {
                continue;
            }
            if ((int)EStageType.Type_NoOpen != GetStage(vCurTab))
            {
                continue;
            }
            GameObject m_YueKaTagClone = NGUITools.AddChild(m_Grid.gameObject, m_YueKaTag);
            YueKaTag tTag = CheckAndAddComp<YueKaTag>(m_YueKaTagClone);
            tTag.Init(vCurTab);
        }
        #endregion
        #region 加载已开通及错过的月卡
        
        tData = DataInstance<Tab_YueKa>.Instance.GetData().GetEnumerator();
        while (tData.MoveNext())
        {
            Tab_YueKa vCurTab = tData.Current.Value as Tab_YueKa;
            if (vCurTab == null)
            {
                continue;
            }
            // Everything that is neither NoOpen nor CanOpen lands here, which means the Opened and
            // Miss rows.
            if ((int)EStageType.Type_NoOpen == GetStage(vCurTab) || (int)EStageType.Type_CanOpen == GetStage(vCurTab))
            {
                continue;
            }
            GameObject m_YueKaTagClone = NGUITools.AddChild(m_Grid.gameObject, m_YueKaTag);
            YueKaTag tTag = CheckAndAddComp<YueKaTag>(m_YueKaTagClone);
            tTag.Init(vCurTab);
        }
        #endregion
        
        // Reposition lays out the newly added children and ResetPosition scrolls back to the
        // start; without them the grid does not arrange the new rows.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
        UpdateTopInfo();

        //秘宝典阶段suo所需之物品
        for (int i = 0; i < 4; i++)
        {
			// Client config rows 25 to 28 supply four item IDs, one for each child of m_ItemList
			// named "1" to "4". A missing config row leaves that slot as it was, but each named
			// child must exist.
			Tab_ClientConfig client = DataInstance<Tab_ClientConfig>.Instance.GetDataById(25 + i);
			if(client == null)
			{
				continue;
			}
			CItem item = new CItem();
			item.ItemId = client.Param;
			GameObject obj = m_ItemList.transform.Find((i+1).ToString()).gameObject;
			UIItemCtrl itemCtr = CheckAndAddComp<UIItemCtrl>(obj);
			itemCtr.ChangeItem(item);
			itemCtr.m_ShowGetPath = false;
        }
		m_ItemList.Reposition();
    }
    // 获得月卡状态
    public int GetStage(Tab_YueKa vCurTab)
    {
        // dateNum holds the card start day as YYMMDD with the year counted from 2000; 0 means no
        // start day is stored.
        int dateNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YUEKA_CREATE_TIME);
        // CurServerTime is multiplied by 10000 to get DateTime ticks of 100 ns each, so it is read
        // as milliseconds counted from DateTime.MinValue.
        System.DateTime startTime =
            new System.DateTime(ServerTimeHelper.CurServerTime * 10000L);

        float tDateNum = startTime.Year % 100 * 10000 + startTime.Month * 100 + startTime.Day;
        //本月总共多少天
        float tMonthNum = System.DateTime.DaysInMonth((int) (tDateNum / 10000) + 2000,
            (int) (tDateNum / 100 % 100));
        //月卡开始时间
        System.DateTime estartTime = new System.DateTime(1, 1, 1);
        // With no start day, estartTime stays at DateTime.MinValue, so the span is far over 30
        // days and every card comes out NoOpen.
        if (dateNum != 0)
        {
            estartTime = new System.DateTime(dateNum / 10000 + 2000, dateNum / 100 % 100, dateNum % 100);    
		}
        //是否过期
        TimeSpan span = startTime - estartTime;
        // Days are whole days, truncated, from the start day's midnight. If the card started 2
        // days ago: an unflagged ID 3 is CanOpen (2 == 3 - 1), unflagged IDs 1 and 2 are Miss, IDs
        // 4 and up are NoOpen, and any ID whose bit is set is Opened.
        if ((int) span.TotalDays <= 30)
        {
            // YueKaStage is a bit mask indexed by card ID; a set bit keeps that card Opened for
            // the whole window.
            if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, vCurTab.ID))
            {
				return (int)EStageType.Type_Opened;
            }
            else if ((int) (startTime - estartTime).TotalDays >= vCurTab.ID - 1)
            {
                if ((int) (startTime - estartTime).TotalDays <= 30)
                {
                    // ID 0 is claimable on every day of the window, since days >= -1 always holds
                    // for a non-negative span.
                    if (vCurTab.ID == 0 && !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, vCurTab.ID) )
                    {
						return (int)EStageType.Type_CanOpen;
                    }
                    else if (vCurTab.ID != 0 && 
                             !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, vCurTab.ID))
                    {
                        // Any other ID is claimable only on day ID - 1; once that day passes
                        // without its bit set, it becomes Miss.
                        if ((int) (startTime - estartTime).TotalDays == vCurTab.ID - 1)
                        {
							return (int)EStageType.Type_CanOpen;
                        }
                    }
                    return (int)EStageType.Type_Miss;
                }
            }
            else
            {
                return (int)EStageType.Type_NoOpen;
            }
        }
        else
        {
            return (int)EStageType.Type_NoOpen;
        }
        return (int)EStageType.Type_NoOpen;
    }

    /// <summary>
    /// Clamps negative indexes to 0, then moves the scroll view up by nIndex rows and the clip
    /// offset down by the same amount, so the clip window stays over the target row. For example,
    /// nIndex 3 with cellHeight 100 gives y 300 and a clip offset of -300.
    /// </summary>
    public void GoToList(int nIndex)
    {
        if (nIndex < 0)
            nIndex = 0;
        m_ScrollView.transform.localPosition = new Vector3(0, nIndex * m_Grid.cellHeight, 0);
        m_ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -nIndex *  m_Grid.cellHeight);
    }
    // 刷新面板
    public void UpdatePanel()
    {
        // 刷新各月卡的状态
        for (int i = 0; i < m_Grid.GetChildList().Count; i++)
        {
            // Rows are refreshed in place from their stored table rows and the grid is not
            // rebuilt, so rows keep the order of the last Init even if their stage has changed.
            YueKaTag tTag = CheckAndAddComp<YueKaTag>(m_Grid.GetChild(i).gameObject);
            tTag.Init();
        }

        // 刷新顶部元宝、绑元信息
        UpdateTopInfo();
    }

    // 刷新顶部元宝、绑元信息
    public void UpdateTopInfo()
    {
        m_BindYuanBaoNum.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBaoNum.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();

        // Uses the same span calculation as GetStage, so the top block switches on the same start
        // day.
        int dateNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YUEKA_CREATE_TIME);
        DateTime startTime =
            new System.DateTime(ServerTimeHelper.CurServerTime * 10000L);

        float tDateNum = startTime.Year % 100 * 10000 + startTime.Month * 100 + startTime.Day;
        //本月总共多少天
        float tMonthNum = System.DateTime.DaysInMonth((int) (tDateNum / 10000) + 2000,
            (int) (tDateNum / 100 % 100));
        //月卡开始时间
        System.DateTime estartTime = new System.DateTime(1, 1, 1);
        if (dateNum != 0)
        {
            estartTime = new System.DateTime(dateNum / 10000 + 2000, dateNum / 100 % 100, dateNum % 100);
			
        }
        //是否过期
        TimeSpan span = startTime - estartTime;

        // More than 29 whole days, including the case of no start day, shows the activation block
        // alone; this limit is one day below the 30 used by GetStage.
        if ((int) span.TotalDays > 29)
        {
            m_CanActiveYueKa.SetActive(true);
            m_NoActiveYueKa.SetActive(false);
            m_YuanBaoInvest.SetActive(false);
            return;
        }
        // During an active card, the top area shows either the investment entry or the
        // no-activation block, never both.
        m_CanActiveYueKa.SetActive(false);
        if (IsYuanBaoInvestOpen())
        {
            m_YuanBaoInvest.SetActive(true);
            m_NoActiveYueKa.SetActive(false);
        }
        else
        {
            m_YuanBaoInvest.SetActive(false);
            m_NoActiveYueKa.SetActive(true);
        }
    }

    /// <summary>
    /// Level limits for the investment entry; IsYuanBaoInvestOpen and OnClickYuanBaoInvest both
    /// compare the player level with them.
    /// </summary>
    public const int YuanBaoInvestOpen = 100;
    public const int YuanBaoInvestEnd = 100;

    public bool IsYuanBaoInvestOpen()
    {
        // Below YuanBaoInvestOpen the entry is hidden, and investment type 3 in mission data hides
        // it at any level. Otherwise, at or above YuanBaoInvestEnd, the result is
        // IsCanYuanBaoInvest.
        int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        if ( level < YuanBaoInvestOpen)
        {
            return false;
        }
        
        bool bCanInvest = IsCanYuanBaoInvest();
        if ( level >= YuanBaoInvestEnd)
        {
            if(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMID_YUANBAOINVEST_TYPE)==3)
            {
                return false;
            }
            return bCanInvest;
        }
        else
        {
            if(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMID_YUANBAOINVEST_TYPE)==3)
            {
                return false;
            }
            return true;
        }
    }

    public bool IsCanYuanBaoInvest()
    {
        // nState is the player's current investment type; if the type table has no row for it,
        // investing counts as available.
        int nState = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMID_YUANBAOINVEST_TYPE);
        if( DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(nState) == null )
        {
            return true;
        }
        var tData = DataInstance<Tab_YuanBaoInvest>.Instance.GetData().GetEnumerator();
        while (tData.MoveNext())
        {
            Tab_YuanBaoInvest vCurTab = tData.Current.Value as Tab_YuanBaoInvest;
            // Investment IDs pack the type and a slot: ID / 100 is the type and ID % 100 the bit
            // index, so ID 305 is type 3, index 5.
            int type = vCurTab.ID /100;
            if(type!=nState)
			{
				continue;
            }
            int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            int index = vCurTab.ID % 100;
            // Returns true on the first row of the current type whose bit is still clear, and
            // false when every such bit is set or the type has no rows.
            if( GetYuanBaoInvest(index) ==true)
            {
                return true;
            }
        }
        return false;
    }

    public void OnClickYuanBaoInvest(GameObject vObj)
    {
        // These are the same level checks as IsYuanBaoInvestOpen, but each failing case shows a
        // tip instead of hiding the entry.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < YuanBaoInvestOpen)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{14516}"));
        }
        else if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= YuanBaoInvestEnd && 
			!IsCanYuanBaoInvest())
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8521}"));
        }
        else
        {
            // If the investment panel is not loaded yet, it is shown and then receives
            // ET_OpenYuanBaoInvest with 4 once ready; if it already exists, only a reload event is
            // fired.
            if (UIManager.GetUIByUIInfo(UIInfo.YuanBaoInvestPanel) == null)
            {
                UIManager.ShowUI(UIInfo.YuanBaoInvestPanel, delegate(bool bSync, System.Object[] vParam)
                {
                    CEventManager.Instance.FireEvent<int>((EEventType)EEventType.ET_OpenYuanBaoInvest, 4);
                });
            }
            else
            {
                CEventManager.Instance.FireEvent<GameObject>((EEventType)EEventType.ET_ReloadYuanBao, null);
            }
        }
    }
    public bool GetYuanBaoInvest(int Index)
    {
        // Returns true when bit Index of the mission mask is clear; mask 5 (binary 101) gives true
        // for index 1 and false for indexes 0 and 2.
        if((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMID_READ_YUANBAOINVEST) & (1<<Index))==0)
        {
            return true;
        }
        return false;
    }
    // 开通月卡
    public void OnClickKaiTong(GameObject vObj)
    {
        // The request is sent only from OnClickOk after the player confirms; cancelling sends
        // nothing.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{38101}"), null, new MessageBoxLogic.OnOKClickParam(OnClickOk), null, null, null,
            NGUIText.Alignment.Left, -1, -1, StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    private void OnClickOk(System.Object param)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_YueKa_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_YueKa_Ask();
        // This panel sends AskType 1, while YueKaTag sends AskType 2 together with a card ID.
        msg.AskType = 1;
        //发送开通月卡的信息 
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }
	
	public void OnClickHelp(GameObject vObj)
	{
		string strDes = StrDictionary.GetClientDictionaryString("#{38103}");
		// Dictionary text stores line breaks as a backslash followed by n, and these are turned
		// into real newlines here.
		strDes = strDes.Replace("\\n","\n");
		string strTitle = StrDictionary.GetClientDictionaryString("#{38102}");
		
        HelpTipsUI.OpenWaitBox( strDes, strTitle, NGUIText.Alignment.Left);
	}
    
    /// <summary>
    /// Removes the two hooks added in Awake; the tab-changed hook is removed separately in
    /// HandleOnDisable.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)EEventType.ET_UIPanelActive, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>((EEventType)EEventType.ET_UIPanelNotActive, new MyEventHandler<string>(HandleOnDisable));
    }
}
