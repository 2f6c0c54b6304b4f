/*
 * Shows the result screen at the end of an instanced scene. Server messages come in as plain
 * objects, and each message type gets its own delayed path. PushCopySceneEndMsg closes the
 * in-scene UI and tests the message's runtime type. It then starts a coroutine on the shared
 * StartCoroutineManager, which waits 0.5 or 2 seconds and calls an Open method. That method closes
 * any open PveCopyEndUI and shows it again, passing the message and a callback. The callback casts
 * param[0] back to the message type and fires a typed CEventManager event that names the panel to
 * fill. A separate flag, set by PushCheckUnLockFuWen and consumed by PopCheckUnLockFuWen, defers a
 * check that opens either RuneMainPanel or CopySceneEndUI.
 */
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using GC_PvpBattleResult = Shark.GC_DispatchEventList.GC_PvpBattleResult;

public class CopySceneEndData
{
    /// <summary>
    /// Typed as object so any end message fits; CleanUp resets it to null, and the dispatch below
    /// does not read it.
    /// </summary>
    private object CopySceneEndMsg { get; set; }

    // 是否需要检测解锁纹章
    private bool m_bIsShoulCheckUnLockFuWen = false;

    /// <summary>
    /// Resets only the stored message; the unlock flag and any coroutine already waiting on
    /// StartCoroutineManager are left as they are, so a pending result screen can still appear
    /// after this call.
    /// </summary>
    public void CleanUp()
    {
        CopySceneEndMsg = null;
    }

