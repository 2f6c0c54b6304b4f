/*
 * Drives a top-right UI block that switches between a minimap and a copy-scene ranking panel, and
 * opens or closes a function menu with tweens. Awake fills every reference from the root's
 * AttributeList by index, picks the first layout from the scene table, and registers enable and
 * disable handlers. Those handlers add or remove all the other event listeners, so the layout
 * reacts to game events only while enabled. The view flags, m_bIsOpen, m_bIsSpecial and the
 * one-second m_bIsTime lockout are shared by the click, event and touch paths. OpenMiniMap and
 * OpenCopyScene animate between layouts, while SetMiniMapTween and ResetCopySceneTween snap tweens
 * into place when a layout is set up.
 */
using System;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

/// <summary>
/// Derives from ComponentBase, which supplies rootObj and CheckAndAddComp and drives the overridden
/// Awake, Update and Dispose.
/// </summary>
public class MiniMapControlLogic : ComponentBase
{
    /// <summary>
    /// The public references below are overwritten in InitAttr from the AttributeList by fixed
    /// index, so the list order must match the assignments there.
    /// </summary>
    public MiniMapLogic MiniMapPanel;
    public CopySceneRankUILogic CopyScenePanel;
    public GameObject CountDownPanel;
    public GameObject ChangeBtnOpen;
    public GameObject ChangeBtnClose;
    public GameObject ArtifactEffectPrefab;
    public Transform ArtifactEffectParent;

    /// <summary>
    /// Played forward to move the minimap away (OpenCopyScene) and in reverse to bring it back
    /// (OpenMiniMap).
    /// </summary>
    public TweenPosition MiniMapTweenTop;
    /// <summary>
    /// Runs forward with m_MenuTweenRotation whenever m_bIsOpen becomes true and in reverse
    /// whenever it becomes false.
    /// </summary>
    public TweenPosition MiniMapTweenRight;

    /// <summary>
    /// Copy-scene tweens run opposite to MiniMapTweenTop: reverse shows the copy-scene panel,
    /// forward moves it away.
    /// </summary>
    public TweenPosition CopySceneTweenTop;
    public TweenPosition CopySceneTweenRight;
    public GameObject GmButton;
    public TweenRotation m_MenuTweenRotation;    //菜单箭头反转
    public GameObject MapBtn;
    public GameObject m_RedPoint;

    // 显示相关信息
    private bool IsShowCopyScenePanel;
    /// <summary>
    /// True when the copy-scene panel, not the minimap, is the base view; SetState decides which
    /// panel to show from it.
    /// </summary>
    private bool IsHideMiniMap;
    /// <summary>
    /// False while SetState has swapped to the other panel; SetState toggles it and the Show
    /// methods reset it to true.
    /// </summary>
    private bool IsNormalState;
    /// <summary>
    /// While true, ShowCountDown leaves the countdown panel alone; ShowGuildBattle and
    /// ShowBossScenePanel set it.
    /// </summary>
    private bool IsGuildBattle;
    /// <summary>
    /// Created once by SetArtifactEffectActive and reused by later calls.
    /// </summary>
    private GameObject ArtifactEffect;

    // 动画控制
    bool m_bIsOpen;
    /// <summary>
    /// Takes bClose from SetChangeBtn; true makes MenuBtnOnClick toggle the menu, false makes it
    /// call SetState.
    /// </summary>
    private bool m_bIsSpecial = true; //是否可点击
    /// <summary>
    /// Set for one second after menu clicks and fly events; while set, MenuBtnOnClick returns at
    /// once.
    /// </summary>
    bool m_bIsTime;
    /// <summary>
    /// Seconds added up by Update since m_bIsTime was set, reset to 0 once it reaches 1.
    /// </summary>
    private float m_TotalTime;

    public override void Awake()
    {
        // 初始化按钮
        InitAttr();
        // Defaults match ShowMiniMapPanel; the branch below may override them.
        IsShowCopyScenePanel = false;
        IsHideMiniMap = false;
        IsNormalState = true;
        IsGuildBattle = false;

        int nSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        Tab_SceneClass Tab_Scene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneId);

