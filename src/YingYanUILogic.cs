/*
 * Runs a daily hidden-object mini-game as a UI component: a start screen shows the day's level and
 * its quests, a timed challenge packs item tiles into the play area, and an end screen shows daily
 * totals and reward buttons. Awake builds key and size indexes from the item table once; each
 * level then chains InitStart (GenerateQuest) → start ask to the server → InitChallenge
 * (GenerateGame, which packs tiles then SetQuestItem) → clicks → ShowNextLevel → server level-end
 * event → tiles destroyed and the next InitStart or InitEnd. m_Quesets and m_SizeObjDict carry
 * state between these steps and are cleared at each InitStart. Daily progress is read from mission
 * data as one packed decimal record.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Shark;
using ixlavo.hotfix;

/// <summary>
/// 鹰眼找物活动界面
/// </summary>
public class YingYanUILogic : ComponentBase
{
    #region 属性
    /// <summary>
    /// All UI references below are filled from AttributeList slots by fixed index in InitAttrbutes,
    /// so reordering the prefab list breaks this mapping.
    /// </summary>
    private UILabel m_CommonSectionLabel;
    private UILabel m_TipLabel;
    private UILabel m_TimeLabel;
    private GameObject m_BtnCountReward;
    private GameObject m_BtnWinReward;
    private GameObject m_RewardEffect;
    private GameObject m_Bg;

    private GameObject m_StartObj;
    private UILabel m_StartSectionLabel;
    private GameObject m_StartQuestContainer;

    private GameObject m_ChallengeObj;
    private GameObject m_ChallengeQuestContainer;
    private UISprite m_QuestBg;
    private GameObject m_YingYanObject;
    private GameObject m_Container;
    private UIWidget m_SizeWidget;

    private GameObject m_WrongMask;
    private UILabel m_WrongLabel;
    private GameObject m_Scroll;

    private GameObject m_EndObj;
    private UILabel m_CompletedCountLabel;
    private UILabel m_FindCountLabel;

    /// <summary>
    /// Values must match the integer Type column of Tab_YingYanItem (0, 1, 2); any type other than
    /// Common is treated as a pig.
    /// </summary>
    enum EItemType
    {
        Common,
        GoodPig,
        BadPig
    }

    /// <summary>
    /// Screen phase; Update only does per-frame work in Challenge, and OnCloseClick branches on it.
    /// </summary>
    enum EStatus
    {
        Start,
        Challenge,
        End
    }
    #endregion

    #region 变量
    List<Tab_YingYanItem> m_YingYanItemList;
    /// <summary>
    /// Quest key → every Common table item whose KeyList holds that key; filled once in Awake and
    /// used to pick quests and the items that answer them.
    /// </summary>
    Dictionary<int, List<Tab_YingYanItem>> m_KeyTabDict;
    /// <summary>
    /// Size key (Width * 1000 + Height) → Common table items of that size; ResetClickItem swaps a
    /// clicked tile for another entry here so the packed layout stays valid.
    /// </summary>
    Dictionary<int, List<Tab_YingYanItem>> m_SizeTabDict;
    /// <summary>
    /// GoodPig and BadPig table items, drawn from by SetRandomItem.
    /// </summary>
    List<Tab_YingYanItem> m_PigTabList;

    /// <summary>
    /// Quest key → progress for the current level; built by GenerateQuest and cleared in InitStart.
    /// </summary>
    Dictionary<int, Quest> m_Quesets;
    /// <summary>
    /// Size key → tile objects placed in the play area this level; filled by InsertRandomRect and
    /// searched when tiles are re-initialised.
    /// </summary>
    Dictionary<int, List<YingYanItem>> m_SizeObjDict;

    /// <summary>
    /// Seconds left in the challenge; counts down in ChallengeUpdate and grows on correct finds.
    /// </summary>
    private float m_fTimeRemaining = 0f;
    /// <summary>
    /// Guards against sending the level-end message twice, from both timeout and completion.
    /// </summary>
    private bool m_bLevelFinish = false;

    public MaxRectsBinPack m_MaxRectBinPack;
    private int m_nGameWidth;
    private int m_nGameHeight;
    private EStatus m_CurrentStatus;
    private Tab_YingYanBase m_YingYanBase;
    private int m_nCurrentLevel = 0;
    /// <summary>
    /// Correct finds this level, sent to the server in ShowNextLevel.
    /// </summary>
    private int m_nFindCount = 0;
    /// <summary>
    /// Pigs still allowed this level; starts at PigCount and drops as SetRandomItem adds pigs.
    /// </summary>
    private int m_nPigCountRemaining = 0;

    /// <summary>
    /// Progress for one quest key: how many matching items are needed and how many were found.
    /// </summary>
    class Quest
    {
        public int TotalCount = 0;
        public int AnwserCount = 0;
        public bool IsCompleted
        {
            get
            {
                // A TotalCount of 0 counts as completed straight away.
                return AnwserCount >= TotalCount;
            }
        }
    };

    /// <summary>
    /// Consecutive-miss counter for SetWrong; resets to 0 on the third miss and each challenge
    /// start.
    /// </summary>
    private int m_nWrongTime;
    #endregion

    /// <summary>
    /// Blocks repeat start asks until OnYingYanLevelEnd clears it, so a double tap sends one
    /// request.
    /// </summary>
    bool IsEnter = false;
    UIPanelResetHelper m_UIPanelResetHelper = null;
    #region 方法

    /// <summary>
    /// Resets the data containers and level counters, then binds widgets and button callbacks by
    /// AttributeList index (0–23).
    /// </summary>
    private void InitAttrbutes() // 初始化UI属性
    {
        m_YingYanItemList = new List<Tab_YingYanItem>();
        m_KeyTabDict = new Dictionary<int, List<Tab_YingYanItem>>();
        m_SizeTabDict = new Dictionary<int, List<Tab_YingYanItem>>();
        m_PigTabList = new List<Tab_YingYanItem>();

        m_Quesets = new Dictionary<int, Quest>();
        m_SizeObjDict = new Dictionary<int, List<YingYanItem>>();
        m_bLevelFinish = false;
        m_nCurrentLevel = 0;
        m_nFindCount = 0;
        IsEnter = false;

        List<GameObject> comps = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_CommonSectionLabel = comps[0].GetComponent<UILabel>();
        m_TipLabel = comps[1].GetComponent<UILabel>();
        m_TimeLabel = comps[2].GetComponent<UILabel>();

        m_BtnCountReward = comps[3];
        m_BtnCountReward.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnGetCountRewardClick)));
        m_BtnWinReward = comps[4];
        m_BtnWinReward.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnGetWinRewardClick)));
        m_RewardEffect = comps[5];
        m_Bg = comps[6];

        m_StartObj = comps[7];
        m_StartSectionLabel = comps[8].GetComponent<UILabel>();
        m_StartQuestContainer = comps[9];

        m_ChallengeObj = comps[10];
        m_ChallengeQuestContainer = comps[11];
        m_QuestBg = comps[12].GetComponent<UISprite>();
        m_YingYanObject = comps[13];
        m_Container = comps[14];
        m_SizeWidget = comps[15].GetComponent<UIWidget>();

        m_WrongMask = comps[16];
        m_WrongLabel = comps[17].GetComponent<UILabel>();
        m_Scroll = comps[18];

        m_EndObj = comps[19];
        m_CompletedCountLabel = comps[20].GetComponent<UILabel>();
        m_FindCountLabel = comps[21].GetComponent<UILabel>();

        comps[22].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnCloseClick)));
        comps[23].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnBtnStartClick)));
    }

    // 初始化
    public override void Awake()
    {
        // Must run first: everything below reads the fields it binds.
        InitAttrbutes();

        // Registers the level events now for this object, since the SetActive event for the
        // opening may not arrive after Awake has subscribed.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.SetActive, this.HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.SetDisActive, this.HandleOnDisable);

        // Splits the item table once: Common items get key and size indexes; all other types go to
        // the pig list.
        var dataDict = Tab_YingYanItem.Instance.GetData();
        foreach (var item in dataDict)
        {
            var tabItem = item.Value;
            if (tabItem.Type == (int)EItemType.Common)
            {
                AddItemToKeyDict(tabItem);
                AddItemToSizeDict(tabItem);
            }
            else
            {
                m_PigTabList.Add(tabItem);
            }
        }

        // Play-area size from the widget becomes the bin-packing bounds in GenerateGame; if the
        // widget is missing both stay 0.
        UIWidget widget = m_SizeWidget;
        if (widget)
        {
            m_nGameWidth = widget.width;
            m_nGameHeight = widget.height;
        }

        // Each reward button gets its own copy of the effect under its "Effect" child, hidden
        // until UpdateRewardBtns enables it.
        GameObject countRewardEffect = GameObject.Instantiate(m_RewardEffect);
        Transform vParent = m_BtnCountReward.transform.Find("Effect");
        countRewardEffect.transform.parent = vParent;
        countRewardEffect.transform.localPosition = Vector3.zero;
        countRewardEffect.transform.localScale = Vector3.one;
        vParent.gameObject.SetActive(false);
        GameObject winRewardEffect = GameObject.Instantiate(m_RewardEffect);
        vParent = m_BtnWinReward.transform.Find("Effect");
        winRewardEffect.transform.parent = vParent;
        winRewardEffect.transform.localPosition = Vector3.zero;
        winRewardEffect.transform.localScale = Vector3.one;
        vParent.gameObject.SetActive(false);

        UIPanel panelScroll = m_Scroll.GetComponent<UIPanel>();
        m_UIPanelResetHelper = new UIPanelResetHelper(panelScroll);

        // Chooses the first screen from today's recorded level.
        Start();
    }

    public override void Dispose()
    {
        // Undoes Awake's registrations so no handler stays attached once the component is gone.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SetActive, this.HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SetDisActive, this.HandleOnDisable);
    }

    /// <summary>
    /// Event payload is an object name; only events naming this UI's root register the server-reply
    /// handlers.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent(EEventType.YingYanLevelStartRet, OnYingYanLevelStartRet);
        CEventManager.Instance.RegisterEvent<int, long, long>(EEventType.YingYanLevelEnd, OnYingYanLevelEnd);
        CEventManager.Instance.RegisterEvent(EEventType.YingYanGetRewardRet, OnGetRewardRet);
    }

    /// <summary>
    /// Mirror of HandleOnEnable for the same name check; removes the three server-reply handlers.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.YingYanLevelStartRet, OnYingYanLevelStartRet);
        CEventManager.Instance.UnRegisterEvent<int, long, long>(EEventType.YingYanLevelEnd, OnYingYanLevelEnd);
        CEventManager.Instance.UnRegisterEvent(EEventType.YingYanGetRewardRet, OnGetRewardRet);
    }

    /// <summary>
    /// 逻辑初始化
    /// </summary>
    private void Start()
    {
        // Ten levels per day: at 10 or more the end screen is shown, otherwise the next level's
        // start screen.
        if (GetYingYanLevel() >= 10)
        {
            SetStatus(EStatus.End);
        }
        else
        {
            SetStatus(EStatus.Start);
        }
    }

    public override void Update()
    {
        // Only the challenge phase needs per-frame work (the countdown).
        switch (m_CurrentStatus)
        {
            case EStatus.Challenge:
                ChallengeUpdate();
                break;
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    /// <param name="eStatus"></param>
    private void SetStatus(EStatus eStatus)
    {
        // The phase is stored before its Init runs, so Update and OnCloseClick see the new phase
        // at once.
        m_CurrentStatus = eStatus;

        switch (eStatus)
        {
            case EStatus.Start:
                InitStart();
                break;
            case EStatus.Challenge:
                InitChallenge();
                break;
            case EStatus.End:
                InitEnd();
                break;
        }
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void OnCloseClick()
    {
        // Start closes directly; Challenge asks for confirmation first; End tries to claim both
        // rewards (each request checks its own conditions) before closing.
        switch(m_CurrentStatus)
        {
            case EStatus.Start:
                UIManager.CloseUI(EUIID.UI_YingYan, true);
                break;
            case EStatus.Challenge:
                MessageBoxLogic.OpenOKCancelBox(("#{91003}").GetClientDictionaryString_WithNameSex(), null, OnCloseEnsureClick);
                break;
            case EStatus.End:
                OnGetWinRewardClick();
                OnGetCountRewardClick();
                UIManager.CloseUI(EUIID.UI_YingYan, true);
                break;
        }
    }

    private void OnCloseEnsureClick()
    {
        UIManager.CloseUI(EUIID.UI_YingYan, true);
    }

    /// <summary>
    /// 初始化开场白Ui
    /// </summary>
    private void InitStart()
    {
        // Clears the previous level's quests and placed-tile index before the next level is built.
        m_Quesets.Clear();
        m_SizeObjDict.Clear();

        // The day's record holds levels already played, so the next one is that plus one; e.g. a
        // record level of 3 gives level 4.
        m_nCurrentLevel = GetYingYanLevel() + 1;
        m_YingYanBase = Tab_YingYanBase.Instance.GetDataById(m_nCurrentLevel);
        // With no table row for the level the screen is left as it was and no quest is made.
        if (m_YingYanBase == null)
        {
            return;
        }

        m_StartObj.SetActive(true);
        m_ChallengeObj.SetActive(false);
        m_EndObj.SetActive(false);
        m_Bg.SetActive(true);

        m_TipLabel.gameObject.SetActive(true);
        m_TipLabel.text = ("#{91002}").GetClientDictionaryString_WithNameSex();

        m_BtnCountReward.SetActive(true);
        m_BtnWinReward.SetActive(true);
        UpdateRewardBtns();

        m_TimeLabel.gameObject.SetActive(true);
        // Time is kept in milliseconds: a value of 90000 becomes 90 seconds, shown as "01:30".
        m_TimeLabel.text = GetStringTime(m_YingYanBase.Time / 1000);

        m_StartSectionLabel.text = StrDictionary.GetSimpleString(1662074, m_nCurrentLevel);
        m_CommonSectionLabel.text = ("#{91006}").GetClientDictionaryString_WithNameSex(m_nCurrentLevel, 10);

        // Quests must exist before InitStartQuestLabel, which shows one label per quest.
        GenerateQuest();
        InitStartQuestLabel();
        m_nFindCount = 0;
        m_nPigCountRemaining = m_YingYanBase.PigCount;
        MessageBoxLogic.CloseBox();
    }

    /// <summary>
    /// 开场白任务Label
    /// </summary>
    private void InitStartQuestLabel()
    {
        // Shows the first m_Quesets.Count child labels and hides the rest, so the container needs
        // at least as many children as quests.
        for (int i = 0; i < m_StartQuestContainer.transform.childCount; i++)
        {
            Transform vTrans = m_StartQuestContainer.transform.GetChild(i);
            if (i < m_Quesets.Count)
            {
                vTrans.gameObject.SetActive(true);
            }
            else
            {
                vTrans.gameObject.SetActive(false);
            }
        }

        int nIndex = 0;
        // Fills the shown labels in dictionary order with each quest's name and required count.
        var enumerator = m_Quesets.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int nKey = enumerator.Current.Key;
            int nValue = enumerator.Current.Value.TotalCount;

            Transform vTransform = m_StartQuestContainer.transform.GetChild(nIndex);
            if (vTransform)
            {
                UILabel vLabel = vTransform.GetComponent<UILabel>();
                vLabel.text = GetQuestStrName(nKey);
                UILabel vCountLabel = vTransform.Find("Count").GetComponent<UILabel>();
                vCountLabel.text = Convert.ToString(nValue);
            }

            nIndex++;
        }

        m_StartQuestContainer.GetComponent<UIGrid>().Reposition();
    }

    public void OnBtnStartClick()
    {
        // Sends the start request once; the challenge begins only when the server reply fires
        // OnYingYanLevelStartRet.
        if (!IsEnter)
        {
            IsEnter = true;
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanLevelStart_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanLevelStart_Ask();
            NetworkSystem.Instance.SendMessage(vData);
        }
    }

    /// <summary>
    /// Server reply to the start ask; switches to the challenge phase.
    /// </summary>
    public void OnYingYanLevelStartRet()
    {
        SetStatus(EStatus.Challenge);
    }

    /// <summary>
    /// 初始化游戏挑战Ui
    /// </summary>
    private void InitChallenge()
    {
        // Needs the row loaded by InitStart; without it nothing changes.
        if (m_YingYanBase == null)
        {
            return;
        }
        m_StartObj.SetActive(false);
        m_ChallengeObj.SetActive(true);
        m_EndObj.SetActive(false);
        m_Bg.SetActive(false);

        m_TipLabel.gameObject.SetActive(false);

        m_BtnCountReward.SetActive(false);
        m_BtnWinReward.SetActive(false);

        m_TimeLabel.gameObject.SetActive(true);
        m_TimeLabel.text = GetStringTime(m_YingYanBase.Time / 1000);
        // Countdown starts from the table time in seconds, e.g. 60000 ms gives 60.0.
        m_fTimeRemaining = m_YingYanBase.Time / 1000f;
        m_bLevelFinish = false;
        m_nWrongTime = 0;

        m_WrongMask.SetActive(false);
        // Scroll view is reset so each level starts at the same scroll position.
        m_UIPanelResetHelper.ResetScroll();

        // Labels are set before GenerateGame builds the tiles.
        UpdateChallengeQuestLabels();
        GenerateGame();
    }

    /// <summary>
    /// 刷新挑战任务文字
    /// </summary>
    private void UpdateChallengeQuestLabels()
    {
        // Same show/hide rule as the start labels, on the challenge container.
        for (int i = 0; i < m_ChallengeQuestContainer.transform.childCount; i++)
        {
            Transform vTrans = m_ChallengeQuestContainer.transform.GetChild(i);
            if (i < m_Quesets.Count)
            {
                vTrans.gameObject.SetActive(true);
            }
            else
            {
                vTrans.gameObject.SetActive(false);
            }
        }

        int nIndex = 0;
        var enumerator = m_Quesets.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int nKey = enumerator.Current.Key;
            Quest vQuest = enumerator.Current.Value;

            Transform vTransform = m_ChallengeQuestContainer.transform.GetChild(nIndex);
            if (vTransform)
            {
                UILabel vLabel = vTransform.GetComponent<UILabel>();
                // Each label is built from one of two dictionary strings, picked by whether the
                // quest is done, with name, found and needed counts as arguments.
                string strId = "#{91004}";
                if (vQuest.IsCompleted)
                {
                    strId = "#{91005}";
                }
                vLabel.text = strId.GetClientDictionaryString_WithNameSex(GetQuestStrName(nKey), vQuest.AnwserCount, vQuest.TotalCount);
            }

            nIndex++;
        }

        // After repositioning, the background is sized to the table's measured width plus 80, so a
        // 300-wide table gives a 380-wide background.
        UITable vTable = m_ChallengeQuestContainer.GetComponent<UITable>();
        vTable.Reposition();
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(vTable.transform, false);
        m_QuestBg.width = (int)bounds.size.x + 80;
    }

    /// <summary>
    /// 游戏挑战状态update
    /// </summary>
    private void ChallengeUpdate()
    {
        // Once the level has ended the countdown stops.
        if (!m_bLevelFinish)
        {
            m_fTimeRemaining -= Time.deltaTime;
            if (m_fTimeRemaining > 0)
            {
                // Shown time is truncated to whole seconds, so 12.7 s shows as 12.
                m_TimeLabel.text = GetStringTime((int)m_fTimeRemaining);
                return;
            }

            // Timeout clamps the display to zero and reports the level as failed; the flag set
            // after stops a second report.
            m_TimeLabel.text = GetStringTime(0);
            ShowNextLevel(false);
            m_bLevelFinish = true;
        }
    }

    public void OnYingYanItemClick(GameObject go)
    {
        // Clicks after every quest is done are ignored while the delayed finish in ResetClicked is
        // pending.
        if (LevelCompleted())
        {
            return;
        }

        YingYanItem vItem = CheckAndAddComp<YingYanItem>(go);
        // The Clicked flag ignores repeat clicks on the same tile until ResetClicked clears it 0.5
        // s later.
        if (vItem != null && !vItem.Clicked)
        {
            vItem.Clicked = true;
            switch ((EItemType)vItem.TabYingYanItem.Type)
            {
                case EItemType.Common:
                    OnCommonItemClick(vItem);
                    break;
                case EItemType.GoodPig:
                    OnGoodPigClick(vItem);
                    break;
                case EItemType.BadPig:
                    OnBadPigClick(vItem);
                    break;
            }

            // Runs on the shared coroutine runner, not on this component.
            StartCoroutineManager.inst.StartCoroutine(ResetClicked(vItem));
        }
    }

    /// <summary>
    /// After a 0.5 s pause for the result to show, either ends the level (if all quests are done
    /// and it has not ended yet) or swaps the clicked tile for a new one of the same size.
    /// </summary>
    IEnumerator ResetClicked(YingYanItem vItem)
    {
        yield return new WaitForSeconds(0.5f);

        if (vItem != null)
        {
            if (LevelCompleted())
            {
                if (!m_bLevelFinish)
                {
                    m_bLevelFinish = true;
                    ShowNextLevel(true);
                }
            }
            else
                ResetClickItem(vItem);
        }
    }

    private void OnCommonItemClick(YingYanItem vItem)
    {
        // A common item that answers no unfinished quest counts as a miss.
        List<int> vQuests = GetQuests(vItem);
        if (vQuests.Count == 0)
        {
            SetWrong(false);
            vItem.SetResult(false);
            return;
        }

        vItem.SetResult(true);
        // An item can answer more than one quest; each counts as a find and adds a random 0–4
        // whole seconds (the int Range upper bound is exclusive).
        for (int i = 0; i < vQuests.Count; i++)
        {
            m_nFindCount++;
            m_fTimeRemaining += UnityEngine.Random.Range(0, 5);
            if (m_Quesets.ContainsKey(vQuests[i]))
            {
                Quest vQuest = m_Quesets[vQuests[i]];
                vQuest.AnwserCount++;

                // Progress is capped at the total so surplus matches never push the count past it.
                if (vQuest.AnwserCount > vQuest.TotalCount)
                {
                    vQuest.AnwserCount = vQuest.TotalCount;
                }
            }
        }
        UpdateChallengeQuestLabels();
        // Each correct find reshuffles some non-quest tiles and may add pigs.
        SetRandomItem();
    }

    /// <summary>
    /// A good pig is reported to the server and marked as a right answer; it does not change quest
    /// progress.
    /// </summary>
    private void OnGoodPigClick(YingYanItem vItem)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanPickPig_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanPickPig_Ask();
        NetworkSystem.Instance.SendMessage(vData);
        vItem.SetResult(true);
    }

    /// <summary>
    /// A bad pig counts as a miss with its own tip.
    /// </summary>
    private void OnBadPigClick(YingYanItem vItem)
    {
        SetWrong(true);
        vItem.SetResult(false);
    }

    /// <summary>
    /// 猜错设置错状态
    /// </summary>
    /// <param name="bIsPig">是否是小猪仔</param>
    private void SetWrong(bool bIsPig)
    {
        // Misses build up across the level; the third one shows the mask and starts the count
        // again.
        m_nWrongTime++;
        if (bIsPig)
        {
            MessageTipManager.ShowTips(91009);
        }
        else
        {
            MessageTipManager.ShowTips(91008);
        }
        if (m_nWrongTime >= 3)
        {
            m_WrongMask.SetActive(true);
            m_WrongLabel.text = ("#{91007}").GetClientDictionaryString_WithNameSex();
            m_nWrongTime = 0;
            // The mask stays up for 5 seconds via WaitWrongMask.
            StartCoroutineManager.inst.StartCoroutine(WaitWrongMask());
        }
    }

    IEnumerator WaitWrongMask()
    {
        yield return new WaitForSeconds(5f);
        m_WrongMask.SetActive(false);
    }

    /// <summary>
    /// 还原化已经点击过的Item
    /// </summary>
    /// <param name="vItem">点击后的Item的初始化数据</param>
    private void ResetClickItem(YingYanItem vItem)
    {
        // Looks up the tile's size bucket so the swap keeps the same footprint; a bucket of one
        // has no substitute, so the tile is hidden.
        List<Tab_YingYanItem> vList = m_SizeTabDict[vItem.Size];
        if (vList.Count == 1)
        {
            vItem.rootObj.SetActive(false);
            return;
        }

        // If the pick is the same item it moves to a neighbour: index 0 in a bucket of 3 becomes
        // 1, index 2 becomes 1.
        int nRandom = UnityEngine.Random.Range(0, vList.Count);
        if (vList[nRandom].Id == vItem.TabYingYanItem.Id)
        {
            if (nRandom > 0)
            {
                nRandom--;
            }
            else if (nRandom < vList.Count - 1)
            {
                nRandom++;
            }
        }

        vItem.Init(vList[nRandom]);
    }

    /// <summary>
    /// 本次题目是否完成
    /// </summary>
    /// <returns></returns>
    private bool LevelCompleted()
    {
        // True only when every quest is complete; an empty quest set counts as complete.
        var enumerator = m_Quesets.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (!enumerator.Current.Value.IsCompleted)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Reports the result and find count; the UI moves on only when the server's level-end event
    /// arrives.
    /// </summary>
    private void ShowNextLevel(bool bCompleted)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanLevelEnd_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanLevelEnd_Ask();
        vData.Ret = bCompleted;
        vData.FindCount = m_nFindCount;
        NetworkSystem.Instance.SendMessage(vData);

        // Hides the miss mask so it does not stay over the result.
        if (m_WrongMask.activeInHierarchy)
        {
            m_WrongMask.SetActive(false);
        }
    }

    private void OnYingYanLevelEnd(int nCount, long lExp, long nMoney)
    {
        // Clears the start guard so the next level can be requested.
        IsEnter = false;
        // Runs childCount times, destroying child 0 each pass; DestroyImmediate detaches it at
        // once, so the next child moves to index 0.
        for (int i = m_Container.transform.childCount; i > 0; i--)
        {
            if (m_Container.transform.childCount > 0)
            {
                DestroyImmediate(m_Container.transform.GetChild(0).gameObject);
            }
        }

        // Shows the server-reported count, experience and money in a tip.
        MessageTipManager.ShowTips(91010, nCount, lExp, nMoney);
        // Uses the level just played: after the tenth the end screen appears, otherwise the next
        // start screen.
        if (m_nCurrentLevel >= 10)
        {
            SetStatus(EStatus.End);

        }
        else
        {
            SetStatus(EStatus.Start);
        }
    }

    /// <summary>
    /// 初始化结束阶段
    /// </summary>
    private void InitEnd()
    {
        m_StartObj.SetActive(false);
        m_ChallengeObj.SetActive(false);
        m_EndObj.SetActive(true);
        m_Bg.SetActive(false);

        m_TipLabel.gameObject.SetActive(true);
        m_TipLabel.text = ("#{91002}").GetClientDictionaryString_WithNameSex();

        m_BtnCountReward.SetActive(true);
        m_BtnWinReward.SetActive(true);
        UpdateRewardBtns();

        m_TimeLabel.gameObject.SetActive(false);
        // End screen shows the section label as 10 of 10 and the day's totals from the record and
        // find mission data.
        m_CommonSectionLabel.text = ("#{91006}").GetClientDictionaryString_WithNameSex(10, 10);
        m_CompletedCountLabel.text = Convert.ToString(GetYingYanRight());
        m_FindCountLabel.text = Convert.ToString(GetYingYanFindCount());
    }

    /// <summary>
    /// 生成游戏对象布局方法
    /// </summary>
    private void GenerateGame()
    {
        // A new packer over the play-area size for each level; packed rects are in packer
        // coordinates and converted to centred positions in InsertRandomRect.
        m_MaxRectBinPack = new MaxRectsBinPack(m_nGameWidth, m_nGameHeight, false);
        m_YingYanItemList.Clear();
        // Filler pool: Common items tagged with none of this level's quest keys, so layout tiles
        // never answer a quest by chance.
        var enumerator = Tab_YingYanItem.Instance.GetData().Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_YingYanItem vTab = enumerator.Current;
            if (vTab != null && vTab.Type == (int)EItemType.Common)
            {
                bool bIsQuestItem = false;
                for (int i = 0; i < vTab.KeyList.Count; i++)
                {
                    if (m_Quesets.ContainsKey(vTab.KeyList[i]))
                    {
                        bIsQuestItem = true;
                        break;
                    }
                }
                if (!bIsQuestItem)
                {
                    m_YingYanItemList.Add(vTab);
                }
            }
        }

        // Up to 200 placements, stopping after 5 failed inserts in a row; any success resets the
        // failure count.
        int nFaildTime = 0;
        for (int i = 0; i < 200; i++)
        {
            if (!InsertRandomRect())
            {
                nFaildTime++;
            }
            else
            {
                nFaildTime = 0;
            }
            if (nFaildTime >= 5)
            {
                break;
            }
        }

        // Quest items are put on top of the filler layout by re-initialising placed tiles.
        SetQuestItem();
    }

    /// <summary>
    ///生成本次任务
    /// </summary>
    private void GenerateQuest()
    {
        // Quest count comes from the level row; keys are drawn by random index from all known
        // quest keys.
        int nQuestCount = 1;
        Tab_YingYanBase vTab = Tab_YingYanBase.Instance.GetDataById(m_nCurrentLevel);
        if (vTab != null)
        {
            nQuestCount = vTab.QuestCount;

            List<int> vList = new List<int>();

            var enumerator = m_KeyTabDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int nKey = enumerator.Current.Key;
                vList.Add(nKey);
            }

            int[] vArray = PuzzleLogic.RandomArray(0, vList.Count - 1, nQuestCount);
            if (vArray != null)
            {
                for (int i = 0; i < vArray.Length; i++)
                {
                    // Quest i needs NumberList[i] matches; an index past the list or a -1 entry
                    // yields no quest, so fewer quests than requested can exist.
                    if (i < vTab.NumberList.Count && vTab.NumberList[i] != -1)
                    {
                        Quest vQuest = new Quest();
                        vQuest.TotalCount = vTab.NumberList[i];
                        vQuest.AnwserCount = 0;
                        m_Quesets.Add(vList[vArray[i]], vQuest);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 布局时初始化游戏块
    /// </summary>
    private void SetQuestItem()
    {
        // For each quest, draws TotalCount plus 0–3 random items with that key (3 needed gives 3
        // to 6), grouped by size key for ChangeObjYingYanItem.
        Dictionary<int, List<Tab_YingYanItem>> vObjSizeTabDict = new Dictionary<int, List<Tab_YingYanItem>>();
        var enumerator = m_Quesets.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int nKey = enumerator.Current.Key;
            int nTotal = enumerator.Current.Value.TotalCount + UnityEngine.Random.Range(0, 4);
            List<Tab_YingYanItem> vList = m_KeyTabDict[nKey];
            if (vList.Count > 0)
            {
                for (int i = 0; i < nTotal; i++)
                {
                    Tab_YingYanItem vTab = vList[UnityEngine.Random.Range(0, vList.Count)];
                    if (vTab != null)
                    {
                        int nSize = vTab.Width * 1000 + vTab.Height;
                        if (!vObjSizeTabDict.ContainsKey(nSize))
                        {
                            vObjSizeTabDict.Add(nSize, new List<Tab_YingYanItem>());
                        }
                        vObjSizeTabDict[nSize].Add(vTab);
                    }
                }
            }
        }

        // Quest tiles are allowed to overwrite other quest tiles.
        ChangeObjYingYanItem(vObjSizeTabDict, true);
    }

    /// <summary>
    /// 重新设置游戏块
    /// </summary>
    private void SetRandomItem()
    {
        // Builds a replacement batch: some pigs while the level's allowance lasts, plus 10 filler
        // items.
        Dictionary<int, List<Tab_YingYanItem>> vObjSizeTabDict = new Dictionary<int, List<Tab_YingYanItem>>();
        if (m_nPigCountRemaining > 0)
        {
            // Adds 0 to PigCount pigs; with PigCount 2 that is 0, 1 or 2, taken from the remaining
            // allowance.
            int nPigCount = UnityEngine.Random.Range(0, m_YingYanBase.PigCount + 1);
            m_nPigCountRemaining -= nPigCount;
            for (int i = 0; i < nPigCount; i++)
            {
                int nRandom = UnityEngine.Random.Range(0, m_PigTabList.Count);
                Tab_YingYanItem vTab = m_PigTabList[nRandom];
                int nSize = vTab.Width * 1000 + vTab.Height;
                if (!vObjSizeTabDict.ContainsKey(nSize))
                {
                    vObjSizeTabDict.Add(nSize, new List<Tab_YingYanItem>());
                }
                vObjSizeTabDict[nSize].Add(vTab);
            }
        }
        // Ten random filler picks, grouped by size key like the pigs.
        for (int i = 0; i < 10; i++)
        {

            int nRandom = UnityEngine.Random.Range(0, m_YingYanItemList.Count);
            Tab_YingYanItem vTab = m_YingYanItemList[nRandom];
            int nSize = vTab.Width * 1000 + vTab.Height;
            if (!vObjSizeTabDict.ContainsKey(nSize))
            {
                vObjSizeTabDict.Add(nSize, new List<Tab_YingYanItem>());
            }
            vObjSizeTabDict[nSize].Add(vTab);
        }


        // Tiles that still answer an unfinished quest are left alone here.
        ChangeObjYingYanItem(vObjSizeTabDict);
    }

    /// <summary>
    /// 替换游戏块
    /// </summary>
    /// <param name="vDict">尺寸大小为Key 的 记录列表（key width * 1000 + height</param>
    /// <param name="bCanReplaceQuest">是否可以稍换任务中的游戏块</param>
    private void ChangeObjYingYanItem(Dictionary<int, List<Tab_YingYanItem>> vDict, bool bCanReplaceQuest = false)
    {
        // Per size group, uses placed tiles of that size; if there are too few or none, it scans
        // all placed groups and keeps the last one with at least as many tiles.
        var enumerator = vDict.GetEnumerator();
        while (enumerator.MoveNext())
        {

            int nKey = enumerator.Current.Key;
            List<Tab_YingYanItem> vList = enumerator.Current.Value;
            int[] vArray = null;
            List<YingYanItem> vObjList = null;
            if (m_SizeObjDict.ContainsKey(nKey))
            {
                vObjList = m_SizeObjDict[nKey];
                if (vObjList.Count < vList.Count)
                {
                    var enumerator1 = m_SizeObjDict.GetEnumerator();
                    while (enumerator1.MoveNext())
                    {
                        if (enumerator1.Current.Value.Count >= vList.Count)
                        {
                            vObjList = enumerator1.Current.Value;
                        }
                    }
                }
            }
            else {
                var enumerator1 = m_SizeObjDict.GetEnumerator();
                while (enumerator1.MoveNext())
                {
                    if (enumerator1.Current.Value.Count >= vList.Count)
                    {
                        vObjList = enumerator1.Current.Value;
                    }
                }
            }
            if (vObjList != null)
            {
                // Random indexes from PuzzleLogic.RandomArray choose which tiles of the chosen
                // group get the new items, one item per index.
                vArray = PuzzleLogic.RandomArray(0, vObjList.Count - 1, vList.Count);
                if (vArray != null)
                {
                    for (int i = 0; i < vArray.Length; i++)
                    {
                        int nIndex = vArray[i];
                        YingYanItem vItem = vObjList[nIndex];
                        // Quest tiles are kept unless bCanReplaceQuest is set, so a reshuffle
                        // cannot remove needed answers.
                        if (IsQuestItem(vItem) == -1 || bCanReplaceQuest)
                        {
                            vObjList[nIndex].Init(vList[i]);
                        }
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Places one random filler tile; returns false only when the packer finds no room (it returns
    /// a zero-size rect).
    /// </summary>
    private bool InsertRandomRect()
    {
        bool bSuccess = true;
        int nRandom = UnityEngine.Random.Range(0, m_YingYanItemList.Count);
        Tab_YingYanItem vTab = m_YingYanItemList[nRandom];
        if (vTab != null)
        {
            // Size is inflated by up to half, minus one, of each dimension: width 100 gives
            // 100–149, adding spacing around the art.
            int nWidth = vTab.Width + UnityEngine.Random.Range(0, vTab.Width / 2);
            int nHeight = vTab.Height + UnityEngine.Random.Range(0, vTab.Height / 2);
            Rect vInsertRct = m_MaxRectBinPack.Insert(nWidth, nHeight, MaxRectsBinPack.FreeRectChoiceHeuristic.RectBestAreaFit);
            if (vInsertRct.width != 0 && vInsertRct.height != 0)
            {
                GameObject vGo = GameObject.Instantiate(m_YingYanObject);
                YingYanItem vItem = CheckAndAddComp<YingYanItem>(vGo);
                vItem.rootTransform.parent = m_Container.transform;
                // Converts the packed rect's corner to a centre-based local position: x is shifted
                // by 512 and half the rect width, y by half the play-area height and half the rect
                // height.
                vItem.rootTransform.localPosition = new Vector3(vInsertRct.x - 512 + vInsertRct.width / 2, vInsertRct.y - m_nGameHeight / 2 + vInsertRct.height / 2, 0);
                vItem.rootTransform.localScale = Vector3.one;
                vItem.Init(vTab);
                // Click callback for each tile goes to OnYingYanItemClick.
                UIEventListener.Get(vItem.rootObj).onClick = this.OnYingYanItemClick;
                if (!m_SizeObjDict.ContainsKey(vItem.Size))
                {
                    // Registers the tile under its size key for later replacement.
                    m_SizeObjDict.Add(vItem.Size, new List<YingYanItem>());
                }
                m_SizeObjDict[vItem.Size].Add(vItem);
            }
            else
            {
                bSuccess = false;
            }
        }
        return bSuccess;
    }

    /// <summary>
    /// Collects all unfinished quest keys this tile's item answers; empty means a wrong click.
    /// </summary>
    public List<int> GetQuests(YingYanItem vYingYanItem)
    {
        List<int> vList = new List<int>();
        var enumerator = m_Quesets.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int nKey = enumerator.Current.Key;
            Quest vQuest = enumerator.Current.Value;
            if (vYingYanItem.TabYingYanItem.KeyList.Contains(nKey) && !vQuest.IsCompleted)
            {
                vList.Add(nKey);
            }
        }

        return vList;
    }

    /// <summary>
    /// Returns the first unfinished quest key the tile answers, or -1 when it answers none.
    /// </summary>
    public int IsQuestItem(YingYanItem vYingYanItem)
    {
        var enumerator = m_Quesets.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int nKey = enumerator.Current.Key;
            Quest vQuest = enumerator.Current.Value;
            if (vYingYanItem.TabYingYanItem.KeyList.Contains(nKey) && !vQuest.IsCompleted)
            {
                return nKey;
            }
        }
        return -1;
    }

    private void OnGetRewardRet()
    {
        UpdateRewardBtns();
    }

    /// <summary>
    /// Each button shows Finish when its reward was claimed, the effect when it can be claimed,
    /// otherwise neither.
    /// </summary>
    private void UpdateRewardBtns()
    {
        GameObject goFinish = m_BtnCountReward.transform.Find("Finish").gameObject;
        GameObject goEffect = m_BtnCountReward.transform.Find("Effect").gameObject;
        if (GetYingYanCountReward())
        {
            goFinish.SetActive(true);
            goEffect.SetActive(false);
        }
        else
        {
            // Count reward becomes claimable after 7 passes today.
            if (GetYingYanPassCount() >= 7)
            {
                goFinish.SetActive(false);
                goEffect.SetActive(true);
            }
            else
            {
                goFinish.SetActive(false);
                goEffect.SetActive(false);
            }
        }

        goFinish = m_BtnWinReward.transform.Find("Finish").gameObject;
        goEffect = m_BtnWinReward.transform.Find("Effect").gameObject;
        if (GetYingYanWinReward())
        {
            goFinish.SetActive(true);
            goEffect.SetActive(false);
        }
        else
        {
            // Win reward becomes claimable once all 10 levels are played and at least one was
            // right.
            if (GetYingYanLevel() >= 10 && GetYingYanRight() > 0)
            {
                goFinish.SetActive(false);
                goEffect.SetActive(true);
            }
            else
            {
                goFinish.SetActive(false);
                goEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// No request if the bag check fails; otherwise asks for reward type 0 only when unclaimed and
    /// earned, so calling it from OnCloseClick is harmless.
    /// </summary>
    public void OnGetCountRewardClick()
    {
        if (!ActivityUtils.IsBagEnough())
        {
            return;
        }

        if (!GetYingYanCountReward() && GetYingYanPassCount() >= 7)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanGetReward_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanGetReward_Ask();
            vData.Type = 0;
            NetworkSystem.Instance.SendMessage(vData);
        }
    }

    /// <summary>
    /// Same pattern for reward type 1 with the win-reward conditions.
    /// </summary>
    public void OnGetWinRewardClick()
    {
        if (!ActivityUtils.IsBagEnough())
        {
            return;
        }

        if (!GetYingYanWinReward() && GetYingYanLevel() >= 10 && GetYingYanRight() > 0)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanGetReward_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanGetReward_Ask();
            vData.Type = 1;
            NetworkSystem.Instance.SendMessage(vData);
        }
    }

    #region 建立key 和 size的索引
    /// <summary>
    /// Adds the item under each of its keys except -1, so an item with two keys appears in two
    /// lists.
    /// </summary>
    private void AddItemToKeyDict(Tab_YingYanItem vTabYingYanItem)
    {
        List<int> vList = vTabYingYanItem.KeyList;
        for (int i = 0; i < vList.Count; i++)
        {
            int nKey = vList[i];
            if (nKey != -1)
            {
                if (!m_KeyTabDict.ContainsKey(nKey))
                {
                    m_KeyTabDict.Add(nKey, new List<Tab_YingYanItem>());
                }
                m_KeyTabDict[nKey].Add(vTabYingYanItem);
            }
        }
    }

    /// <summary>
    /// 加入相同大小 key = Width * 1000 + Height , value = YingyanItem
    /// </summary>
    /// <param name="vTabYingYanItem"></param>
    private void AddItemToSizeDict(Tab_YingYanItem vTabYingYanItem)
    {
        // e.g. an item 120 wide and 80 high goes under key 120080.
        int nKey = vTabYingYanItem.Width * 1000 + vTabYingYanItem.Height;
        if (!m_SizeTabDict.ContainsKey(nKey))
        {
            m_SizeTabDict.Add(nKey, new List<Tab_YingYanItem>());
        }
        m_SizeTabDict[nKey].Add(vTabYingYanItem);
    }
    #endregion

    #region 记录位置计算

    static int GetMissionMD(EMissionDataId eMissionDataId)
    {
        return GameManager.gameManager.MissionManager.Missions.GetMissionDataById(eMissionDataId);
    }

    #region 当前关卡
    /// <summary>
    /// 今日第几关
    /// </summary>
    /// <returns></returns>
    static public int GetYingYanLevel()
    {
        // Record's lowest two digits hold today's level count.
        return GetYingYanRecord() % 100;
    }

    #endregion

    private static int GetYingYanRecord()
    {
        // Multiplying by 10000 turns milliseconds into DateTime ticks; moving back 5 hours makes
        // the day change at 05:00 rather than midnight.
        DateTime tempTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        tempTime = tempTime.AddHours(-5);
        int nToday = GetMissionMD(EMissionDataId.MDI_YINGYAN_DATE);

        int year = tempTime.Year % 100;
        int month = tempTime.Month;
        int day = tempTime.Day;
        // Builds a yymmdd number to match against the stored date; if the stored date is another
        // day the record counts as 0, so a new day starts fresh.
        int value = year * 10000 + month * 100 + day;
        if (nToday != value)
        {
            return 0;
        }
        return GetMissionMD(EMissionDataId.MDI_YINGYAN_RECORD);
    }

    private int GetYingYanRight()
    {
        // Digits 3–4 of the record: e.g. 7110305 % 10000 / 100 = 3.
        return GetYingYanRecord() % 10000 / 100;
    }

    private bool GetYingYanCountReward()
    {
        // Fifth digit as a flag: 7110305 % 100000 = 10305, / 10000 = 1, so claimed.
        return GetYingYanRecord() % 100000 / 10000 == 1;
    }

    private bool GetYingYanWinReward()
    {
        // Sixth digit as a flag: 7110305 % 1000000 = 110305, / 100000 = 1.
        return GetYingYanRecord() % 1000000 / 100000 == 1;
    }

    private int GetYingYanPassCount()
    {
        // Digits above the sixth: 7110305 / 1000000 = 7 passes.
        return GetYingYanRecord() / 1000000;
    }
    #endregion

    #region 记录寻找的个数
    private int GetYingYanFindCount()
    {
        return GetMissionMD(EMissionDataId.MDI_YINGYAN_FIND);
    }
    #endregion

    #region 任务描述
    /// <summary>
    /// 任务描述字典Id
    /// </summary>
    /// <param name="nKey"></param>
    /// <returns></returns>
    private int GetQuestStrId(int nKey)
    {
        // Quest key 5 maps to dictionary id 91105.
        return 91100 + nKey;
    }

    private string GetQuestStrName(int nKey)
    {
        // Doubled braces stay literal, so id 91105 becomes "#{91105}" before lookup.
        return string.Format("#{{{0}}}", GetQuestStrId(nKey)).GetClientDictionaryString_WithNameSex();
    }
    #endregion

    #region 时间描述
    /// <summary>
    /// Formats seconds as two-digit mm:ss, e.g. 125 gives "02:05" and 45 gives "00:45"; minutes
    /// above 99 show more digits.
    /// </summary>
    private string GetStringTime(int nTime)
    {
        string str = "";
        if (nTime / 60 > 0)
        {
            if (nTime / 60 < 10)
            {
                str += "0";
            }
            str += nTime / 60 + ":";
        }
        else
        {
            str += "00" + ":";
        }

        if (nTime % 60 > 0)
        {
            if (nTime % 60 < 10)
            {
                str += "0";
            }
            str = str + nTime % 60;
        }
        else
        {
            str = str + "00";
        }

        // Under 30 seconds the time goes through a different dictionary string than for longer
        // times.
        if (nTime < 30)
        {
            str = "#{91012}".GetClientDictionaryString_WithNameSex(str);
        }
        else
        {
            str = "#{91011}".GetClientDictionaryString_WithNameSex(str);
        }

        return str;
    }
    #endregion

}
