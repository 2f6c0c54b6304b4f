/*
 * Runs the entry panel for a level-tiered copy-scene activity tied to Tab_ActivityBase row 45 and
 * to Tab_XueShiBaoKu rows keyed by level. Awake binds widgets by fixed index, then subscribes to
 * show and hide panel events. OnEnable and OnDisable add or remove the data listeners only when
 * the event string equals this panel's object name. InitEnterPanel builds the tier list and picks
 * the highest tier the player's level meets. That tier, held in LevelLimit, then drives the reward
 * icons, the sweep button state and which copy scene each button targets. The buttons start team
 * matching, a team entry, a solo entry and an info panel, and Dispose removes every subscription.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class XueShiBaoKuEnterPanelLogic : EnterModelPanelLogic
{
    private int m_CDTime;

    private bool m_bIsCD;

    private bool m_bIsEnougth;

    private bool m_bCanJoin;

    private bool m_IsCD;

    /// <summary>
    /// Tier key into Tab_XueShiBaoKu, set by InitLevelLimitByCard and UpdateCardGift and read by
    /// every button handler and BtnState. While it keeps its default of 0, Btn2OnClick does
    /// nothing.
    /// </summary>
    public int LevelLimit { get; set; }

    /// <summary>
    /// The indices must match the prefab's game object list. Entries 9 and 10 are not bound here.
    /// The click handlers for entries 17 to 21 are added on each call.
    /// </summary>
    private void InitAttrbutes()
    {
        var l_list = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_CopySceneName = l_list[0].GetComponent<UILabel>();
        m_TimeLimit = l_list[1].GetComponent<UILabel>();
        m_CountLimit = l_list[2].GetComponent<UILabel>();
        m_BuyAddBtn = l_list[3];
        m_TypeLimit = l_list[4].GetComponent<UILabel>();
        m_LevelLimit = l_list[5].GetComponent<UILabel>();
        m_CopySceneDesc = l_list[6].GetComponent<UILabel>();
        m_MenPiaoCtrl = this.CheckAndAddComp<UIItemCtrl>(l_list[7]);
        m_MenPiaoCost = l_list[8].GetComponent<UILabel>();
        m_CopySceneScrollView = l_list[11].GetComponent<UIScrollView>();
        m_CopySceneGrid = l_list[12].GetComponent<UIGrid>();
        m_CopySceneGiftItemObj = l_list[13];
        m_LimitScrollView = l_list[14].GetComponent<UIScrollView>();
        m_LimitGift = l_list[15].GetComponent<UIGrid>();
        m_MopUpLimitItemObj = l_list[16];
        m_Btn1 = l_list[17];
        m_Btn1.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn1OnClick));
        m_Btn2 = l_list[18];
        m_Btn2.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn2OnClick));
        m_Btn3 = l_list[19];
        m_Btn3.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn3OnClick));
        l_list[20].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickHelp));
        l_list[21].GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn4OnClick));
        m_SaoDangBtn = l_list[22];
        m_NoSaoDangBtn = l_list[23];
    }

    public override void Awake()
    {
        InitAttrbutes();
        // Called with the panel's own name so the data listeners are live from the start, without
        // waiting for a ShowEnterPanel event.
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ShowEnterPanel, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HideEnterPanel, OnDisable);
    }

    private void OnEnable(string s)
    {
        if (!IsEqualObjName(s))
        {
            return;
        }
        else
        {
            CEventManager.Instance.RegisterEvent<int>(EEventType.HuoDongOpen, UpdateCardGift);
            CEventManager.Instance.RegisterEvent(EEventType.ActivityGiftNumUpdate, UpdateActivityNum);
            CEventManager.Instance.RegisterEvent(EEventType.ResetTimeOver, ShowTeamInfo);
            CEventManager.Instance.RegisterEvent(EEventType.RefreshCopyScene, SetMopUpLimitAllFalse);
            return;
        }
    }

    private void OnDisable(string s)
    {
        if (!IsEqualObjName(s))
        {
            return;
        }
        else
        {
            CEventManager.Instance.UnRegisterEvent<int>(EEventType.HuoDongOpen, UpdateCardGift);
            CEventManager.Instance.UnRegisterEvent(EEventType.ActivityGiftNumUpdate, UpdateActivityNum);
            CEventManager.Instance.UnRegisterEvent(EEventType.ResetTimeOver, ShowTeamInfo);
            CEventManager.Instance.UnRegisterEvent(EEventType.RefreshCopyScene, SetMopUpLimitAllFalse);
            return;
        }
    }

    /// <summary>
    /// Both mission values pack a day stamp and a count as day * 100 + count. A stamp that differs
    /// from the day CheckRefreshTime reports counts as stale, so its count is treated as zero. The
    /// used count is missionData % 100, and the extra bought times are CopySceneMissionData % 100.
    /// Example: Rounds 3, BuyNum 1, used 2 today and no purchase today gives a remaining count of 3
    /// + 1 - 2 = 2 and the text 2/4. The remaining count is clamped at 0. The method reads ids from
    /// m_CopySceneData, which the button handlers reassign.
    /// </summary>
    private void UpdateActivityNum()
    {
        if (m_CopySceneName == null)
        {
            return;
        }
        else
        {
            Tab_ActivityBase Data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(45);
            if (Data != null)
            {
                int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);

                int CopySceneMissionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);

                int CurDay = TimeCheckHelp.CheckRefreshTime(missionData / 100, ERefreshType.Day);

                int BuyNum = GetAddJoninCount();

                if ((missionData / 100) != CurDay)
                {
                    if ((CopySceneMissionData / 100) != CurDay)
                    {
                        m_CountLimit.text = (Data.Rounds + BuyNum) + "/" + (Data.Rounds + BuyNum);
                    }
                    else
                    {
                        m_CountLimit.text = (Data.Rounds + BuyNum + CopySceneMissionData % 100) + "/" + (Data.Rounds + CopySceneMissionData % 100 + BuyNum);
                    }
                }
                else
                {
                    if ((CopySceneMissionData / 100) != CurDay)
                    {
                        int remainCount = Data.Rounds + BuyNum - missionData % 100;
                        if (remainCount < 0)
                        {
                            remainCount = 0;
                        }

                        m_CountLimit.text = remainCount + "/" + (Data.Rounds + BuyNum);
                    }
                    else
                    {
                        int remainCount = Data.Rounds + BuyNum + CopySceneMissionData % 100 - missionData % 100;
                        if (remainCount < 0)
                        {
                            remainCount = 0;
                        }

                        m_CountLimit.text = remainCount + "/" + (Data.Rounds + CopySceneMissionData % 100 + BuyNum);
                    }
                }

                BtnState();
            }

            return;
        }
    }

    /// <summary>
    /// Daily sweep cap compared against the used count in BtnState.
    /// </summary>
    private int TotalCount = 2;

    private GameObject m_SaoDangBtn;

    private GameObject m_NoSaoDangBtn;

    /// <summary>
    /// Hides both sweep buttons, then shows exactly one only if the tier row and its copy-limit row
    /// exist and the tier allows sweeping. EMDID_XueShiBaoKu packs day * 1000 + used count. With a
    /// cap of 2, a value stamped today with count 2 leaves 0 and shows the disabled button. A stale
    /// day resets the count to 0 and shows the active one.
    /// </summary>
    private void BtnState()
    {
        m_SaoDangBtn.SetActive(false);
        m_NoSaoDangBtn.SetActive(false);
        Tab_XueShiBaoKu data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(LevelLimit);
        if (data == null)
        {
            return;
        }

        Tab_CopySceneLimit copyLimitdata = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(data.CopySceneId);
        if (copyLimitdata == null)
        {
            return;
        }

        if (data.IsCanMopUp == false)
        {
            return;
        }

        int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_XueShiBaoKu) / 1000;
        int BuynUm;
        if (TimeCheckHelp.CheckRefreshTime(num, ERefreshType.Day) == num)
        {
            BuynUm = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_XueShiBaoKu) % 1000;
        }
        else
        {
            BuynUm = 0;
        }

        if (TotalCount - BuynUm <= 0)
        {
            m_NoSaoDangBtn.SetActive(true);
        }
        else
        {
            m_SaoDangBtn.SetActive(true);
        }
    }

    /// <summary>
    /// The base setup runs first, then InitLevelLimitByCard sets LevelLimit before BtnState reads
    /// it. The three button captions are then overwritten with this activity's dictionary strings.
    /// </summary>
    public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
    {
        base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);
        InitLevelLimitByCard();
        BtnState();
        m_Btn1.SetActive(true);
        m_Btn2.SetActive(true);
        m_Btn3.SetActive(true);
        m_Btn1.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671014}");
        m_Btn2.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671015}");
        m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671016}");
    }

    private void SetMopUpLimitAllFalse()
    {
        // Runs on RefreshCopyScene and clears the selection mark on every tier row in the limit
        // grid.
        for (int i = 0; i < m_LimitGift.transform.childCount; i++)
        {
            this.CheckAndAddComp<MopLinitItem>(m_LimitGift.transform.GetChild(i).gameObject).SetSelectFalse();
        }
    }

    /// <summary>
    /// Rebuilds one grid row per tier in dictionary enumeration order. The backward scan picks the
    /// last tier whose LvlLimit is at or below the player's level. If none qualifies, CurIndex
    /// stays 0 and tier 0 is still selected and loaded through UpdateCardGift.
    /// </summary>
    public void InitLevelLimitByCard()
    {
        Dictionary<int, Tab_XueShiBaoKu>.Enumerator enumerator = DataInstance<Tab_XueShiBaoKu>.Instance.GetData().GetEnumerator();
        List<Tab_XueShiBaoKu> tlist = new List<Tab_XueShiBaoKu>();
        while (enumerator.MoveNext())
        {
            tlist.Add(enumerator.Current.Value);
        }

        NGUITools.DestroyChildren(m_LimitGift.transform);
        if (tlist.Count > 0)
        {
            for (int i = 0; i < tlist.Count; i++)
            {
                GameObject ScenObj = NGUITools.AddChild(m_LimitGift.gameObject, m_MopUpLimitItemObj);
                this.CheckAndAddComp<MopLinitItem>(ScenObj).InitByCard(i, tlist[i]);
            }

            int CurIndex = 0;

            for (int i = tlist.Count - 1; i >= 0; i--)
            {
                if (tlist[i].LvlLimit <= GameManager.gameManager.PlayerDataPool.AttrData.Level)
                {
                    CurIndex = i;
                    m_LevelLimit.text = "" + tlist[i].LvlLimit;
                    LevelLimit = tlist[i].LvlLimit;
                    break;
                }
            }

            // Scrolls by 100 units per row beyond the third. Index 6, for example, moves the panel
            // up 300 and sets clipOffset to -300. The two opposite shifts are how an NGUI panel
            // scrolls while its content stays put on screen.
            if (CurIndex >= 4)
            {
                m_LimitScrollView.transform.localPosition = new Vector3(0f, (CurIndex - 3) * 100);
                m_LimitScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, -(CurIndex - 3) * 100);
            }

            this.CheckAndAddComp<MopLinitItem>(m_LimitGift.transform.GetChild(CurIndex).gameObject).SetSelectTrue();
            UpdateCardGift(tlist[CurIndex].LvlLimit);
        }
    }

    /// <summary>
    /// Handles HuoDongOpen events and tier selection. It stores the tier, refreshes the sweep
    /// buttons, then colours the level label red when the player is below nLevel and blue
    /// otherwise.
    /// </summary>
    private void UpdateCardGift(int nLevel)
    {
        if (m_CopySceneGrid == null)
        {
            return;
        }

        LevelLimit = nLevel;
        LevelLimit = nLevel;
        BtnState();

        Tab_XueShiBaoKu Data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(nLevel);
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nLevel)
        {
            m_LevelLimit.color = Utils.GetColorByString("ff0a0a");
        }
        else
        {
            m_LevelLimit.color = Utils.GetColorByString("2983FF");
        }

        // Levels above 370 are shown as a prefix plus the excess, e.g. 375 shows the prefix, then
        // 5, then the suffix.
        if (nLevel <= 370)
        {
            m_LevelLimit.text = nLevel + StrDictionary.GetClientDictionaryString("#{1671003}");
        }
        else
        {
            m_LevelLimit.text = StrDictionary.GetClientDictionaryString("#{1671017}") + (nLevel - 370) + StrDictionary.GetClientDictionaryString("#{1671003}");
        }

        // Clears the reward grid, then adds one item cell per id in the tier row. Ids of -1 are
        // skipped.
        NGUITools.DestroyChildren(m_CopySceneGrid.transform);
        if (Data != null)
        {
            List<int> ItemList = Data.ItemIDList;
            NGUITools.DestroyChildren(m_LevelLimit.transform);
            for (int i = 0; i < ItemList.Count; i++)
            {
                if (ItemList[i] != -1)
                {
                    GameObject ScenObj = NGUITools.AddChild(m_CopySceneGrid.gameObject, m_CopySceneGiftItemObj);
                    UIItemCtrl Ctrl = this.CheckAndAddComp<UIItemCtrl>(ScenObj);
                    Games.Item.CItem Item = new Games.Item.CItem();
                    Item.ItemId = ItemList[i];
                    Ctrl.ChangeItem(Item);
                    Ctrl.m_ShowGetPath = false;
                }
                m_CopySceneScrollView.transform.localPosition = new Vector3(15f, 0, 0);
                m_CopySceneScrollView.GetComponent<UIPanel>().clipOffset = new Vector3(-15f, 0, 0);
            }
        }
    }

    /// <summary>
    /// Blocks entry from scenes of type 2 or scene 101 with tip 24018. It then resolves tier to
    /// copy-scene row into m_CopySceneData, which UpdateActivityNum also reads, and requires that
    /// row's pass bit in FunctionOpen.
    /// </summary>
    public override void Btn4OnClick()
    {
        base.Btn3OnClick();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Tab_SceneClass Secscen = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (Secscen == null)
        {
            return;
        }

        if (Secscen.Type == 2 || Secscen.SceneID == 101)
        {
            MessageTipManager.ShowTips(24018);
            return;
        }

        Tab_XueShiBaoKu Data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(LevelLimit);
        if (Data == null)
        {
            return;
        }

        m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(Data.CopySceneId);
        if (m_CopySceneData == null)
        {
            return;
        }

        if (m_CopySceneData == null)
        {
            return;
        }

        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, m_CopySceneData.PassIndex))
        {
            MessageTipManager.ShowTips(24043);
            return;
        }

        Tab_ActivityBase Datda = DataInstance<Tab_ActivityBase>.Instance.GetDataById(45);
        // The lambda reads m_CopySceneData and LevelLimit through this when the panel finishes
        // loading, so it sends their values at that moment, not at click time.
        UIManager.ShowUI(UIInfo.CopySceneEnterDescPanel, (bool bSync, object[] vParam) =>
        {
            CEventManager.Instance.FireEvent(EEventType.ShowCopySceneInfo, m_CopySceneData, Datda, LevelLimit);
        });
    }

    /// <summary>
    /// Starts team matching for the tier's copy scene. With no team it opens auto-match. A leader
    /// gets the target panel, and a member gets a confirm box whose OK runs LeaveTeam. Both
    /// copy-scene panels close in every path that gets past the table lookups.
    /// </summary>
    public override void Btn1OnClick()
    {
        base.Btn1OnClick();
        Tab_XueShiBaoKu Data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(LevelLimit);
        if (Data == null)
        {
            return;
        }

        m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(Data.CopySceneId);
        if (m_CopySceneData == null)
        {
            return;
        }

        if (!Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
        {
            UIManager.ShowUI(UIInfo.TeamRootUI, TeamRootUILogic.AutoMatch, m_CopySceneData.TeamPlatformId);
        }
        else
        {
            if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
            {
                UIManager.ShowUI(UIInfo.TeamRootUI, MyTeamUILogic.ShowTargetPanel, m_CopySceneData.TeamPlatformId);
            }
            else
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24009}"), null, LeaveTeam);
            }
        }

        UIManager.CloseUI(UIInfo.TeamCopySceneUI);
        UIManager.CloseUI(UIInfo.CopySceneEnterPanel);
    }

    public void OnClickHelp()
    {
        // Converts literal backslash-n sequences in the dictionary text into real line breaks.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{8565}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{8563}"));
    }

    /// <summary>
    /// Team entry, active only when a tier is chosen and the player's level reaches it. A leader
    /// sends the go-to-copy-scene request, and a member only sees tip 1662069. Without a team, a
    /// confirm box offers BuildTeamByCard.
    /// </summary>
    public override void Btn2OnClick()
    {
        base.Btn2OnClick();
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (LevelLimit > 0)
        {
            int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            if (LevelLimit > level)
            {
                MessageTipManager.ShowTips(1671018);
                return;
            }

            if (!JugleGotoCopyScene())
            {
                return;
            }

            Tab_XueShiBaoKu data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(LevelLimit);
            if (data == null)
            {
                return;
            }

            if (DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(data.CopySceneId) == null)
            {
                return;
            }

            if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
            {
                if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene l_msg2 = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
                    l_msg2.CopySceneId = data.CopySceneId;
                    NetworkSystem.Instance.SendMessage(l_msg2);
                }
                else
                {
                    MessageTipManager.ShowTips(1662069);
                }
            }
            else
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24023}"), null, BuildTeamByCard);
            }
        }
    }

    public void BuildTeamByCard()
    {
        // Looks up LevelLimit when the confirm box's OK fires, so a tier change while the box is
        // open picks the new tier's team platform.
        Tab_XueShiBaoKu data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(LevelLimit);
        if (data == null)
        {
            return;
        }

        GameManager.gameManager.TeamManager.RequestBuildTeam(data.TeamPlatformId);
    }

    /// <summary>
    /// Solo entry, gated by JugleGotoCopyScene and the copy scene's MinLvl. Inside a team, a
    /// two-option box either leaves the team and enters, or jumps to the team UI, with the copy
    /// scene id passed along. Outside a team, both panels are closed before the request is sent.
    /// </summary>
    public override void Btn3OnClick()
    {
        base.Btn3OnClick();
        if (!JugleGotoCopyScene())
        {
            return;
        }

        Tab_XueShiBaoKu data = DataInstance<Tab_XueShiBaoKu>.Instance.GetDataById(LevelLimit);
        if (data == null)
        {
            return;
        }

        Tab_CopySceneLimit copyLimitdata = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(data.CopySceneId);
        if (copyLimitdata == null)
        {
            return;
        }

        if (copyLimitdata.MinLvl > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", string.Empty));
            return;
        }

        if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24033}"), string.Empty, LeaveTeamAndGoCopyScene, JumpTeamUI, data.CopySceneId, null, NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1671019}"), StrDictionary.GetClientDictionaryString("#{1671020}"), OnExit);
        }
        else
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
            UIManager.CloseUI(UIInfo.TeamCopySceneUI);
            UIManager.CloseUI(UIInfo.CopySceneEnterPanel);
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene l_msg2 = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
            l_msg2.CopySceneId = data.CopySceneId;
            NetworkSystem.Instance.SendMessage(l_msg2);
        }
    }

    public override void Dispose()
    {
        // Removes the data listeners through OnDisable with the panel's own name, then the show
        // and hide listeners registered in Awake.
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ShowEnterPanel, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HideEnterPanel, OnDisable);
    }
}
