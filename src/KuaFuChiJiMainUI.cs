/*
 * Drives the in-match HUD for a cross-server battle mode. On enable it caches widgets from the
 * component's attribute list and starts three one-second timers that redraw the stage countdown,
 * the RuMo countdown and a centre tip banner. Game events feed it: player-list updates rebuild the
 * per-row alive counts and markers, a RuMo event restarts the RuMo bar, a tips event queues banner
 * text, and a close event hands off to the end screen. HandleOnEnable must run first, because it
 * assigns the widget fields that every timer and handler reads. HandleOnDisable undoes the
 * registrations and timers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Show and hide events carry an object name, and IsEqualObjName filters them so only calls naming
/// this component's root go further.
/// </summary>
public class KuaFuChiJiMainUI : ComponentBase
{
    //主界面
    private GameObject m_MainUI;

    //所有玩家图片
    private GameObject m_SpriteList;

    //所有玩家的名字label
    private GameObject m_LabelList;

    //开始的提示
    private GameObject m_StartSprite;

    //自己的杀敌数量
    private UILabel m_KillNum;

    //每行的界面
    private GameObject m_RankPanel;

    //顶部地图的界面
    private GameObject m_MapPanel;

    //如魔的信息界面
    private GameObject m_RuMoTimeLabel;

    //普通玩家的信息界面
    private GameObject m_PuTongPlayerInfo;

    //左下角的叹号 说明按钮
    private GameObject m_ShuoMingBtn;

    //顶部显示地图按钮
    private GameObject m_MapBtn;

    //打开积分排行榜按钮
    private GameObject m_ShowRankBtn;

    //开始倒计时
    private int CountDownTime = 0;

    //倒计时
    private int DaoJiShiTime = 0;

    //如魔时间
    private int RuMoTime = 0;

    //整个时间
    private const int nAllTime = 90;

    /// <summary>
    /// These hold the pending banner text id and its two possible arguments. ShowTips sets them and
    /// CountDown_2 reads them once per second.
    /// </summary>
    private string vStrId;

    private string vStrParam;

    private int nintParam;

    /// <summary>
    /// This is the number of ticks the centre banner stays up. CountDown_2 decrements it and hides
    /// the banner once it reaches zero.
    /// </summary>
    private int CountDownIndex = 0;

    //显示地图中说明气泡
    private bool bShowQiPao = false;
    /// <summary>
    /// This is the number of ticks the map bubble inside the main UI stays shown once ShowQiPao is
    /// running. HandleOnEnable sets it to 5, and it is reset nowhere else.
    /// </summary>
    private int nShowQiPaoTime = 0;

    /// <summary>
    /// This field is set to true in HandleOnEnable. In CloseChiJiUi a parameter with the same name
    /// hides it.
    /// </summary>
    private bool bFlag = false;

    public override void Awake()
    {
        // Runs the enable path at once with the root's own name, so the name check passes. It then
        // subscribes, so later show and hide events can re-run or undo that path.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIKuaFuChiJiMainUIShow, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIKuaFuChiJiMainUIHide, HandleOnDisable);
    }

    private void InitInspector()
    {
        // Widgets are taken by fixed index, so the prefab's list order must match these indices.
        // Index 6 is not read, and a list with fewer than 12 entries throws here.
        List<GameObject> objs = GetAttrList().m_lstGameObj;

        m_MainUI = objs[0];
        m_SpriteList = objs[1];
        m_LabelList = objs[2];
        m_StartSprite = objs[3];
        m_KillNum = objs[4].GetComponent<UILabel>();
        m_RankPanel = objs[5];
        m_RuMoTimeLabel = objs[7];
        m_PuTongPlayerInfo = objs[8];
        m_ShuoMingBtn = objs[9];
        m_MapBtn = objs[10];
        m_ShowRankBtn = objs[11];

        // Assigning onClick with = replaces the previous delegate, so re-running InitInspector on
        // every enable does not stack click handlers.
        UIEventListener.Get(m_ShuoMingBtn).onClick = OnClickHelp;
        UIEventListener.Get(m_MapBtn).onClick = OnClickShowMap;
        UIEventListener.Get(m_ShowRankBtn).onClick = OnClickOpenRankUI;

        m_StartSprite.gameObject.SetActive(false);
        m_MainUI.gameObject.SetActive(false);
    }

    //完善供所有玩家显示的界面信息
    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }

        // Clears any countdown left over from an earlier session before the timers restart.
        CountDownTime = 0;
        CountDownIndex = 0;

        InitInspector();
        bFlag = true;

        m_MainUI.SetActive(false);
        m_StartSprite.SetActive(false);
        m_MainUI.transform.parent.Find("DaoJiShi").gameObject.SetActive(false);
        m_RuMoTimeLabel.SetActive(false);
        m_PuTongPlayerInfo.SetActive(false);

        // Each timer is created under the same name later passed to RemoveTimer, so these strings
        // must stay in sync with HandleOnDisable.
        CreateAndAddTimer(0, 1, -1, false, "UpdateRuMoTime", UpdateRuMoTime);
        CreateAndAddTimer(0, 1, -1, false, "DaoJiShiUpdate", DaoJiShiUpdate);
        CreateAndAddTimer(0, 1, -1, false, "CountDown_2", CountDown_2);

        //显示地图时说明
        bShowQiPao = true;
        nShowQiPaoTime = 5;

        m_MainUI.transform.Find("Label_3Info/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663311}");
        // The bubble background is sized to the label width plus 30. The text is set on the line
        // before, so the width measured here belongs to the new string.
        m_MainUI.transform.Find("Label_3Info/Sprite").GetComponent<UIWidget>().width = m_MainUI.transform.Find("Label_3Info/Label").GetComponent<UILabel>().width + 30;
        //顶部如魔说明
        m_RuMoTimeLabel.transform.Find("RuMoPlayerDic").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663209}");
        m_RuMoTimeLabel.transform.Find("ValueBg/ValueLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663208}");
        m_RuMoTimeLabel.transform.Find("TongYongLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663306}");

        //顶部普通玩家说明
        m_PuTongPlayerInfo.transform.Find("PuTongPlayerDic").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663305}");
        m_PuTongPlayerInfo.transform.Find("TongYongLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663306}");
        // The RuMo count starts at 1 until UpdatePanel recounts it from the player list.
        m_PuTongPlayerInfo.transform.Find("RuMoNumLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663307}", 1);


        
        // Gameplay handlers are registered here rather than in Awake, so they are live only
        // between enable and disable. Each has a matching UnRegisterEvent with the same generic
        // signature.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateChiJiPlayerInfo, UpdatePanel);
        CEventManager.Instance.RegisterEvent<long>(EEventType.ChiJiStageDaoJiShi, DaoJiShi);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateChiJiRuMoInfo, UpdateRuMoInfo);
        CEventManager.Instance.RegisterEvent<int, int, int, long, bool>(EEventType.CloseChiJiUI, CloseChiJiUi);
        CEventManager.Instance.RegisterEvent<string, string, int>(EEventType.ChiJiShowTips, ShowTips);

        // Queues the opening tip with an empty string parameter and -1, so CountDown_2 shows the
        // plain form of the string for five ticks.
        ShowTips("#{1663181}", "", -1);
    }

    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateChiJiPlayerInfo, UpdatePanel);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.ChiJiStageDaoJiShi, DaoJiShi);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateChiJiRuMoInfo, UpdateRuMoInfo);
        CEventManager.Instance.UnRegisterEvent<int, int, int, long, bool>(EEventType.CloseChiJiUI, CloseChiJiUi);
        CEventManager.Instance.UnRegisterEvent<string, string, int>(EEventType.ChiJiShowTips, ShowTips);

        // Timers are removed by the names they were created under. "CountDown" exists only after
        // StartDown, and "ShowQiPao" exists only after QiPao.
        RemoveTimer("CountDown");
        RemoveTimer("UpdateRuMoTime");
        RemoveTimer("DaoJiShiUpdate");
        RemoveTimer("CountDown_2");
        RemoveTimer("ShowQiPao");
        UIManager.CloseUI(UIInfo.KuaFuMyRankUI, true);
        m_MainUI.transform.parent.Find("DaoJiShi/Label_3Info").gameObject.SetActive(false);

        // Clears the shared player-pool flag when the HUD shuts down.
        GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu = false;
    }

    public override void Dispose()
    {
        // Runs the same teardown as a hide event, then drops the show and hide subscriptions made
        // in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIKuaFuChiJiMainUIShow, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIKuaFuChiJiMainUIHide, HandleOnDisable);
    }

    public override void Update()
    {
        ShowShuoMingAnim();
    }

    //说明动画
    private void ShowShuoMingAnim()
    {
        //如果动画是停止状态，重启动
        if (!m_MainUI.transform.parent.Find("DaoJiShi").Find("Sprite").GetComponent<Animator>().isActiveAndEnabled)
        {
            // Turns the countdown sprite's Animator back on whenever it has become inactive. The
            // Find and GetComponent lookups run on every frame.
            m_MainUI.transform.parent.Find("DaoJiShi").Find("Sprite").GetComponent<Animator>().enabled = true;
        }
    }

    /// <summary>
    /// Waits three seconds, then performs the same handoff steps as the immediate branch of
    /// CloseChiJiUi.
    /// </summary>
    private IEnumerator WaitShowUI(int nStage, int nRank, int nKillNum, long GameStartTime)
    {
        yield return new WaitForSeconds(3f);

        UIManager.CloseUI(UIInfo.ChiJiMapUI, true);
        UIManager.CloseUI(UIInfo.KuaFuAllRankUI, true);
        m_MainUI.transform.parent.gameObject.SetActive(false);
        // Once the end UI has loaded, the callback fires UpdateChiJiJieSuan with stage, start
        // time, kills, total list count and rank. The list count is read when the callback runs,
        // not when the close event arrived.
        UIManager.ShowUI(UIInfo.KuaFuChiJiEndUI, (bSuccess, param) => {
            CEventManager.Instance.FireEvent(EEventType.UpdateChiJiJieSuan, nStage, GameStartTime, nKillNum, GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count, nRank);
        });
    }

    public void CloseChiJiUi(int nStage, int nRank, int nKillNum, long GameStartTime, bool bFlag)
    {
        // Here bFlag is the event argument: true defers the handoff through a coroutine, and false
        // performs it at once.
        if (bFlag)
        {
            StartCoroutineManager.inst.ProcessFun(WaitShowUI(nStage, nRank, nKillNum, GameStartTime));
            return;
        }

        UIManager.CloseUI(UIInfo.ChiJiMapUI, true);
        UIManager.CloseUI(UIInfo.KuaFuAllRankUI, true);
        // Hiding the parent hides the whole HUD, including the DaoJiShi countdown panel.
        m_MainUI.transform.parent.gameObject.SetActive(false);
        UIManager.ShowUI(UIInfo.KuaFuChiJiEndUI, (bSuccess, param) => {
            CEventManager.Instance.FireEvent(EEventType.UpdateChiJiJieSuan, nStage, GameStartTime, nKillNum, GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count, nRank);
        });
    }

    public void OnClickHelp(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // The help string stores line breaks as literal backslash-n pairs, and these are turned
        // into real newlines before display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{1663176}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{1663175}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 更新如魔时间
    /// </summary>
    public void UpdateRuMoInfo()
    {
        // The count starts at 89 rather than 90, so the first tick shows 01:29 with a progress of
        // 89/90.
        RuMoTime = nAllTime - 1;
        // The effect plays only when the panel was hidden. A repeated RuMo event therefore
        // restarts the countdown without replaying the effect.
        if (!m_RuMoTimeLabel.activeSelf)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chiji_mohua_01",
                                                                m_RankPanel,
                                                                0,
                                                                "",
                                                                5000,
                                                                null);
        }

        //显示信息
        m_RuMoTimeLabel.SetActive(true);
        m_PuTongPlayerInfo.SetActive(false);
    }

    private void UpdateRuMoTime(object o)
    {
        // RuMoTime starts at 0, so the first tick after enable draws 00:00 and moves it to -1.
        // From then on the timer stays idle until UpdateRuMoInfo resets it.
        if (RuMoTime <= -1)
        {
            return;
        }

        int nmin = RuMoTime / 60;
        int nsec = RuMoTime % 60;

        // A value of 50 to 59 seconds shows the first hint. A value of 1 to 20 shows the countdown
        // hint with nsec. Any other value, including a minute or more, hides it. Starting from 89,
        // the first hint appears at 59 and stays until 50.
        if (nmin == 0 && nsec >= 50)
        {
            m_RuMoTimeLabel.transform.Find("Info").gameObject.SetActive(true);
            m_RuMoTimeLabel.transform.Find("Info/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663312}");
            m_RuMoTimeLabel.transform.Find("Info/Sprite").GetComponent<UIWidget>().width = m_RuMoTimeLabel.transform.Find("Info/Label").GetComponent<UILabel>().width + 30;
        }
        else if (nmin == 0 && nsec <= 20 && nsec > 0)
        {
            //剩余20秒提示
            m_RuMoTimeLabel.transform.Find("Info").gameObject.SetActive(true);
            m_RuMoTimeLabel.transform.Find("Info/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663313}", nsec);
            m_RuMoTimeLabel.transform.Find("Info/Sprite").GetComponent<UIWidget>().width = m_RuMoTimeLabel.transform.Find("Info/Label").GetComponent<UILabel>().width + 30;
        }
        else
        {
            m_RuMoTimeLabel.transform.Find("Info").gameObject.SetActive(false);
        }

        m_RuMoTimeLabel.transform.Find("Label_2").GetComponent<UILabel>().text = nmin.ToString("00") + ":" + nsec.ToString("00");

        // Progress falls from 89/90 (about 0.99) to 0 on the last drawn tick.
        m_RuMoTimeLabel.transform.Find("ValueBg/Value").GetComponent<UIProgressBar>().value = RuMoTime*1f / nAllTime;
        RuMoTime--;
    }

    private void DaoJiShi(long nTime)
    {
        // Only reveals the countdown panel. The remaining time is read from ChiJiStageTime by
        // DaoJiShiUpdate.
        m_MainUI.transform.parent.Find("DaoJiShi").gameObject.SetActive(true);
    }

    private void DaoJiShiUpdate(object o)
    {
        // Once the stage end time has passed, the label is pinned at 00:00 and the rest of the
        // tick is skipped, including every stage prompt below.
        if (GameManager.gameManager.PlayerDataPool.ChiJiStageTime <= ServerTimeHelper.CurServerTime)
        {
            m_MainUI.transform.parent.Find("DaoJiShi/Label_2").GetComponent<UILabel>().text = "00:00";
            DaoJiShiTime--;
            return;
        }

        // The difference is divided by 1000 to get seconds. For example, 125000 gives 2 minutes
        // and 5 seconds. The long is cast to int before dividing.
        int nmin = (int)(GameManager.gameManager.PlayerDataPool.ChiJiStageTime - ServerTimeHelper.CurServerTime) / 60 / 1000;
        int nsec = (int)(GameManager.gameManager.PlayerDataPool.ChiJiStageTime - ServerTimeHelper.CurServerTime) / 1000 % 60;
        // If either round id equals 999999, the time text is hidden and a fixed caption is shown.
        // Otherwise the caption id is 1663202 plus the stage id, so stage 1 reads "#{1663203}".
        if (GameManager.gameManager.PlayerDataPool.ChiJiNextQuanId == 999999 || GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId == 999999)
        {
            m_MainUI.transform.parent.Find("DaoJiShi/Label_2").gameObject.SetActive(false);
            m_MainUI.transform.parent.Find("DaoJiShi/Label_1").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663211}");
        }
        else
        {
            m_MainUI.transform.parent.Find("DaoJiShi/Label_2").gameObject.SetActive(true);
            m_MainUI.transform.parent.Find("DaoJiShi/Label_1").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + (1663202 + GameManager.gameManager.PlayerDataPool.ChiJiStageId) + "}");
        }

        //开始前5秒倒计时
        if (nmin == 0 && nsec == 5 && GameManager.gameManager.PlayerDataPool.ChiJiStageId == 0)
        {
            // In stage 0, the tick that shows five seconds left starts the large start countdown.
            StartDown(5);
        }

        //缩小前5秒倒计时
        if (nmin == 0 && nsec == 5 && GameManager.gameManager.PlayerDataPool.ChiJiStageId == 1)
        {
            ShowTips("#{1663185}", "", 5);
        }

        //结束前20秒提示
        if (nmin == 0 && nsec == 20)
        {
            // Re-arms the bubble at the 20-second mark in any stage, even after OnClickShowMap
            // cleared it.
            bShowQiPao = true;
        }

        // In stage 2 the bubble and the first child of Map show from 20 seconds down while the
        // flag holds. Opening the map clears the flag, which hides both on the next tick.
        if (nmin == 0 && nsec <= 20 && GameManager.gameManager.PlayerDataPool.ChiJiStageId == 2 && bShowQiPao)
        {
            m_MainUI.transform.parent.Find("DaoJiShi/Label_3Info").gameObject.SetActive(true);
            m_MainUI.transform.parent.Find("DaoJiShi/Label_3Info/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663186}", nsec);
            m_MainUI.transform.parent.Find("DaoJiShi/Label_3Info/Sprite").GetComponent<UIWidget>().width = m_MainUI.transform.parent.Find("DaoJiShi/Label_3Info/Label").GetComponent<UILabel>().width + 30;
            m_MainUI.transform.parent.Find("DaoJiShi/Map").GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            m_MainUI.transform.parent.Find("DaoJiShi/Label_3Info").gameObject.SetActive(false);
            m_MainUI.transform.parent.Find("DaoJiShi/Map").GetChild(0).gameObject.SetActive(false);
        }

        //缩小完成显示图标
        if (GameManager.gameManager.PlayerDataPool.ChiJiStageId == 1 && nmin == 0 && nsec == 0)
        {
            // When stage 1 reaches 00:00, the main-UI bubble starts and stays for nShowQiPaoTime
            // ticks.
            QiPao();
        }

        if (GameManager.gameManager.PlayerDataPool.ChiJiStageId == 0)
        {
            m_MainUI.transform.parent.Find("DaoJiShi").Find("Sprite").gameObject.SetActive(true);
        }
        else
        {
            m_MainUI.transform.parent.Find("DaoJiShi").Find("Sprite").gameObject.SetActive(false);
        }

        m_MainUI.transform.parent.Find("DaoJiShi/Label_2").GetComponent<UILabel>().text = nmin.ToString("00") + ":" + nsec.ToString("00");

        if (!m_MainUI.transform.parent.Find("DaoJiShi").gameObject.activeSelf)
        {
            m_MainUI.transform.parent.Find("DaoJiShi").gameObject.SetActive(true);
        }
    }

    private void QiPao()
    {
        CreateAndAddTimer(0, 1, -1, false, "ShowQiPao", ShowQiPao);
    }

    private void ShowQiPao(object o)
    {
        // Counts nShowQiPaoTime down from 5. After it reaches zero, every later tick hides the
        // bubble, because nothing here resets the count.
        if (nShowQiPaoTime <= 0)
        {
            m_MainUI.transform.Find("Label_3Info").gameObject.SetActive(false);
            RemoveTimer("CountDown");
            return;
        }

        m_MainUI.transform.Find("Label_3Info").gameObject.SetActive(true);
        nShowQiPaoTime--;
    }

    /// <summary>
    /// 开始倒计时
    /// </summary>
    private void StartDown(int nTime)
    {
        // Shares m_StartSprite with CountDown_2, and both can write its label on the same tick.
        CreateAndAddTimer(0, 1, -1, false, "CountDown", CountDown);

        CountDownIndex = nTime;
        CountDownTime = nTime;
        m_StartSprite.SetActive(true);
    }
    private void CountDown(object o)
    {
        // With nTime 5, the label shows 5, 4, 3, 2, 1 on successive ticks. The sixth tick hides
        // the banner and removes this timer.
        if (CountDownTime == 0)
        {
            m_StartSprite.SetActive(false);
            RemoveTimer("CountDown");
            return;
        }

        m_StartSprite.transform.Find("Sprite").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663205}", CountDownTime.ToString());
        CountDownTime--;
    }

    /// <summary>
    /// 倒数5秒后显示的数字
    /// </summary>
    private void ShowTips(string StrId, string StrParam, int intParam)
    {
        // Each call replaces any pending tip and gives it five ticks. An intParam of -1 means the
        // tip has no numeric argument.
        CountDownIndex = 5;
        vStrId = StrId;
        vStrParam = StrParam;
        nintParam = intParam;
    }

    private void CountDown_2(object o)
    {
        if (CountDownIndex <= 0)
        {
            m_StartSprite.SetActive(false);
            return;
        }
        // With no tip id, the five ticks pass without showing anything.
        if(string.IsNullOrEmpty(vStrId))
        {
            CountDownIndex--;
            return;
        }
        m_StartSprite.SetActive(true);
        // A non-empty string parameter wins over the int. An int parameter drops by one per tick,
        // so ShowTips(id, "", 5) shows 5, 4, 3, 2, 1 over its five ticks.
        if (!string.IsNullOrEmpty(vStrParam))
        {
            m_StartSprite.transform.Find("Sprite").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString(vStrId, vStrParam);
        }
        else if (nintParam != -1)
        {
            m_StartSprite.transform.Find("Sprite").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString(vStrId, nintParam.ToString());
            nintParam--;
        }
        else
        {
            m_StartSprite.transform.Find("Sprite").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString(vStrId);
        }

        CountDownIndex--;
    }

    private void InitPanel()
    {
        // Hierarchy rows and marker slots are numbered from 1. Every row's four markers are hidden
        // and its count reset to 0, so UpdatePanel can redraw from scratch.
        for (int i = 1; i <= MAXPLAYERNUM; i++)
        {
            for (int j = 1; j <= 4; j++)
            {
                m_MainUI.transform.Find("SpriteList/" + i + "/RuMoList/" + j).gameObject.SetActive(false);
            }
            m_LabelList.transform.Find(i.ToString()).GetComponent<UILabel>().text = "0";
        }
    }

    public void OnClickOpenRankUI(GameObject m_Go)
    {
        UIManager.ShowUI(UIInfo.KuaFuAllRankUI);
    }

    public void OnClickShowMap(GameObject m_Go)
    {
        bShowQiPao = false;
        UIManager.ShowUI(UIInfo.ChiJiMapUI);
    }

    /// <summary>
    /// 开始更新玩家人数
    /// </summary>
    private void UpdateRuMoPlayerNum(int Index)
    {
        m_PuTongPlayerInfo.transform.Find("RuMoNumLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663307}", Index);
    }

    private const int MAXPLAYERNUM = 6;
    /// <summary>
    /// Rebuilds the board from ChiJiPlayerList on every update. The list is read as up to six rows
    /// of five consecutive players.
    /// </summary>
    private void UpdatePanel()
    {
        // The plain-player panel opens only while the RuMo panel is hidden, and UpdateRuMoInfo
        // does the reverse.
        if (m_RuMoTimeLabel.activeSelf == false)
        {
            m_PuTongPlayerInfo.SetActive(true);
        }

        InitPanel();
        m_MainUI.SetActive(true);

        //如魔人数
        int nNum = 0;
        // Only players who are alive and RuMo count toward the number shown.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count; i++)
        {
            if (!GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie && GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsRuMo)
            {
                nNum++;
            }
        }
        UpdateRuMoPlayerNum(nNum);

        // The player at list index n belongs to row n / 5. For example, index 7 is entry j = 2 of
        // i = 1, which is drawn in hierarchy row "2".
        for (int i = 0; i < MAXPLAYERNUM; i++)
        {
            int nindexNum = 0;  //显示的是第几个
            //每个标签
            for (int j = 0; j < 5; j++)
            {
                //如果已经没有玩家了 跳出这次循环
                if ((i * 5 + j) >= GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count)
                {
                    // Ends this row once the list is used up. Later rows break at j = 0 and show
                    // 0.
                    break;
                }

                // Dead players get no marker and are not counted.
                if (!GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i * 5 + j].IsDie)//如果当前玩家还活着
                {
                    // The kill count updates only while the main player is in the list and alive.
                    if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i * 5 + j].PlayerGuid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
                    {
                        //设置杀敌数量
                        m_KillNum.text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i * 5 + j].KillNum.ToString();

                        if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i * 5 + j].IsRuMo)  //如果是boss
                        {
                            // Each marker takes the first inactive slot from 1 to 4. Since
                            // InitPanel hid all of them, marked players in a row fill the slots in
                            // list order, and a fifth marked player in a row finds no free slot.
                            for (int k = 1; k <= 4; k++)     //显示因为如果是boss 他上面显示4个如魔标签，当全部被抢光的时候，标签关掉，显示自己的标签（以后关掉的标签不再出现）
                            {
                                if (!m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).gameObject.activeSelf)
                                {
                                    m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).GetComponent<UISprite>().spriteName = "Chiji_Small_RuMo";
                                    m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            for (int k = 1; k <= 4; k++)     //显示因为如果是boss 他上面显示4个如魔标签，当全部被抢光的时候，标签关掉，显示自己的标签（以后关掉的标签不再出现）
                            {
                                if (!m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).gameObject.activeSelf)
                                {
                                    m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).GetComponent<UISprite>().spriteName = "Chiji_Self";
                                    m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).gameObject.SetActive(true);
                                    break;
                                }
                            }
                        }
                    }
                    else if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i * 5 + j].IsRuMo)
                    {
                        //显示boss的小标签
                        for (int k = 1; k <= 4; k++)
                        {
                            // Other RuMo players get the small RuMo marker, and the main player
                            // gets either that marker or the self marker.
                            if (!m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).gameObject.activeSelf)
                            {
                                m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).GetComponent<UISprite>().spriteName = "Chiji_Small_RuMo";
                                m_MainUI.transform.Find("SpriteList/" + (i + 1) + "/RuMoList/" + k).gameObject.SetActive(true);
                                break;
                            }
                        }
                    }

                    // Counts alive players in this row. For example, a row of five with two dead
                    // shows 3.
                    nindexNum++;
                }
            }
            m_LabelList.transform.Find((i + 1).ToString()).GetComponent<UILabel>().text = nindexNum.ToString();
        }

    }
}
