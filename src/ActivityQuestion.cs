/*
 * Drives a quiz-activity window: it wires NGUI widgets from an AttributeList, sends question-sync
 * and answer requests to the server, and redraws itself from state held in
 * GameManager.gameManager.QuestionManagers. Update polls that manager every frame to run the
 * pre-question countdown and the per-stage bottom hint, while the event handlers redraw in
 * response to CEventManager events. Those events are registered only while the window named
 * rootObj.name is open. UpdateQuestionStage refreshes totals, question text and the vote-share
 * percentages, using ReMakeAnswer to nudge each share by a rank-based offset. UpdateQuestionEnd
 * swaps the answer panel for the results panel.
 */
using System;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

/// <summary>
///  知识答题
/// </summary>
public class ActivityQuestion : ComponentBase
{
    private GameObject m_EndPanel = null;
    private GameObject m_AnswerPanel = null;
    private GameObject m_QuestionPanel = null;
    private GameObject m_Answer1 = null;
    private GameObject m_Answer2 = null;
    private GameObject m_Answer3 = null;
    private GameObject m_Answer4 = null;
    private GameObject m_BackWardPanel = null;
    private GameObject m_GoldItem = null;
    private GameObject m_ParentForGoldItem;
    private UIScrollView AnswerView = null;
    private GameObject AnswerInfo = null;
    private UITable m_Table = null;


    private UILabel m_EndMoney = null;
    private UILabel m_EndExp = null;
    private UILabel m_EndRank = null;
    private UILabel m_GainMoneyLabel = null;
    private UILabel m_GainExpLabel = null;
    private UILabel m_GainScoreLabel = null;
    private UILabel m_TitleLabel = null;
    private UILabel m_TitleNumLabel = null;
    private UILabel m_BottomLabel = null;
    private UILabel m_BackWardLabel = null;
    private UILabel m_WinLable = null;
    private UILabel TipsLable = null;
    private UISprite m_BackWardBlue = null;

    /// <summary>
    /// Stage number copied from the manager each frame; Update uses it as an index into
    /// QuestionDic, so it must stay within 0..4.
    /// </summary>
    private int NowQuestionNum = 0;
    private int NowCurStage = 0;
    /// <summary>
    /// Tick values (DateTime ticks) copied from the manager: the end of the current question phase
    /// and the end of the pre-start countdown; 0 means not set.
    /// </summary>
    private long RemainTime = 0;
    private long BackWordTime = 0;
    private int QuestionId = 0;
    /// <summary>
    /// Question count shown in the "n/10" title and used by Update to spot the last question.
    /// </summary>
    private int totalQuestions = 10;
    /// <summary>
    /// Seconds the countdown ring represents: 12 seconds left gives fillAmount 12 / 30 = 0.4.
    /// </summary>
    private float TotalCd = 30f;
    /// <summary>
    /// Client-dictionary ids for the bottom hint, indexed by stage (0..3); entry 4 is used instead
    /// for stage 3 of the last question.
    /// </summary>
    private int[] QuestionDic = { 0, 90003, 90004, 90005, 90010 };
    /// <summary>
    /// Percentage offsets per rank slot (slot 0 = smallest vote count), filled by ReMakeAnswer and
    /// read through RankAnswer.
    /// </summary>
    private int[] RemakeAnswer = new int[4];
    /// <summary>
    /// Maps each answer index 0..3 to its rank slot in RemakeAnswer, as set by ReMakeAnswer.
    /// </summary>
    private int[] RankAnswer = new int[4];

    #region system