    /// <summary>
    /// Dispatches on the runtime type of vObj through an else-if chain, so the first matching type
    /// wins. A null or unlisted object matches no branch: only the CopySceneUI close event below
    /// happens and nothing else is started. Every branch returns at once after starting a
    /// coroutine, so the caller never waits for the delay.
    /// </summary>
    public void PushCopySceneEndMsg(object vObj)
    {
        // The in-scene UI is closed right away through an event, before any type test, so it goes
        // away even when the message type is not handled below.
        if (UIManager.GetUIByUIInfo(UIInfo.CopySceneUI) != null)
        {
            CEventManager.Instance.FireEvent(EEventType.UI_CloseCopySceneUI);
        }

        if (vObj is GC_SearchFriend_Ret.GC_ShowCSItemBox)
        {
            StartCoroutineManager.inst.StartCoroutine(IE_OpenUICSEndUI(vObj as GC_SearchFriend_Ret.GC_ShowCSItemBox));
        }
        else if (vObj is GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd)
        {
            StartCoroutineManager.inst.StartCoroutine(IE_OpenUICSEndUI(vObj as GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd));
        }
        else if (vObj is GC_PvpBattleResult)
        {
            // PVP results use the 0.5 second coroutine. The automatic leave event is registered
            // straight after the coroutine starts, so it does not wait for the result UI to
            // appear.
            StartCoroutineManager.inst.StartCoroutine(IE_OpenUICSEndUI(vObj as GC_PvpBattleResult));
            //离开战场
            GameManager.gameManager.FuncEventManager.SetLeaveCopySceneEvent(ELeaveCopySceneEventType.Auto, (int)GlobeVar.AutoLeaveCopySceneReson.PvpArenaEnd);
        }
        else if (vObj is GC_SearchFriend_Ret.GC_CopySceneEnd)
        {
            GC_SearchFriend_Ret.GC_CopySceneEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_CopySceneEnd;
            StartCoroutineManager.inst.StartCoroutine(IE_OpenUICSEndUI(copySceneEnd));
        }
        else if (vObj is GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd)
        {
            GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenUIArtifactCEndUI(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_MoNengFeiXuEnd)
        {
            GC_SearchFriend_Ret.GC_MoNengFeiXuEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_MoNengFeiXuEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenUIMoNengFeiXuEnd(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_ChangeJobCopyEnd)
        {
            GC_SearchFriend_Ret.GC_ChangeJobCopyEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_ChangeJobCopyEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenUIChangeJobCopyEnd(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_XiLianFuBenEnd)
        {
            GC_SearchFriend_Ret.GC_XiLianFuBenEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_XiLianFuBenEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenXiLianFuBenEnd(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_ExpCSUI)
        {
            GC_SearchFriend_Ret.GC_ExpCSUI copySceneEnd = vObj as GC_SearchFriend_Ret.GC_ExpCSUI;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenUIExpCSEnd(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_LuanZhanEnd)
        {
            // The message object itself is not passed on; only its type selects this path, and the
            // coroutine shows its UI with no data.
            StartCoroutineManager.inst.StartCoroutine(IE_OpenUILuanZhan());
        }
        else if (vObj is GC_SearchFriend_Ret.GC_HuanTianShenDianEnd)
        {
            GC_SearchFriend_Ret.GC_HuanTianShenDianEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_HuanTianShenDianEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenHuanTianShenDianEnd(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd)
        {
            GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenTianDaoShengYuanEnd(copySceneEnd));
            }
        }
        else if (vObj is GC_SearchFriend_Ret.GC_BossGongChengEnd)
        {
            GC_SearchFriend_Ret.GC_BossGongChengEnd copySceneEnd = vObj as GC_SearchFriend_Ret.GC_BossGongChengEnd;
            if (copySceneEnd != null)
            {
                StartCoroutineManager.inst.StartCoroutine(IE_OpenQianFaMoKuEnd(copySceneEnd));
            }
        }
    }

    public void PopCopySceneEndMsg()
    {
    }
    #region public void OnUIOpen_GuildDefenceBattleEnd(bool bSuccess, params object[] param)
    /// <summary>
    /// Waits 2 seconds of scaled time before opening, then hands over to the matching OpenUICSEndUI
    /// overload.
    /// </summary>
    private IEnumerator IE_OpenUICSEndUI(GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenUICSEndUI(vMsg);
    }
    /// <summary>
    /// Closing an already open PveCopyEndUI first means ShowUI runs again with this callback and
    /// this message, rather than leaving a panel filled for an earlier result. This path does not
    /// call CheckRunScene_IsCopyScene, so it shows whatever the running scene is.
    /// </summary>
    private void OpenUICSEndUI(GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            // The message goes in as the parameter that the callback later reads back as param[0].
            UIManager.ShowUI(UIInfo.PveCopyEndUI, OnUIOpen_GuildDefenceBattleEnd, vMsg);
        }
        else
        {
            Debug.LogError("GC_GuildDefenceBattleEnd vMsg==null will not show UIInfo.PveCopyEndUI");
        }
    }
    #region public void OnUIOpen_GuildDefenceBattleEnd(bool bSuccess, params object[] param)
    /// <summary>
    /// Runs once PveCopyEndUI has been shown. A failed cast closes the UI and logs; otherwise
    /// UI_OpenGuildBattleEndPanel carries the message to whichever panel listens for it.
    /// </summary>
    public void OnUIOpen_GuildDefenceBattleEnd(bool bSuccess, params object[] param)
    {
        // Reads param[0] with no length check, so it relies on ShowUI passing the message as the
        // first element.
        GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd GC_SearchFriend_Ret_GC_GuildDefenceBattleEnd = param[0] as GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd;
        if (GC_SearchFriend_Ret_GC_GuildDefenceBattleEnd == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnUIOpen_GuildDefenceBattleEnd vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd>(EEventType.UI_OpenGuildBattleEndPanel,GC_SearchFriend_Ret_GC_GuildDefenceBattleEnd);

    }
    #endregion

    #endregion
    #region public void OpenUICSEndUIOnCall_Msg_GC_PvpBattleResult(bool bSync, object[] param)
    /// <summary>
    /// Shorter 0.5 second wait than the other result paths, paired with the automatic leave set up
    /// in PushCopySceneEndMsg.
    /// </summary>
    private IEnumerator IE_OpenUICSEndUI(GC_PvpBattleResult vMsg)
    {
        yield return new WaitForSeconds(0.5f);
        OpenUICSEndUI(vMsg);
    }
    /// <summary>
    /// Same close-then-show pattern as the guild path, without the copy-scene check, using
    /// OpenUIOnCall_PvPCopyEndPanel as the callback.
    /// </summary>
    private void OpenUICSEndUI(GC_PvpBattleResult vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            UIManager.ShowUI(UIInfo.PveCopyEndUI, OpenUIOnCall_PvPCopyEndPanel, vMsg);
        }
        else
        {
            Debug.LogError("GC_PvpBattleResult vMsg==null  will not show UIInfo.PveCopyEndUI"); 
        }
    }
    /// <summary>PVP副本结束界面</summary>
    private void OpenUIOnCall_PvPCopyEndPanel(bool bSync, object[] param)
    {
        // A failed cast closes the UI and stops; only a real GC_PvpBattleResult reaches
        // UI_OpenPvPEndPanel.
        GC_PvpBattleResult vMsg = param[0] as GC_PvpBattleResult;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OpenUIOnCall_PvPCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_PvpBattleResult>(EEventType.UI_OpenPvPEndPanel, vMsg);
    }
    #endregion
    #region public void OnUIOpenCSEndUI(IUIForm uiForm, bool bSucceed, params object[] param)
    private IEnumerator IE_OpenUICSEndUI(GC_SearchFriend_Ret.GC_ShowCSItemBox vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenUICSEndUI(vMsg);
    }
    /// <summary>
    /// Unlike the guild and PVP paths, this one shows nothing unless the running scene is still of
    /// copy-scene type after the 2 second wait. An existing PveCopyEndUI is still closed before
    /// that check.
    /// </summary>
    private void OpenUICSEndUI(GC_SearchFriend_Ret.GC_ShowCSItemBox vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            if (CheckRunScene_IsCopyScene())
            {
                UIManager.ShowUI(UIInfo.PveCopyEndUI, OnOpenUI, (object)vMsg);
            }

        }
        else
        {
            Debug.LogError("GC_ShowCSItemBox vMsg==null  will not show UIInfo.PveCopyEndUI");
        }
    }
    private void OnOpenUI(bool bSucc, object[] param)
    {
        // This callback alone guards a null or empty param before indexing, closing the UI in that
        // case.
        if (param == null ||param.Length == 0)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnOpenUI vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        GC_SearchFriend_Ret.GC_ShowCSItemBox vMsg = param[0] as GC_SearchFriend_Ret.GC_ShowCSItemBox;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnOpenUI vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        // The panel that listens for UI_OpenTimeCSEndUI receives the message itself.
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_ShowCSItemBox>(EEventType.UI_OpenTimeCSEndUI, vMsg);
    }
    #endregion

    #region private void OpenUICSEndUI(GC_CopySceneEnd vMsg)
    private IEnumerator IE_OpenUICSEndUI(GC_SearchFriend_Ret.GC_CopySceneEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenUICSEndUI(vMsg);
    }
    /// <summary>
    /// Looks up the Tab_CopySceneLimit row for vMsg.CopySceneId and picks one callback from the
    /// row's CopySceneType or Id. Branches are tested in order and the first match wins. For
    /// example, a row with Id 1201 whose type is NoMultiHandCopy takes the first branch
    /// (OnShowShangJingEndPanel, no clean event), never the Id 1201 branch. If no row is found,
    /// nothing is shown and nothing is logged.
    /// </summary>
    private void OpenUICSEndUI(GC_SearchFriend_Ret.GC_CopySceneEnd vMsg)
    {
        Tab_CopySceneLimit copyData = Shark.DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vMsg.CopySceneId);
        if (copyData != null)
        {
            // This NoMultiHandCopy branch is the only specific branch that returns without firing
            // BindEquipCopyClean.
            if (copyData.CopySceneType == (int)ECopySceneType.NoMultiHandCopy && vMsg != null)
            {
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowShangJingEndPanel, vMsg);
                }

                return;

            }
            else if (copyData.Id == 1201)
            {
                // Id 1201 is matched on the row's Id rather than its type, and opens the
                // bind-equip panel callback.
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowBindEndPanel, vMsg);
                }
                // Fired outside the scene check, so the clean event goes out even when the running
                // scene is no longer a copy scene and no UI was shown. The branches for CardCopy,
                // Moduo/LevelSeal, the listed ids and Faery do the same.
                CEventManager.Instance.FireEvent(EEventType.BindEquipCopyClean);
                return;
            }
            else if (copyData.CopySceneType == (int)ECopySceneType.CardCopy && vMsg != null)
            {
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    // CardCopy rows use OnShowCardEndPanel, which fires UI_OpenCardEndPanel.
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowCardEndPanel, vMsg);
                }
                CEventManager.Instance.FireEvent(EEventType.BindEquipCopyClean);
                return;
            }
            else if ((copyData.CopySceneType == (int)ECopySceneType.ModuoCopyScene && vMsg != null)||
                    (copyData.CopySceneType == (int)ECopySceneType.LevelSealCopyScene && vMsg != null))
            {
                // Rows of type ModuoCopyScene and of type LevelSealCopyScene both land here, so
                // both open through OnShowModuoEndPanel.
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowModuoEndPanel, vMsg);
                }
                CEventManager.Instance.FireEvent(EEventType.BindEquipCopyClean);
                return;
            }
            else if ((copyData.Id == (int)ECopySceneId.ECopySceneId_WushuangJuHun_25_75_2 ||
                copyData.Id == (int)ECopySceneId.ECopySceneId_WushuangJuHun_75_125_2 ||
                copyData.Id == (int)ECopySceneId.ECopySceneId_WushuangJuHun_125_175_2 || 
                copyData.Id == (int)ECopySceneId.ECopySceneId_SanGuoXiLian_1) && vMsg != null)
            {
                if (vMsg != null)
                {
                    if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                    {
                        UIManager.CloseUI(UIInfo.PveCopyEndUI);
                    }
                    if (CheckRunScene_IsCopyScene())
                    {
                        // The three WushuangJuHun ids and ECopySceneId_SanGuoXiLian_1 all share
                        // the JuHun end panel callback.
                        UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowJuHunEndPanel, vMsg);
                    }
                    CEventManager.Instance.FireEvent(EEventType.BindEquipCopyClean);
                    return;
                }
            }
            else if (copyData.CopySceneType == (int)ECopySceneType.FaeryCopyScene && vMsg != null)
            {
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    // FaeryCopyScene rows are shown through OnShowJuLingEndPanel.
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowJuLingEndPanel, vMsg);
                }
                CEventManager.Instance.FireEvent(EEventType.BindEquipCopyClean);
                return;
            }
            else if (copyData.CopySceneType == (int)ECopySceneType.LevelSealCopyScene && vMsg != null)
            {
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowLevelSealEndPanel, vMsg);
                }
                CEventManager.Instance.FireEvent(EEventType.BindEquipCopyClean);
                return;
            }
            else if (vMsg != null)
            {
                // Fallback for any other row type: it opens the tower-copy callback and fires no
                // clean event. With a non-null message, every row whose type and id match no
                // earlier test ends here.
                if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
                {
                    UIManager.CloseUI(UIInfo.PveCopyEndUI);
                }
                if (CheckRunScene_IsCopyScene())
                {
                    UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowTowerCopyEndPanel, vMsg);
                }
            }
            else
            {
                // Reached only when a row was found but vMsg is null.
                Debug.LogError("GC_CopySceneEnd vMsg==null  will not show UIInfo.PveCopyEndUI");
            }
        }
    }
    /// <summary>外敌入侵结束界面</summary>
    public void OnShowLevelSealEndPanel(bool bSucc, object[] param)
    {
        // All the GC_CopySceneEnd callbacks share one shape: cast param[0], close PveCopyEndUI and
        // stop if the cast fails, otherwise fire one panel event carrying the message. This one
        // fires UI_OpenYuanSuKongGuEndPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowTowerCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenYuanSuKongGuEndPanel, vMsg);
    }
    /// <summary>上京副本结束界面</summary>
    public void OnShowShangJingEndPanel(bool bSucc, object[] param)
    {
        // On success it fires UI_OpenShangJingEndPanel; the NoMultiHandCopy branch is the one that
        // selects it.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowTowerCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenShangJingEndPanel, vMsg);
    }
    /// <summary>签到结束界面</summary>
    public void OnShowCardEndPanel(bool bSucc, object[] param)
    {
        // Selected for CardCopy rows; forwards the message as UI_OpenCardEndPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowCardCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenCardEndPanel, vMsg);
    }
    /// <summary>摸顶结束界面</summary>
    public void OnShowModuoEndPanel(bool bSucc, object[] param)
    {
        // Shared by Moduo and LevelSeal rows; forwards the message as UI_OpenModuoEndPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowCardCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenModuoEndPanel, vMsg);
    }
    /// <summary>祭灵结束界面</summary>
    public void OnShowJuLingEndPanel(bool bSucc, object[] param)
    {
        // Selected for FaeryCopyScene rows; forwards the message as UI_OpenJuLingEndPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowCardCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenJuLingEndPanel, vMsg);
    }
    /// <summary>榫魂结束界面</summary>
    public void OnShowJuHunEndPanel(bool bSucc, object[] param)
    {
        // Selected for the listed WushuangJuHun and SanGuoXiLian ids; forwards the message as
        // UI_OpenJuHunEndPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowCardCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenJuHunEndPanel, vMsg);
    }
    #region 绑定副本结束界面
    /// <summary>绑定副本结束界面</summary>
    public void OnShowBindEndPanel(bool bSucc, object[] param)
    {
        // Selected only for the row with Id 1201; forwards the message as
        // UI_OpenBindEquipEndPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowCardCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenBindEquipEndPanel, vMsg);
    }
    #endregion
    /// <summary>守塔副本结束界面</summary>
    private void OnShowTowerCopyEndPanel(bool bSucc, object[] param)
    {
        // Fallback callback for rows no earlier branch matched; forwards the message as
        // UI_OpenTowerCopyPanel.
        GC_SearchFriend_Ret.GC_CopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_CopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowTowerCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.UI_OpenTowerCopyPanel, vMsg);
    }
    #endregion

    #region 神器副本
    /// <summary>
    /// These seven coroutines each wait 2 seconds of scaled time and then call the Open method for
    /// their message type. StartCoroutineManager drives them, so each needs no MonoBehaviour of its
    /// own.
    /// </summary>
    private IEnumerator IE_OpenUIArtifactCEndUI(GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenUIArtifactCSEndUI(vMsg);
    }

    private IEnumerator IE_OpenUIMoNengFeiXuEnd(GC_SearchFriend_Ret.GC_MoNengFeiXuEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenMoNengFeiXuEndUI(vMsg);
    }

    public IEnumerator IE_OpenXiLianFuBenEnd(GC_SearchFriend_Ret.GC_XiLianFuBenEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenXiLianFuBenEndUI(vMsg);
    }

    public IEnumerator IE_OpenHuanTianShenDianEnd(GC_SearchFriend_Ret.GC_HuanTianShenDianEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenHuanTianShenDianEndUI(vMsg);
    }

    public IEnumerator IE_OpenTianDaoShengYuanEnd(GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenTianDaoShengYuanEnd(vMsg);
    }

    public IEnumerator IE_OpenQianFaMoKuEnd(GC_SearchFriend_Ret.GC_BossGongChengEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenQianFaMoKuEnd(vMsg);
    }

    private IEnumerator IE_OpenUIChangeJobCopyEnd(GC_SearchFriend_Ret.GC_ChangeJobCopyEnd vMsg)
    {
        yield return new WaitForSeconds(2f);
        OpenChangeJobCopyEndUI(vMsg);
    }

    /// <summary>
    /// Opens without the copy-scene check, so the artifact result appears even if the running scene
    /// changed during the wait.
    /// </summary>
    private void OpenUIArtifactCSEndUI(GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowArtifactCopyScenePanel, vMsg);
        }
        else
        {
            Debug.LogError("GC_CopySceneEnd vMsg==null  will not show UIInfo.PveCopyEndUI");
        }
    }

    /// <summary>
    /// Needs the running scene to still be of copy-scene type; a null message only logs.
    /// </summary>
    public void OpenMoNengFeiXuEndUI(GC_SearchFriend_Ret.GC_MoNengFeiXuEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            if (CheckRunScene_IsCopyScene())
            {
                UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowMoNengFeiXuPanel, vMsg);
            }
        }
        else
        {
            Debug.LogError("GC_CopySceneEnd vMsg==null  will not show UIInfo.PveCopyEndUI");
        }
    }

    /// <summary>
    /// Close-then-show with the copy-scene check, calling OnTianDaoShengYuanEnd; a null message
    /// only logs.
    /// </summary>
    public void OpenTianDaoShengYuanEnd(GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            if (CheckRunScene_IsCopyScene())
            {
                UIManager.ShowUI(UIInfo.PveCopyEndUI, OnTianDaoShengYuanEnd, vMsg);
            }
        }
        else
        {
            Debug.LogError("GC_HuanTianShenDianEnd vMsg == null will not show UIInfo.PveCopyEndUI");
        }
    }

    /// <summary>
    /// A null message does nothing and logs nothing. There is no copy-scene check, so the panel
    /// opens in any scene.
    /// </summary>
    public void OpenQianFaMoKuEnd(GC_SearchFriend_Ret.GC_BossGongChengEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            UIManager.ShowUI(UIInfo.PveCopyEndUI, OnQianFaMoKuEnd, vMsg);
        }
        
    }

    /// <summary>
    /// Close-then-show with the copy-scene check, calling OnHuanTianShenDian; a null message only
    /// logs.
    /// </summary>
    public void OpenHuanTianShenDianEndUI(GC_SearchFriend_Ret.GC_HuanTianShenDianEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            if (CheckRunScene_IsCopyScene())
            {
                UIManager.ShowUI(UIInfo.PveCopyEndUI, OnHuanTianShenDian, vMsg);
            }
        }
        else
        {
            Debug.LogError("GC_HuanTianShenDianEnd vMsg == null will not show UIInfo.PveCopyEndUI");
        }

    }

    /// <summary>
    /// Close-then-show with the copy-scene check, calling OnXiLianFuBenPanel.
    /// </summary>
    public void OpenXiLianFuBenEndUI(GC_SearchFriend_Ret.GC_XiLianFuBenEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            if (CheckRunScene_IsCopyScene())
            {
                UIManager.ShowUI(UIInfo.PveCopyEndUI, OnXiLianFuBenPanel, vMsg);
            }
        }
        else
        {
            Debug.LogError("GC_CopySceneEnd vMsg==null  will not show UIInfo.PveCopyEndUI");
        }

    }
    /// <summary>
    /// Shows without the copy-scene check, calling OnShowChangeJobPanel.
    /// </summary>
    public void OpenChangeJobCopyEndUI(GC_SearchFriend_Ret.GC_ChangeJobCopyEnd vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowChangeJobPanel, vMsg);
        }
        else
        {
            Debug.LogError("GC_CopySceneEnd vMsg==null  will not show UIInfo.PveCopyEndUI");
        }

    }

    #region 天道圣源副本结束面板
    /// <summary>天道圣源副本结束界面</summary>
    private void OnTianDaoShengYuanEnd(bool bSuccess, object[] param)
    {
        // After closing the UI on a failed cast there is no return, so UI_OpenTianDaoShengYuanEnd
        // still fires, carrying null. OnQianFaMoKuEnd, OnHuanTianShenDian and OnXiLianFuBenPanel
        // behave the same way.
        GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd>(EEventType.UI_OpenTianDaoShengYuanEnd, vMsg);
    }
    #endregion

    /// <summary>千法魔窟副本结束面板</summary>
    private void OnQianFaMoKuEnd(bool bSuccess, object[] param)
    {
        // Same cast and close handling as OnTianDaoShengYuanEnd; the event is
        // UI_OpenQianFaMoKuEnd.
        GC_SearchFriend_Ret.GC_BossGongChengEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_BossGongChengEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_BossGongChengEnd>(EEventType.UI_OpenQianFaMoKuEnd, vMsg);
    }

    /// <summary>换天神殿副本结束面板</summary>
    private void OnHuanTianShenDian(bool bSuccess, object[] param)
    {
        // Same cast and close handling; the event is UI_OpenHuanTianShenDianEnd.
        GC_SearchFriend_Ret.GC_HuanTianShenDianEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_HuanTianShenDianEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_HuanTianShenDianEnd>(EEventType.UI_OpenHuanTianShenDianEnd, vMsg);
    }

    /// <summary>洗练副本结束面板</summary>
    private void OnXiLianFuBenPanel(bool bSuccess, object[] param)
    {
        // This one logs as well as closing on a failed cast, then still fires
        // UI_OpenXiaLianFuBenEndPanel.
        GC_SearchFriend_Ret.GC_XiLianFuBenEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_XiLianFuBenEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowTowerCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_XiLianFuBenEnd>(EEventType.UI_OpenXiaLianFuBenEndPanel, vMsg);
    }

    /// <summary>摩云副本结束面板</summary>
    private void OnShowMoNengFeiXuPanel(bool bSuccess, object[] param)
    {
        // Returns after closing on a failed cast, so UI_OpenMoNengFeiXuEndPanel only ever carries
        // a real message.
        GC_SearchFriend_Ret.GC_MoNengFeiXuEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_MoNengFeiXuEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowTowerCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_MoNengFeiXuEnd>(EEventType.UI_OpenMoNengFeiXuEndPanel, vMsg);
    }

    /// <summary>技能副本结束界面</summary>
    private void OnShowChangeJobPanel(bool bSuccess, object[] param)
    {
        // Returns on a failed cast; on success forwards the message as UI_OpenChangeJobEndPanel.
        GC_SearchFriend_Ret.GC_ChangeJobCopyEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_ChangeJobCopyEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowChangeJobPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_ChangeJobCopyEnd>(EEventType.UI_OpenChangeJobEndPanel, vMsg);
    }

    /// <summary>神器副本结束界面</summary>
    private void OnShowArtifactCopyScenePanel(bool bSucc, object[] param)
    {
        // Returns on a failed cast; on success forwards the message as
        // UI_OpenArtifactCopyEndPanel.
        GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd vMsg = param[0] as GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowTowerCopyEndPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd>(EEventType.UI_OpenArtifactCopyEndPanel, vMsg);
    }
    #endregion

    #region 英灵殿 屠龙
    /// <summary>
    /// Opens a separate UI, CopySceneEndUILuanZhan, with no callback and no data. It does not close
    /// PveCopyEndUI and does not check the running scene.
    /// </summary>
    private IEnumerator IE_OpenUILuanZhan()
    {
        yield return new WaitForSeconds(2.0f);

        UIManager.ShowUI(UIInfo.CopySceneEndUILuanZhan);
    }



    #endregion

    #region 经验副本

    /// <summary>
    /// Waits 2 seconds, then opens the experience result path.
    /// </summary>
    private IEnumerator IE_OpenUIExpCSEnd(GC_SearchFriend_Ret.GC_ExpCSUI vMsg)
    {
        yield return new WaitForSeconds(2.0f);

        OpenExpCSEndUI(vMsg);
    }

    /// <summary>
    /// Close-then-show without the copy-scene check, calling OnShowExpCSEndPanel.
    /// </summary>
    public void OpenExpCSEndUI(GC_SearchFriend_Ret.GC_ExpCSUI vMsg)
    {
        if (vMsg != null)
        {
            if (UIManager.GetUIByUIInfo(UIInfo.PveCopyEndUI) != null)
            {
                UIManager.CloseUI(UIInfo.PveCopyEndUI);
            }
            UIManager.ShowUI(UIInfo.PveCopyEndUI, OnShowExpCSEndPanel, vMsg);
        }
        else
        {
            Debug.LogError("GC_CopySceneEnd vMsg==null  will not show UIInfo.PveCopyEndUI");
        }
    }

    private void OnShowExpCSEndPanel(bool bSuccess, object[] param)
    {
        // Returns after closing on a failed cast; otherwise UI_OpenExpCopyEndPanel carries the
        // message.
        GC_SearchFriend_Ret.GC_ExpCSUI vMsg = param[0] as GC_SearchFriend_Ret.GC_ExpCSUI;
        if (vMsg == null)
        {
            UIManager.CloseUI(UIInfo.PveCopyEndUI);
            Debug.LogError("OnShowChangeJobPanel vMsg==null UIManager.CloseUI(UIInfo.PveCopyEndUI)");
            return;
        }
        CEventManager.Instance.FireEvent<GC_SearchFriend_Ret.GC_ExpCSUI>(EEventType.UI_OpenExpCopyEndPanel, vMsg);
    }

    #endregion

    #region 解锁新纹章

    /// <summary>
    /// Only raises the flag; nothing is checked until PopCheckUnLockFuWen is called.
    /// </summary>
    public void PushCheckUnLockFuWen()
    {
        m_bIsShoulCheckUnLockFuWen = true;
    }

    public void PopCheckUnLockFuWen()
    {
        // Clearing the flag before starting the coroutine means a second Pop, even one made while
        // the first check is still waiting, starts nothing new until another Push.
        if (m_bIsShoulCheckUnLockFuWen)
        {
            m_bIsShoulCheckUnLockFuWen = false;
            StartCoroutineManager.inst.StartCoroutine(DelayToCheckUnLockNewFuWen());
        }
    }

    private IEnumerator DelayToCheckUnLockNewFuWen()
    {
        // These three lists are filled by reference inside GetUnLockFuWenList. Only the count of
        // the returned list decides what opens here.
        List<int> openNewFuWenIDList = new List<int>();
        List<int> openNewMiZhenIDList = new List<int>();
        List<int> unLockSkillIDList = new List<int>();

        // The input is the mission data stored under EMissionDataId_EmptyBone1CopysceneID.
        var unLcokFuWenList = TowerPanel.GetUnLockFuWenList(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_EmptyBone1CopysceneID), ref openNewFuWenIDList, ref openNewMiZhenIDList, ref unLockSkillIDList);
        if (unLcokFuWenList.Count > 0)
        {
            // When anything was returned, the main view is flagged off and RuneMainPanel opens in
            // the coroutine's first step, with no wait.
            GameManager.IsShowMain = false;
            UIManager.ShowUI(UIInfo.RuneMainPanel);
        }
        else
        {
            // Only this path yields. With an empty result, CopySceneEndUI opens 0.5 seconds later.
            yield return new WaitForSeconds(0.5f);
            UIManager.ShowUI(UIInfo.CopySceneEndUI);
        }
    }

    #endregion
    /// <summary>
    /// 是否副本
    /// </summary>
    /// <returns></returns>
    private bool CheckRunScene_IsCopyScene()
    {
        // Looks up the Tab_SceneClass row for the running scene id. A missing row gives false, as
        // does any type other than EModelType.CopyScene, and the callers then skip showing the
        // result UI.
        Tab_SceneClass runSceneData =  DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (runSceneData != null)
        {
            if (runSceneData.Type == (int)EModelType.CopyScene)
            {
                return true;
            }
        }
        return false;
    }
}
