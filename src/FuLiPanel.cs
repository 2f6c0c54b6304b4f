/*
 * Builds and runs a tabbed panel. It pulls its tab buttons and content roots from an attribute
 * list by index, attaches one controller component to each content root, wires that controller's
 * UI references and binds the tab clicks. Awake picks the first page, either restoring the cached
 * ShenWangLiLian choice or walking a fixed priority of open checks in Init. On each enable it
 * destroys tabs whose feature is closed and refreshes the red-point markers; the enable and
 * disable handlers pair their event registrations, and Dispose undoes them. Every Switch method
 * follows one pattern: reset all tabs and pages, then show one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

/// <summary>
/// The Tag fields hold buttons whose Active and UnActive children show the selected state; the Obj
/// fields hold the matching content roots, of which only one is shown at a time.
/// </summary>
public class FuLiPanel : ComponentBase
{
	// <summary>
	// （标题用）
	// </summary>
	private GameObject m_TabList;

	// <summary>
	// 日常签到
	// </summary>
	private GameObject m_SignObj = null;
	// <summary>
	// 等级礼包
	// </summary>
	private GameObject m_LevelObj = null;
	// <summary>
	// 神器认主
	// </summary>
	private GameObject m_ShenQiRenZhuObj = null;

	//开服基金
	private GameObject m_KaiFuJiZiObj;

	//在线礼包
	private GameObject m_OnLineObj;

	/// <summary>
	/// Content root for the code-input page; InitCDKobj attaches DuiHuanLogic to it and
	/// CloseAllPanel hides it with the others.
	/// </summary>
	private GameObject  m_CDKObj;
   
    /// <summary>
    /// Content root driven by the ShenWangLiLian component; it is the only page whose selection is
    /// written to the UI cache, so Awake can reopen it.
    /// </summary>
    private GameObject m_ShenWangLiLianObj;

	// <summary>
	// 日常签到按钮
	// </summary>
	private GameObject m_SignTag = null;
	// <summary>
	// 等级礼包按钮
	// </summary>
	private GameObject m_LevelTag = null;
	// <summary>
	// 神器认主按钮 
	// </summary>
	private GameObject m_ShenQiRenZhuTag = null;
    
    /// <summary>
    /// CheckAllKaiQi destroys this tab when FunctionOpen_187 is not set, after which it compares
    /// equal to null.
    /// </summary>
    private GameObject m_ShenWangLiLianTag = null;

	//Oppo珍稀礼包
	private GameObject m_OppoTag;

	//开服基金
	private GameObject m_KaiFuJiZiTag;

	//在线礼包
	private GameObject m_OnLineTag;
	//兑换码
	private GameObject m_CDKTag;

	/// <summary>
	/// Read on every access rather than cached, so CDK visibility follows whatever ServerCfg holds
	/// at that moment.
	/// </summary>
	private ServerConfig vConfig
	{
		get
		{
			return GameManager.gameManager.ServerCfg;
		}
	}

	//---------------------------基础信息--------------------------------
	/// <summary>
	/// 初始化脚本类和数据
	/// </summary>
	void InitInspector()
	{
		// The list is indexed by position: 0 is the tab container, 1 to 7 are content roots, 8 to
		// 15 are tab buttons, and 16 is an effect object handed to several controllers. Reordering
		// the list in the inspector rewires every field.
		List<GameObject> obj_list = GetAttrList().m_lstGameObj;
		this.m_TabList = obj_list[0];

		this.m_SignObj = obj_list[1];
		this.m_LevelObj = obj_list[2];
		this.m_ShenQiRenZhuObj = obj_list[3];
		this.m_KaiFuJiZiObj  = obj_list[4];
		this.m_OnLineObj     = obj_list[5];
	    this.m_CDKObj        = obj_list[6];
        this.m_ShenWangLiLianObj = obj_list[7];
		m_SignTag = obj_list[8];
		m_LevelTag = obj_list[9];
        m_ShenQiRenZhuTag = obj_list[10];
        this.m_ShenWangLiLianTag = obj_list[11];
		m_OppoTag = obj_list[12];
		m_KaiFuJiZiTag = obj_list[13];
		m_OnLineTag = obj_list[14];
		m_CDKTag = obj_list[15];

		// Controllers are built before Awake binds clicks and picks a tab, so a content root
		// already has its component when Init activates it.
		InitCDKobj();
		InitOnLineObj();
		InitLevelObj();
        InitShenWangLiLian();
		InitShenQiRenZhu();
        InitSignObj();
		InitKaiFuJiZiObj();
	}

	void InitKaiFuJiZiObj()
	{
		AttributeList attrList = GetAttrList();
		// All fields are assigned before ProcessInit(null), so the controller starts with its
		// references set. Transform.Find returns null on a wrong path, and the chained
		// GetComponent then throws, so these paths must match the prefab.
		CollectLogic collect = this.CheckAndAddComp<CollectLogic>(m_KaiFuJiZiObj, false);

		collect.m_GiftGrid = m_KaiFuJiZiObj.transform.Find("TagList/ScrollView/Grid").GetComponent<UIGrid>();
		collect.m_GiftScrollView = m_KaiFuJiZiObj.transform.Find("TagList/ScrollView").GetComponent<UIScrollView>();
		collect.m_CountLabel= m_KaiFuJiZiObj.transform.Find("Tips/Label_1").GetComponent<UILabel>();
		collect.m_GiftTypeObj = m_KaiFuJiZiObj.transform.Find("ShopInfo").gameObject;
		// Index 16 is the same object given to ShenWangLiLian, DailySignPanel, LevelGiftPanel and
		// OnLineGiftPanel, so these controllers share one effect object.
		collect.m_Effect = attrList.m_lstGameObj[16];
		collect.ProcessInit(null);
	}

    /// <summary>
    /// 初始化神王历练
    /// </summary>
    void InitShenWangLiLian()
    {
        AttributeList attrList = GetAttrList();
        ShenWangLiLian shenWang = this.CheckAndAddComp<ShenWangLiLian>(m_ShenWangLiLianObj, false);
        shenWang.m_ScrollView = m_ShenWangLiLianObj.transform.Find("TagList/ScrollView").GetComponent<UIScrollView>();
        shenWang.m_Grid = m_ShenWangLiLianObj.transform.Find("TagList/ScrollView/Table").GetComponent<UIGrid>();
        shenWang.m_DownLabel_1 = m_ShenWangLiLianObj.transform.Find("DownItem/Label1").GetComponent<UILabel>();
        shenWang.m_DownLabel_2 = m_ShenWangLiLianObj.transform.Find("DownItem/Label2").GetComponent<UILabel>();
        shenWang.m_DownLabel_3 = m_ShenWangLiLianObj.transform.Find("DownItem/Label3").GetComponent<UILabel>();
        shenWang.m_MiaoShuLabel = m_ShenWangLiLianObj.transform.Find("DownItem/IconLabel").GetComponent<UILabel>();
        shenWang.m_DownCanOpen = m_ShenWangLiLianObj.transform.Find("DownItem/CanOpen").gameObject;
        shenWang.m_DownOpened = m_ShenWangLiLianObj.transform.Find("DownItem/Opened").gameObject;
        shenWang.m_DownNoOpen = m_ShenWangLiLianObj.transform.Find("DownItem/NoOpen").gameObject;
        shenWang.m_Tag = m_ShenWangLiLianObj.transform.Find("ShenWangLiLian").gameObject;
        shenWang.m_Effect = attrList.m_lstGameObj[16];
        shenWang.ProcessInit(null);
    }

    /// <summary>
    /// 初始化神器认主部分
    /// </summary>
    void InitShenQiRenZhu()
    {
        // Unlike most controllers here, this one gets no effect object from index 16.
        ShenQiRenZhuPanel shenqi = this.CheckAndAddComp<ShenQiRenZhuPanel>(m_ShenQiRenZhuObj, false);
        shenqi.m_ScrollView = m_ShenQiRenZhuObj.transform.Find("TagList/ScrollView").GetComponent<UIScrollView>();
        shenqi.m_Table = m_ShenQiRenZhuObj.transform.Find("TagList/ScrollView/Table").GetComponent<UIGrid>();
        shenqi.m_TabList = m_ShenQiRenZhuObj.transform.Find("Right").gameObject;
        shenqi.m_DownInfo = m_ShenQiRenZhuObj.transform.Find("DownItem").gameObject;
        shenqi.m_Tag = m_ShenQiRenZhuObj.transform.Find("ShenQiRenZhuTag").gameObject;
        shenqi.ProcessInit(null);
    }

    /// <summary>
    /// 初始化签到部分
    /// </summary>
    void InitSignObj()
    {
        AttributeList attrList = GetAttrList();
        DailySignPanel daily = this.CheckAndAddComp<DailySignPanel>(m_SignObj, false);
        daily.m_DailyScrollView = m_SignObj.transform.Find("ScrollView/DailySignScrollView").GetComponent<UIScrollView>();
        daily.m_DailyGrid = m_SignObj.transform.Find("ScrollView/DailySignScrollView/Grid").GetComponent<UIGrid>();
        daily.m_SignItem = m_SignObj.transform.Find("DailySignItem").gameObject;
        daily.m_RightGrid = m_SignObj.transform.Find("TagScrollView/ScrollView/Grid").GetComponent<UIGrid>();
        daily.m_DaysLabel = m_SignObj.transform.Find("TopTitle/Day/SigninRewardDays").GetComponent<UILabel>();
        daily.m_Tag = m_SignObj.transform.Find("DailyTag").gameObject;
        daily.m_Effect = attrList.m_lstGameObj[16];
        daily.ProcessInit(null);
    }

    /// <summary>
    /// 初始化等级礼包
    /// </summary>
    void InitLevelObj()
    {
        AttributeList attrList = GetAttrList();
        LevelGiftPanel level = this.CheckAndAddComp<LevelGiftPanel>(m_LevelObj, false);
        level.m_ScrollView = m_LevelObj.transform.Find("TagList/ScrollView").GetComponent<UIScrollView>();
        level.m_Grid = m_LevelObj.transform.Find("TagList/ScrollView/Grid").GetComponent<UIGrid>();
        level.m_LevelTag = m_LevelObj.transform.Find("LevelGiftTag").gameObject;
        // The only controller given a preset numeric value; it is fixed at 1 ahead of
        // ProcessInit(null).
        level.nStage = 1;
        level.m_Effect = attrList.m_lstGameObj[16];
        level.ProcessInit(null);
    }

    /// <summary>
    ///  初始化在线礼包
    /// </summary>
    void InitOnLineObj() {
        AttributeList attrList = GetAttrList();
        OnLineGiftPanel gift = this.CheckAndAddComp<OnLineGiftPanel>(m_OnLineObj, false);
        gift.m_CommonScrollView = m_OnLineObj.transform.Find("TagList/ScrollView").GetComponent<UIScrollView>();
        gift.m_CommonGrid = m_OnLineObj.transform.Find("TagList/ScrollView/Grid").GetComponent<UIGrid>();
        gift.m_CommonGiftObj = m_OnLineObj.transform.Find("OnLineGiftTag").gameObject;
        gift.m_Effect = attrList.m_lstGameObj[16];
        gift.ProcessInit(null);
    }

	private void InitCDKobj() {
		var logic   = this.CheckAndAddComp<DuiHuanLogic>(this.m_CDKObj, false);
		logic.m_Input = m_CDKObj.transform.Find("MainPanel/inputPanel/input").GetComponent<UIInput>();
		logic.m_label1 = m_CDKObj.transform.Find("MainPanel/Bg/List/Sprite/Label1").GetComponent<UILabel>();
		// The 'Sprite (1)' and 'Sprite (2)' segments are literal object names, including the space
		// and parentheses, and Find must match them exactly.
		logic.m_label2 = m_CDKObj.transform.Find("MainPanel/Bg/List/Sprite (1)/Label2").GetComponent<UILabel>();
		logic.m_label3 = m_CDKObj.transform.Find("MainPanel/Bg/List/Sprite (2)/Label3").GetComponent<UILabel>();
		logic.m_Label4 = m_CDKObj.transform.Find("MainPanel/inputPanel/input/Label").GetComponent<UILabel>();

		logic.m_BtnObj = m_CDKObj.transform.Find("MainPanel/Btn").gameObject;
		logic.ProcessInit(null);
	}

    /// <summary>
    /// 按钮事件绑定
    /// </summary>
    void InitBtnOnClickEvent()
    {
        #region 标题点击事件
        // Clicks bind to each tab's UnActive child only. Once a tab is selected that child is
        // hidden, so clicking the current tab does nothing.
        UIEventListener.Get(m_SignTag.transform.Find("UnActive").gameObject).onClick = this.SwitchSign;
        UIEventListener.Get(m_LevelTag.transform.Find("UnActive").gameObject).onClick = this.SwitchLevel;
        UIEventListener.Get(m_ShenQiRenZhuTag.transform.Find("UnActive").gameObject).onClick = this.SwitchShenQiRenZhu;
        UIEventListener.Get(m_ShenWangLiLianTag.transform.Find("UnActive").gameObject).onClick = this.SwitchShenWangLiLian;
        UIEventListener.Get(m_OppoTag.transform.Find("UnActive").gameObject).onClick = this.SwitchOppo;
        UIEventListener.Get(m_KaiFuJiZiTag.transform.Find("UnActive").gameObject).onClick = this.SwitchKaiFuJiZi;
        UIEventListener.Get(m_OnLineTag.transform.Find("UnActive").gameObject).onClick = this.SwitchOnLine;

        UIEventListener.Get(m_CDKTag.transform.Find("UnActive").gameObject).onClick = this.SwitchCDK;
        #endregion

        // The close button is reached by walking three parents up from the CDK tab. This binding
        // depends on that tab's depth in the hierarchy, and it runs in Awake before CheckAllKaiQi
        // can destroy the tab.
        UIEventListener.Get(m_CDKTag.transform.parent.parent.parent.Find("Panel/Close").gameObject).onClick = this.OnClickClose;
    }

	//---------------------------------------------------------------
    /// <summary>
    /// 初始化原代码
    /// </summary>
    public override void Awake()
    {
		// Order matters: references and controllers come first, then click bindings while all tabs
		// still exist, then page selection, and only then HandleOnEnable, which may destroy closed
		// tabs.
		InitInspector();
        InitBtnOnClickEvent();
        // The last decimal digit of the cached value selects the start page. SwitchShenWangLiLian
        // stores 2 through AddCacheUIInfo, so a cache of 12 gives 12 % 10 = 2 and reopens that
        // page, while 21 gives 1 and falls back to Init's priority list.
        if(UIManager.GetCacheUIInfo() % 10 == 2)
        {
            SwitchShenWangLiLian(null);
        }
        else
        {
            Init();
        }
        // Called directly once for the first showing; the two registrations below handle later
        // enable and disable events.
        HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnablePanel, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisablePanel, HandleOnDisable);
    }

	public void HandleOnEnable(string str)
	{
		// Returns at once unless IsEqualObjName accepts the broadcast string, so events carrying
		// any other name are ignored.
		if(!IsEqualObjName(str))
		{
			return ;
		}
		// Registered here and unregistered in HandleOnDisable, so red points refresh only between
		// the two. CheckAllKaiQi prunes tabs before CheckAllRedPoint runs, and the setters skip
		// destroyed tabs.
		CEventManager.Instance.RegisterEvent(EEventType.RedPointUpdate, CheckAllRedPoint);
		CheckAllKaiQi();
		CheckAllRedPoint();
		// These two events let other code jump straight to the KaiFuJiZi or ShenQiRenZhu page
		// while the panel is enabled.
		CEventManager.Instance.RegisterEvent(EEventType.ShowKaiFuJiZi, ShowKaiFuJizi);
		CEventManager.Instance.RegisterEvent(EEventType.ShowShenQiRenZhu, ShowShenQiRenZhu);
	}

	public void HandleOnDisable(string str)
	{
		if(!IsEqualObjName(str))
		{
			return ;
		}
		CEventManager.Instance.UnRegisterEvent(EEventType.RedPointUpdate, CheckAllRedPoint);
		// Clearing the flag here means Init's forced jump to the level page happens only for the
		// opening that set it.
		GameManager.gameManager.PlayerDataPool.IsOpenLevelPanel = false;
		CEventManager.Instance.UnRegisterEvent(EEventType.ShowKaiFuJiZi, ShowKaiFuJizi);
		CEventManager.Instance.UnRegisterEvent(EEventType.ShowShenQiRenZhu, ShowShenQiRenZhu);
	}

    /// <summary>
    /// 第一次初始化打开那个福利界面
    /// </summary>
    public void Init()
    {
        // Priority order is the forced level flag, then sign (level 60+), level gift (level 30+),
        // ShenQiRenZhu, ShenWangLiLian, online gift, KaiFuJiZi, and CDK. For a level-45 player
        // without the flag, sign fails (45 < 60) and the level gift page opens.
        if (GameManager.gameManager.PlayerDataPool.IsOpenLevelPanel == true)
        {
            this.SwitchLevel(null);
            return;
        }

        if (this.IsOpenSign())
        {
            this.SwitchSign(null);
            return;
        }

        if(this.IsOpenLevel())
        {
            this.SwitchLevel(null);
            return;
        }

        if (this.IsOpenShenQiRenZhu())
        {
            this.SwitchShenQiRenZhu(null);
            return;
        }
        
        if (this.IsOpenShenWangLiLian())
        {
            this.SwitchShenWangLiLian(null);
            return;
        }

        if (this.IsOpenOnLine())
        {
            this.SwitchOnLine(null);
            return;
        }

		if(this.IsOpenKaiFuJiZi()){
			this.SwitchKaiFuJiZi(null);
			return;
		}
	
		// Only ISCanShowCDk == 1 selects the CDK page here, while CheckAllKaiQi removes the tab
		// only for 0, so a value such as 2 keeps the tab but never makes it the start page. If no
		// check passes, no tab or page is activated.
		if(!Utils.IsIosPingShen() && this.vConfig.ISCanShowCDk == 1)
		{
			SwitchCDK(null);
			return;
		}
    }

    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="vObj"></param>
    public void OnClickClose(GameObject vObj)
    {
        // Closes UI id 286, the same id SwitchOppo closes before it shows 361.
        UIManager.CloseUI(286);
    }

	/// <summary>
	/// Parameterless wrapper, so the page switch can be registered as the ShowKaiFuJiZi event
	/// handler.
	/// </summary>
	private void ShowKaiFuJizi()
	{
		this.SwitchKaiFuJiZi(null);
	}

    /// <summary>
    /// 切换签到
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchSign(GameObject vObj)
    {
		// Resetting all tabs first makes this tab's Active state the last one written;
		// CloseAllPanel likewise runs before this page is shown.
		CloseAllTab();
        m_SignTag.transform.Find("Active").gameObject.SetActive(true);
        m_SignTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_SignObj.SetActive(true);
    }

    /// <summary>
    /// 切换等级
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchLevel(GameObject vObj)
    {
		CloseAllTab();
        m_LevelTag.transform.Find("Active").gameObject.SetActive(true);
        m_LevelTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_LevelObj.SetActive(true);
    }

    /// <summary>
    /// 切换神器
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchShenQiRenZhu(GameObject vObj)
    {
		CloseAllTab();
        m_ShenQiRenZhuTag.transform.Find("Active").gameObject.SetActive(true);
        m_ShenQiRenZhuTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_ShenQiRenZhuObj.SetActive(true);
    }

    /// <summary>
    /// 切换在线礼包
    /// </summary>
    /// <param name="vObj"></param>
    public void SwitchOnLine(GameObject vObj) {
		CloseAllTab();
        m_OnLineTag.transform.Find("Active").gameObject.SetActive(true);
        m_OnLineTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_OnLineObj.SetActive(true);
    }

	public void SwitchKaiFuJiZi(GameObject vObj)
	{
		CloseAllTab();
        m_KaiFuJiZiTag.transform.Find("Active").gameObject.SetActive(true);
        m_KaiFuJiZiTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_KaiFuJiZiObj.SetActive(true);
	}

	public void SwitchCDK(GameObject vObj){
		this.CloseAllTab();
        this.m_CDKTag.transform.Find("Active").gameObject.SetActive(true);
        this.m_CDKTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_CDKObj.SetActive(true);
	}

    public void SwitchShenWangLiLian(GameObject vObj)
    {
        CloseAllTab();
        m_ShenWangLiLianTag.transform.Find("Active").gameObject.SetActive(true);
        m_ShenWangLiLianTag.transform.Find("UnActive").gameObject.SetActive(false);

        CloseAllPanel();
        m_ShenWangLiLianObj.SetActive(true);
        // Stores 2 in the UI cache so Awake's % 10 == 2 check reopens this page later; no other
        // Switch method writes the cache.
        UIManager.AddCacheUIInfo(2);
    }

	/// <summary>
	/// Unlike the other tabs, this does not reset the others or show a content root; it closes UI
	/// 286 and opens UI 361 instead.
	/// </summary>
	public void SwitchOppo(GameObject vObj)
	{
        m_OppoTag.transform.Find("Active").gameObject.SetActive(true);
        m_OppoTag.transform.Find("UnActive").gameObject.SetActive(false);

		UIManager.CloseUI(286);
		UIManager.ShowUI(361);
	}

	/// <summary>
	/// Hides all seven content roots; a page left out of this list would stay visible under the
	/// next one shown.
	/// </summary>
	private void CloseAllPanel()
	{
		m_CDKObj.SetActive(false);
        m_KaiFuJiZiObj.SetActive(false);
        m_ShenQiRenZhuObj.SetActive(false);
        m_OnLineObj.SetActive(false);
        m_LevelObj.SetActive(false);
        m_SignObj.SetActive(false);
        m_ShenWangLiLianObj.SetActive(false);
	}
    /// <summary>
    /// 关闭所有标签
    /// </summary>
    public void CloseAllTab()
    {
        // Walks the container's current children, so tabs removed by DestroyImmediate no longer
        // count in childCount. Every remaining child must have Active and UnActive children, or
        // Find returns null and SetActive throws.
        for (int i = 0; i < m_TabList.transform.childCount; i++)
        {
            m_TabList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
            m_TabList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(true);
        }
	}

	private void ShowShenQiRenZhu()
	{
		this.SwitchShenQiRenZhu(null);
	}

	#region 检测开启部分
		/// <summary>
		/// 检测所有的开启
		/// </summary>
		public void CheckAllKaiQi()
		{
			// Runs on every enable. DestroyImmediate removes a closed tab at once, so the
			// red-point pass and CloseAllTab see the hierarchy without it. Content roots are left
			// in place.
			if(!IsOpenKaiFuJiZi())
			{
				DestroyImmediate(m_KaiFuJiZiTag);
			}

			if(!IsOpenSign())
			{
				DestroyImmediate(m_SignTag);
			}

			if(!IsOpenShenQiRenZhu())
			{
				DestroyImmediate(m_ShenQiRenZhuTag);
			}

			if(!IsOpenOnLine())
			{
				DestroyImmediate(m_OnLineTag);
			}

			if(!IsOpenLevel())
			{
				DestroyImmediate(m_LevelTag);
			}   
			if(!IsOppoChannel())
			{
				DestroyImmediate(m_OppoTag);
			}
            if (!IsOpenShenWangLiLian())
            {
                DestroyImmediate(m_ShenWangLiLianTag);
            }

			// The CDK tab is removed when Utils.IsIosPingShen() is true or, failing that, when
			// ISCanShowCDk is 0.
			if (Utils.IsIosPingShen())
			{
				DestroyImmediate(m_CDKTag);
			}
			else
			{
				if(this.vConfig.ISCanShowCDk == 0)
				{
					DestroyImmediate(m_CDKTag);
				}
			}
		}

		/// <summary>
		/// 判断渠道是否为Oppo
		/// </summary>
		/// <returns></returns>
		bool IsOppoChannel()
		{
			// Exact string comparison of the channel id; any other id, including null, returns
			// false.
			if(ChanConnector.GetChannelId() == "19")
				return true;
			return false;
		}

		/// <summary>
		/// 判断开服基金是否应该开启
		/// </summary>
		/// <returns></returns>
		bool IsOpenKaiFuJiZi()
		{
			// An end value of 0 or less means no end time is set, and the page counts as closed.
			long endTime = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
			if(endTime > 0)
			{
				DateTime endTimeDate = new DateTime(endTime);
                // Multiplying CurServerTime by 10000 turns milliseconds into DateTime's
                // 100-nanosecond ticks, so CollectActivityEnd must be stored in ticks. For
                // example, 5,000 ms becomes 50,000,000 ticks. An equal time still counts as open.
                DateTime timeNowDate = new DateTime(ServerTimeHelper.CurServerTime * 10000);
				if(timeNowDate <= endTimeDate)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 判断是否开启 等级礼包的 开启条件
		/// </summary>
		/// <returns></returns>
		bool IsOpenLevel()
		{
			// Level 30 or higher opens the level gift page; level 29 does not.
			if(GameManager.gameManager.PlayerDataPool.AttrData.Level >= 30)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// 检测在线礼包是否开启
		/// </summary>
		/// <returns></returns>
		bool IsOpenOnLine()
		{
            // The online gift stays open unless mission data slot 30 holds exactly 1023.
            if(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionData_30) == 1023)
            {
                return false;
            }
			return true;
		}

		/// <summary>
		/// 判断每日签到是否开启
		/// </summary>
		/// <returns></returns>
		bool IsOpenSign()
		{
			// This threshold of 60 is higher than the level gift's 30, so a player between levels
			// 30 and 59 sees the level gift but not sign-in.
			if(GameManager.gameManager.PlayerDataPool.AttrData.Level >= 60)
            {
                return true;
            }
			return false;
		}

		/// <summary>
		/// 判断是否开启神器认主
		/// </summary>
		/// <returns></returns>
		bool IsOpenShenQiRenZhu()
		{
            // Open only when the FunctionOpen_145 bit is set in the player's FunctionOpen value.
            if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FunctionOpen_145))
            {
                return true;
            }
			return false;
		}

        bool IsOpenShenWangLiLian()
        {
            if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.FunctionOpen_187))
            {
                return true;
            }
            return false;
        }

	#endregion

	#region 检测红点部分

	/// <summary>
	/// 检测红点
	/// </summary>
	public void CheckAllRedPoint()
	{
		// Each setter null-checks its tab, because CheckAllKaiQi may have destroyed it and a
		// destroyed GameObject compares equal to null.
		SetSignRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckSignRedPoint());
		SetLevelRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckLevelGift());
		SetShenQiRenZhuRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckShenQiRenZhu());
		SetOnLineRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckOnLineRedPoint());
		SetKaiFuJiZiRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckKaiFuJiZiRedPoint());
		SetOppoRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckOppoRedPoint());
        SetShenWangLiLianRedPoint(GameManager.gameManager.UpAndRedPointManager.CheckShenWangLiLian());
		// The CDK red point is always hidden.
		SetCDKRedPoint(false);
	}

	/// <summary>
	/// 设置签到的红点
	/// </summary>
	/// <param name="IsRedPoint"></param>
	public void SetSignRedPoint(bool IsRedPoint)
	{
		if(m_SignTag != null)
		{
			m_SignTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
		}
	}

    /// <summary>
    /// 设置神王历练的红点
    /// </summary>
    /// <param name="IsRedPoint"></param>
    public void SetShenWangLiLianRedPoint(bool IsRedPoint)
    {
        if (m_ShenWangLiLianTag != null)
        {
            m_ShenWangLiLianTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
        }
    }

	/// <summary>
	/// 设置神器认设置的红点
	/// </summary>
	/// <param name="IsRedPoint"></param>
	public void SetShenQiRenZhuRedPoint(bool IsRedPoint)
	{
		if(m_ShenQiRenZhuTag != null)
		{
			m_ShenQiRenZhuTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
		}
	}

	/// <summary>
	/// 设置等级礼包的红点
	/// </summary>
	/// <param name="IsRedPoint"></param>
	public void SetLevelRedPoint(bool IsRedPoint)
	{
		if(m_LevelTag != null)
		{
			m_LevelTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
		}
	}

	/// <summary>
	/// 设置开服基金的红点
	/// </summary>
	/// <param name="IsRedPoint"></param>
	public void SetKaiFuJiZiRedPoint(bool IsRedPoint)
	{
		if(m_KaiFuJiZiTag != null)
		{
			m_KaiFuJiZiTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
		}
	}

	public void SetOppoRedPoint(bool IsRedPoint)
	{
		if(m_OppoTag != null)
		{
			m_OppoTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
		}
	}	

	/// <summary>
	/// 设置在线礼包的红点
	/// </summary>
	/// <param name="IsRedPoint"></param>
	public void SetOnLineRedPoint(bool IsRedPoint)
	{
		if(m_OnLineTag != null)
		{
			m_OnLineTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
		}
	}	

	public void SetCDKRedPoint(bool IsRedPoint){
		if(m_CDKTag != null)
		{
            m_CDKTag.transform.Find("RedPoint").gameObject.SetActive(IsRedPoint);
        }
	}
	#endregion

	/// <summary>
	/// 关闭界面处理（清理界面信息和关闭界面会调用该方法,一般开启界面也要调用该方法清理信息）
	/// </summary>
	public override void Dispose()
	{
		// Runs the disable cleanup directly, so the per-enable registrations are removed even
		// without a disable event. It then removes the enable and disable listeners registered in
		// Awake.
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnablePanel, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisablePanel, HandleOnDisable);
	}
}
