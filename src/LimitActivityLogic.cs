/*
 * Drives a limited-time activity banner. InitLimitActivityOpen loads the activity row and resets
 * the sub-views. It then either shows the running view at once or arms a countdown whose start
 * time GetTriggerTime derives from the activity's open time. Update checks the server clock once
 * per second; at the trigger it shows the banner, and TriggerActivity counts down to the running
 * view. Banner visibility is reported through MainChatChangeBtnOpt events, and ClosePanel flies
 * the banner toward another UI's button with tweens, after which ResetEffect hides it; the open,
 * timeout and chat-button events are subscribed only while this root is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using GlobeDefine = Games.GlobeDefine;

public class LimitActivityLogic : ComponentBase
{
    GameObject m_ActivityObj = null;
    GameObject m_PreviewObj = null;
    GameObject m_DoingObj = null;
    GameObject m_CountDonwTime = null;
    GameObject m_GoBtn = null;
    GameObject m_TweenRoot = null;
    GameObject m_EffectRoot1 = null;
    GameObject m_EffectRoot2 = null;
    GameObject m_Effect2 = null;
    TweenPosition m_TweenPosition = null;
    TweenScale m_TweenScale = null;
    UILabel m_TimeLimitl = null;
    UITexture m_ActivityTex = null;

    /// <summary>
    /// While true, Update polls the server clock; it is set when a row with a countdown is opened
    /// and cleared when the count reaches zero or another activity opens.
    /// </summary>
    bool m_bIsCountDown = false;
    /// <summary>
    /// Last server-clock second already processed, so Update does its work once per second rather
    /// than once per frame; -1 forces the first check through.
    /// </summary>
    int m_nLastSecond = -1;
    /// <summary>
    /// Time of day packed as hour*10000 + minute*100 + second at which the countdown starts; -1
    /// when no open time was found.
    /// </summary>
    int m_nTriggerTime = -1;
    /// <summary>
    /// Seconds left before the preview switches to the running view; any negative value means no
    /// countdown is ticking.
    /// </summary>
    int m_nCountDownTime = -1;

    /// <summary>
    /// Row of the activity currently shown; null until the first successful InitLimitActivityOpen.
    /// </summary>
    Tab_LimitActivityBroadcast m_Data = null;

    private void InitAttr()
    {
        m_nLastSecond = -1;
        m_nTriggerTime = -1;
        m_nCountDownTime = -1;
    }

    /// <summary>
    /// Binds fields to fixed AttributeList slots, so the prefab's slot order must match these
    /// indexes; the GameObject list needs at least 23 entries because slot 22 is read.
    /// </summary>
    private void InitInspector()
    {
        AttributeList tempAttrList = this.GetAttrList();
        List<GameObject> tempObj = tempAttrList.m_lstGameObj;
        List<UIButton> tempuIBtn = tempAttrList.m_lstUIButton;
        List<UILabel> tempLabel = tempAttrList.m_lstLabel;
        List<UITexture> tempTex = tempAttrList.m_lstTexture;

        m_ActivityObj = tempObj[14];
        m_PreviewObj = tempObj[15];
        m_DoingObj = tempObj[16];
        m_CountDonwTime = tempObj[17];
        m_GoBtn = tempObj[18];
        m_TweenRoot = tempObj[19];
        m_EffectRoot1 = tempObj[20];
        m_EffectRoot2 = tempObj[21];
        m_Effect2 = tempObj[22];

        m_TweenPosition = tempObj[19].GetComponent<TweenPosition>();
        m_TweenScale = tempObj[19].GetComponent<TweenScale>();

        m_TimeLimitl = tempLabel[0];

        m_ActivityTex = tempTex[0];

        // Clearing first keeps repeated calls from stacking handlers; buttons 0 and 1 both lead to
        // GoBtnOnClick and button 2 leads to ClosePanel.
        tempuIBtn[0].onClick.Clear();
        tempuIBtn[1].onClick.Clear();
        tempuIBtn[2].onClick.Clear();
        tempuIBtn[0].onClick.Add(new EventDelegate(GoBtnOnClick));
        tempuIBtn[1].onClick.Add(new EventDelegate(GoBtnOnClick));
        tempuIBtn[2].onClick.Add(new EventDelegate(ClosePanel));

        // When the scale tween started by ClosePanel finishes, ResetEffect hides the panel and
        // rewinds both tweens.
        m_TweenScale.onFinished.Clear();
        m_TweenScale.onFinished.Add(new EventDelegate(ResetEffect));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        // Registers the activity events at once with this root's own name, the same path an
        // On_Enable for this object takes; later On_Enable and On_Disable events add or drop them
        // again.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.On_Enable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.On_Disable, HandleOnDisable);
    }

    public override void Update()
    {
        if (m_bIsCountDown)
        {
            DateTime time = TimeCheckHelp.GetCurServerDateTime();
            if (m_nLastSecond != time.Second)
            {
                m_nLastSecond = time.Second;
                // Packs the current time the same way as m_nTriggerTime, so 14:05:09 becomes
                // 140509, and asks TimeCheckHelp whether it matches the trigger.
                if (TimeCheckHelp.IsTrigger_LimitActivity(time.Hour*10000 + time.Minute*100 + time.Second, m_nTriggerTime))
                {
                    // On trigger the countdown restarts from the table value; the chat button is
                    // opened only if the panel was hidden, so that check must come before
                    // SetActive.
                    m_nCountDownTime = m_Data.CountDownTime;
                    if (!m_ActivityObj.activeSelf)
                    {
                        CEventManager.Instance.FireEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, true, GlobeDefine.EMainChatBtnOpt.EMCBO_AcitivityBtn);
                    }
                        
                    m_ActivityObj.SetActive(true);

                    CEventManager.Instance.FireEvent<int>(EEventType.Activity_AddHistoryActivity, m_Data.ID);
                }
                // Runs on every new second whether or not the trigger matched; it does nothing
                // while m_nCountDownTime is negative.
                TriggerActivity();  
            }
        }
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.LIMITACTIVITYUI_Open, InitLimitActivityOpen);
        CEventManager.Instance.RegisterEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, MainChatBtnOpt);
        CEventManager.Instance.RegisterEvent(EEventType.LIMITACTIVITYUI_TimeOut, LimitActivityTimeOutReset);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.LIMITACTIVITYUI_Open, InitLimitActivityOpen);
        CEventManager.Instance.UnRegisterEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, MainChatBtnOpt);
        CEventManager.Instance.UnRegisterEvent(EEventType.LIMITACTIVITYUI_TimeOut, LimitActivityTimeOutReset);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.On_Enable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.On_Disable, HandleOnDisable);
    }

    /// <summary>
    /// Only the notice button matters: opening it lifts the panel 120 units and closing it lowers
    /// it again, so the position returns only if opens and closes come in pairs.
    /// </summary>
    void MainChatBtnOpt(bool bIsOpen, GlobeDefine.EMainChatBtnOpt eType)
    {
       if(eType != GlobeDefine.EMainChatBtnOpt.EMCBO_NoticeBtn)
       {
           return;
       }
        if(bIsOpen)
        {
            m_ActivityObj.transform.localPosition += new Vector3(0,120,0);
        }
        else
        {
            m_ActivityObj.transform.localPosition -= new Vector3(0, 120 , 0);
        }
    }

    public void InitLimitActivityOpen(int nId)
    {
        // Stops any earlier countdown before the early returns, so a rejected scene or a missing
        // row leaves nothing ticking.
        m_bIsCountDown = false;
        m_nCountDownTime = -1;
        if (GameManager.gameManager.RunningScene == 55) //帮派场景不出限时活动
        {
            return;
        }
        Tab_LimitActivityBroadcast tempData = DataInstance<Tab_LimitActivityBroadcast>.Instance.GetDataById(nId);
        if(null == tempData)
        {
            return;
        }
        // A panel already on screen is hidden and its chat button closed first, so the later open
        // event starts from a hidden state.
        if(m_ActivityObj.activeSelf)
        {
            m_ActivityObj.SetActive(false);
            CEventManager.Instance.FireEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, false, GlobeDefine.EMainChatBtnOpt.EMCBO_AcitivityBtn);
        }
        m_Data = tempData;
        m_PreviewObj.SetActive(false);
        m_DoingObj.SetActive(false);
        m_CountDonwTime.SetActive(false);
        m_GoBtn.SetActive(false);

        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/LimitActivity/"+ m_Data.ActivityIcon, m_ActivityTex));

        // CountDownTime -1 shows the running view at once; any other value arms a countdown in
        // preview state, and the panel stays hidden until Update hits the trigger time.
        if(-1 != m_Data.CountDownTime)
        {
            m_PreviewObj.SetActive(true);
            m_CountDonwTime.SetActive(true);
            m_nTriggerTime = GetTriggerTime();
            m_bIsCountDown = true;
            InitEffect();
        }
        else
        {
            if (!m_ActivityObj.activeSelf)
            {
                CEventManager.Instance.FireEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, true, GlobeDefine.EMainChatBtnOpt.EMCBO_AcitivityBtn);
            }
           
            m_ActivityObj.SetActive(true);
            m_DoingObj.SetActive(true);
            m_GoBtn.SetActive(true);
            InitEffect();
        }
    }

    /// <summary>
    /// Spawns the shared effect under m_EffectRoot1 on every call, but adds the m_Effect2 copy to
    /// m_EffectRoot2 only while that root has no children.
    /// </summary>
    void InitEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zjm_huodong_01",m_EffectRoot1, 0, "BG_ui_zjm_huodong_01", 5000);
        if (m_EffectRoot2.transform.childCount == 0)
        {
            NGUITools.AddChild(m_EffectRoot2, m_Effect2, true);
        }
    }

    /// <summary>
    /// Advances the countdown one second. With the panel visible it shows "00:SS" (7 gives "00:07",
    /// 15 gives "00:15") and at zero switches to the running view. With it hidden the count still
    /// ticks and at zero reopens the panel in the running view. The last decrement leaves -1, so
    /// later calls return early.
    /// </summary>
    void TriggerActivity()
    {
        if (m_ActivityObj.activeSelf)
        {
            if (m_nCountDownTime < 0)
            {
                return;
            }
            m_TimeLimitl.text = "00:" + (m_nCountDownTime > 9 ? m_nCountDownTime.ToString() : "0" + m_nCountDownTime);
            if (0 == m_nCountDownTime)
            {
                m_bIsCountDown = false;
                m_PreviewObj.SetActive(false);
                m_DoingObj.SetActive(true);
                m_CountDonwTime.SetActive(false);
                m_GoBtn.SetActive(true);
            }
            m_nCountDownTime--;
        }
        else
        {
            if (m_nCountDownTime >= 0)
            {
                if (0 == m_nCountDownTime)
                {
                    if (!m_ActivityObj.activeSelf)
                    {
                        CEventManager.Instance.FireEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, true, GlobeDefine.EMainChatBtnOpt.EMCBO_AcitivityBtn);
                    }
                    
                    m_bIsCountDown = false;
                    m_ActivityObj.SetActive(true);
                    m_PreviewObj.SetActive(false);
                    m_DoingObj.SetActive(true);
                    m_CountDonwTime.SetActive(false);
                    m_GoBtn.SetActive(true);
                }
                m_nCountDownTime--;
            }
            
        }
    }

    /// <summary>
    /// Returns the countdown start as a packed time of day. Only the low four digits of the first
    /// OpenTimeList entry are used, read as HHMM on today's server date, then CountDownTime seconds
    /// are subtracted: 2030 with 60 gives 20:29:00, returned as 202900, and 0000 with 60 wraps to
    /// 235900 because the date is dropped. Returns -1 if the activity row is missing or its first
    /// open time is -1.
    /// </summary>
    public int GetTriggerTime()
    {
        Tab_ActivityBase activityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_Data.ActivityID);
        if(null != activityBase)
        {
            int num = activityBase.OpenTimeList[0];
            if(-1 != num)
            {
                num = num % 10000;
                DateTime dt = new DateTime(TimeCheckHelp.GetCurServerDateTime().Year,TimeCheckHelp.GetCurServerDateTime().Month,TimeCheckHelp.GetCurServerDateTime().Day,num/100,num%100,0);
                DateTime tdt = dt.AddSeconds(-m_Data.CountDownTime);
                return tdt.Hour * 10000 + tdt.Minute * 100 + tdt.Second;
            }
        }
        return -1;
    }

    /// <summary>
    /// Acts only when the panel is showing, hiding it and closing the chat button; the countdown
    /// fields are left as they are.
    /// </summary>
    public void LimitActivityTimeOutReset()
    {
        if (m_ActivityObj.activeSelf)
        {
            ResetEffect();
            CEventManager.Instance.FireEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, false, GlobeDefine.EMainChatBtnOpt.EMCBO_AcitivityBtn);
        }
    }

    /// <summary>
    /// Hides the panel and puts the tween root back at the origin with unit scale, rewinding both
    /// tweens so the next ClosePanel flight starts from the beginning.
    /// </summary>
    public void ResetEffect()
    {
        m_ActivityObj.SetActive(false);
        m_TweenRoot.transform.localPosition = Vector3.zero;
        m_TweenRoot.transform.localScale = new Vector3(1, 1, 1);
        m_TweenPosition.ResetToBeginning();
        m_TweenScale.ResetToBeginning();
    }

    void PlayEffect()
    {
        m_TweenPosition.PlayForward();
        m_TweenScale.PlayForward();
    }

    public void GoBtnOnClick()
    {
        // Effect and click sound come before the null check, so they play even when no activity
        // has been opened.
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zjm_huodong_01", m_EffectRoot1, 0, "BG_ui_zjm_huodong_01", 5000);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        if(null == m_Data)
        {
            return;
        }
        int sceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        if (sceneId == 600) //战斗场景
        {
            return;
        }
        if (ixlavo.hotfix.Utils.IsInKuaFuActivityScene(sceneId)) // 跨服活动触发的战斗场景
        {
            return;
        }

        // The two dedicated IDs below are handled only when the activity row exists; if it is
        // missing the ID falls through to the generic routing.
        Tab_ActivityBase tempData2 = DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_Data.ActivityID);
        if (null != tempData2)
        {
            // 家族试炼
            if (m_Data.ActivityID == 43)
            {
                // Builds an auto-path to the row's target NPC, bound to the player's guild scene
                // instance, with AutoPathCallBack as the callback.
                AutoSearchPoint temp = new AutoSearchPoint(tempData2.TargetNpcSceneID, tempData2.TargetNpcPosX, tempData2.TargetNpcPosZ, -1);
                temp.ChangeSenceType = 3;
                temp.ChangeBindId = GameManager.gameManager.PlayerDataPool.GuildSceneInstId;
                GameManager.gameManager.AutoSearch.BuildPath(temp, true, true, 2, AutoPathCallBack);
                return;
            }
            else if (m_Data.ActivityID == 1011)
            {
                UIManager.ShowUI(396, (bSync, vParam) =>
                {
                    CEventManager.Instance.FireEvent<int>(EEventType.BaiHuHaiXi_UpRefreshBtnState, 2);
                });
                return;
            }
        }

        // IDs in this list open a page only when GuildId is above zero, otherwise UI 98 opens with
        // GetAllGuildDataMsg; every other ID opens UI 142 and fires HighInstanceUI_BtnToggled with
        // its own ID.
        List<int> tempList = new List<int>();
        tempList.Add(23);
        tempList.Add(24);
        tempList.Add(28);
        tempList.Add(29);
        if (tempList.Contains(m_Data.ActivityID))
        {
            if(GameManager.gameManager.PlayerDataPool.GuildId > 0)
            {
                if (m_Data.ActivityID == 29)//封地战，特殊处理(高级副本OpenPage、RefreshBtnState时序不同)
                {                  
                    UIManager.ShowUI(100, (bSynv, vParam) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.DareWarUI_Open, 3);
                        CEventManager.Instance.FireEvent(EEventType.DareWarUI_RefreshWorldApply);
                    });
                }
                else
                {
                    UIManager.ShowUI(142, (bSynv, vParam) =>
                    {
                        CEventManager.Instance.FireEvent<int>(EEventType.HighInstanceUI_BtnToggled, m_Data.ActivityID);
                    });
                }
            }
            else
            {
                UIManager.ShowUI(98, GameManager.gameManager.GuildManager.GetAllGuildDataMsg);
            }
        }
        else
        {
            UIManager.ShowUI(142, (bSynv, vParam) =>
            {
                CEventManager.Instance.FireEvent<int>(EEventType.HighInstanceUI_BtnToggled, m_Data.ActivityID);
            });
        }
    }

    /// <summary>
    /// Flies the panel toward a button in another UI and closes the chat button. The target is
    /// UIName plus Path plus BtnName; if that transform is missing an error is logged and
    /// LimitActivityTimeOutReset hides the panel at once. If the row or the UI is missing, no tween
    /// plays but the chat button is still closed.
    /// </summary>
    public void ClosePanel()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zjm_huodong_01", m_EffectRoot1, 0, "BG_ui_zjm_huodong_01", 5000);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        Tab_ActivityBase tempData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_Data.ActivityID);
        if (null != tempData)
        {
            GameObject obj = UIManager.GetUIByName(m_Data.UIName);
            if (null != obj)
            {
                Transform tempTrans = obj.transform.Find(m_Data.Path + "/" + tempData.BtnName);
                if(null == tempTrans)
                {
                    Debug.LogError("表 Tab_LimitActivityBroadcast ID 为 " + m_Data.ID + "飞行目标 " + m_Data.UIName + "/" + m_Data.Path + " 路径配置错误!");
                    LimitActivityTimeOutReset();
                    return;
                }
                // Maps the tween root's local position through the target button's transform to a
                // world point and back into the tween root's local space, giving the tween's end
                // point.
                Vector3 pos1 = tempTrans.gameObject.transform.TransformPoint(m_TweenRoot.transform.localPosition);
                Vector3 pos2 = m_TweenRoot.transform.InverseTransformPoint(pos1);
                m_TweenPosition.to = pos2;
                PlayEffect();
            }
        }
        CEventManager.Instance.FireEvent<bool, GlobeDefine.EMainChatBtnOpt>(EEventType.MainChatChangeBtnOpt, false, GlobeDefine.EMainChatBtnOpt.EMCBO_AcitivityBtn);
    }

    /// <summary>
    /// Passed to BuildPath for ID 43; when invoked it puts the main player into auto combat and
    /// ignores its arguments.
    /// </summary>
    void AutoPathCallBack(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }
}
