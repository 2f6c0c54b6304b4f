/*
 * Shows the result screen after a stage of a staged challenge scene and decides what happens next.
 * Init reads the scene-end message, picks the grade sprite and the drop text, sets the reward icon
 * and amount, decides whether a further stage follows, and starts an experience counter. Update
 * raises that counter each frame. When it ends, a coroutine waits briefly, starts the parent's
 * countdown and shows either the exit button or the continue button. The same last-stage flag then
 * picks the countdown label and whether CountDownEnd quits the scene or asks for the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class JuLingWinPanel : CopyEndBasePanel
{
    private UILabel m_returnBtnLabel;
    private UILabel m_continueBtnLabel;
    private UILabel m_ExpLabel;
    private UILabel m_currentTimeConsumeLabel;
    private UILabel m_Info;
    private UILabel m_MoneyNum;
    private UILabel m_LastTip;

    private GameObject m_exitBtn;
    private GameObject m_continueBtn;
    private UIItemCtrl m_Money;

    /// <summary>
    /// Copy scene type from the end message. Init uses 1 and 2 to pick the reward icon, and the
    /// next challenge request sends the value back. It stays -1 if Init returns before setting it.
    /// </summary>
    private int JuLingType = -1;

    /// <summary>
    /// Init indexes this by FuLingId / 10000, so its nine entries match the checked range 0 to 8.
    /// </summary>
    public string[] EquipName = new string[]{ //装备符文类型配置
            StrDictionary.GetClientDictionaryString("#{1662406}"), StrDictionary.GetClientDictionaryString("#{1662407}"),
            StrDictionary.GetClientDictionaryString("#{1662408}"), StrDictionary.GetClientDictionaryString("#{1662409}"),
            StrDictionary.GetClientDictionaryString("#{1662410}"), StrDictionary.GetClientDictionaryString("#{1662411}"),
            StrDictionary.GetClientDictionaryString("#{1662412}"), StrDictionary.GetClientDictionaryString("#{1662413}"),
            StrDictionary.GetClientDictionaryString("#{1669134}")
    };

    private GameObject m_NormalObj;

    private UISprite m_CSEvalue;

    private long m_jingHuaSum;
    private int m_jingHuaCouter;
    private bool m_bIsOnShowJingHuaCount = false;
    private const int AttIcon = 150000022;
    private const int DefIcon = 150000023;
    private long m_ExpSum;
    private long m_ExpCouter;

    private bool m_bIsOnShowExpCount = false;

    /// <summary>
    /// True means no further stage follows. ShowBtns then shows the exit button instead of the
    /// continue button, and CountDownEnd quits instead of continuing.
    /// </summary>
    private bool m_bIsLastBossLevel = false;

    /// <summary>
    /// Fills fields from the root AttributeList by fixed list positions, so the prefab's list order
    /// must match these indices. The item button's click list is cleared first so only the item's
    /// own handler runs. UI button 0 continues and UI button 1 exits.
    /// </summary>
    private void InitInspector()
    {
        AttributeList mono = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> gos = mono.m_lstGameObj;
        m_Money = this.CheckAndAddComp<UIItemCtrl>(gos[2]);
        m_Money.SetQualityEffect(gos[4]);
        m_Money.SetItemTitle(gos[5]);
        m_Money.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_Money.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Money.BtnOnClick));

        m_exitBtn = gos[0];
        m_continueBtn = gos[1];
        m_NormalObj = gos[3];

        List<UISprite> sprites = mono.m_lstSprite;
        m_CSEvalue = sprites[0];

        List<UILabel> labels = mono.m_lstLabel;
        m_returnBtnLabel = labels[0];
        m_continueBtnLabel = labels[1];
        m_ExpLabel = labels[2];
        m_currentTimeConsumeLabel = labels[3];
        m_Info = labels[4];
        m_MoneyNum = labels[5];
        m_LastTip = labels[6];

        List<UIButton> mCtrlBtnList = mono.m_lstUIButton;

        mCtrlBtnList[0].onClick.Add(new EventDelegate(ContinueChallengeBtnOnClick));
        mCtrlBtnList[1].onClick.Add(new EventDelegate(ExitBtnOnCilck));
    }
	public override void Awake()
	{
        InitInspector();
        // Both buttons stay hidden until ShowBtns picks one after the counter finishes.
        m_exitBtn.SetActive(false);
        m_continueBtn.SetActive(false);
    }

    //初始化
    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        // Any other message type leaves the panel without a parent, counter or buttons.
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd Msg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (Msg == null)
        {
            return;
        }

        m_parent = parent;
        bool ShowFuLingEffect = false;
        Tab_ClientConfig FuLingConfig1 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2400);
        // The Param of config rows 2400 and 2401 is also the cap GetNextJuLingCSbaseId applies.
        // The tip shows only when a first clear has a last base id equal to one of those values.
        if (FuLingConfig1 != null && Msg.LastJLCSbaseId == FuLingConfig1.Param && Msg.IsFirstVictory)
        {
            ShowFuLingEffect = true;
        }

        Tab_ClientConfig FuLingConfig2 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2401);
        if (FuLingConfig2 != null && Msg.LastJLCSbaseId == FuLingConfig2.Param && Msg.IsFirstVictory)
        {
            ShowFuLingEffect = true;
        }

        m_LastTip.gameObject.SetActive(ShowFuLingEffect);

        if (Msg.IsFirstVictory)//全新通过
        {
            m_CSEvalue.spriteName = "S";
            m_Info.gameObject.SetActive(false);

            Tab_JuLingCSbase Mode = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(Msg.LastJLCSbaseId);
            if (Mode != null)
            {
                if (Mode.FuLingId != -1)
                {
                    int FuLingType = Mode.FuLingId;
                    // FuLingId packs the equipment slot above 10000 and a level below it. For
                    // example, 30001 gives slot 3 and level 1, which shows the first-drop text.
                    // 30005 gives slot 3 and level 5, which is looked up in Tab_EquipFuLingLevelUp
                    // and shown with the number 5.
                    int EquipType = FuLingType / 10000;
                    if (EquipType >= 0 && EquipType <= 8)
                    {
                        string EquipTypeName = EquipName[EquipType];
                        if (FuLingType % 10000 == 1)
                        {
                            m_Info.text = "[FFF0B6FF]" + StrDictionary.GetClientDictionaryString("#{1671009}") + "[00FF61FF]" + EquipTypeName;    //首次掉落装备符文
                        }
                        else
                        {
                            Tab_EquipFuLingLevelUp Mode2 = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(FuLingType);
                            if (Mode2 != null)
                            {
								m_Info.text = "[00FF61FF]" + EquipTypeName + "[FFF0B6FF]" + StrDictionary.GetClientDictionaryString("#{1671010}") + "："
                                    + "[00FF61FF]" + (FuLingType % 10000) + StrDictionary.GetClientDictionaryString("#{1669120}");    //首次掉落符文
                            }
                        }
                    }
                    // Shown for any FuLingId other than -1, even when neither branch above wrote
                    // new text.
                    m_Info.gameObject.SetActive(true);
                }
            }
        }
        else//不是全新通关
        {
            m_CSEvalue.spriteName = "A";
            m_Info.text = StrDictionary.GetClientDictionaryString("#{1669268}");
            m_Info.gameObject.SetActive(true);

            m_bIsLastBossLevel = true;          //一定是最后一个了
        }

        StringBuilder build = new StringBuilder();
        if (Msg.CurTimeCostSpecified)
        {
            UIManager.SetLabel(m_currentTimeConsumeLabel, UITool.GetTimeStringBySec(Msg.CurTimeCost));
        }

        JuLingType = Msg.CopySceneType;
        // Type 1 shows item 150000023 (DefIcon) and type 2 shows 150000022 (AttIcon). Any other
        // type leaves the icon as it was, but the amount below is still written.
        if (JuLingType == 1)
        {
            CItem mItemData = new CItem();
            mItemData.ItemId = 150000023; //防
            m_Money.ChangeItem(mItemData);
            m_Money.m_ShowGetPath = false;
        }
        else if (JuLingType == 2)
        {
            CItem mItemData = new CItem();
            mItemData.ItemId = 150000022; //攻击
            m_Money.ChangeItem(mItemData);
            m_Money.m_ShowGetPath = false;
        }
        m_MoneyNum.text = Utils.GetExpString(Msg.CopySceneParam);
        // The flag is also set whenever this mission value is anything other than 1, whichever
        // branch ran above.
        if(GameManager.gameManager.MissionManager.Missions
            .GetMissionDataById(EMissionDataId.EMDT_JULING_TOPLEVEL) != 1)
        {
            m_bIsLastBossLevel = true;
        }
        
        // CopySceneParam appears at once beside the money icon. Only Msg.Exp is counted up in
        // Update.
        StartShowJingHuaCount(Msg.CopySceneParam, Msg.Exp);
        m_NormalObj.SetActive(true);
    }

    private void Update()
    {
        // The counter adds 3% of the total per frame, so it finishes in about 34 frames. If the
        // total is between 1 and 33, the step truncates to 0, so a step of 1 is used instead.
        // A total of 0 finishes on the first frame.
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_ExpCouter < m_ExpSum)
            {
                if (m_ExpCouter < m_ExpSum)
                {
                    m_ExpCouter += System.Math.Max(1L, (long)(m_ExpSum * 0.03f));
                    m_ExpLabel.text = Utils.GetExpString(m_ExpCouter);
                }
            }
            else
            {
                // Writes the exact total, since the last step can pass it. It then clears the flag
                // so this branch runs only once, and starts the button sequence.
                m_ExpLabel.text = Utils.GetExpString(m_ExpSum);
                m_bIsOnShowJingHuaCount = false;
                StartShowFuWenIcon();
            }

        }
    }

    /// <summary>
    /// Resets both counters and arms Update. Only nSumExp drives the visible count.
    /// </summary>
    private void StartShowJingHuaCount(long nSum, long nSumExp)
    {
        m_jingHuaSum = nSum;
        m_ExpCouter = 0;
        m_ExpSum = nSumExp;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }

    private void StartShowFuWenIcon()
    {
        CheckLastBossLevel();
    }

    /// <summary>
    /// StartShowFuWenIcon and CheckLastBossLevel only hand control to ShowBtns. The last-stage flag
    /// is read there, not here.
    /// </summary>
    private void CheckLastBossLevel()
    {
        AddAndProcessCoroutine(ShowBtns());
    }

    /// <summary>
    /// 通关飞字动画结束
    /// </summary>
    private void TongGuanTweenFinish()
    {
        AddAndProcessCoroutine(ShowBtns());
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    /// <returns></returns>
    private IEnumerator ShowBtns()
    {
        // Both the countdown start and the button choice wait the 0.3 seconds.
        yield return new WaitForSeconds(0.30f);
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
        if (m_bIsLastBossLevel)
        {
            m_exitBtn.SetActive(true);
            m_continueBtn.SetActive(false);
        }

        else
        {
            m_exitBtn.SetActive(false);
            m_continueBtn.SetActive(true);
        }
    }

    /// <summary>
    /// Computes the next stage's base id from the stored highest cleared id for the attack or
    /// defence track. A stored 0 gives 1, which becomes 101001 or 201001. The result is capped at
    /// the Param of config row 2400 or 2401. An id whose last three digits pass 9 rolls to stage 1
    /// of the next thousand: a clear of 101009 gives 101010, then 102001. Returns -1 if the config
    /// row is missing or the type is neither.
    /// </summary>
    public int GetNextJuLingCSbaseId(EJuLingCsType vType)
    {
        int JuLingCSbaseId = -1;
        if (vType == EJuLingCsType.EJCCST_ATTACK)
        {
            JuLingCSbaseId = GameManager.gameManager.MissionManager.Missions.
                GetMissionDataById(EMissionDataId.EMDT_JULING_ATT_TOPLEVEL) + 1;
            if (JuLingCSbaseId == 1)
            {
                JuLingCSbaseId = 101001;
            }
            Tab_ClientConfig vData = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2400);
            if (vData == null)
            {
                return -1;
            }
            if (JuLingCSbaseId >= vData.Param)
            {
                JuLingCSbaseId = vData.Param;
            }
            if (JuLingCSbaseId % 1000 > 9)
            {
                JuLingCSbaseId = (JuLingCSbaseId / 1000 + 1) * 1000 + 1;
            }
        }
        else if (vType == EJuLingCsType.EJCCST_DEF)
        {
            JuLingCSbaseId = GameManager.gameManager.MissionManager.Missions.
                    GetMissionDataById(EMissionDataId.EMDT_JULING_DEF_TOPLEVEL) + 1;
            if (JuLingCSbaseId == 1)
            {
                JuLingCSbaseId = 201001;
            }
            Tab_ClientConfig vData = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2401);
            if (vData == null)
            {
                return -1;
            }
            if (JuLingCSbaseId >= vData.Param)
            {
                JuLingCSbaseId = vData.Param;
            }
            if (JuLingCSbaseId % 1000 > 9)
            {
                JuLingCSbaseId = (JuLingCSbaseId / 1000 + 1) * 1000 + 1;
            }
        }

        return JuLingCSbaseId;
    }

    /// <summary>
    /// 退出副本
    /// </summary>
    public void ReturnBtnOnClick()
    {
        // Reached from CountDownEnd when the last-stage flag is set. The exit button itself is
        // wired to ExitBtnOnCilck.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1);
        Singleton<ObjManager>.Instance.MainPlayer.QuitCopyScene();
        ClosePanel();
    }
    /// <summary>
    /// 继续挑战
    /// </summary>
    public void ContinueChallengeBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1);
        //判断过关了，开始下一关
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJuLingChallenge vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJuLingChallenge();
        // Sends the type stored by Init, which is -1 until Init sets it.
        vMsg.JuLingType = JuLingType;
        vMsg.IsFreeChallenge = true;

        NetworkSystem.Instance.SendMessage(vMsg);
        ClosePanel();
        CEventManager.Instance.FireEvent(EEventType.CSEndJingHua);
    }

    private void ClosePanel()
    {
        // Nothing closes if Init never set the parent.
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }

    /// <summary>
    /// 离开当前场景
    /// </summary>
    public void ExitBtnOnCilck()
    {
        // Stops the named timer before leaving. Unlike ReturnBtnOnClick, it plays no sound.
        RemoveTimer("UpdateTime_Story");
        Singleton<ObjManager>.Instance.MainPlayer.QuitCopyScene();
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        // A prefix string, the seconds and a closing parenthesis form the text, e.g. prefix + 5 +
        // ")". It goes to the label of whichever button ShowBtns made visible.
        StringBuilder build = new StringBuilder();
        if (m_bIsLastBossLevel)
        {
            build.Append(StrDictionary.GetClientDictionaryString("#{1669269}")).Append(counter).Append(")");//退出(秒)
        }
        else
        {
            build.Append(StrDictionary.GetClientDictionaryString("#{1669270}")).Append(counter).Append(")");//前进(秒)
        }

        if (m_bIsLastBossLevel)
        {
            m_returnBtnLabel.text = build.ToString();
        }
        else
        {
            m_continueBtnLabel.text = build.ToString();
        }
        build = null;
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public override void CountDownEnd()
    {
        // Uses the same flag as ShowBtns, so the automatic action matches the visible button.
        if (m_bIsLastBossLevel)
        {
            ReturnBtnOnClick();
            return;
        }
        ContinueChallengeBtnOnClick();
    }
}