        // A world-boss scene or a scene class of Type 3 starts with the boss panel; any other
        // scene, or a missing table row, starts with the minimap.
        if (Tab_Scene != null
            && (Utils.IsInWorldBossScene(nSceneId) || Tab_Scene.Type == 3))
        {
            ShowBossScenePanel();
        }
        else
        {
            ShowMiniMapPanel();
        }

        // Called directly once because the ON_ENABLE listener is only registered below, so the
        // event handlers are added now for the already enabled root.
        HandleOnEnable(rootObj.name);
        // Start is private here and called by hand, so the red point reflects the current list on
        // creation.
        Start();
        // These two stay registered until Dispose and add or remove the other listeners each time
        // IsEqualObjName accepts the enabled or disabled name.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_DISABLE, HandleOnDisable);
    }

    /// <summary>
    /// Reads game objects 0 through 16 and buttons 0 through 2 by index; a shorter list throws, so
    /// the prefab's list layout must match these indexes.
    /// </summary>
    private void InitAttr()
    {
        AttributeList list = rootObj.GetComponent<AttributeList>();

        MiniMapPanel = CheckAndAddComp<MiniMapLogic>(list.m_lstGameObj[0], true);
        CopyScenePanel = CheckAndAddComp<CopySceneRankUILogic>(list.m_lstGameObj[1], true);
        CountDownPanel = list.m_lstGameObj[2];
        ChangeBtnOpen = list.m_lstGameObj[3];
        ChangeBtnClose = list.m_lstGameObj[4];
        ArtifactEffectPrefab = list.m_lstGameObj[5];
        ArtifactEffectParent = list.m_lstGameObj[6].transform;
        MiniMapTweenTop = list.m_lstGameObj[7].GetComponent<TweenPosition>();
        MiniMapTweenRight = list.m_lstGameObj[8].GetComponent<TweenPosition>();
        CopySceneTweenTop = list.m_lstGameObj[9].GetComponent<TweenPosition>();
        CopySceneTweenRight = list.m_lstGameObj[10].GetComponent<TweenPosition>();
        GmButton = list.m_lstGameObj[11];
        m_MenuTweenRotation = list.m_lstGameObj[12].GetComponent<TweenRotation>();
        MapBtn = list.m_lstGameObj[13];
        m_RedPoint = list.m_lstGameObj[14];


        // These two menus get their components but are not kept in fields.
        CheckAndAddComp<TopRightMenuUILogic>(list.m_lstGameObj[15], true);
        CheckAndAddComp<TopRightActivityMenuUILogic>(list.m_lstGameObj[16], true);

        // Buttons 0 and 1 both swap views through OnChangeBtnClick; button 2 is the menu button.
        EventDelegate.Add(list.m_lstUIButton[0].onClick, OnChangeBtnClick);
        EventDelegate.Add(list.m_lstUIButton[1].onClick, OnChangeBtnClick);
        EventDelegate.Add(list.m_lstUIButton[2].onClick, MenuBtnOnClick);
    }


    private void HandleOnEnable(string str)
    {
        // Events for other objects are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.ON_SHOW_MINIMAP, ShowMiniMapPanel);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ON_HIDE_MINIMAP, ChangeMiniMapPanel);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ON_SHOW_COPYSCENE, ShowNormalCopyScene);
        CEventManager.Instance.RegisterEvent(EEventType.ON_SHOW_GUILDBATTLE, ShowGuildBattle);
        CEventManager.Instance.RegisterEvent(EEventType.ON_SHOW_MARRYPANEL, ShowMarryScenePanel);
        CEventManager.Instance.RegisterEvent(EEventType.ON_SHOW_BOSSPANEL, ShowBossScenePanel);
        CEventManager.Instance.RegisterEvent(EEventType.ON_SHOW_GUILDDEFENCE, ShowGuildDefence);
        CEventManager.Instance.RegisterEvent(EEventType.ON_SHOW_GUILDDINNER, ShowGuildDinner);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ON_SHOW_COUNTDOWN, ShowCountDown);
        CEventManager.Instance.RegisterEvent(EEventType.ON_OPEN_COUNTDOWN, OpenCountDown); 
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ON_SET_ARTIFACTEFFECTACTIVE, SetArtifactEffectActive);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ON_HIDE_ARTIFACTEFFECT, HideArtifactEffect);
        CEventManager.Instance.RegisterEvent(EEventType.ON_COPYSCENEFAILURE,OnCopySceneEnd);
        CEventManager.Instance.RegisterEvent(EEventType.ON_COPYSCENESUCC,OnCopySceneEnd);
        CEventManager.Instance.RegisterEvent(EEventType.Update_Common_FunctionOpen,Update_Common_FunctionOpen);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.Show_TotalRedPoint, ShowTotalRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.CLOSE_UUPRIGTCONTROL, CloseBottomRightMenuByFly);
        CEventManager.Instance.RegisterEvent(EEventType.CLOSE_BottomRightMenu_WORLD_BOSSMAIN, CloseBottomRightMenuByWorldBoss);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SET_MENUOPEN_STATE, SetMenuOpenState);
        CEventManager.Instance.RegisterEvent(EEventType.ON_FLY_UI, OnChangeFlyUI);
        CEventManager.Instance.RegisterEvent(EEventType.ON_QIANFAMOKU, ShowQianFaMoKuPanel);

        // Outside the Windows and macOS editors, in a non-debug build, the GM button is hidden
        // each time this runs.
        if (Application.platform != RuntimePlatform.WindowsEditor
            && Application.platform != RuntimePlatform.OSXEditor
            && !Debug.isDebugBuild)
        {
            GmButton.SetActive(false);
        }
    }

    private void HandleOnDisable(string str)
    {
        // Every listener added in HandleOnEnable is removed here with the same delegate and type
        // argument, so a listener added there must also be removed here or it keeps firing after
        // disable.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_SHOW_MINIMAP, ShowMiniMapPanel);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ON_HIDE_MINIMAP, ChangeMiniMapPanel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ON_SHOW_COPYSCENE, ShowNormalCopyScene);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_SHOW_GUILDBATTLE, ShowGuildBattle);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_SHOW_MARRYPANEL, ShowMarryScenePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_SHOW_BOSSPANEL, ShowBossScenePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_SHOW_GUILDDEFENCE, ShowGuildDefence);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_SHOW_GUILDDINNER, ShowGuildDinner);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ON_SHOW_COUNTDOWN, ShowCountDown);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_OPEN_COUNTDOWN, OpenCountDown);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ON_SET_ARTIFACTEFFECTACTIVE, SetArtifactEffectActive);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ON_HIDE_ARTIFACTEFFECT, HideArtifactEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_COPYSCENEFAILURE, OnCopySceneEnd);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_COPYSCENESUCC, OnCopySceneEnd);
        CEventManager.Instance.UnRegisterEvent(EEventType.Update_Common_FunctionOpen, Update_Common_FunctionOpen);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.Show_TotalRedPoint, ShowTotalRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.CLOSE_UUPRIGTCONTROL, CloseBottomRightMenuByFly);
        CEventManager.Instance.UnRegisterEvent(EEventType.CLOSE_BottomRightMenu_WORLD_BOSSMAIN, CloseBottomRightMenuByWorldBoss);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_FLY_UI, OnChangeFlyUI);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SET_MENUOPEN_STATE, SetMenuOpenState);
        CEventManager.Instance.UnRegisterEvent(EEventType.ON_QIANFAMOKU, ShowQianFaMoKuPanel);

    }

    public override void Dispose()
    {
        // Removes the UI listeners first through HandleOnDisable with the root's name, then the
        // enable and disable listeners themselves.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_DISABLE, HandleOnDisable);
    }


    #region 小地图与副本切换逻辑


    void SetMenuOpenState(bool bState)
    {
        // Only records the flag; no tween runs, so the arrow and right tween keep their current
        // pose.
        m_bIsOpen = bState;

    }

    //转换按钮点击回调
    public void OnChangeBtnClick()
    {
        // Same sound id as MenuBtnOnClick; SetState then swaps views.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        SetState();
    }

     public void OnChangeEnd()
    {
        // m_bIsSpecial ends true only when the minimap is the base view and no copy-scene panel is
        // up, e.g. IsHideMiniMap false and IsShowCopyScenePanel false. Unlike SetState, this fires
        // ON_SET_SKILL with true.
        SetChangeBtn(IsNormalState, !IsHideMiniMap && !IsShowCopyScenePanel);
        CEventManager.Instance.FireEvent<bool>(EEventType.ON_SET_SKILL, true);
    }


    private void OnCopySceneEnd()
    {
        // After a copy scene succeeds or fails, a swapped view goes back through SetState unless
        // the copy-scene row is missing or has CopySceneType 1.
        if (!IsNormalState)
        {
            Tab_CopySceneLimit tabCopySceneLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);

            if (tabCopySceneLimit != null && tabCopySceneLimit.CopySceneType != 1)
            {
                SetState();
            }
        }
    }

    /// <summary>
    /// 设置切换按钮
    /// </summary>
    /// <param name="bOpen"></param>
    /// <param name="bClose"></param>
    private void SetChangeBtn(bool bOpen, bool bClose = false)
    {
        // Callers passing true for bClose make the menu button a plain open/close toggle; callers
        // passing false make it swap views through SetState.
        m_bIsSpecial = bClose;
    }

    /// <summary>
    /// 隐藏小地图
    /// </summary>
    private void ChangeMiniMapPanel(bool bShowMiniMap)
    {
        // With the copy-scene panel up, a hide request in swapped state swaps back, except for
        // CopySceneType 1; a missing row also swaps back. Without a copy-scene panel,
        // IsHideMiniMap is set to the inverse of bShowMiniMap. With the panel up in normal state,
        // nothing happens.
        if (IsShowCopyScenePanel && !bShowMiniMap && !IsNormalState)
        {
            Tab_CopySceneLimit CopySceneTable = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);

            if (CopySceneTable != null)
            {
                if (CopySceneTable.CopySceneType != 1)
                {
                    SetState();
                }
            }
            else
            {
                SetState();
            }
        }
        else if (!IsShowCopyScenePanel)
        {
            SetMiniMap(!bShowMiniMap);
        }
    }

    /// <summary>
    /// 设置小地图
    /// </summary>
    /// <param name="bHide"></param>
    void SetMiniMap(bool bHide)
    {
        IsHideMiniMap = bHide;

        // Hiding shows the copy-scene panel and makes the menu button swap views; showing returns
        // to the minimap, forces normal state and makes the button a plain toggle.
        if (IsHideMiniMap)
        {
            OpenCopyScene();
            SetChangeBtn(true, false);
        }
        else
        {
            OpenMiniMap();
            IsNormalState = true;
            SetChangeBtn(true, true);
        }

        // Only the hide branch can reach this, and only if the view was already swapped, because
        // the show branch sets IsNormalState true.
        if (!IsNormalState)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.ON_SET_SKILL, false);
        }
        CEventManager.Instance.FireEvent(EEventType.ON_CHANGMAP_CITY);
    }


    /// <summary>
    /// 切换副本小地图与菜单的状态
    /// </summary>
    void SetState()
    {
        // Leaving normal state shows the opposite of the base view and opens the menu; returning
        // shows the base view and closes it. Example: IsHideMiniMap true and IsNormalState true
        // shows the minimap, sets IsNormalState false and opens a closed menu.
        if (IsNormalState)
        {
            IsNormalState = false;

            if (IsHideMiniMap)
            {
                OpenMiniMap();
            }
            else
            {
                OpenCopyScene();
            }
            // m_bIsSpecial false makes the next menu press swap back through SetState.
            SetChangeBtn(false, false);

            // Checked after OpenCopyScene, which may have just closed an open menu; it is reopened
            // here, so the swapped view always ends with the menu open.
            if (!m_bIsOpen)
            {
                m_bIsOpen = true;
                m_MenuTweenRotation.PlayForward();
                MiniMapTweenRight.PlayForward();
                CEventManager.Instance.FireEvent(EEventType.Update_Common_FunctionMenuState);
            }

        }
        else
        {
            IsNormalState = true;

            if (IsHideMiniMap)
            {
                OpenCopyScene();
            }
            else
            {
                OpenMiniMap();
            }

            // m_bIsSpecial stays false, so the menu button keeps swapping views rather than
            // toggling.
            SetChangeBtn(true, false);

            if (m_bIsOpen)
            {
                m_bIsOpen = false;
                m_MenuTweenRotation.PlayReverse();
                MiniMapTweenRight.PlayReverse();
                CEventManager.Instance.FireEvent(EEventType.Update_Common_FunctionMenuState);
            }
        }
        // Both branches end with skills set false and a map-change event, fired after the tweens
        // start.
        CEventManager.Instance.FireEvent<bool>(EEventType.ON_SET_SKILL, false);
        CEventManager.Instance.FireEvent(EEventType.ON_CHANGMAP_CITY);
    }

    #endregion


    #region 动画播放

    /// <summary>
    /// Mirrors OpenCopyScene: the tween directions, IsCopySceneUI and the ON_SCENEHISTORY_SET value
    /// are all opposite, and the two must stay mirrored.
    /// </summary>
    private void OpenMiniMap()
    {
        MiniMapTweenTop.PlayReverse();
        CopySceneTweenTop.PlayForward();
        CopySceneTweenRight.PlayForward();
        GameManager.gameManager.PlayerDataPool.IsCopySceneUI = false;
        CEventManager.Instance.FireEvent<bool>(EEventType.ON_SCENEHISTORY_SET, true);
    }

    private void OpenCopyScene()
    {
        // An open menu is closed first, but it stays open when the copy-scene row is missing or
        // has CopySceneType 1.
        if (m_bIsOpen)
        {
            Tab_CopySceneLimit CopySceneTable = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);

            if (CopySceneTable != null && CopySceneTable.CopySceneType != 1)
            {
                m_bIsOpen = false;
                m_MenuTweenRotation.PlayReverse();
                MiniMapTweenRight.PlayReverse();
                CEventManager.Instance.FireEvent(EEventType.Update_Common_FunctionMenuState);
            }
        }

        MiniMapTweenTop.PlayForward();
        CopySceneTweenTop.PlayReverse();
        CopySceneTweenRight.PlayReverse();
        GameManager.gameManager.PlayerDataPool.IsCopySceneUI = true;
        CEventManager.Instance.FireEvent<bool>(EEventType.ON_SCENEHISTORY_SET, false);
    }

    /// <summary>
    /// The Play call only sets the direction; ResetToBeginning then samples that direction's
    /// starting pose and disabling holds it, so the move is instant. Example: end true gives
    /// PlayReverse, then factor 1, the pose OpenCopyScene animates to, so the minimap is moved away
    /// at once.
    /// </summary>
    private void SetMiniMapTween(bool end)
    {
        if (end)
        {
            MiniMapTweenTop.PlayReverse();
            // The snap-away path also closes an open menu and reports the menu state change.
            if (m_bIsOpen)
            {
                m_bIsOpen = false;
                m_MenuTweenRotation.PlayReverse();
                MiniMapTweenRight.PlayReverse();
                CEventManager.Instance.FireEvent(EEventType.Update_Common_FunctionMenuState);
            }
        }
        else
        {
            MiniMapTweenTop.PlayForward();
        }
        MiniMapTweenTop.ResetToBeginning();
        MiniMapTweenTop.enabled = false;
    }

    /// <summary>
    /// The minimap tween is only given a direction and animates, forward moving it away and reverse
    /// bringing it back. Both copy-scene tweens are snapped with PlayForward then ResetToBeginning
    /// to factor 0, the pose OpenCopyScene reverses to, so the panel appears in place at once.
    /// </summary>
    private void ResetCopySceneTween(bool bHide)
    {
        if (bHide)
        {
            MiniMapTweenTop.PlayReverse();
        }
        else
        {
            MiniMapTweenTop.PlayForward();
        }

        CopySceneTweenTop.PlayForward();
        CopySceneTweenTop.ResetToBeginning();
        CopySceneTweenTop.enabled = false;
        CopySceneTweenRight.PlayForward();
        CopySceneTweenRight.ResetToBeginning();
        CopySceneTweenRight.enabled = false;
    }

    #endregion

    #region 小地图与导航栏

    private void ShowMiniMapPanel()
    {
        // Resets to the plain minimap layout with all four view flags at their Awake defaults;
        // m_bIsOpen is left as it was.
        MapBtn.SetActive(true);
        SetMiniMapTween(false);
        CopyScenePanel.rootObj.SetActive(false);
        CountDownPanel.SetActive(false);
        SetChangeBtn(true, true);
        IsShowCopyScenePanel = false;
        IsHideMiniMap = false;
        IsNormalState = true;
        IsGuildBattle = false;
    }

    private void ShowMarryScenePanel()
    {
        // Acts only while RunningScene is 116; in other scenes the event is ignored and the
        // current layout stays.
        if (GameManager.gameManager.RunningScene == 116)
        {
            MapBtn.SetActive(false);
            SetMiniMapTween(true);
            CopyScenePanel.rootObj.SetActive(true);
            ResetCopySceneTween(false);
            CopyScenePanel.InitMarryInfo();
            CountDownPanel.SetActive(true);
            SetChangeBtn(true, false);
            IsShowCopyScenePanel = true;
            IsHideMiniMap = true;
            IsNormalState = true;
            IsGuildBattle = false;
        }
    }

    private void ShowQianFaMoKuPanel()
    {
        //显示计时器模块
        if(GameManager.gameManager.RunningScene==601)
        {
            CountDownPanel.SetActive(true);
        }
    }
    /// <summary>
    /// 显示副本界面
    /// </summary>
    private void ShowNormalCopyScene(int nCopySceneId)
    {
        // The copy-scene layouts share this pattern: minimap snapped away, copy-scene panel shown
        // and filled, m_bIsSpecial false, IsShowCopyScenePanel and IsHideMiniMap true. This one
        // leaves the countdown panel's visibility as it was.
        MapBtn.SetActive(true);
        SetMiniMapTween(true);
        CopyScenePanel.rootObj.SetActive(true);
        ResetCopySceneTween(false);
        CopyScenePanel.InitCSRankUI(nCopySceneId);
        SetChangeBtn(true, false);
        IsShowCopyScenePanel = true;
        IsHideMiniMap = true;
        IsNormalState = true;
        IsGuildBattle = false;
    }

    /// <summary>
    /// 显示帮战界面
    /// </summary>
    private void ShowGuildBattle()
    {
        // IsGuildBattle true makes ShowCountDown ignore hide requests; the map button is hidden.
        SetMiniMapTween(true);
        CopyScenePanel.rootObj.SetActive(true);
        ResetCopySceneTween(false);
        CopyScenePanel.InitGBRankUI();
        CountDownPanel.SetActive(false);
        SetChangeBtn(true, false);
        MapBtn.SetActive(false);
        IsShowCopyScenePanel = true;
        IsHideMiniMap = true;
        IsNormalState = true;
        IsGuildBattle = true;
    }

    /// <summary>
    /// 显示世界BOSS界面
    /// </summary>
    private void ShowBossScenePanel()
    {
        // Also sets IsGuildBattle true, so countdown hide requests are ignored in boss scenes too.
        MapBtn.SetActive(true);
        SetMiniMapTween(true);
        CopyScenePanel.rootObj.SetActive(true);
        ResetCopySceneTween(false);
        CopyScenePanel.InitBossScenePanel();
        CountDownPanel.SetActive(false);
        SetChangeBtn(true, false);
        IsShowCopyScenePanel = true;
        IsHideMiniMap = true;
        IsNormalState = true;
        IsGuildBattle = true;
    }

    /// <summary>
    /// 显示六界封魔界面
    /// </summary>
    private void ShowGuildDefence()
    {
        // Leaves the countdown panel's visibility as it was.
        MapBtn.SetActive(true);
        SetMiniMapTween(true);
        CopyScenePanel.rootObj.SetActive(true);
        ResetCopySceneTween(false);
        CopyScenePanel.InitGuildDefenceUI();
        SetChangeBtn(true, false);
        IsShowCopyScenePanel = true;
        IsHideMiniMap = true;
        IsNormalState = true;
        IsGuildBattle = false;
    }

    /// <summary>
    /// 显示公会晚会界面
    /// </summary>
    private void ShowGuildDinner()
    {
        // The minimap stays: there is no SetMiniMapTween call, ResetCopySceneTween(true) plays it
        // back in, and both copy-scene flags are false, so ChangeMiniMapPanel still treats this as
        // minimap mode while the copy-scene panel is visible.
        MapBtn.SetActive(true);

        CopyScenePanel.rootObj.SetActive(true);
        ResetCopySceneTween(true);
        CopyScenePanel.InitGuildDinnerUI();
        CountDownPanel.SetActive(false);
        SetChangeBtn(true, false);
        IsShowCopyScenePanel = false;

        IsHideMiniMap = false;
        IsNormalState = true;
        IsGuildBattle = false;
    }

    private void OpenCountDown()
    {
        CountDownPanel.SetActive(true);
    }


    /// <summary>
    /// 获取倒计时是否显示 true 显示 false 不显示
    /// </summary>
    /// <param name="bShow"></param>
    void ShowCountDown(bool bShow)
    {
        // Can only hide: a true argument changes nothing, and hiding is skipped while
        // IsGuildBattle. Showing goes through OpenCountDown or the scene handlers.
        if (!IsGuildBattle && !bShow)
        {
            CountDownPanel.SetActive(bShow);
        }
    }

    /// <summary>
    /// 设置宝物特效显示
    /// </summary>
    private void SetArtifactEffectActive(bool bActive)
    {
        // The first activation creates the effect under ArtifactEffectParent and gives every child
        // renderer the same sorting layer; later calls only toggle that instance. Deactivating
        // before any activation does nothing.
        if (bActive)
        {
            if (ArtifactEffect == null)
            {
                ArtifactEffect = UnityEngine.Object.Instantiate<GameObject>(ArtifactEffectPrefab, ArtifactEffectParent);
                Renderer[] TPRS = ArtifactEffect.GetComponentsInChildren<Renderer>();
                for (int i = 0; i < TPRS.Length; i++)
                {
                    TPRS[i].sortingLayerName = "TYPE_BASE";
                }
            }
            ArtifactEffect.SetActive(true);
        }
        else
        {
            if (ArtifactEffect != null)
            {
                ArtifactEffect.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 隐藏特效
    /// </summary>
    /// <param name="bHide"></param>
    private void HideArtifactEffect(bool bHide)
    {
        if (ArtifactEffect != null)
        {
            // Hidden by moving it to local (5000, 5000, 0) rather than deactivating, and restored
            // to the parent's origin; no effect if none was created yet.
            ArtifactEffect.transform.localPosition = bHide ? new Vector3(5000, 5000, 0) : Vector3.zero;
        }
    }

    #endregion

    #region 右下角按钮事件

    private void Start()
    {
        // An empty list leaves the red point as it is here.
        if (GameManager.gameManager.UpAndRedPointManager.OtherRedPointList.Count > 0)
        {
            ShowTotalRedPoint(true);
        }
    }
    public override void Update()
    {
        // Example: once m_bIsTime is set, the first frame where the added deltaTime reaches 1
        // clears it, about 60 frames at 60 fps.
        if (m_bIsTime)
        {
            m_TotalTime += Time.deltaTime;
            if (m_TotalTime >= 1)
            {
                m_bIsTime = false;
                m_TotalTime = 0;
            }
        }
        // Runs every frame, whether or not the lockout is active.
        CheckToClose();

    }

    private void ShowTotalRedPoint(bool isShow)
    {
        // The argument is overwritten: visibility always follows whether OtherRedPointList has
        // entries, and SetActive is called only when the state changes.
        isShow = GameManager.gameManager.UpAndRedPointManager.OtherRedPointList.Count > 0;

        if (isShow == true)
        {
            if (m_RedPoint.activeSelf == false)
            {
                m_RedPoint.SetActive(true);
            }
        }
        else
        {
            if (m_RedPoint.activeSelf == true)
            {
                m_RedPoint.SetActive(false);
            }
        }
    }

    private void CloseBottomRightMenuByWorldBoss()
    {
        // Goes through MenuBtnOnClick, so it is skipped during the lockout, and with m_bIsSpecial
        // false it calls SetState instead of just closing.
        if (m_bIsOpen)
        {
            MenuBtnOnClick();
        }

    }

    /// <summary>
    /// 切换UI
    /// </summary>
    private void OnChangeFlyUI()
    {
        // Starts the one-second lockout only; the menu state is unchanged.
        m_TotalTime = 0f;
        m_bIsTime = true;
    }

    private void CloseBottomRightMenuByFly()
    {
        // Closes the menu without the lockout check and then starts the lockout. It plays the
        // reverse tweens even when the menu is already closed and does not fire
        // Update_Common_FunctionMenuState.
        m_TotalTime = 0f;
        m_bIsTime = true;
        m_bIsOpen = false;
        m_MenuTweenRotation.PlayReverse();
        MiniMapTweenRight.PlayReverse();
    }
    public void MenuBtnOnClick()
    {
        // Each accepted press starts a new one-second lockout, so a second press within a second
        // is dropped.
        if (m_bIsTime)
            return;
        m_bIsTime = true;
        // With m_bIsSpecial true it fires the menu-state event before toggling m_bIsOpen and both
        // menu tweens; otherwise SetState swaps views and opens or closes the menu itself.
        if (m_bIsSpecial)
        {
            CEventManager.Instance.FireEvent(EEventType.Update_Common_FunctionMenuState);
            if (m_bIsOpen)
            {
                m_bIsOpen = false;
                m_MenuTweenRotation.PlayReverse();
                MiniMapTweenRight.PlayReverse();
            }
            else
            {
                m_bIsOpen = true;
                m_MenuTweenRotation.PlayForward();
                MiniMapTweenRight.PlayForward();
            }
        }
        else
        {
            SetState();
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }


    private void Update_Common_FunctionOpen()
    {
        // Opens the menu only when closed, through MenuBtnOnClick, so the lockout and m_bIsSpecial
        // apply.
        if (!m_bIsOpen)
        {
            MenuBtnOnClick();
        }
    }
    /// <summary>
    /// 点击空白区域关闭
    /// </summary>
    public void CheckToClose()
    {
        // Closes an open menu when a touch lands outside objects tagged FunctionMenu or Guide and
        // no sub-UI is open. Any touch in the Moved, Ended or Stationary phase cancels the check
        // for this frame, so it acts only when every touch is Began or Canceled.
        if (Input.touchCount > 0)
        {
            bool IsOK = true;
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    IsOK = false;
                    break;
                }
                // RaycastAll returns every collider on the ray, not only the nearest, so a tagged
                // collider under another still blocks closing.
                Ray ray = UICamera.mainCamera.ScreenPointToRay(touch.position);
                var hits = Physics.RaycastAll(ray);
                foreach (var hit in hits)
                {
                    if (hit.collider.gameObject.tag.Equals("FunctionMenu") || hit.collider.gameObject.tag.Equals("Guide"))
                    {
                        IsOK = false;
                        break;
                    }
                }
                if (!IsOK)
                    break;
            }
            if (IsOK && m_bIsOpen)
            {
                // MenuBtnOnClick closes the menu when m_bIsSpecial is true but calls SetState
                // otherwise; its lockout stops repeat calls on the next frames.
                if (UIManager.Instance().SubUICount() == 0)
                {
                    MenuBtnOnClick();
                }
            }
        }
    }
    #endregion
}
