/*
 * Drives the death and revive panel: when it wakes it picks one revive layout from the running
 * scene and the player's level, fills its labels, and wires ten buttons. Update runs a 0.3-second
 * tick that counts elapsed time from the player's last death to server time and drives four
 * countdowns. Every revive button goes through SendReliveCommand, which sends a relive message
 * after a short delay. Closing happens through CloseRelifeUI, OnDestroy and the three power-up
 * buttons. The shared flag m_bIsShowMainUI decides whether destroying the panel brings the main
 * game UI back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using ixlavo.hotfix;
using Games.ImpactModle;

/// <summary>
/// Widget references are public fields, but Awake overwrites them by index from the attached
/// AttributeList. The order of those lists must match the indices used there.
/// </summary>
public class RelifeUILogic : ComponentBase
{
    public GameObject m_Novice;
    public UILabel m_NoviceDieDesc;
    public UILabel m_NoviceDescLabel;
    public UILabel m_NoviceCopySceneLabel;
    public GameObject m_Withdraw;
    public UISprite m_WithdrawSprite;
    public UILabel m_WithdrawTimeLabel;
    public UILabel m_WithdrawDescLabel;
    public GameObject m_Nirvana;
    public UISprite m_NirvanaSprite;
    public UILabel m_NirvanaCountLabel;
    public UILabel m_NirvanaDescLabel;
    public UILabel m_NirvanaBtnLabel;
    public UILabel m_CommonCopySceneLabel;
    public UILabel m_CommonDieDesc;
    public GameObject m_BossHome;
    public UILabel m_BossHomeDieLabel;
    public UILabel m_BossHomeTimeLabel;
    public GameObject m_GuildBattle;
    public UILabel m_GuildBattleDieLabel;
    public UILabel m_GuildBattleTimeLabel;
    public GameObject m_AutoRelive;
    public UILabel m_AutoReliveLabel;
    /// <summary>
    /// Seconds the withdraw, boss-home and guild-battle countdowns run from the death time. Awake
    /// resets it to 300, then replaces it with the scene's AutoReliveTime when the scene has a
    /// config row.
    /// </summary>
    [HideInInspector]
    public int m_TotalTime = 300;
    /// <summary>
    /// Number of free nirvana revives per day. When today's used count reaches it, the label
    /// switches from remaining/total to a price taken from Tab_RevivePrice row 2.
    /// </summary>
    [HideInInspector]
    public int m_TotalNirvanaCount = 3;
    /// <summary>
    /// Cleared by the three power-up buttons so that OnDestroy does not reopen the main game UI
    /// over the combat power UI they open.
    /// </summary>
    private bool m_bIsShowMainUI = true;
    /// <summary>
    /// 死亡时间刷新间隔
    /// </summary>
    private float m_fUpdateTime = 0f;
    public GameObject m_TiredDeath;
    public UILabel m_TiredDeathTimeLabel;
    public UILabel m_TiredDeathCostLabel;
    public GameObject m_AddPower;      //战斗力提升界面

    /// <summary>
    /// Becomes true once the copy-scene death count reaches the configured ReliveTimes. While true,
    /// Update stops refreshing the countdown labels and the nirvana cooldown.
    /// </summary>
    public bool m_CopySceneLimit = false;
    /// <summary>
    /// Price computed in Awake only when the free nirvana revives are used up. OnClickWithdrawBtn
    /// also shows it on the tired-death panel; otherwise it stays 0.
    /// </summary>
    private int cost;
    /// <summary>
    /// Needs at least 8 game objects, 17 labels, 2 sprites and 10 buttons in the attribute lists.
    /// Labels 0 and 1 map to m_NoviceDieDesc and m_NoviceDescLabel in that order.
    /// </summary>
    public override void Awake()
    {
        AttributeList tAtt = GetAttrList();
        m_Novice = tAtt.m_lstGameObj[0];
        m_Withdraw = tAtt.m_lstGameObj[1];
        m_Nirvana = tAtt.m_lstGameObj[2];
        m_BossHome = tAtt.m_lstGameObj[3];
        m_GuildBattle = tAtt.m_lstGameObj[4];
        m_AutoRelive = tAtt.m_lstGameObj[5];
        m_TiredDeath = tAtt.m_lstGameObj[6];
        m_AddPower = tAtt.m_lstGameObj[7];

        m_NoviceDescLabel = tAtt.m_lstLabel[1];
        m_NoviceDieDesc = tAtt.m_lstLabel[0];
        m_NoviceCopySceneLabel = tAtt.m_lstLabel[2];
        m_WithdrawTimeLabel = tAtt.m_lstLabel[3];
        m_WithdrawDescLabel = tAtt.m_lstLabel[4];
        m_NirvanaCountLabel = tAtt.m_lstLabel[5];
        m_NirvanaDescLabel = tAtt.m_lstLabel[6];
        m_NirvanaBtnLabel = tAtt.m_lstLabel[7];
        m_CommonCopySceneLabel = tAtt.m_lstLabel[8];
        m_CommonDieDesc = tAtt.m_lstLabel[9];
        m_BossHomeDieLabel = tAtt.m_lstLabel[10];
        m_BossHomeTimeLabel = tAtt.m_lstLabel[11];
        m_GuildBattleDieLabel = tAtt.m_lstLabel[12];
        m_GuildBattleTimeLabel = tAtt.m_lstLabel[13];
        m_AutoReliveLabel = tAtt.m_lstLabel[14];
        m_TiredDeathTimeLabel = tAtt.m_lstLabel[15];
        m_TiredDeathCostLabel = tAtt.m_lstLabel[16];

        m_WithdrawSprite = tAtt.m_lstSprite[0];
        m_NirvanaSprite = tAtt.m_lstSprite[1];

        m_bIsShowMainUI = true;
        m_NoviceCopySceneLabel.gameObject.SetActive(false);
        m_CommonCopySceneLabel.gameObject.SetActive(false);

        m_TotalTime = 300;
        m_TotalNirvanaCount = 3;
        m_CopySceneLimit = false;

        /// 副本限制
        m_CopySceneLimit = false;
        // Copy-scene limits are set up before the layout branches. A branch below may later hide
        // the copy-scene labels again or overwrite their text, as scene 101 does.
        Tab_SceneClass sceneMissionTime = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (sceneMissionTime != null)
        {
            m_TotalTime = sceneMissionTime.AutoReliveTime;
            if (sceneMissionTime.Type == 2)
            {
                Tab_CopySceneLimit tCopySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);
                if (tCopySceneLimit != null)
                {
                    m_NoviceCopySceneLabel.gameObject.SetActive(true);
                    m_CommonCopySceneLabel.gameObject.SetActive(true);
                    // ReliveTimes 0 shows a fixed text and a negative value clears both labels;
                    // neither case sets m_CopySceneLimit. A positive value shows "deaths/limit",
                    // for example 2/3.
                    if (tCopySceneLimit.ReliveTimes == 0)
                    {
                        m_NoviceCopySceneLabel.text = StrDictionary.GetClientDictionaryString("#{1662000}");
                        m_CommonCopySceneLabel.text = StrDictionary.GetClientDictionaryString("#{1662000}");
                    }
                    else if (tCopySceneLimit.ReliveTimes < 0)
                    {
                        m_NoviceCopySceneLabel.text = "";
                        m_CommonCopySceneLabel.text = "";
                    }
                    else
                    {
                        m_NoviceCopySceneLabel.text = StrDictionary.GetClientDictionaryString("#{1662001}")
                            + " : " + GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.MDI_COPYSCENE_DIECOUNT)
                            + "/" + tCopySceneLimit.ReliveTimes;
                        m_CommonCopySceneLabel.text = StrDictionary.GetClientDictionaryString("#{1662001}")
                            + " : " + GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.MDI_COPYSCENE_DIECOUNT)
                            + "/" + tCopySceneLimit.ReliveTimes;

                        // With a limit of 3, a third death (count 3 >= 3) freezes the countdowns
                        // in Update.
                        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_COPYSCENE_DIECOUNT) >= tCopySceneLimit.ReliveTimes)
                        {
                            m_CopySceneLimit = true;
                        }
                    }
                }
            }
        }

        // Branches are tested in order: scene 101, then scene 54 or a cross-server activity scene,
        // then boss home, then level under 60, then the default layout. A low-level player in one
        // of the earlier scenes therefore gets that scene's layout and not the novice panel.
        if (GameManager.gameManager.RunningScene == 101)
        {
            this.m_Withdraw.SetActive(true);
            this.m_Novice.SetActive(false);
            this.m_Nirvana.SetActive(true);
            this.m_BossHome.SetActive(false);
            this.m_GuildBattle.SetActive(false);
            this.m_CommonDieDesc.gameObject.SetActive(true);
            this.m_CommonCopySceneLabel.gameObject.SetActive(true);
            this.m_AutoRelive.SetActive(false);
            this.m_TiredDeath.SetActive(false);

            this.m_CommonDieDesc.text = StrDictionary.GetClientDictionaryString("#{1662002}", GameManager.gameManager.PlayerDataPool.KillerName);
            this.m_CommonCopySceneLabel.text = StrDictionary.GetClientDictionaryString("#{1662003}");

            int value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_COPYSCENE_TIMES);
            int times = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_COPYSCENE_NIRANA_TIMETAG);
            // The day tag stored with the count is checked against the daily refresh. If it is not
            // the current day, yesterday's count is treated as 0, so all free revives are
            // available again.
            int currentday = TimeCheckHelp.CheckRefreshTime(times, ERefreshType.ERT_DAY);
            if (times != currentday)
            {
                value = 0;
            }
            // Example: total 3 and value 1 show 2/3 remaining. Value 3 or more takes the price
            // path.
            if (value < m_TotalNirvanaCount)
            {
                this.m_NirvanaCountLabel.text = StrDictionary.GetClientDictionaryString("#{1662004}")
                    + (m_TotalNirvanaCount - value) + "/" + m_TotalNirvanaCount;
            }
            else
            {
                // The range list is scanned with value - 2 as the key. Take ranges [1,3,6] with
                // prices [10,20,40]. Value 5 gives key 3, which equals entry 1, so the price is
                // 20. Value 9 gives key 7, which is above the last entry, so the price is 40. A
                // key below the first entry matches nothing, and cost keeps its earlier value.
                Tab_RevivePrice tTabRevivePrice = DataInstance<Tab_RevivePrice>.Instance.GetDataById(2);
                for (int i = 0; i < tTabRevivePrice.PriceRangeList.Count; i++)
                {
                    if (((value - 2) == tTabRevivePrice.PriceRangeList[i]))
                    {
                        cost = tTabRevivePrice.PriceList[i];
                        break;
                    }
                    // A key above entry i matches only if i is the last entry or the key is below
                    // the next entry. This picks the bracket the key falls into.
                    if ((value - 2) > tTabRevivePrice.PriceRangeList[i] && (i + 1 >= tTabRevivePrice.PriceRangeList.Count || (value - 2) < tTabRevivePrice.PriceRangeList[i + 1]))
                    {
                        cost = tTabRevivePrice.PriceList[i];
                        break;
                    }
                }
                this.m_NirvanaCountLabel.text = StrDictionary.GetClientDictionaryString("#{1662005}") + cost + StrDictionary.GetClientDictionaryString("#{1662006}");
            }
            this.m_NirvanaBtnLabel.text = StrDictionary.GetClientDictionaryString("#{1662007}");
        }
        else if (GameManager.gameManager.RunningScene == 54 || Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
        {
            // Auto-relive layout: every other panel is hidden, and Update counts the auto-relive
            // label down from 7 seconds.
            this.m_Withdraw.SetActive(false);
            this.m_Novice.SetActive(false);
            this.m_Nirvana.SetActive(false);
            this.m_BossHome.SetActive(false);
            this.m_GuildBattle.SetActive(false);
            this.m_CommonDieDesc.gameObject.SetActive(false);
            this.m_CommonCopySceneLabel.gameObject.SetActive(false);
            this.m_AutoRelive.SetActive(true);
            this.m_TiredDeath.SetActive(false);
            this.m_AddPower.SetActive(false);
        }
        else if (GameDefineCopyScene.IsBossHomeScene(GameManager.gameManager.RunningScene))
        {
            // Boss-home layout shows the killer's name. Its countdown label is filled by Update
            // from m_TotalTime.
            this.m_Withdraw.SetActive(false);
            this.m_Novice.SetActive(false);
            this.m_Nirvana.SetActive(false);
            this.m_BossHome.SetActive(true);
            this.m_GuildBattle.SetActive(false);
            this.m_CommonDieDesc.gameObject.SetActive(false);
            this.m_CommonCopySceneLabel.gameObject.SetActive(false);
            this.m_AutoRelive.SetActive(false);
            this.m_TiredDeath.SetActive(false);

            this.m_BossHomeDieLabel.text = StrDictionary.GetClientDictionaryString("#{1662002}", GameManager.gameManager.PlayerDataPool.KillerName);
        }
        else if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < 60)
        {
            // Novice layout, reached only when no scene-specific branch above applied and the
            // player is below level 60.
            this.m_Withdraw.SetActive(false);
            this.m_Novice.SetActive(true);
            this.m_Nirvana.SetActive(false);
            this.m_BossHome.SetActive(false);
            this.m_GuildBattle.SetActive(false);
            this.m_CommonDieDesc.gameObject.SetActive(false);
            this.m_CommonCopySceneLabel.gameObject.SetActive(false);
            this.m_AutoRelive.SetActive(false);
            this.m_TiredDeath.SetActive(false);
            this.m_NoviceDescLabel.text = StrDictionary.GetClientDictionaryString("#{12131}");
        }
        else
        {
            // Default layout is the only one that turns on the combat power panel. Its nirvana
            // count and price logic is the same as in scene 101.
            m_AddPower.SetActive(true);
            this.m_Withdraw.SetActive(true);
            this.m_Novice.SetActive(false);
            this.m_Nirvana.SetActive(true);
            this.m_BossHome.SetActive(false);
            this.m_GuildBattle.SetActive(false);
            this.m_NoviceCopySceneLabel.gameObject.SetActive(false);
            this.m_NoviceDieDesc.gameObject.SetActive(false);
            this.m_CommonDieDesc.gameObject.SetActive(true);
            this.m_AutoRelive.SetActive(false);
            this.m_TiredDeath.SetActive(false);

            int value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_COPYSCENE_TIMES);
            int times = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDI_COPYSCENE_NIRANA_TIMETAG);
            int currentday = TimeCheckHelp.CheckRefreshTime(times, ERefreshType.ERT_DAY);
            if (times != currentday)
            {
                value = 0;
            }
            if (value < m_TotalNirvanaCount)
            {
                this.m_NirvanaCountLabel.text = StrDictionary.GetClientDictionaryString("#{1662004}")
                    + (m_TotalNirvanaCount - value) + "/" + m_TotalNirvanaCount;
            }
            else
            {
                Tab_RevivePrice tTabRevivePrice = DataInstance<Tab_RevivePrice>.Instance.GetDataById(2);
                for (int i = 0; i < tTabRevivePrice.PriceRangeList.Count; i++)
                {
                    if (((value - 2) == tTabRevivePrice.PriceRangeList[i]))
                    {
                        cost = tTabRevivePrice.PriceList[i];
                        break;
                    }
                    if ((value - 2) > tTabRevivePrice.PriceRangeList[i] && (i + 1 >= tTabRevivePrice.PriceRangeList.Count || (value - 2) < tTabRevivePrice.PriceRangeList[i + 1]))
                    {
                        cost = tTabRevivePrice.PriceList[i];
                        break;
                    }
                }
                this.m_NirvanaCountLabel.text = StrDictionary.GetClientDictionaryString("#{1662005}") + cost + StrDictionary.GetClientDictionaryString("#{1662006}");
            }
            this.m_NirvanaBtnLabel.text = StrDictionary.GetClientDictionaryString("#{1662007}");

            // When revive protection is on, the nirvana button shows the seconds left of a
            // 10-second wait after death. LastDeathTime is in DateTime ticks, and server
            // milliseconds are multiplied by 10000 to match. Example: death 3 seconds ago shows
            // "(7)".
            if (GameManager.gameManager.IsGuaJiOpen(EGuaJiGameSetType.EGGST_RELIVE_PROTECT))
            {
                System.TimeSpan t = (new DateTime(GameManager.gameManager.PlayerDataPool.LastDeathTime)).AddSeconds(10f) - (new DateTime(ServerTimeHelper.CurServerTime * 10000));
                if (t.TotalSeconds > 0)
                {
                    m_NirvanaBtnLabel.text = StrDictionary.GetClientDictionaryString("#{1662007}") + "(" + ((int)t.TotalSeconds).ToString() + ")";
                }
            }
        }

        // Button indices follow the order of the attribute list. Indices 0 to 2 open the combat
        // power UI with different cached entries.
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[0], BeStrongBtnOnClick);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[1], EquipSBtnOnClick);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[2], ExpBtnOnClick);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[3], OnClickNoviceBtn);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[4], OnClickNirvanaBtn);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[5], OnClickWithdrawBtn);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[6], OnClickBossHomeBtn);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[7], OnClickGuildBattleBtn);
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[8], OnClickReliveButton);//复活
        Utils.RegistButtonOnClickEnvent(tAtt.m_lstUIButton[9], OnClickTiredDeathCloseBtn);//疲劳死关闭
    }

    /// <summary>
    /// Acts only when the object name matches. It clears cached UI and subscribes CloseRelifeUI to
    /// the close event, so other code can dismiss the panel.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        UIManager.ClearAllCacheUI();

        CEventManager.Instance.RegisterEvent(EEventType.ET_CloseRelife, CloseRelifeUI);
    }

    /// <summary>
    /// Unsubscribes the handler added in HandleOnEnable, so a hidden panel no longer reacts to the
    /// close event.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.ET_CloseRelife, CloseRelifeUI);
    }

    /// <summary>
    /// Runs whenever the panel object is destroyed, whether a revive went through or a power-up
    /// button closed it.
    /// </summary>
    void OnDestroy()
    {
        // When the main UI comes back, its refresh events fire, plus one extra event for scene 55,
        // scene 600 or a cross-server activity scene.
        if (m_bIsShowMainUI)
        {
            UIManager.ShowUI(UIInfo.MainGameFace, (bSync, vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.ET_MainUIImpactItemUpdate);
                CEventManager.Instance.FireEvent(EEventType.ET_AnySkillCanUse);
                CEventManager.Instance.FireEvent(EEventType.ET_ProxyBossCoundUp);
                CEventManager.Instance.FireEvent(EEventType.ET_RefreshBusinessManChanceRemains);

                if (GameManager.gameManager.RunningScene == 55)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_ShowBossHomeTimer);
                }
                else if (GameManager.gameManager.RunningScene == 600)
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_ShowGuildSkillTimer);
                }
                else if (Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
                {
                    CEventManager.Instance.FireEvent(EEventType.ET_KuaFuActivityRecoverNoCD);
                }

                // Reloads the ground click effect, keeps it inactive and stores it on the gesture
                // handler, as OnShowMainUI also does.
                GameManager.gameManager.ABManager.AddLoadTask((new PrefabLoadTask()).
                CreateOne("Prefab/Effect/efx_groundOnClick", delegate(GameObject instGo, object p1, object p2, object p3)
                {
                    instGo.SetActive(false);
                    GuestureHandler.instance.clickEffect_last = instGo;
                }, GameManager.gameManager.GameSettingManager.GroupPointRoot));
            });
        }

        // Cached UI is cleared even when the main UI is not reopened.
        UIManager.ClearAllCacheUI();
    }

    /// <summary>
    /// 每0.3秒刷新一次数据
    /// </summary>
    public override void Update()
    {
        // The timer subtracts 0.3 instead of resetting to 0, so leftover time carries over. A
        // frame of 0.35 seconds leaves 0.05 toward the next tick.
        m_fUpdateTime += Time.deltaTime;
        if (m_fUpdateTime < 0.3f)
            return;

        m_fUpdateTime -= 0.3f;

        // Elapsed time since death in ticks: server milliseconds times 10000, minus the stored
        // death ticks.
        TimeSpan t = new TimeSpan(ServerTimeHelper.CurServerTime * 10000 - GameManager.gameManager.PlayerDataPool.LastDeathTime);

        if (m_TiredDeath.activeSelf)
        {
            // The tired-death panel closes itself 60 seconds after death. Before that it shows the
            // whole seconds remaining, for example "42" at 17.5 seconds elapsed.
            if ((60 - t.TotalSeconds) <= 0)
            {
                OnClickTiredDeathCloseBtn();
            }
            else
            {
                this.m_TiredDeathTimeLabel.text = (60 - t.TotalSeconds) > 0 ? ((int)(60 - t.TotalSeconds)).ToString() : "0";
            }
        }

        if (m_AutoRelive.activeSelf)
        {
            // Auto-relive countdown from 7 seconds, clamped to "0" once past zero.
            int sec = 7 - (int)t.TotalSeconds;
            m_AutoReliveLabel.text = sec > 0 ? sec.ToString() : "0";
        }

        if (this.m_Withdraw.activeSelf || this.m_BossHome.activeSelf || this.m_GuildBattle.activeSelf)
        {
            // A LastDeathTime of 0 or less skips the countdowns entirely. So does a reached
            // copy-scene limit.
            if (!m_CopySceneLimit && GameManager.gameManager.PlayerDataPool.LastDeathTime > 0)
            {
                if (t.TotalSeconds < m_TotalTime)
                {
                    // Example: total 300 and 125 seconds elapsed leave 175, shown as 2:55. Five
                    // seconds left is padded to 0:05. All three panel labels get the same text,
                    // whichever one is visible.
                    int tempMinute = (m_TotalTime - (int)t.TotalSeconds) / 60;
                    int tempSecond = (m_TotalTime - (int)t.TotalSeconds) % 60;
                    if (tempSecond >= 10)
                    {
                        this.m_WithdrawTimeLabel.text = tempMinute + ":" + tempSecond + StrDictionary.GetClientDictionaryString("#{1662008}");
                        this.m_BossHomeTimeLabel.text = tempMinute + ":" + tempSecond + StrDictionary.GetClientDictionaryString("#{1662008}");
                        this.m_GuildBattleTimeLabel.text = tempMinute + ":" + tempSecond + StrDictionary.GetClientDictionaryString("#{1662008}");
                    }
                    else
                    {
                        this.m_WithdrawTimeLabel.text = tempMinute + ":0" + tempSecond + StrDictionary.GetClientDictionaryString("#{1662008}");
                        this.m_BossHomeTimeLabel.text = tempMinute + ":0" + tempSecond + StrDictionary.GetClientDictionaryString("#{1662008}");
                        this.m_GuildBattleTimeLabel.text = tempMinute + ":0" + tempSecond + StrDictionary.GetClientDictionaryString("#{1662008}");
                    }
                }

                /// 刷新涅槃复活按钮的CD计时
                if (m_NirvanaBtnLabel.text != StrDictionary.GetClientDictionaryString("#{1662007}"))
                {
                    // The cooldown refresh runs only while the label still carries a "(n)" suffix.
                    // Once it reaches 0, the plain text is restored and this check stops matching.
                    int second = 10 - (int)t.TotalSeconds;
                    if (second <= 0)
                    {
                        m_NirvanaBtnLabel.text = StrDictionary.GetClientDictionaryString("#{1662007}");
                    }
                    else
                    {
                        m_NirvanaBtnLabel.text = StrDictionary.GetClientDictionaryString("#{1662007}") + "(" + second.ToString() + ")";
                    }
                }
            }
        }
        // Called once per 0.3-second tick, not every frame, so open tip windows close at that rate
        // while the panel is up.
        FixedUpdate();
    }

    /// <summary>
    /// Closes all tip windows whenever any are open.
    /// </summary>
    void FixedUpdate()
    {
        if (UIManager.Instance().GetTipUICount() > 0)
        {
            UIManager.CloseAllTipUI();
        }
    }

    /// <summary>
    /// Closes the revive panel first, so the main UI handling in CloseRelifeUI runs before the
    /// combat power UI opens.
    /// </summary>
    public void OnClickAddCombatPowerButton()
    {
        CloseRelifeUI();
        UIManager.ShowUI(UIInfo.AddCombatPowerUI);
    }

    void OnClickBackToHomeButton()
    {

    }

    /// <summary>
    /// Each revive button plays the click sound and then starts the delayed send. No revive happens
    /// until SendReliveCommand's wait has passed.
    /// </summary>
    public void OnClickNoviceBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        AddAndProcessCoroutine(SendReliveCommand((int)EReliveType.ERT_Novice));
    }

    /// <summary>
    /// In scenes flagged TiredDeath, a stack of 5 or more of impact 1005100 within 60 seconds of
    /// death replaces withdraw with the tired-death panel. No message is sent.
    /// </summary>
    public void OnClickWithdrawBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        /// 副本撤退复活
        Tab_SceneClass tTabSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (tTabSceneClass != null && tTabSceneClass.TiredDeath)
        {
            System.TimeSpan t = new TimeSpan(ServerTimeHelper.CurServerTime * 10000 - GameManager.gameManager.PlayerDataPool.LastDeathTime);

            List<ClientImpactInfo> tList = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;

            for (int i = 0; i < tList.Count; i++)
            {
                // The loop returns on the first matching impact entry. If nothing matches, it
                // falls through to the normal withdraw send.
                if (tList[i].ImpactId == 1005100 && tList[i].OverLayCount >= 5 && t.TotalSeconds < 60)
                {
                    m_TiredDeath.SetActive(true);
                    m_Withdraw.SetActive(false);
                    m_Nirvana.SetActive(false);
                    m_CommonDieDesc.gameObject.SetActive(false);
                    this.m_TiredDeathTimeLabel.text = (60 - t.TotalSeconds) > 0 ? ((int)(60 - t.TotalSeconds)).ToString() : "0";
                    this.m_TiredDeathCostLabel.text = StrDictionary.GetClientDictionaryString("#{1662009}") + cost + StrDictionary.GetClientDictionaryString("#{1662010}");

                    //不能发口令，不能复活
                    return;
                }
            }
        }

        // Scene 101 sends relive type 6. Every other scene sends type 1.
        if (GameManager.gameManager.RunningScene == 101)
        {
            AddAndProcessCoroutine(SendReliveCommand(6));
        }
        else
        {
            AddAndProcessCoroutine(SendReliveCommand(1));
        }
    }

    public void OnClickNirvanaBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        AddAndProcessCoroutine(SendReliveCommand((int)EReliveType.ERT_Nirvana));
    }

    public void OnClickBossHomeBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        AddAndProcessCoroutine(SendReliveCommand((int)EReliveType.ERT_BossHome));
    }

    public void OnClickGuildBattleBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        AddAndProcessCoroutine(SendReliveCommand((int)EReliveType.ERT_GuildBattle));
    }

    /// <summary>
    /// Bound to the auto-relive panel's button. It sends the nirvana type, like OnClickNirvanaBtn.
    /// </summary>
    public void OnClickReliveButton()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        AddAndProcessCoroutine(SendReliveCommand((int)EReliveType.ERT_Nirvana));
    }

    /// <summary>
    /// Restores the panels that OnClickWithdrawBtn hid for tired death. Update also calls it when
    /// the 60-second window ends, so the player can press withdraw again.
    /// </summary>
    public void OnClickTiredDeathCloseBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundDefine.ESD_COMMON_BUTTON_CLICK);

        m_TiredDeath.SetActive(false);
        m_Withdraw.SetActive(true);
        m_Nirvana.SetActive(true);
        this.m_CommonDieDesc.gameObject.SetActive(true);
    }

    /// <summary>
    /// Waits 0.8 seconds, then sends a manual relive (Auto false) with the given type. Each click
    /// starts its own coroutine.
    /// </summary>
    IEnumerator SendReliveCommand(int Type)
    {
        yield return new WaitForSeconds(0.8f);
        CG_Player_ReLive msg = new CG_Player_ReLive();
        msg.Type = Type;
        msg.Auto = false;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Subscribed to the close event in HandleOnEnable. It closes the panel, then either shows the
    /// existing main UI or loads it with OnShowMainUI as the callback.
    /// </summary>
    public void CloseRelifeUI()
    {
        UIManager.ClearAllCacheUI();
        UIManager.CloseUI(UIInfo.RelifeUI);
        //主UI未关
        if (UIManager.GetUIByUIInfo(UIInfo.MainGameFace) != null)
        {
            UIManager.ShowMainUI();
        }
        else
        {
            UIManager.ShowUI(UIInfo.MainGameFace, OnShowMainUI);
        }
    }

    /// <summary>
    /// Callback used only when the main UI had to be created. It refreshes the impact display and
    /// reloads the inactive click effect stored on the gesture handler.
    /// </summary>
    void OnShowMainUI(bool bSucc, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.ET_MainUIImpactItemUpdate);
        GameManager.gameManager.ABManager.AddLoadTask((new PrefabLoadTask()).
        CreateOne("Prefab/Effect/efx_groundOnClick", delegate(GameObject instGo, object p1, object p2, object p3)
        {
            instGo.SetActive(false);
            GuestureHandler.instance.clickEffect_last = instGo;
        }, GameManager.gameManager.GameSettingManager.GroupPointRoot));
    }

    /// <summary>
    /// Clears m_bIsShowMainUI before closing, so OnDestroy does not reopen the main UI. The combat
    /// power UI then adds cache entry 0; the next two buttons use entries 1 and 2.
    /// </summary>
    public void BeStrongBtnOnClick()
    {
        m_bIsShowMainUI = false;

        UIManager.ClearAllCacheUI();
        UIManager.CloseUI(UIInfo.RelifeUI);
        UIManager.ShowUI(UIInfo.AddCombatPowerUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(0);
        });
    }

    public void EquipSBtnOnClick()
    {
        m_bIsShowMainUI = false;

        UIManager.ClearAllCacheUI();
        UIManager.CloseUI(UIInfo.RelifeUI);
        UIManager.ShowUI(UIInfo.AddCombatPowerUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(1);
        });
    }

    public void ExpBtnOnClick()
    {
        m_bIsShowMainUI = false;

        UIManager.ClearAllCacheUI();
        UIManager.CloseUI(UIInfo.RelifeUI);
        UIManager.ShowUI(UIInfo.AddCombatPowerUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(2);
        });
    }
}