    /// <summary>
    /// Widgets must be bound before Start runs, since Start writes to TipsLable and uses the
    /// gold-item objects. Calling HandleOnEnable directly registers the question events at once
    /// rather than waiting for an open-window event.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OPENWINDOW_ONENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CLOSEWINDOW_ONDISABLE, HandleOnDisable);
        Start();
    }

    /// <summary>
    /// Binds fields purely by list position in the prefab's AttributeList, so inserting or
    /// reordering entries there silently rewires the wrong widgets or throws on a short list.
    /// </summary>
    private void InitInspector()
    {
        AttributeList ScriptList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> ItemList = ScriptList.m_lstGameObj;
        m_EndPanel = ItemList[0];
        m_AnswerPanel = ItemList[1];
        m_QuestionPanel = ItemList[2];
        m_Answer1 = ItemList[3];
        m_Answer2 = ItemList[4];
        m_Answer3 = ItemList[5];
        m_Answer4 = ItemList[6];
        m_BackWardPanel = ItemList[7];
        m_GoldItem = ItemList[8];
        m_ParentForGoldItem = ItemList[9];
        AnswerView = ItemList[10].GetComponent<UIScrollView>();
        AnswerInfo = ItemList[11];
        m_Table = ItemList[12].GetComponent<UITable>(); 

        List<UILabel> LabelList = ScriptList.m_lstLabel;
        m_EndMoney = LabelList[0];
        m_EndExp = LabelList[1];
        m_EndRank = LabelList[2];
        m_GainMoneyLabel = LabelList[3];
        m_GainExpLabel = LabelList[4];
        m_GainScoreLabel = LabelList[5];
        m_TitleLabel = LabelList[6];
        m_TitleNumLabel = LabelList[7];
        m_BottomLabel = LabelList[8];
        m_BackWardLabel = LabelList[9];
        m_WinLable = LabelList[10];
        TipsLable = LabelList[11];

        List<UISprite> SpriteList = ScriptList.m_lstSprite;
        m_BackWardBlue = SpriteList[0];

        // Button 0 closes the window; buttons 1..4 send answers 1..4 in the same 1-based numbering
        // that UpdateAnswerOpt uses.
        List<UIButton> ButtonList = ScriptList.m_lstUIButton;
        ButtonList[0].onClick.Add(new EventDelegate(OnCloseBtn));
        ButtonList[1].onClick.Add(new EventDelegate(OnAnswerOneClick));
        ButtonList[2].onClick.Add(new EventDelegate(OnAnswerTwoClick));
        ButtonList[3].onClick.Add(new EventDelegate(OnAnswerThreeClick));
        ButtonList[4].onClick.Add(new EventDelegate(OnAnswerFourClick));
    }

    /// <summary>
    /// Adds a money display under m_ParentForGoldItem and then asks the server for current quiz
    /// data. The answer panel starts hidden when no question-change time is known yet; Update shows
    /// it again once that time becomes positive.
    /// </summary>
    void Start()
    {
        TipsLable.text = Utils.GetClientDictionaryString_WithNameSex("#{90008}");
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.GENERAL_COIN,MONEYTYPE.ACTIVE_NINE,MONEYTYPE.MONEY);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SynQuestionData_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SynQuestionData_Ask();
        NetworkSystem.Instance.SendMessage(Msg);

        if(GameManager.gameManager.QuestionManagers.LastQuestionChangeTime == 0)
        {
            m_AnswerPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Unregisters the question events (through HandleOnDisable) as well as the open/close
    /// listeners, so no handler outlives the component.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OPENWINDOW_ONENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CLOSEWINDOW_ONDISABLE, HandleOnDisable);
    }

    /// <summary>
    /// Fires for every window opening; IsEqualObjName filters to this window so the four question
    /// events are only registered while it is shown.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<int>(EEventType.ANSWER_QUESTION_PERFAB, UpdateAnswerOpt);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UPDATE_QUESTION_STAGE, UpdateQuestionStage);
        CEventManager.Instance.RegisterEvent<float>(EEventType.UPDATE_QUESTION_END, UpdateQuestionEnd);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UPDATE_QUESTION_ANSWERINFO, UpdateAnswerInfo);
    }

    /// <summary>
    /// Mirror of HandleOnEnable: removes the same four handlers with the same signatures, which is
    /// needed for UnRegisterEvent to match them.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ANSWER_QUESTION_PERFAB, UpdateAnswerOpt);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UPDATE_QUESTION_STAGE, UpdateQuestionStage);
        CEventManager.Instance.UnRegisterEvent<float>(EEventType.UPDATE_QUESTION_END, UpdateQuestionEnd);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UPDATE_QUESTION_ANSWERINFO, UpdateAnswerInfo);

    }
    /// <summary>
    /// Polls the manager every frame rather than waiting for events. Server time is multiplied by
    /// 10000 to turn milliseconds into DateTime ticks (one tick is 100 ns), so it can be compared
    /// with the stored tick values.
    /// </summary>
    public override void Update()
    {
        RemainTime = GameManager.gameManager.QuestionManagers.LastQuestionChangeTime;
        NowCurStage = GameManager.gameManager.QuestionManagers.QuestionStage;
        BackWordTime = GameManager.gameManager.QuestionManagers.LastBackwordTime;
        // Countdown phase: the panel is shown and updated only while the target time is still
        // ahead; once it passes, this block stops touching it.
        if (BackWordTime > 0)
        {
            System.DateTime dt = new System.DateTime(BackWordTime);
            System.DateTime dtNow = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
            if (dtNow < dt)
            {
                if (!m_BackWardPanel.activeSelf)
                {
                    m_BackWardPanel.SetActive(true);
                }
                System.TimeSpan ts = dt - dtNow;
                // Uses the seconds component of the remaining span (0..59), both for the label and
                // for the ring fill against TotalCd.
                m_BackWardLabel.text = ts.Seconds.ToString();
                m_BackWardBlue.fillAmount = ts.Seconds / TotalCd;
            }
        }
        // Runs after the countdown block, so whenever a question time is set the countdown panel
        // is hidden again in the same frame and the answer panel is forced visible.
        if (RemainTime > 0)
        {
            if(m_BackWardPanel.activeSelf)
            {
                m_BackWardPanel.SetActive(false);
            }
            if (!m_AnswerPanel.activeSelf)
            {
                m_AnswerPanel.SetActive(true);
            }
            
            System.DateTime dt = new System.DateTime(RemainTime);
            System.DateTime dtNow = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
            if (dtNow < dt)
            {
                System.TimeSpan ts = dt - dtNow;
                string NowStage = ts.Seconds.ToString();
                // Picks the hint text: the per-stage entry, except in stage 3 of the final
                // question (QuestionNum is 0-based, so QuestionNum 9 with totalQuestions 10),
                // which uses QuestionDic[4]. The seconds left are passed as the format argument.
                if (GameManager.gameManager.QuestionManagers.QuestionNum + 1 != totalQuestions || NowCurStage != 3)
                {
                    m_BottomLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{" + QuestionDic[NowCurStage] + "}", NowStage);
                }
                else
                {
                    m_BottomLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{" + QuestionDic[4] + "}", NowStage);
                }

            }
        }
    }

    /// <summary>
    /// Sends the same sync request that Start sends, so callers can ask for fresh quiz data on
    /// demand.
    /// </summary>
    public void SycQuestionInfo()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SynQuestionData_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SynQuestionData_Ask();
        NetworkSystem.Instance.SendMessage(Msg);
    }

    /// <summary>
    /// Handler for UPDATE_QUESTION_END; RankPer is the player's rank percentage and is shown with
    /// one decimal, e.g. 12.345 becomes "12.3%".
    /// </summary>
    public void UpdateQuestionEnd(float RankPer)
    {
        m_AnswerPanel.SetActive(false);

        // Amounts of 100000 and above are shown in units of 10000 plus a dictionary suffix, e.g.
        // 250000 shows as 25 followed by the suffix; smaller amounts are shown as-is.
        if(GameManager.gameManager.QuestionManagers.GainMoney >= 100000)
        {
            m_EndMoney.text = (GameManager.gameManager.QuestionManagers.GainMoney / 10000).ToString() + StrDictionary.GetClientDictionaryString("#{1663033}");
        }
        else
        {
            m_EndMoney.text = GameManager.gameManager.QuestionManagers.GainMoney.ToString();
        }
        
        m_EndExp.text = Utils.GetExpString(GameManager.gameManager.QuestionManagers.GainExp);

        string Info = RankPer.ToString("F1") + "%";
        m_EndRank.text = Utils.GetClientDictionaryString_WithNameSex("#{90006}", Info);

        m_EndPanel.SetActive(true);
    }

    /// <summary>
    /// Appends one answer-info entry to the scrolling table. If the newest entry's label would
    /// extend past the visible area, the table is moved so the entry stays in view.
    /// </summary>
    public void UpdateAnswerInfo(string Info)
    {
        // Scroll view and clip offset are reset both before and after adding, so the table
        // position is computed and then shown from the same origin.
        AnswerView.transform.localPosition = new Vector3(0f, 0f, 0f);
        AnswerView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);

        GameObject InfoItem = NGUITools.AddChild(m_Table.gameObject, AnswerInfo);
        QuestionAnswerInfo InfoComp = this.CheckAndAddComp<QuestionAnswerInfo>(InfoItem);
        InfoComp.InitAnswer(Info);
        m_Table.Reposition();

        UILabel MainLabel = InfoComp.rootTransform.Find("Label").GetComponent<UILabel>();
        // Bottom extent of the new entry: its label height minus its local y (entries grow
        // downwards, so y is negative).
        float Maxheight = MainLabel.localSize.y - InfoComp.rootTransform.localPosition.y;
        // 97 is the table's starting y set in UpdateQuestionStage, so this is the panel height
        // plus however far the table has already been moved.
        float panelHeight = AnswerView.panel.height + m_Table.transform.localPosition.y - 97;
        if (Maxheight >= panelHeight)
        {
            // The table's new y is the entry's bottom extent minus the panel height, plus 112.
            float dValue = MainLabel.localSize.y - InfoComp.rootTransform.localPosition.y - AnswerView.panel.height+112;
            m_Table.transform.localPosition = new Vector3(m_Table.transform.localPosition.x, dValue, m_Table.transform.localPosition.z);
        }
        AnswerView.transform.localPosition = new Vector3(0f, 0f, 0f);
        AnswerView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
    }

    /// <summary>
    /// Computes the percentage offsets that UpdateQuestionStage adds to each answer's share. Each
    /// answer is given a rank slot, and a set of offsets is picked from the integer shares of the
    /// slots. Every offset set used sums to zero, so the displayed shares keep the same total as
    /// the raw shares.
    /// </summary>
    public void ReMakeAnswer()
    {
        float TotalNumber = 0f;
        int[] RankNumber = new int[5];
 
        // Clears both arrays so that any early return or unmatched case leaves offset 0 for every
        // slot.
        for(int i=0;i<4;i++)
        {
            RankAnswer[i] = 0;
            RemakeAnswer[i] = 0;
        }

        //最大值，最小值，第一不可少的人，第二不可少的人
        float min = GameManager.gameManager.QuestionManagers.AnswerNum[0];
        float max = GameManager.gameManager.QuestionManagers.AnswerNum[0];
        // NoZeroCount ends up as the number of answers tied for the minimum; ZeroCount is set by
        // the separate loop below.
        int NoZeroCount = 0;
        int ZeroCount = 0;
        TotalNumber = GameManager.gameManager.QuestionManagers.AnswerNum[0];
        for (int i = 1; i < 4; i++)
        {
            TotalNumber += GameManager.gameManager.QuestionManagers.AnswerNum[i];
            if (min > GameManager.gameManager.QuestionManagers.AnswerNum[i])
            {
                min = GameManager.gameManager.QuestionManagers.AnswerNum[i];
            }
            if (max < GameManager.gameManager.QuestionManagers.AnswerNum[i])
            {
                max = GameManager.gameManager.QuestionManagers.AnswerNum[i];
            }
        }

        // Slot k's truncated integer share is stored in RankNumber[k + 1], so RankNumber[1..4] are
        // used and RankNumber[0] stays 0.
        int TempCol = NoZeroCount;
        // Minimum ties take the first slots in answer order. For counts {5,20,30,45} (total 100),
        // answer 0 gets slot 0 and RankNumber[1] = 5.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.gameManager.QuestionManagers.AnswerNum[i] == min)
            {
                RankNumber[TempCol + 1] = (int)((GameManager.gameManager.QuestionManagers.AnswerNum[i] / (TotalNumber * 1.0)) * 100);
                RankAnswer[i] = NoZeroCount++;
                TempCol++;
            }
        }

        // Walks the answers in order and increments ZeroCount each time a count equals its current
        // value, e.g. {0,1,7,9} gives 2 and {0,0,3,5} gives 1.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.gameManager.QuestionManagers.AnswerNum[i] == ZeroCount)
            {
                ZeroCount++;
            }
        }

        // Answers that are neither minimum nor maximum take the next slots in answer order, not
        // sorted: in the example, answers 1 and 2 get slots 1 and 2 with shares 20 and 30.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.gameManager.QuestionManagers.AnswerNum[i] != min && GameManager.gameManager.QuestionManagers.AnswerNum[i] != max)
            {
                RankNumber[TempCol + 1] = (int)((GameManager.gameManager.QuestionManagers.AnswerNum[i] / (TotalNumber * 1.0)) * 100);
                RankAnswer[i] = TempCol++;
            }
        }
        // Maximum ties take the last slots. When all four counts are equal, max == min, every
        // answer is placed by the minimum loop, and this loop places none.
        for (int i = 0; i < 4; i++)
        {
            if (GameManager.gameManager.QuestionManagers.AnswerNum[i] == max && max != min)
            {
                RankNumber[TempCol + 1] = (int)((GameManager.gameManager.QuestionManagers.AnswerNum[i] / (TotalNumber * 1.0)) * 100);
                RankAnswer[i] = TempCol++;
            }
        }

        // Smallest share of at least 4%: in the example 5 >= 4, so the shares become 5-4, 20+1,
        // 30+1 and 45+2, displayed as 1.0%, 21.0%, 31.0% and 47.0%.
        if (RankNumber[1] >= 4)
        {
            RemakeAnswer[0] = -4;
            RemakeAnswer[1] = 1;
            RemakeAnswer[2] = 1;
            RemakeAnswer[3] = 2;
            return;
        }
        // Otherwise, a top-slot share of 54% or more moves 5 points from the top slot to the lower
        // slots.
        if (RankNumber[4] >= 54)
        {
            RemakeAnswer[0] = 1;
            RemakeAnswer[1] = 2;
            RemakeAnswer[2] = 2;
            RemakeAnswer[3] = -5;
            return;
        }
        // Applies only when the minimum is shared or ZeroCount exceeds 1, and some answer has
        // votes.
        if ((NoZeroCount > 1 && max > 0) || (ZeroCount >1 && max > 0))
        {
            // The three highest slots have equal shares; slot 3 keeps the 0 set by the reset.
            if (RankNumber[4] == RankNumber[3] && RankNumber[4] == RankNumber[2])
            {
                RemakeAnswer[0] = 2;
                RemakeAnswer[1] = -1;
                RemakeAnswer[2] = -1;
                return;
            }
            // The two highest slots are tied; the offsets depend on whether the smallest share
            // reaches 8%.
            if (RankNumber[4] == RankNumber[3])
            {
                if (RankNumber[1] >= 8)
                {
                    RemakeAnswer[0] = 3;
                    RemakeAnswer[1] = -2;
                    RemakeAnswer[2] = -1;
                    RemakeAnswer[3] = 0;
                    return;
                }
                else
                {
                    RemakeAnswer[0] = 0;
                    RemakeAnswer[1] = 1;
                    RemakeAnswer[2] = -1;
                    RemakeAnswer[3] = 0;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Handler for UPDATE_QUESTION_STAGE; RemainScore is the score just earned and triggers a
    /// "积分+N" tip when positive. The answer-info list is cleared and the table is reset to (-118,
    /// 97), which UpdateAnswerInfo relies on when measuring its offset.
    /// </summary>
    public void UpdateQuestionStage(int RemainScore)
    {
        NGUITools.DestroyChildren(m_Table.transform);
        m_Table.transform.localPosition = new Vector3(-118f, 97f,0f);
        AnswerView.transform.localPosition = new Vector3(0f, 0f, 0f);
        AnswerView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);


        // A QuestionId of -1 skips the question text, as does an id missing from
        // Tab_ActivityQuestionBase, so the labels keep their previous text.
        QuestionId = GameManager.gameManager.QuestionManagers.QuestionId;
        if (GameManager.gameManager.QuestionManagers.GainMoney >= 100000)
        {
            m_GainMoneyLabel.text = (GameManager.gameManager.QuestionManagers.GainMoney / 10000).ToString() + "万";

        }
        else
        {
            m_GainMoneyLabel.text = GameManager.gameManager.QuestionManagers.GainMoney.ToString();
        }
        if (RemainScore > 0)
        {
            MessageTipManager.ShowTips("积分+" + RemainScore.ToString());
        }
        m_GainExpLabel.text = Utils.GetExpString(GameManager.gameManager.QuestionManagers.GainExp);
        m_GainScoreLabel.text = GameManager.gameManager.QuestionManagers.GainScore.ToString();
        m_WinLable.text = GameManager.gameManager.QuestionManagers.GainScore.ToString();

        if (QuestionId != -1)
        {
            Tab_ActivityQuestionBase NowQuestion = DataInstance<Tab_ActivityQuestionBase>.Instance.GetDataById(QuestionId);
            if(NowQuestion != null)
            {
                m_TitleLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{" + NowQuestion.QuestionDic + "}");
                m_Answer1.transform.Find("Label").GetComponent<UILabel>().text = Utils.GetClientDictionaryString_WithNameSex("#{" + NowQuestion.AnswerList[0].ToString() + "}");
                m_Answer2.transform.Find("Label").GetComponent<UILabel>().text = Utils.GetClientDictionaryString_WithNameSex("#{" + NowQuestion.AnswerList[1].ToString() + "}");
                m_Answer3.transform.Find("Label").GetComponent<UILabel>().text = Utils.GetClientDictionaryString_WithNameSex("#{" + NowQuestion.AnswerList[2].ToString() + "}");
                m_Answer4.transform.Find("Label").GetComponent<UILabel>().text = Utils.GetClientDictionaryString_WithNameSex("#{" + NowQuestion.AnswerList[3].ToString() + "}");
            }
        }
        // Shows the 1-based question number against totalQuestions between two dictionary strings.
        m_TitleNumLabel.text = StrDictionary.GetClientDictionaryString("#{1669142}") + (GameManager.gameManager.QuestionManagers.QuestionNum + 1).ToString() + "/" + totalQuestions + StrDictionary.GetClientDictionaryString("#{1669143}");

        // Any stage other than 1 shows results: share labels and "lose" marks are turned on, and
        // one answer is then switched to "win".
        if (GameManager.gameManager.QuestionManagers.QuestionStage != 1)
        {
            float TotalNumber = 0f;
            // The total sums every AnswerNum entry, while ReMakeAnswer and the loops below read
            // only entries 0..3.
            for (int i = 0; i < GameManager.gameManager.QuestionManagers.AnswerNum.Count; i++)
            {
                TotalNumber += GameManager.gameManager.QuestionManagers.AnswerNum[i];
            }

            m_Answer1.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(true);
            m_Answer2.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(true);
            m_Answer3.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(true);
            m_Answer4.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(true);

            m_Answer1.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(true);
            m_Answer2.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(true);
            m_Answer3.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(true);
            m_Answer4.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(true);

            
            // With no votes at all, ReMakeAnswer is skipped (its shares divide by the total) and
            // every answer shows a fixed "0.0 %".
            if (TotalNumber != 0)
            {
                ReMakeAnswer();
                // The answer with the fewest votes is the one marked "win"; on a tie only the
                // lowest-indexed answer is marked, because of the breaks.
                float MinNumber = GameManager.gameManager.QuestionManagers.AnswerNum[0];
                for (int i = 1; i < 4; i++)
                {
                    if (MinNumber > GameManager.gameManager.QuestionManagers.AnswerNum[i])
                    {
                        MinNumber = GameManager.gameManager.QuestionManagers.AnswerNum[i];
                    }
                }

                for (int i = 0; i < 4; i++)
                {
                    if (GameManager.gameManager.QuestionManagers.AnswerNum[i] == MinNumber)
                    {
                        if (i == 0)
                        {
                            m_Answer1.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
                            m_Answer1.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(true);
                            break;
                        }
                        if (i == 1)
                        {
                            m_Answer2.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
                            m_Answer2.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(true);
                            break;
                        }
                        if (i == 2)
                        {
                            m_Answer3.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
                            m_Answer3.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(true);
                            break;
                        }
                        if (i == 3)
                        {
                            m_Answer4.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
                            m_Answer4.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(true);
                            break;
                        }
                    }
                }

                // Each label shows the raw share plus its rank offset: RankAnswer picks the slot
                // and RemakeAnswer the offset, e.g. 20/100*100 + 1 gives "21.0%".
                m_Answer1.transform.Find("Select").GetComponent<UILabel>().text = ((GameManager.gameManager.QuestionManagers.AnswerNum[0] / TotalNumber) * 100 + RemakeAnswer[RankAnswer[0]]).ToString("F1") + "%";
                m_Answer2.transform.Find("Select").GetComponent<UILabel>().text = ((GameManager.gameManager.QuestionManagers.AnswerNum[1] / TotalNumber) * 100 + RemakeAnswer[RankAnswer[1]]).ToString("F1") + "%";
                m_Answer3.transform.Find("Select").GetComponent<UILabel>().text = ((GameManager.gameManager.QuestionManagers.AnswerNum[2] / TotalNumber) * 100 + RemakeAnswer[RankAnswer[2]]).ToString("F1") + "%";
                m_Answer4.transform.Find("Select").GetComponent<UILabel>().text = ((GameManager.gameManager.QuestionManagers.AnswerNum[3] / TotalNumber) * 100 + RemakeAnswer[RankAnswer[3]]).ToString("F1") + "%";
            }
            else
            {
                m_Answer1.transform.Find("Select").GetComponent<UILabel>().text = "0.0 %";
                m_Answer2.transform.Find("Select").GetComponent<UILabel>().text = "0.0 %";
                m_Answer3.transform.Find("Select").GetComponent<UILabel>().text = "0.0 %";
                m_Answer4.transform.Find("Select").GetComponent<UILabel>().text = "0.0 %";
            }
            
        }


        // Stage 1 hides every result indicator and the selection highlight, so a new question
        // starts with a clean set of answers.
        if (GameManager.gameManager.QuestionManagers.QuestionStage == 1)
        {
            
            m_Answer1.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer2.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer3.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer4.transform.Find("lose").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer1.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer2.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer3.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer4.transform.Find("win").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer1.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(false);
            m_Answer2.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(false);
            m_Answer3.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(false);
            m_Answer4.transform.Find("Select").GetComponent<UILabel>().gameObject.SetActive(false);
            m_Answer1.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer2.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer3.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer4.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        // Resets the scroll position last, after all label text changes in this method.
        AnswerView.transform.localPosition = new Vector3(0f, 0f, 0f);
        AnswerView.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
    }

    /// <summary>
    /// Highlights only the chosen answer's "opt" sprite; ids outside 1..4 leave every highlight as
    /// it was.
    /// </summary>
    public void UpdateAnswerOpt(int AnswerId)
    {
        if (AnswerId == 1)
        {
            m_Answer1.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(true);
            m_Answer2.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer3.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer4.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        if (AnswerId == 2)
        {
            m_Answer1.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer2.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(true);
            m_Answer3.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer4.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        if (AnswerId == 3)
        {
            m_Answer1.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer2.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer3.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(true);
            m_Answer4.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        if (AnswerId == 4)
        {
            m_Answer1.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer2.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer3.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(false);
            m_Answer4.transform.Find("opt").GetComponent<UISprite>().gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Closes the window through UIManager by its numeric id.
    /// </summary>
    public void OnCloseBtn()
    {
        UIManager.CloseUI(223);
    }
    /// <summary>
    /// Sends the answer choice to the server; the four click handlers differ only in the AnswerId
    /// they send.
    /// </summary>
    public void OnAnswerOneClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask();
        Msg.AnswerId = 1;
        NetworkSystem.Instance.SendMessage(Msg);
    }

    public void OnAnswerTwoClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask();
        Msg.AnswerId = 2;
        NetworkSystem.Instance.SendMessage(Msg);
    }

    public void OnAnswerThreeClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask();
        Msg.AnswerId = 3;
        NetworkSystem.Instance.SendMessage(Msg);
    }

    public void OnAnswerFourClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask Msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask();
        Msg.AnswerId = 4;
        NetworkSystem.Instance.SendMessage(Msg);
    }
    #endregion
}
