/*
 * Lists the event's stages as a scrolling row of tags and lets the player enter the selected stage
 * or sweep it. When the panel is shown it asks the server for data and listens for an init event,
 * which builds one tag per table row, and an update event, which moves the highlight. The
 * highlighted tag is the shared selection: OnClickOpen, OnClickShaoDang and OnClickOk scan the
 * first ten grid children for it and use its index to find the copy scene row and function bit.
 * Update refreshes the daily entry count every frame and drives the scroll animation that MoveTo
 * starts.
 */
using System;
using Games.Item;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 天道盛宴排行榜面板
/// </summary>
public class TianDaoShengYuanPanel : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_CanEnter;
    public GameObject m_NoEnter;
    /// <summary>
    /// Template cloned once per stage row; Init relies on grid child i standing for table id i + 1.
    /// </summary>
    public GameObject m_Tag;

    public UILabel m_Label;
    public UILabel m_CountLabel;

    private const int MaxShaoDang = 8;

    /// <summary>
    /// Scroll animation state: bMoveTo is set by MoveTo and cleared by Update once the clip offset
    /// reaches TagPos.
    /// </summary>
    private bool bMoveTo = false;
    private float TagPos;
    private float OldPos = 0.0f;

    public override void Awake()
    {
        AttributeList list = GetAttrList();

        m_ScrollView = list.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_Grid = list.m_lstGameObj[1].GetComponent<UIGrid>();
        m_CanEnter = list.m_lstGameObj[2];
        m_NoEnter = list.m_lstGameObj[3];
        m_Tag = list.m_lstGameObj[4];

        m_Label = list.m_lstGameObj[5].GetComponent<UILabel>();
        m_CountLabel = list.m_lstGameObj[6].GetComponent<UILabel>();

        list.m_lstUIButton[0].onClick.Clear();
        list.m_lstUIButton[1].onClick.Clear();
        list.m_lstUIButton[2].onClick.Clear();
        list.m_lstUIButton[3].onClick.Clear();

        list.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickClose));
        list.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickHelp));
        list.m_lstUIButton[2].onClick.Add(new EventDelegate(OnClickShaoDang));
        list.m_lstUIButton[3].onClick.Add(new EventDelegate(OnClickOpen));

        m_Label.text = StrDictionary.GetClientDictionaryString("#{190003}");

        // Runs the show handler directly so the first opening also sends the request and registers
        // the listeners.
        this.HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UION_SETACTIVEON, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIOFF_SETACTIVEOFF, new MyEventHandler<string>(this.HandleOnDisable));
    }

    public void HandleOnEnable(string vStr)
    {
        if (!base.IsEqualObjName(vStr))
        {
            return;
        }

        CG_OpenTianDaoShengYuanRank vMsg = new CG_OpenTianDaoShengYuanRank();
        vMsg.OpenType = false;
        NetworkSystem.Instance.SendMessage(vMsg);

        // These two listeners exist only while the panel is shown and are removed again by
        // HandleOnDisable.
        CEventManager.Instance.RegisterEvent(EEventType.UI_TIANDAOSHENGYUAN_INIT, new MyEventHandler(this.Init));
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_TIANDAOSHENGYUAN_UPDATE, this.UpdateTagInfo);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UION_SETACTIVEON, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIOFF_SETACTIVEOFF, new MyEventHandler<string>(this.HandleOnDisable));
    }

    public void HandleOnDisable(string vStr)
    {
        if (!base.IsEqualObjName(vStr))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.UI_TIANDAOSHENGYUAN_INIT, new MyEventHandler(this.Init));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_TIANDAOSHENGYUAN_UPDATE, this.UpdateTagInfo);
    }

    public void Init()
    {
        bool bopen = true;
        int FirstNoEnter = 1;
        int MoveId = 1;

        // Stage per row: 1 if the row's S flag is set, 2 if its A flag is set. Otherwise, for rows
        // after the first, it is 4 if the previous row's S flag is set, 5 if the previous row's A
        // flag is set, and among the remaining rows the first gets 5 and later ones 6. Row 1
        // without flags keeps 3.
        foreach (Tab_TianDaoShengYuan TTTY in DataInstance<Tab_TianDaoShengYuan>.Instance.GetData().Values)
        {
            if (TTTY != null)
            {
                GameObject Temp = NGUITools.AddChild(m_Grid.gameObject, m_Tag, true);
                TianDaoShengYuanTag Tag = this.CheckAndAddComp<TianDaoShengYuanTag>(Temp);
                int TagStage = 3;

                if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)(TTTY.MFID_S)))
                {
                    // FirstNoEnter ends as the last id that got stage 1, 2 or 4, and that tag is
                    // highlighted after the loop.
                    FirstNoEnter = TTTY.ID;
                    TagStage = 1;
                }
                else if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)TTTY.MFID_A))
                {
                    FirstNoEnter = TTTY.ID;
                    TagStage = 2;
                }
                else if (TTTY.ID != 1)
                {
                    TagStage = 3;
                    Tab_TianDaoShengYuan TempTab = DataInstance<Tab_TianDaoShengYuan>.Instance.GetDataById(TTTY.ID - 1);

                    if (TempTab != null)
                    {
                        if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)(TempTab.MFID_S)))
                        {
                            FirstNoEnter = TTTY.ID;
                            TagStage = 4;
                        }
                        else if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)TempTab.MFID_A))
                        {
                            TagStage = 5;
                        }
                        else
                        {
                            // Example: rows 1 and 2 have S flags and rows 3 onward none; row 3
                            // gets 4, row 4 gets 5 and sets MoveId to 2, and row 5 and later get
                            // 6.
                            if (bopen)
                            {
                                TagStage = 5;
                                bopen = false;
                                MoveId = TTTY.ID - 2;
                            }
                            else
                            {
                                TagStage = 6;
                            }
                        }
                    }
                }
                Tag.Init(TTTY.ID, TagStage);
            }
        }
        m_Grid.Reposition();

        // FirstNoEnter is a 1-based id, hence the -1 for the child index.
        TianDaoShengYuanTag TagCtrl = this.CheckAndAddComp<TianDaoShengYuanTag>(m_Grid.transform.GetChild(FirstNoEnter - 1).gameObject);
        TagCtrl.SetActiveBg(true);
        // bopen still true means no row fell into the first-locked case, so the view scrolls
        // toward child 9.
        if (bopen)
        {
            MoveId = 9;
        }

        MoveTo(MoveId);
    }

    public override void Update()
    {
        // The mission value packs a day in ComeTimer / 100 and the day's entries in ComeTimer %
        // 100, so D * 100 + 1 means one entry on day D. When CheckRefreshTime returns a different
        // day, the count is treated as reset and both entries remain; otherwise 2 - 1 = 1 remains.
        int ComeTimer = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDItid_TianDaoShengYuan);
        int daynum = TimeCheckHelp.CheckRefreshTime((ComeTimer / 100), ERefreshType.DayRefresh);
        int ComeNum = 0;

        if (ComeTimer / 100 != daynum)
        {
            ComeNum = 2;
        }
        else
        {
            ComeNum = 2 - ComeTimer % 100;
        }
        string color = "[1851a6]";
        // The count switches to the second color tag once no entries remain.
        if (ComeNum <= 0)
        {
            color = "[ff0a0a]";
        }
        m_CountLabel.text = StrDictionary.GetClientDictionaryString("#{1669282}", color + ComeNum);

        // Each frame the clip offset moves right by 2500 units per second, clamped at TagPos. The
        // scroll view moves the opposite way so the content stays in place on screen, and the
        // animation stops once TagPos is reached.
        if (bMoveTo)
        {
            OldPos = m_ScrollView.GetComponent<UIPanel>().clipOffset.x;
            OldPos += Time.deltaTime * 2500.0f;
            if (OldPos > TagPos)
            {
                OldPos = TagPos;
            }
            m_ScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(OldPos, 0.0f);
            m_ScrollView.transform.localPosition = new Vector2(-OldPos, 0.0f);

            if (OldPos >= TagPos)
            {
                bMoveTo = false;
            }
        }
    }

    /// <summary>
    /// Scrolls only when the tag two slots past nId (capped at slot 9) would end beyond the visible
    /// right edge, counting each tag as 250 units wide. Example with a 1000-wide view at offset 0:
    /// nId 5 gives 7 * 250 = 1750, which exceeds 1000, so TagPos = 1750 - 1000 + 125 = 875; nId 9
    /// adds a further 125.
    /// </summary>
    public void MoveTo(int nId)
    {
        GameObject go = m_Grid.GetChild(nId).gameObject;
        int nId2 = nId + 2;
        if (nId2 > 9)
        {
            nId2 = 9;
        }
        if (go != null && m_ScrollView.GetComponent<UIPanel>() != null)
        {
            if (m_ScrollView.GetComponent<UIPanel>().GetViewSize().x - m_ScrollView.GetComponent<UIPanel>().clipOffset.x < nId2 * 250)
            {

                TagPos = nId2 * 250 - m_ScrollView.GetComponent<UIPanel>().GetViewSize().x;
                bMoveTo = true;
                if (nId == 9)
                {
                    TagPos += 125.0f;
                }
                TagPos += 125.0f;
            }
        }
    }

    /// <summary>
    /// nIndex is a 1-based stage id: every highlight is cleared, then child nIndex - 1 is
    /// highlighted.
    /// </summary>
    public void UpdateTagInfo(int nIndex)
    {
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            GameObject go = m_Grid.transform.GetChild(i).gameObject;
            TianDaoShengYuanTag TTC = this.CheckAndAddComp<TianDaoShengYuanTag>(go);
            TTC.SetActiveBg(false);
        }

        GameObject go1 = m_Grid.transform.GetChild(nIndex - 1).gameObject;
        TianDaoShengYuanTag TTC1 = this.CheckAndAddComp<TianDaoShengYuanTag>(go1);
        TTC1.SetActiveBg(true);

        m_NoEnter.SetActive(false);

        // The not-enterable marker appears only when a stage other than the first is in stage 5 or
        // 6.
        if (nIndex != 1)
        {
            TianDaoShengYuanTag firstTTC = ComponetFactory.Inst.GetComponent<TianDaoShengYuanTag>(m_Grid.transform.GetChild(nIndex - 1).gameObject);
            if ((firstTTC.nStage == 5) ||
                (firstTTC.nStage == 6))
            {
                m_NoEnter.SetActive(true);
            }
        }
    }

    public void OnClickOpen()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        Tab_SceneClass vSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (vSceneData == null) { return; }

        // Entry is refused where the scene forbids copy scenes, and with a different tip inside a
        // copy scene or scene 101.
        if (!vSceneData.CanEnterCopyScene)
        {
            MessageTipManager.ShowTips(8562, "您");
            return;
        }
        else if (vSceneData.Type == (int)ESceneType.SCENETYPE_COPY || vSceneData.SceneID == 101) //当前在跨服战地图中
        {
            MessageTipManager.ShowTips(24021);
            return;
        }

        // Index is the child position of the highlighted tag among the first ten; if several are
        // highlighted the last one wins, and with none it stays 0.
        int Index = 0;
        for (int i = 0; i < 10; i++)
        {
            TianDaoShengYuanTag TAI = this.CheckAndAddComp<TianDaoShengYuanTag>(m_Grid.GetChild(i).gameObject);
            if (TAI.m_ActiveBg.activeSelf == true)
            {
                Index = i;
            }
        }

        // Copy scene rows start at 960, so the third tag (Index 2) uses row 962.
        Tab_CopySceneLimit tempTab = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(Index + 960);
        if (tempTab == null)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < tempTab.MinLvl)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", ""));
            return;
        }

        int TimesTemp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tempTab.MDId);
        // Same packed day and count format as in Update: the attendance limit applies only while
        // the stored day is still current.
        if ((TimeCheckHelp.CheckRefreshTime((TimesTemp / 100), ERefreshType.DayRefresh) == (TimesTemp / 100)) && ((TimesTemp % 100) >= tempTab.AttendTimes))
        {
            MessageTipManager.ShowTips(24022);
            return;
        }

        if (GameManager.gameManager.IsCopySceneCD(tempTab.Id, true))
        {
            return;
        }

        // Taking 500 as the bag size, fewer than 20 free slots (485 entries leaves 15) asks for
        // confirmation first. The copy scene id rides along as the box parameter, and
        // OnClickOkOpen sends it.
        if (500 - GameManager.gameManager.PlayerDataPool.BenYuanData.BagList.Count < 20)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{191103}"), null, OnClickOkOpen, null, tempTab.Id, null
                , NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1669104}"), StrDictionary.GetClientDictionaryString("#{1669105}"));

            return;
        }

        CG_RequestGoToCopyScene vEnterCopySceneMsg = new CG_RequestGoToCopyScene();
        vEnterCopySceneMsg.CopySceneId = tempTab.Id;
        NetworkSystem.Instance.SendMessage(vEnterCopySceneMsg);
    }

    private void OnClickOkOpen(System.Object param)
    {
        CG_RequestGoToCopyScene vEnterCopySceneMsg = new CG_RequestGoToCopyScene();
        vEnterCopySceneMsg.CopySceneId = (int)param;
        NetworkSystem.Instance.SendMessage(vEnterCopySceneMsg);
    }

    public void OnClickClose()
    {
        UIManager.CloseUI(EUIID.UI_TIANDAOSHENGYUAN_PANEL);
    }

    /// <summary>
    /// Sweep entry: the highlighted tag's stage row decides the path. An S flag goes straight to
    /// OnClickOk, an A flag asks for confirmation first, and neither shows a tip. Mop-up row 10
    /// supplies the level gate checked before that.
    /// </summary>
    public void OnClickShaoDang()
    {
        int Index = 0;
        for (int i = 0; i < 10; i++)
        {
            TianDaoShengYuanTag TAI = this.CheckAndAddComp<TianDaoShengYuanTag>(m_Grid.GetChild(i).gameObject);
            if (TAI.m_ActiveBg.activeSelf == true)
            {
                Index = i;
            }
        }


        Tab_TianDaoShengYuan vTab = DataInstance<Tab_TianDaoShengYuan>.Instance.GetDataById(Index + 1);
        if (vTab == null)
        {
            return;
        }

        if (DataInstance<Tab_MopUpBase>.Instance.GetDataById(10) == null)
        {
            return;
        }

        int LimitLv = 0;
        Tab_MopUpBase TMP = DataInstance<Tab_MopUpBase>.Instance.GetDataById(10);
        if (TMP != null)
        {
            LimitLv = TMP.LimitLvl;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < LimitLv)
        {
            MessageTipManager.ShowTips(24042, LimitLv);
            return;
        }

        if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)vTab.MFID_S))
        {
            OnClickOk(null);
            return;
        }
        if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(((EMissionFlagId)vTab.MFID_A)))
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{191101}"), null, OnClickOk, null, null
                , null, NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1669104}"), StrDictionary.GetClientDictionaryString("#{1669105}"));
            return;
        }
        MessageTipManager.ShowTips(191100);
    }

    /// <summary>
    /// Re-runs the checks on the highlighted stage before opening the sweep window, because it is
    /// also reached through the confirmation box.
    /// </summary>
    private void OnClickOk(System.Object param)
    {
        Tab_SceneClass vSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (vSceneData == null) { return; }

        if (vSceneData.Type == (int)ESceneType.SCENETYPE_COPY || vSceneData.SceneID == 101) //当前在跨服战地图中
        {
            MessageTipManager.ShowTips(24018);
            return;
        }

        int Index = 0;
        for (int i = 0; i < 10; i++)
        {
            TianDaoShengYuanTag TAI = this.CheckAndAddComp<TianDaoShengYuanTag>(m_Grid.GetChild(i).gameObject);
            if (TAI.m_ActiveBg.activeSelf == true)
            {
                Index = i;
            }
        }

        Tab_CopySceneLimit tempTab = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(Index + 960);
        if (tempTab == null)
        {
            return;
        }

        Tab_ActivityBase vActivityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(tempTab.ActivityID);
        if (vActivityBase == null)
        {
            return;
        }

        int LimitLv = 0;
        // This level gate uses the mop-up row named by the activity, separate from the fixed row
        // 10 in OnClickShaoDang; with no row the limit stays 0.
        Tab_MopUpBase TMP = DataInstance<Tab_MopUpBase>.Instance.GetDataById(vActivityBase.MopUpID);
        if (TMP != null)
        {
            LimitLv = TMP.LimitLvl;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < LimitLv)
        {
            MessageTipManager.ShowTips(24042, LimitLv);
            return;
        }

        // Each stage has its own function-open bit, starting at 71 for Index 0.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 71 + Index))
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{86000}"));
            return;
        }

        int TimesTemp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tempTab.MDId);
        int BuyTimes = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tempTab.BuyAttendTimesMDID);
        int daycheck = TimeCheckHelp.CheckRefreshTime((TimesTemp / 100), ERefreshType.DayRefresh);
        // Here the daily limit is the activity's Rounds rather than the copy scene's AttendTimes
        // used by OnClickOpen.
        if ((TimesTemp / 100 == daycheck) && ((TimesTemp % 100) >= vActivityBase.Rounds))
        {
            MessageTipManager.ShowTips(24022);
            return;
        }

        // The sweep needs at least 8 free slots under the same 500-slot reading and refuses
        // without offering a confirmation box.
        if (500 - GameManager.gameManager.PlayerDataPool.BenYuanData.BagList.Count < 8)
        {
            MessageTipManager.ShowTips(191102);

            return;
        }

        // The event carrying the copy scene row, the activity row and 0 is fired from the show
        // callback, so the sweep window receives it once it exists.
        UIManager.ShowUI(EUIID.UI_TIANDAOSHENGYUAN_SHAODANG, delegate (bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent(EEventType.UI_TIANDAOSHENGYUAN_SHAODANG, tempTab, vActivityBase, 0);
        });

    }

    public void OnClickHelp()
    {
        // The dictionary text stores line breaks as a backslash followed by n, which are turned
        // into real newlines here.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{190001}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{190000}"));
    }
}
