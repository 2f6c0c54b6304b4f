/*
 * Runs a reward panel with three claimable rewards: a daily launch reward, a weekly VIP reward and
 * a seven-day sign-in row, plus a retry path for the VIP lookup. Awake binds widgets from the
 * AttributeList and fills item slots from Tab_OppoReward and Tab_BagTreasure rows. It then
 * registers the reply handlers before requesting VIP info. Each claim button first checks mission
 * data locally and either shows a tip or sends CG_DrawOppoReward_Ask. Replies arrive through
 * CEventManager as ResOppoVipInfo, ResOppoReward and UpdateLaunchState, and each redraws only its
 * own section. Open and close events add or drop those handlers, and Dispose also drops the
 * open/close listeners themselves.
 */
using System ;
using System.Collections.Generic ;
using Shark ;
using Games.GlobeDefine ;
using Games.Item;
using Games.Mission;
using UnityEngine ;
using UnityEngine.SceneManagement ;
using UnityEngine.Events ;
using System.Collections ;

public class OppoPrivilegeUI : ComponentBase
{
	/// <summary>
	/// Order matters here: fields are bound first, and the VIP widgets stay hidden until a VIP
	/// reply arrives. HandleOnEnable registers the reply handlers before Start sends the VIP
	/// request.
	/// </summary>
	public override void Awake()
	{
        // Used both as the effect resource suffix under UIEffect/ and as the group name
        // HandleOnDisable removes, so the two uses always refer to the same effects.
        EFFECT_NAME = "BG_UI_lingqu_huodong_pop_01";
        SetAttributes();
        // Stays hidden until InitVipReward gets a successful reply; the retry button appears only
        // after a failed one.
        m_vipGrid.gameObject.SetActive(false);
        m_vipBtn.SetActive(false);
        m_vipDraw.SetActive(false);
        m_retryBtn.SetActive(false);
                
        BillingManager.Instance.OppoPrintPoint(EOppoPrintType.entercli);
        InitDailyLaunchReward();
        InitDailySignReward();
        AddBtnEffect();

        // Passes the panel's own name so the handlers are registered through the same name check
        // that later open events go through.
        HandleOnEnable(rootObj.name);
        Start();
        // Later open and close events re-register or drop the reply handlers; these two
        // registrations last until Dispose.
        CEventManager.Instance.RegisterEvent<String>(EEventType.OpenOppoPrivilegeUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<String>(EEventType.CloseOppoPrivilegeUI, HandleOnDisable);
	}

    /// <summary>
    /// Reads widgets by fixed m_lstGameObj index: 0–4 are buttons, 5–7 drawn markers, 8–11 grids,
    /// 12–13 labels and 14 the close button. Indices 15–16 are prefabs for item quality effects and
    /// titles. Reordering the list in the prefab shifts every binding.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_launchGameCenterBtn = attrList.m_lstGameObj[0];
        m_launchDailyBtn = attrList.m_lstGameObj[1];
        m_vipBtn = attrList.m_lstGameObj[2];
        m_dailySignBtn = attrList.m_lstGameObj[3];
        m_retryBtn = attrList.m_lstGameObj[4];
        m_launchDailyDraw = attrList.m_lstGameObj[5];
        m_vipDraw = attrList.m_lstGameObj[6];
        m_dailyDraw = attrList.m_lstGameObj[7];
        m_launchGrid = attrList.m_lstGameObj[8].GetComponent<UIGrid>();
        m_vipGrid = attrList.m_lstGameObj[9].GetComponent<UIGrid>();
        m_signGrid1 = attrList.m_lstGameObj[10].GetComponent<UIGrid>();
        m_signGrid2 = attrList.m_lstGameObj[11].GetComponent<UIGrid>();
        m_vipTitleLabel = attrList.m_lstGameObj[12].GetComponent<UILabel>();
        m_vipTipsLabel = attrList.m_lstGameObj[13].GetComponent<UILabel>();
        attrList.m_lstGameObj[14].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(CloseBtnOnClick)));
        m_launchGameCenterBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(LaunchGameCenterBtnOnClick)));
        m_launchDailyBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(DailyLaunchRewardBtnOnClick)));
        m_vipBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(VipRewardBtnOnClick)));
        m_dailySignBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(DailySignRewardBtnOnClick)));
        m_retryBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(RetryBtnOnClick)));
        // Only the launch and VIP grids get item click handlers and the shared prefabs; the sign
        // grids are wrapped in OppoDailySignItem by InitDailySignReward instead.
        AddItemCtrlScript(m_launchGrid, attrList.m_lstGameObj[15], attrList.m_lstGameObj[16]);
        AddItemCtrlScript(m_vipGrid, attrList.m_lstGameObj[15], attrList.m_lstGameObj[16]);
    }

    /// <summary>
    /// Gives every current child of the grid a UIItemCtrl wired to its own BtnOnClick, plus the
    /// quality-effect and title prefabs. It runs before the reward fills trim the grids, so slots
    /// destroyed later are set up as well.
    /// </summary>
    private void AddItemCtrlScript(UIGrid vGrid, GameObject prfbQualityEffect, GameObject prfbItemTitle)
    {
        for (int i = 0; i < vGrid.transform.childCount; i++)
        {
            UIItemCtrl uiItemCtrl = CheckAndAddComp<UIItemCtrl>(vGrid.transform.GetChild(i).gameObject);
            uiItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(uiItemCtrl.BtnOnClick)));
            uiItemCtrl.SetQualityEffect(prfbQualityEffect);
            uiItemCtrl.SetItemTitle(prfbItemTitle);
        }
    }

    /// <summary>
    /// Attaches the same UI effect to the three claim buttons under the group EFFECT_NAME, which is
    /// the group HandleOnDisable removes.
    /// </summary>
    private void AddBtnEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME, m_launchDailyBtn, 0, EFFECT_NAME, -1);
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME, m_vipBtn, 0, EFFECT_NAME, -1);
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME, m_dailySignBtn, 0, EFFECT_NAME, -1);
    }

    /// <summary>
    /// Fills the launch grid from Tab_OppoReward row 8 and its Tab_BagTreasure packet, showing at
    /// most three items. The button state is then set by UpdateLaunchState whether or not the rows
    /// exist.
    /// </summary>
    private void InitDailyLaunchReward()
    {
        Tab_OppoReward tabOppoReward = DataInstance<Tab_OppoReward>.Instance.GetDataById(8);
        if (tabOppoReward != null)
        {
            Tab_BagTreasure tabBagTreasure = DataInstance<Tab_BagTreasure>.Instance.GetDataById(tabOppoReward.PacketId);
            if (tabBagTreasure != null)
            {
                int i = 0;
                for (; i < tabBagTreasure.ItemList.Count; i++)
                {
                    int itemId = tabBagTreasure.ItemList[i];
                    // Stops at the first -1 id or after three slots (i = 0..2). Example: ItemList
                    // {101, 102, -1} stops with i = 2, so slots 0–1 are filled and children from
                    // index 2 on are destroyed below. ItemNumList must cover each filled index.
                    if (itemId == -1 || i > 2) break;
                    UIItemCtrl uiItemCtrl = CheckAndAddComp<UIItemCtrl>(m_launchGrid.transform.GetChild(i).gameObject);
                    if(uiItemCtrl != null)
                    {
                        CItem citem = new CItem();
                        citem.ItemId = itemId;
                        citem.ItemShowGetPath = false;
                        citem.BindFlag = true;
                        citem.ItemCount = tabBagTreasure.ItemNumList[i];
                        uiItemCtrl.ChangeItem(citem);
                        uiItemCtrl.SetShowGetWay(false);
                    }
                }
                // Destroys every slot from the stop index on. Unity defers Object.Destroy to the
                // end of the frame, so childCount does not shrink while this loop runs.
                for(; i < m_launchGrid.transform.childCount; i++)
                {
                    UnityEngine.Object.Destroy(m_launchGrid.transform.GetChild(i).gameObject);
                }
                m_launchGrid.Reposition();
            }
        }
        UpdateLaunchState();
    }

    /// <summary>
    /// Collects sign cells in order, grid 1 then grid 2, and treats the first seven as Monday to
    /// Sunday. Day d is loaded from Tab_OppoReward row d, so the two grids must hold at least seven
    /// cells together.
    /// </summary>
    private void InitDailySignReward()
    {
        m_listDailySignItem = new List<OppoDailySignItem>();
        for(int i = 0; i < m_signGrid1.transform.childCount; i++)
        {
            m_listDailySignItem.Add(CheckAndAddComp<OppoDailySignItem>(m_signGrid1.transform.GetChild(i).gameObject));
        }
        for (int i = 0; i < m_signGrid2.transform.childCount; i++)
        {
            m_listDailySignItem.Add(CheckAndAddComp<OppoDailySignItem>(m_signGrid2.transform.GetChild(i).gameObject));
        }
        for (int i = 0; i < 7; i++)
        {
            OppoDailySignItem dailySignItem = m_listDailySignItem[i];
            Tab_OppoReward tabOppoReward = DataInstance<Tab_OppoReward>.Instance.GetDataById(i + 1);
            if (tabOppoReward != null)
            {
                CItem citem = new CItem();
                Tab_BagTreasure tabBagTreasure = DataInstance<Tab_BagTreasure>.Instance.GetDataById(tabOppoReward.PacketId);
                // Each day shows only the first item of its packet.
                citem.ItemId = tabBagTreasure.ItemList[0];
                citem.ItemCount = tabBagTreasure.ItemNumList[0];
                citem.ItemShowGetPath = false;
                citem.BindFlag = true;
                dailySignItem.m_itemCtrl.ChangeItem(citem);
                dailySignItem.m_itemCtrl.SetShowGetWay(false);
                dailySignItem.m_drawSign.SetActive(false);
            }
        }
        // Sets the missed and drawn markers and the sign button from the current sign flags.
        UpdateRewardStae(true, EOppoRewardType.LoginDaily, EOppoRetType.success);
    }

    /// <summary>
    /// Called via UpdateVipReward for a ResOppoVipInfo reply. On failure it shows a tip and the
    /// retry button and leaves the grid hidden. On success it titles the panel by VIP tier (≤0,
    /// 1–3, 4–6, 7–9, ≥10) and fills up to four items from row 9 + level, with the level capped at
    /// 11.
    /// </summary>
    private void InitVipReward(bool bIsSuccess, int nVipLevel, string vipName)
    {
        if (!bIsSuccess)
        {
            m_vipTipsLabel.text = StrDictionary.GetClientDictionaryString("#{1667035}");
            m_retryBtn.SetActive(true);
            return;
        }
        m_vipGrid.gameObject.SetActive(true);
        string vipLevelName = String.Empty;
        if (nVipLevel <= 0)
        {
            vipLevelName = StrDictionary.GetClientDictionaryString("#{1667036}");
        }
        else if(nVipLevel>=1&&nVipLevel<=3)
        {
            vipLevelName = StrDictionary.GetClientDictionaryString("#{1667037}");
        }
        else if(nVipLevel>=4&&nVipLevel<=6)
        {
            vipLevelName = StrDictionary.GetClientDictionaryString("#{1667038}");
        }
        else if(nVipLevel>=7&&nVipLevel<=9)
        {
            vipLevelName = StrDictionary.GetClientDictionaryString("#{1667039}");
        }
        else if (nVipLevel >= 10)
        {
            vipLevelName = StrDictionary.GetClientDictionaryString("#{1667040}");
        }
        m_vipTitleLabel.text = vipLevelName + StrDictionary.GetClientDictionaryString("#{1667041}");
        // Example: level 5 reads row 14; level 15 is capped to 11 and reads row 20.
        int vLevel = nVipLevel;
        if (vLevel > 11)
            vLevel = 11;
        Tab_OppoReward tabOppoReward = DataInstance<Tab_OppoReward>.Instance.GetDataById(9 + vLevel);
        if (tabOppoReward != null)
        {
            Tab_BagTreasure tabBagTreasure = DataInstance<Tab_BagTreasure>.Instance.GetDataById(tabOppoReward.PacketId);
            if (tabBagTreasure != null)
            {
                int i = 0;
                for (; i < tabBagTreasure.ItemList.Count; i++)
                {
                    int itemId = tabBagTreasure.ItemList[i];
                    // Allows four slots (i = 0..3), one more than the launch grid.
                    if (itemId == -1 || i > 3) break;
                    UIItemCtrl uiItemCtrl = CheckAndAddComp<UIItemCtrl>(m_vipGrid.transform.GetChild(i).gameObject);
                    if(uiItemCtrl != null)
                    {
                        CItem citem = new CItem();
                        citem.ItemId = itemId;
                        citem.ItemShowGetPath = false;
                        citem.BindFlag = true;
                        citem.ItemCount = tabBagTreasure.ItemNumList[i];
                        uiItemCtrl.ChangeItem(citem);
                        uiItemCtrl.SetShowGetWay(false);
                    }
                }
                for (; i < m_vipGrid.transform.childCount; i++)
                {
                    UnityEngine.Object.Destroy(m_vipGrid.transform.GetChild(i).gameObject);
                }
                // Repositions a frame later, after the deferred destroys have run, so the grid
                // lays out only the remaining items.
                AddAndProcessCoroutine(DelayToInitVipReward());
            }
        }

        // Runs even when a table row is missing, so every successful reply hides the tip and the
        // retry button.
        m_vipTipsLabel.gameObject.SetActive(false);
        m_retryBtn.SetActive(false);
        m_vipDraw.SetActive(true);
        // Settles the m_vipDraw activation above: the weekly claim state decides between the claim
        // button and the drawn marker.
        UpdateRewardStae(true, EOppoRewardType.WeekFromVip, EOppoRetType.success);
    }

    private void Start()
    {
        RequestVipInfo();
    }

    /// <summary>
    /// Shows a waiting tip and asks ChanConnector for VIP info. The VIP section is filled only by
    /// UpdateVipReward, the handler registered for ResOppoVipInfo.
    /// </summary>
    private void RequestVipInfo()
    {
        m_vipTipsLabel.text = StrDictionary.GetClientDictionaryString("#{1667042}");
        ChanConnector.RequestOppoVipInfo();
    }

    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(361, true, false, null);
    }

    public void LaunchGameCenterBtnOnClick()
    {
        BillingManager.Instance.OppoPrintPoint(EOppoPrintType.appgory);
        ChanConnector.LaunchOppoGameCenter();
    }

    /// <summary>
    /// Each claim handler has the same shape. A local mission-data check shows a tip when the
    /// reward is already taken; otherwise a claim request is sent. The answer is handled by
    /// UpdateRewardStae, the handler registered for ResOppoReward.
    /// </summary>
    public void DailyLaunchRewardBtnOnClick()
    {
        if(IsDailyLaunchRewardDraw())
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1667043}"));
            return;
        }
        SendMsg(EOppoRewardType.LaunchDaily);
    }

    public void VipRewardBtnOnClick()
    {
        if(IsVipWeeklyRewardDraw())
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1667044}"));
            return;
        }
        SendMsg(EOppoRewardType.WeekFromVip);
    }

    /// <summary>
    /// The stored mission value counts as this week's claim when TimeCheckHelp.CheckRefreshTime
    /// returns it unchanged for a weekly refresh. The daily launch check below works the same way
    /// with a daily refresh.
    /// </summary>
    private bool IsVipWeeklyRewardDraw()
    {
        int mdValue = GetMissionMD(EMissionDataId.EMDATA_REWARD_OPPO_VIP);
        if (mdValue == TimeCheckHelp.CheckRefreshTime(mdValue, ERefreshType.week))
            return true;
        return false;
    }

    private bool IsDailyLaunchRewardDraw()
    {
        int mdValue = GetMissionMD(EMissionDataId.EMDATA_REWARD_OPPO_DAILY_LAUNCH);
        if (mdValue == TimeCheckHelp.CheckRefreshTime(mdValue, ERefreshType.day))
            return true;
        return false;
    }

    private bool IsDailySignRewardDraw()
    {
        // Multiplying by 10000 turns milliseconds into DateTime ticks (100 ns each), so
        // CurServerTime is read as a millisecond count.
        DateTime vDate = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        int weekNumber = (int)vDate.DayOfWeek;
        // Remaps DayOfWeek so that Monday = 1 … Sunday = 7. Bit weekNumber - 1 then holds today's
        // sign flag; for example, Sunday checks bit 6.
        if (weekNumber == 0) weekNumber = 7;
        return BitOperator.GetBitFlag(GetMissionMD(EMissionDataId.EMDATA_REWARD_OPPO_LOGIN_SIGN_FLAG), weekNumber - 1);
    }

    /// <summary>
    /// Sends the reward type as its integer value; nothing here waits for the reply.
    /// </summary>
    private void SendMsg(EOppoRewardType type)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_DrawOppoReward_Ask msgRD = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DrawOppoReward_Ask();
        msgRD.RewardType = (int)type;
        NetworkSystem.Instance.SendMessage(msgRD);
    }

    public void DailySignRewardBtnOnClick()
    {
        if(IsDailySignRewardDraw())
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1667045}"));
            return;
        }
        SendMsg(EOppoRewardType.LoginDaily);
    }

    /// <summary>
    /// Adapter with the (bool, int, string) signature registered for ResOppoVipInfo.
    /// </summary>
    private void UpdateVipReward(bool bSuccess, int nVipLevel, string vipLevelName)
    {
        InitVipReward(bSuccess, nVipLevel, vipLevelName);
    }

    private IEnumerator DelayToInitVipReward()
    {
        // Yielding a value Unity does not recognise as a wait instruction resumes on the next
        // frame.
        yield return 1;
        m_vipGrid.Reposition();
    }

    /// <summary>
    /// Re-sends the VIP request after a failed reply; the retry button is hidden again only when a
    /// successful reply arrives.
    /// </summary>
    public void RetryBtnOnClick()
    {
        RequestVipInfo();
    }

    /// <summary>
    /// Handles ResOppoReward and is also called during setup. It redraws only the section named by
    /// rewardType, from current mission data; other types change nothing.
    /// </summary>
    private void UpdateRewardStae(bool bInit, EOppoRewardType rewardType, EOppoRetType result)
    {
        // Uses the same millisecond-to-ticks conversion as IsDailySignRewardDraw.
        DateTime vDate = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        switch(rewardType)
        {
            case EOppoRewardType.LoginDaily:
                {
                    int weekNumber = (int)vDate.DayOfWeek;
                    if (weekNumber == 0) weekNumber = 7;
                    int mdValue = GetMissionMD(EMissionDataId.EMDATA_REWARD_OPPO_LOGIN_SIGN_FLAG);
                    for(int i = 0; i < m_listDailySignItem.Count; i++)
                    {
                        OppoDailySignItem item = m_listDailySignItem[i];
                        // For cell i (Monday = 0), an unset bit on an earlier day shows the missed
                        // marker, and a set bit shows the drawn marker. Today and later unclaimed
                        // days show neither. Example: on Wednesday (weekNumber 3) with flags
                        // 0b001, Monday is drawn, Tuesday is missed and Wednesday is blank.
                        if(!BitOperator.GetBitFlag(mdValue, i)&&i<weekNumber-1)
                        {
                            item.m_missSign.SetActive(true);
                            item.m_drawSign.SetActive(false);
                        }
                        else if(BitOperator.GetBitFlag(mdValue, i))
                        {
                            item.m_missSign.SetActive(false);
                            item.m_drawSign.SetActive(true);
                        }
                        else
                        {
                            item.m_missSign.SetActive(false);
                            item.m_drawSign.SetActive(false);
                        }
                    }
                    // Today's bit alone picks between the sign button and the drawn marker.
                    if(BitOperator.GetBitFlag(mdValue, weekNumber - 1))
                    {
                        m_dailyDraw.SetActive(true);
                        m_dailySignBtn.SetActive(false);
                    }
                    else
                    {
                        m_dailyDraw.SetActive(false);
                        m_dailySignBtn.SetActive(true);
                    }
                }
                break;
            case EOppoRewardType.LaunchDaily:
                UpdateLaunchState();
                break;
            case EOppoRewardType.WeekFromVip:
                {
                    if(IsVipWeeklyRewardDraw())
                    {
                        m_vipBtn.SetActive(false);
                        m_vipDraw.SetActive(true);
                    }
                    else
                    {
                        m_vipBtn.SetActive(true);
                        m_vipDraw.SetActive(false);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Reads a mission-data value by id from the global mission manager; all three claim checks go
    /// through it.
    /// </summary>
    private static int GetMissionMD(EMissionDataId eMissionDataId)
    {
        return GameManager.gameManager.MissionManager.Missions.GetMissionDataById(eMissionDataId);
    }

    /// <summary>
    /// The daily launch claim applies only when ChanConnector reports a launch from the game
    /// center. Otherwise only the button that opens the game center is shown.
    /// </summary>
    private void UpdateLaunchState()
    {
        if(ChanConnector.IsFromOppoGameCenter())
        {
            m_launchGameCenterBtn.SetActive(false);
            if(IsDailyLaunchRewardDraw())
            {
                m_launchDailyDraw.SetActive(true);
                m_launchDailyBtn.SetActive(false);
            }
            else
            {
                m_launchDailyDraw.SetActive(false);
                m_launchDailyBtn.SetActive(true);
            }
        }
        else
        {
            m_launchGameCenterBtn.SetActive(true);
            m_launchDailyDraw.SetActive(false);
            m_launchDailyBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Acts only when IsEqualObjName accepts the passed name, so events carrying another name are
    /// ignored.
    /// </summary>
    private void HandleOnEnable(String str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent<bool, int, string>(EEventType.ResOppoVipInfo, UpdateVipReward);
        CEventManager.Instance.RegisterEvent<bool, EOppoRewardType, EOppoRetType>(EEventType.ResOppoReward, UpdateRewardStae);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateLaunchState, UpdateLaunchState);
    }

    /// <summary>
    /// Mirrors HandleOnEnable and also removes the button effects created by AddBtnEffect.
    /// </summary>
    private void HandleOnDisable(String str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<bool, int, string>(EEventType.ResOppoVipInfo, UpdateVipReward);
        CEventManager.Instance.UnRegisterEvent<bool, EOppoRewardType, EOppoRetType>(EEventType.ResOppoReward, UpdateRewardStae);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateLaunchState, UpdateLaunchState);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME);
    }

    /// <summary>
    /// Drops the reply handlers, effects and open/close listeners, clears the five buttons' click
    /// delegates and releases widget references.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<String>(EEventType.OpenOppoPrivilegeUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<String>(EEventType.CloseOppoPrivilegeUI, HandleOnDisable);
        m_launchGameCenterBtn.GetComponent<UIButton>().onClick.Clear();
        m_launchDailyBtn.GetComponent<UIButton>().onClick.Clear();
        m_vipBtn.GetComponent<UIButton>().onClick.Clear();
        m_dailySignBtn.GetComponent<UIButton>().onClick.Clear();
        m_retryBtn.GetComponent<UIButton>().onClick.Clear();
        m_launchGameCenterBtn = null;
        m_launchDailyBtn = null;
        m_vipBtn = null;
        m_dailySignBtn = null;
        m_retryBtn = null;
        m_launchDailyDraw = null;
        m_vipDraw = null;
        m_dailyDraw = null;
        m_launchGrid = null;
        m_vipGrid = null;
        m_signGrid1 = null;
        m_signGrid2 = null;
        m_vipTitleLabel = null;
        m_vipTipsLabel = null;
    }

    public GameObject m_launchGameCenterBtn;

    public GameObject m_launchDailyBtn;

    public GameObject m_vipBtn;

    public GameObject m_dailySignBtn;

    public GameObject m_retryBtn;

    public GameObject m_launchDailyDraw;

    public GameObject m_vipDraw;

    public GameObject m_dailyDraw;

    public UIGrid m_launchGrid;

    public UIGrid m_vipGrid;

    public UIGrid m_signGrid1;

    public UIGrid m_signGrid2;

    public UILabel m_vipTitleLabel;

    public UILabel m_vipTipsLabel;

    private String EFFECT_NAME;

    /// <summary>
    /// Filled by InitDailySignReward; index i matches bit i of the sign flag, with Monday first.
    /// </summary>
    private List<OppoDailySignItem> m_listDailySignItem;
}
