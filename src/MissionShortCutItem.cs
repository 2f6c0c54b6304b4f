/*
 * Drives one row of the mission shortcut list: InitShortCutItem fills the labels, type icon, timer
 * and shoe button from mission tables for a single MissionUnit (or a group of branch missions),
 * and clicks start path-finding or open the mission window. Awake wires the UI pieces from the
 * attribute list, and mission-complete events are listened for only while the root object is
 * enabled. Update drives a countdown refreshed every half second and removes the finish effect
 * after it expires. The owning MissionShortCut calls SetHighLight with a dictionary shared across
 * rows, and this row reports back to it through m_bNeedReposition, UpdateMissionSelect and
 * ClickHLMission.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ixlavo.hotfix;
using ixlavo;
using Shark;

public class MissionShortCutItem : ComponentBase
{
	private UIButton m_MissionBtn;

	// 数据信息
	private MissionUnit m_MissionUnit;
	public MissionUnit MissionUnit
	{
		get{ return m_MissionUnit;}
	}
	// ui控件
	public UILabel nameLabel;
	public UILabel descLabel;
	public GameObject m_HighLightEffect;
	public GameObject m_ShoeBtn;
	public GameObject m_MissionInfos;
	public Transform m_Pos;
	public GameObject m_Group;
	public GameObject m_SelectBg;
	public UISprite m_MissionTypeSprite;
    public GameObject m_effectOnClick;
    public GameObject m_effectOnFinish;
   
    // 数据
	MissionShortCut m_MissionShortCut;
	private UISprite m_GroupSprite;
	private UIWidget m_Widget;
	private Animator m_Animator;
	/// <summary>
	/// Not read or written by any method here.
	/// </summary>
	private int m_nLastClickMissId = -1;

	private int m_nIndex;

	/// <summary>
	/// Last mission id passed to InitHelpItem; it stays set after the highlight is hidden, so pair
	/// it with IsHL().
	/// </summary>
	public int HLMissionId
	{
		get{ return nHLMissionId;}
	}
	// 剩余时间数据

	float m_nTimeDltFinishEffect = -1;
	/// <summary>
	/// Failure time limit in the units GetTimeSpabSub expects; 0 or less means the row shows no
	/// countdown.
	/// </summary>
	float m_fTime = -1;
	/// <summary>
	/// Seconds accumulated since the last countdown refresh; reset to 0.5 on init so the first
	/// UpdateMissionTime call refreshes at once.
	/// </summary>
	float m_fLabelIntervalTime = 0.5f;
	bool m_bIsNeedTimeRecord = false;
	string m_strMissionTime = string.Empty;
	string m_strMissionDesc = string.Empty;
	int nHLMissionId = -1;

	enum EItemType
	{
		Type_Common	=	  0,
		Type_Branch,
	}

	EItemType m_eItemType;
    /// <summary>
    /// InitAttrbutes must run first because every field used below comes from the attribute list.
    /// The effect fields are then replaced by copies instantiated under m_Group, so later SetActive
    /// calls act on those copies. The immediate OnEnable call covers an object that is already
    /// enabled before the enable event is registered.
    /// </summary>
    public override void Awake()
    {
        InitAttrbutes();
        if (m_Group)
        {
            m_HighLightEffect = NGUITools.AddChild(m_Group, m_HighLightEffect);
            m_HighLightEffect.GetComponent<UIParticleClip>().SetLocalHeight(54);

            m_effectOnClick = NGUITools.AddChild(m_Group, m_effectOnClick);
            m_effectOnClick.GetComponent<UIParticleClip>().SetLocalHeight(50);
            m_effectOnClick.SetActive(false);

            m_GroupSprite = m_Group.GetComponent<UISprite>();
            m_Widget = rootObj.GetComponent<UIWidget>();
            m_MissionBtn = m_Group.GetComponent<UIButton>();
        }
		m_Animator = m_ShoeBtn.GetComponent<Animator>();
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIObjEnable, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIObjDisable, OnDisable);
    }

    private void InitAttrbutes()
    {
        // Indexes 0 to 11 are fixed slots; the prefab's attribute list must keep this order and
        // hold at least twelve objects.
        List<GameObject> vattrGameObjs = GetAttrList().m_lstGameObj;
        nameLabel = vattrGameObjs[0].GetComponent<UILabel>();
        descLabel = vattrGameObjs[1].GetComponent<UILabel>();
        m_HighLightEffect = vattrGameObjs[2];
        m_ShoeBtn = vattrGameObjs[3];
        m_MissionInfos = vattrGameObjs[4];
        CheckAndAddComp<MissionOffSetItem>(m_MissionInfos.transform.Find("LabelDesc").gameObject);
        m_Pos = vattrGameObjs[5].transform;
        m_Group = vattrGameObjs[6];
        CheckAndAddComp<MissionBgItem>(m_Group);
        CheckAndAddComp<MissionButtonScale>(m_Group);
        // Clicking the row starts mission path-finding; the button in slot 11 starts the shoe
        // path-finding in OnShoeClick.
        m_Group.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnMissionItemClick));
        m_SelectBg = vattrGameObjs[7];
        m_MissionTypeSprite = vattrGameObjs[8].GetComponent<UISprite>();
        m_effectOnClick = vattrGameObjs[9];
        m_effectOnFinish = vattrGameObjs[10];
        vattrGameObjs[11].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnShoeClick));
    }
	/// <summary>
	/// The enable and disable events are broadcast for any UI object, so the name check keeps only
	/// this row's own root.
	/// </summary>
	void OnEnable(string str)
	{
		if (!IsEqualObjName (str)) {
			return;
		}
		CEventManager.Instance.RegisterEvent<int>(EEventType.OnMissionComplete,OnMissionComplete);
	}

	void OnDisable(string str)
	{
		if (!IsEqualObjName (str)) {
			return;
		}
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.OnMissionComplete,OnMissionComplete);
	}

	/// <summary>
	/// FixedUpdate and LateUpdate are plain methods here, run in this order from the component's
	/// Update.
	/// </summary>
	public override void Update ()
	{
		FixedUpdate();
		LateUpdate();
	}
	void LateUpdate()
	{
		UpdateWidgetSize();
		// Destroys every child under the type sprite, so the finish effect stays for 1.5 s after
		// OnMissionComplete.
		if(m_nTimeDltFinishEffect != -1 && m_nTimeDltFinishEffect < Time.time)
		{
			m_nTimeDltFinishEffect = -1;
			NGUITools.DestroyChildren(m_MissionTypeSprite.transform);
		}
	}


    void FixedUpdate()
	{
        if (m_eItemType == EItemType.Type_Common)
        {
            UpdateMissionTime();
        }
	}

    public void OnMissionComplete(int nMissionId)
    {
        Debug.Log("on missioncomplate nMissionId:" + nMissionId);
        if (m_MissionUnit == null)
        {
            Debug.Log(" m_MissionUnit is null");
            return;
        }
		// Events for other missions are ignored; for a branch row MissionId is compared as it
		// stands and BranchList is not checked.
		if(m_MissionUnit.MissionId == nMissionId)
		{
			m_nTimeDltFinishEffect = Time.time + 1.5f;
			if(m_MissionTypeSprite == null)
            {
                Debug.Log("m_MissionTypeSprite is null");
                return;
            }
			GameObject vEffect = NGUITools.AddChild (m_MissionTypeSprite.gameObject,m_effectOnFinish);
			vEffect.SetActive(true);
		}

    }

	/// <summary>
	/// 设置高亮,返回高亮的任务Id
	/// </summary>
	/// <returns>高亮的任务Id,无高亮时返回-1</returns>
	public int SetHighLight(Dictionary<int,bool> vCaches)
	{
		if(!m_HighLightEffect)
		{
			return -1;
		}

		if(MissionUnit == null)
		{
			m_HighLightEffect.SetActive(false);
			return -1;
		}

		List<int> MissionIds = new List<int>();
		if(m_eItemType == EItemType.Type_Common)
		{
			MissionIds.Add(MissionUnit.MissionId);
		}
		else
		{
			MissionIds.AddRange(MissionUnit.BranchList);
		}

		for(int i=0;i<MissionIds.Count;++i)
		{
			int nMissionId = MissionIds[i];
			Tab_MissionDictionary vItemData = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
			Tab_MissionBase vBaseData = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
			if(vItemData == null || vBaseData == null)
			{
				continue;
			}

			if(vItemData.GuideText != -1)
			{
                if (!vCaches.ContainsKey(nMissionId))
                {
                    vCaches.Add(nMissionId, true);
                }

                if (vCaches[nMissionId] == true)
                {
                    InitHelpItem(nMissionId);
                    return nMissionId;
                }

			}

			if(m_MissionUnit.CommonTipStrId != -1)
			{
				InitHelpItem(nMissionId,m_MissionUnit.CommonTipStrId);
				m_MissionUnit.CommonTipStrId = -1;
				return nMissionId;
			}
		}

        m_HighLightEffect.SetActive(false);
		return -1;
	}

	/// <summary>
	/// The highlight effect and nHLMissionId are set for every row, but only the first three rows
	/// (index 0 to 2) set up the shared help item. The common tip takes priority over the guide
	/// text, and a guide text of -2 switches the help state to Arrow. With no base data the state
	/// stays SubMissionDict; otherwise MissionType 0 gives enum value 2 and any other type gives 1.
	/// </summary>
	void InitHelpItem(int nMissionId,int nCommonTipStrId = -1)
	{
		if(!m_HighLightEffect.activeInHierarchy)
		{
			m_HighLightEffect.SetActive(true);
		}

		nHLMissionId = nMissionId;
		if(m_nIndex < 3)
		{
			Tab_MissionDictionary vItemData = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
			Tab_MissionBase vBaseData = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
			MissionHelpItem.EHelpState em_HelpState = MissionHelpItem.EHelpState.SubMissionDict;
			if(vBaseData != null)
			{
				em_HelpState = (MissionHelpItem.EHelpState)(vBaseData.MissionType == 0 ? 2:1);
			}

			if(vItemData!= null)
			{
				if (nCommonTipStrId != -1)
				{
					m_MissionShortCut.m_MissionHelpItem.Init (this,em_HelpState, nCommonTipStrId);
					return;

				}
				else if(vItemData.GuideText != -1)
				{
					em_HelpState = vItemData.GuideText == -2 ? MissionHelpItem.EHelpState.Arrow : em_HelpState;
					int nStrId = vItemData.GuideText;
					m_MissionShortCut.m_MissionHelpItem.Init (this,em_HelpState, nStrId);
				}
			}
		}
	}

	/// <summary>
	/// Keeps the root widget's height equal to the group sprite's, but only while the sprite is at
	/// scale one, so a height read during a scale change is never copied.
	/// </summary>
	void UpdateWidgetSize()
	{			
		if(m_Widget && m_GroupSprite)
		{
			if(m_Widget.height != m_GroupSprite.height && m_GroupSprite.transform.localScale == Vector3.one)
			{
				m_Widget.height = m_GroupSprite.height;
			}
		}
	}

	/// <summary>
	/// 初始化任务快捷项数据
	/// </summary>
	public void InitShortCutItem(MissionShortCut vMissionShortCut,MissionUnit vUnit,int nIndex)
	{
		// A null unit leaves the row as it was. A missing mission table row also returns early,
		// after the icon and selection have already been updated.
		if(vUnit == null)
		{
			return;
		}

		if(m_HighLightEffect)
		{
			m_HighLightEffect.SetActive(false);
		}

		m_nIndex = nIndex;
		SetSelect(vUnit.Select);
		m_MissionShortCut = vMissionShortCut;
		m_MissionUnit = vUnit;
		// A unit with any branch ids becomes a branch row, which gets a fixed icon, a count label
		// and no shoe button, and returns before the timer fields are reset.
		m_eItemType = vUnit.BranchList.Count == 0 ? EItemType.Type_Common : EItemType.Type_Branch;
		if(m_eItemType == EItemType.Type_Branch)
		{
			m_MissionTypeSprite.spriteName = "MS_T"+1;
			nameLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11423}");
			descLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11424}",vUnit.BranchList.Count);
			SetShoeActive(false);
			return;
		}
		Tab_MissionDictionary vMissionDictionary = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(vUnit.MissionId);
		Tab_MissionBase vMissionbaseDictionary = DataInstance<Tab_MissionBase>.Instance.GetDataById(vUnit.MissionId);

		if(vMissionDictionary == null)
		{
			return;
		}

        if (vMissionbaseDictionary == null)
        {
            return;
        }
		m_MissionTypeSprite.spriteName = "MS_T"+vMissionbaseDictionary.MissionType;
		// Clears any countdown from a unit this row showed earlier, so a reused row does not keep
		// the old timer.
		m_strMissionTime = string.Empty;
		m_fTime = 0;

		// Run and PlayCountDisplay show the follow text with a countdown; Close and Complete show
		// fixed strings. Any other state keeps m_strMissionDesc from the previous unit.
		switch((EMission_State)vUnit.State)
		{
		case EMission_State.EState_Close:
			nameLabel.text = GetMissionName(vMissionDictionary);
			m_strMissionDesc = StrDictionary.GetClientDictionaryString("#{11402}");
			break;

		case EMission_State.EState_Run:
			nameLabel.text = GetMissionName(vMissionDictionary);
			m_strMissionDesc = GameManager.gameManager.MissionManager.GetMissionFollowFormatTxt(vUnit);
			InitMissionTime(vUnit.MissionId);
			m_fLabelIntervalTime = 0.5f;
			UpdateMissionTime();
			break;

		case EMission_State.EState_PlayCountDisplay:
			nameLabel.text = GetMissionName(vMissionDictionary);
			m_strMissionDesc = GameManager.gameManager.MissionManager.GetMissionFollowFormatTxt(vUnit);
			InitMissionTime(vUnit.MissionId);
			m_fLabelIntervalTime = 0.5f;
			UpdateMissionTime();
			break;

		case EMission_State.EState_Complete:
			nameLabel.text = GetMissionName(vMissionDictionary);
			m_strMissionDesc = StrDictionary.GetClientDictionaryString("#{11407}");
			break;

		default:
			break;
		}
		descLabel.text = m_strMissionDesc + m_strMissionTime;
		if(m_ShoeBtn)
		{
			// 判断是否是最后一轮
			if (GameManager.gameManager.MissionManager.IsLastRoundMission(vUnit.MissionId))
			{
				SetShoeActive(false);
				return;
			}

			// The shoe button is hidden on a mission's last round; otherwise the mission table
			// decides.
			SetShoeActive(vMissionbaseDictionary.IsCanUseShoe);
		}
	}

	/// <summary>
	/// Sets m_fTime from the mission's failure conditions and writes the first remaining-time text.
	/// The start time must be above zero and the unit's State must not be 2. The failure list is
	/// read until a -1 entry; each condition of Type 1 puts its first parameter in m_fTime, so the
	/// last such condition wins.
	/// </summary>
	void InitMissionTime(int nMissionId)
	{
		string time = string.Empty;
		Tab_MissionBase vMissionbaseDictionary = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
		if(vMissionbaseDictionary == null)
		{
			return;
		}

		long nStartTime = GetMissionStartTime(nMissionId);
		m_fTime = 0;
		if(nStartTime > 0)
		{
			Tab_MissionFailedBase vBase = DataInstance<Tab_MissionFailedBase>.Instance.GetDataById(vMissionbaseDictionary.FailedID);

			// 不显示按时完成的剩余时间
			if(vBase != null
				&& MissionUnit.State != 2)
			{
				for(int i = 0;i < vBase.FailedIDList.Count;i++)
				{
					int ItemID = vBase.FailedIDList[i];
					if(ItemID == -1)
					{
						break;
					}
					Tab_MissionFailedCondition vFailedItem = DataInstance<Tab_MissionFailedCondition>.Instance.GetDataById(ItemID);
					if(vFailedItem.Type == 1)
					{
						m_fTime = vFailedItem.ParamList[0];
					}
				}
			}

			if(m_fTime > 0)
			{
				m_bIsNeedTimeRecord = true;
				TimeSpan vTimeSpab = GetTimeSpabSub(nMissionId,(int)m_fTime);
				time = GetTimeSpanText(vTimeSpab);
				m_strMissionTime = time;
				descLabel.text = m_strMissionDesc + m_strMissionTime;
			}
		}

	}

	/// <summary>
	/// MissionType indexes an NGUI color tag; a type outside 0 to 4 falls back to white, for
	/// example type 2 gives "[FF8338]".
	/// </summary>
	string GetNameColor(int nMissionId)
	{
		Tab_MissionBase vMissionBaseDictionary = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
		string[] vNameColors = new string[]{
			"[FFC918]",
			"[3DD3FD]",
			"[FF8338]",
			"[FFFFFF]",
			"[F551FF]"
		};

		string NameColor = "[FFFFFF]";
		if(vMissionBaseDictionary.MissionType >= 0
			&& vMissionBaseDictionary.MissionType < vNameColors.Length)
		{
			NameColor = vNameColors[vMissionBaseDictionary.MissionType];
		}
		return NameColor;
	}

	/// <summary>
	/// The name is made of the color tag, an optional level-limit text, and the mission name. Round
	/// missions add "[-]", which closes the color, then blue round text. Returns an empty string
	/// when the base row is missing, or when a round mission's round config is missing.
	/// </summary>
	string GetMissionName(Tab_MissionDictionary vMissionDictionary)
	{
		int MissionId = vMissionDictionary.Id;
		Tab_MissionBase vMissionBaseDictionary = DataInstance<Tab_MissionBase>.Instance.GetDataById(MissionId);
		string NameColor = GetNameColor(MissionId);

		if(vMissionBaseDictionary != null)
		{
			/// 等级限制
			string levelLimit = string.Empty;
			Tab_MissionLimit vLimitItem = DataInstance<Tab_MissionLimit>.Instance.GetDataById(MissionId);
			if(vLimitItem != null
				&& vLimitItem.LowLevel > 0)
			{
				levelLimit = Utils.GetClientDictionaryString_WithNameSex("#{11429}", Utils.GetLvlString((int)(vLimitItem.LowLevel), true));
			}
			if(vMissionBaseDictionary.SubId != -1)
			{
				Tab_MissionRoundConfig vSubmissionDictionary = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(vMissionBaseDictionary.SubId);
				if(vSubmissionDictionary != null)
				{

					// The round from the manager starts at 0, so it is shown plus one; a section
					// of 0 or above the configured count is shown as 1.
					int MissionRound = MissionRoundManager.Instance.GetRoundInSection(vSubmissionDictionary.Id) + 1;
					int MissionSessions = MissionRoundManager.Instance.GetSection(vSubmissionDictionary.Id);
					int MissionCDTime = MissionRoundManager.Instance.GetRoundInCDTime(vSubmissionDictionary.Id);
                    if (MissionSessions == 0  || MissionSessions > vSubmissionDictionary.Sessions)
                    {
                        MissionSessions = 1;
                    }
					string RoundStr = StrDictionary.GetClientDictionaryString(string.Format("#{{{0}}}",vSubmissionDictionary.RoundTitle), 
																MissionRound,
																vSubmissionDictionary.Rounds,
																MissionSessions,
																vSubmissionDictionary.Sessions,
																MissionCDTime,
																vSubmissionDictionary.DoubleExp);
					string strColor =  "[1C8CE9]";
					string MissionName = vMissionDictionary.MissionName + "[-]"+strColor+RoundStr;
					return NameColor + levelLimit + MissionName;
				}
			}
			else
			{
				return NameColor + levelLimit + vMissionDictionary.MissionName;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Builds the start time from mission parameters 2 (low part) and 3 (high part);
	/// InitMissionTime treats a result of 0 or less as no start time.
	/// </summary>
	public static long GetMissionStartTime(int nMissionId)
	{
		int nLow = GameManager.gameManager.MissionManager.Missions.GetMissionParam(nMissionId, 2);
		int nHigh = GameManager.gameManager.MissionManager.Missions.GetMissionParam(nMissionId, 3);
		return (nLow & 0xFFFFFFFF) | (long)((nHigh & 0xFFFFFFFF) << 32);
	}

	/// <summary>
	/// Remaining time = start + interval - current server time, with each value multiplied by 10000
	/// ticks, so every unit counts as one millisecond. Example: start 1000, interval 60000, server
	/// time 31000 gives 30000 ms, or 30 seconds. A negative result means the limit has passed.
	/// </summary>
	public TimeSpan GetTimeSpabSub(int nMissionId,int nIntervalTime)
	{
		int nLow = GameManager.gameManager.MissionManager.Missions.GetMissionParam(nMissionId, 2);
		int nHigh = GameManager.gameManager.MissionManager.Missions.GetMissionParam(nMissionId, 3);
		long startTime = ((nLow & 0xFFFFFFFF) | (long)((nHigh & 0xFFFFFFFF) << 32))*10000;
		long MissionTime = ServerTimeHelper.CurServerTime*10000L;
		long Time = nIntervalTime*10000L;
		return new TimeSpan(startTime+Time) - new TimeSpan(MissionTime);
	}

	public string GetTimeSpanText(TimeSpan vTimeSpan)
	{
		string time = "";
		// Uses whole minutes, truncated: 90 s shows as 1 minute and 30 seconds, while 59 s uses
		// the seconds-only text.
		int nMinutes = (int)vTimeSpan.TotalMinutes;
		if(nMinutes > 0)
		{
			time = Utils.GetClientDictionaryString_WithNameSex("#{19005}", nMinutes, vTimeSpan.Seconds);
		}
		else
		{
			time = Utils.GetClientDictionaryString_WithNameSex("#{19006}", vTimeSpan.Seconds);
		}
		return time;
	}

	/// <summary>
	/// Throttled to one refresh per 0.5 s of frame time. When the remaining time reaches zero, the
	/// timer text is cleared and m_fTime is set to 0, which stops later refreshes, and the owner's
	/// m_bNeedReposition is set to 2.
	/// </summary>
	void UpdateMissionTime()
	{
		m_fLabelIntervalTime += Time.deltaTime;
		if(m_fLabelIntervalTime >= 0.5f)
		{
			m_fLabelIntervalTime = 0;
			if(m_fTime > 0 && m_MissionUnit != null)
			{
				TimeSpan vTimeSpan = GetTimeSpabSub(m_MissionUnit.MissionId,(int)m_fTime);
				if(vTimeSpan.TotalSeconds > 0)
				{
					m_strMissionTime = GetTimeSpanText(vTimeSpan);
				}
				else
				{
					m_strMissionTime = string.Empty; 
					m_fTime = 0;	
					//更新任务目标
					m_MissionShortCut.m_bNeedReposition = 2;
				}
				descLabel.text = m_strMissionDesc + m_strMissionTime;
			}
		}
	}

	/// <summary>
	/// 添加神行枪寻路逻辑
	/// </summary>
	public void OnShoeClick()
	{
        // Same call as a row click except that the second argument is true, and only when the
        // auto-search shoe check passes.
        if (m_MissionUnit != null)
        {
            if(!GameManager.gameManager.AutoSearch.CheckUseShoeCondition())
                return;
            GameManager.gameManager.MissionManager.OnMissionPathSearch(m_MissionUnit, true, true);    
        }
	
	}

	/// <summary>
	/// 添加任务寻路逻辑
	/// </summary>
	public void OnMissionItemClick()
    {

		// Selection is exclusive: every mission's Select flag is cleared and the owner refreshes
		// the rows before this unit and row are marked selected.
		if(MissionUnit != null)
		{
			if(m_Animator != null
				&& m_ShoeBtn.activeInHierarchy)
			{
				m_Animator.SetTrigger("Play");
			}

			GameManager.gameManager.MissionManager.LastMissionItemPos = m_Pos.position;
			GameManager.gameManager.MissionManager.Missions.ClearSelect();
			m_MissionShortCut.UpdateMissionSelect();
			MissionUnit.Select = true;
			SetSelect(true);

			// A highlighted row hides its effect and the shared help item, then reports the
			// highlighted mission id to the owner.
			if(IsHL())
			{
				m_HighLightEffect.SetActive(false);
				m_MissionShortCut.m_MissionHelpItem.Hide();
				m_MissionShortCut.ClickHLMission(nHLMissionId);
			}

			if(m_eItemType == EItemType.Type_Common)
			{
				GameManager.gameManager.MissionManager.OnMissionPathSearch(MissionUnit, false, true);
			}
			else
			{
				// Branch rows open the mission window instead of path-finding, and the callback
				// switches it to the branch tab.
				UIManager.ShowUI(UIInfo.MissionWindow,OpenUIOnCall_SetMissionSelect);
			}
			
		}

        // The sound and the tab-select event fire even when the row has no unit.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f );
        CEventManager.Instance.FireEvent(EEventType.OnMissionTabSelect);
	}

    /// <summary>
    /// 判断支线
    /// </summary>
    void OpenUIOnCall_SetMissionSelect(bool bSync, object[] vParams)
    {
        CEventManager.Instance.FireEvent<EMissionTabState,int,bool>(EEventType.OnMissionClickLink, EMissionTabState.Table_Branch, -1, false);
    }

    public bool IsHL()
    {
        return m_HighLightEffect && m_HighLightEffect.activeInHierarchy;
    }
	/// <summary>
	/// 设置神行枪开关
	/// </summary>
	void SetShoeActive(bool bActive)
	{
        // With the shoe button shown, the info block moves to x = 33 to make room; hidden, it goes
        // back to x = 0. Y and z keep their values.
        m_ShoeBtn.SetActive(bActive);
        if (bActive)
        {
            m_MissionInfos.transform.localPosition = new Vector3(33, m_MissionInfos.transform.localPosition.y, m_MissionInfos.transform.localPosition.z);
        }
        else
        {
            m_MissionInfos.transform.localPosition = new Vector3(0, m_MissionInfos.transform.localPosition.y, m_MissionInfos.transform.localPosition.z);
        }
	}

	/// <summary>
	/// 设置选中状态
	/// </summary>
	public void SetSelect(bool bSelect)
	{
		// The selection background and the click effect both follow the selected state.
		if(m_SelectBg)
		{
			m_SelectBg.SetActive(bSelect);
		}

		if(m_effectOnClick)
		{
			m_effectOnClick.SetActive(bSelect);
		}
	}

	/// <summary>
	/// Undoes all registrations: the mission-complete listener through OnDisable, then the enable
	/// and disable listeners added in Awake.
	/// </summary>
	public override void Dispose ()
	{
        Debug.LogError("dispose run");
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIObjEnable, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIObjDisable, OnDisable);
        Debug.Log("dispose end");
    }
}
