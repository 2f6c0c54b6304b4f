/*
 * Drives one button of a top-right menu that is configured by a Tab_TopRightMenu row. InitItem
 * binds the row, picks the collapse-button or icon look, and subscribes handlers that switch a
 * highlight effect. ItemBtnOnClick routes a click by the row's Type and ID to a panel, a scene
 * check, a path search or the collapse toggle. A Type_Invalid item fires
 * ET_OnCloseMainMenu/ET_OnOpenMainMenu, and each item of that type also listens for them. Awake
 * must run before InitItem, because InitItem uses the sprites and objects that InitInspector
 * caches; IsShenQiRenZhuRed and IsLevelUpGift scan config tables to choose the m_QiPao text.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

public class GameMenuItem : ComponentBase
{
    /// <summary>
    /// Filled by InitInspector from fixed slots of the attribute list; shown only for items whose
    /// Type is not Type_Invalid.
    /// </summary>
    private UISprite m_MenuIcon;
    /// <summary>
    /// Collapse-button sprite; its spriteName switches between the open and closed art whenever
    /// m_IsOpen changes.
    /// </summary>
    private UISprite m_ShrinkBtn;
    private GameObject m_RedPoint;
    /// <summary>
    /// Parent of the highlight effect. Every ControlEffect variant sets its active state, so
    /// whichever handler runs last decides whether it shows.
    /// </summary>
    private GameObject m_EffectRoot;
    private GameObject m_Effect;
    /// <summary>
    /// Speech bubble with a child "Label"; only SetQiPao changes it, and only for the item whose ID
    /// equals Type_Up's value.
    /// </summary>
    private GameObject m_QiPao;
    private TweenAlpha m_TweemAlpha;
    private TweenPosition m_TweenPosition;
    private Tab_TopRightMenu m_Data;
    public TweenPosition TweenPosition
    {
        get
        {
            return this.m_TweenPosition;
        }
    }

    public Tab_TopRightMenu MenuData
    {
        get
        {
            return this.m_Data;
        }
    }

    /// <summary>
    /// Returns -1 when no row has been bound yet, i.e. before InitItem.
    /// </summary>
    public int Id
    {
        get
        {
            if (this.m_Data != null)
            {
                return this.m_Data.ID;
            }
            return -1;
        }
    }

    /// <summary>
    /// Two-digit slot code used by OnClose: the tens digit picks the row (1 or 2) and the units
    /// digit the column.
    /// </summary>
    public int Index { get; set; }

    private Vector3 m_OpenRotate;

    private Vector3 m_CloseRotate;

    /// <summary>
    /// Collapse state of a Type_Invalid item; true means the menu is expanded. It starts true in
    /// InitAttr and can be overridden by InitItem's bIsOpen.
    /// </summary>
    private bool m_IsOpen;

    /// <summary>
    /// Set when SetRedPointTrue actually turned the red point on, so that collapsing the menu shows
    /// it again and expanding hides it.
    /// </summary>
    private bool m_bShouSuoRedPoint = false;

    /// <summary>
    /// Click debounce for the collapse toggle: set on each toggle and cleared by Update after 0.3
    /// s. Clicks in between are ignored.
    /// </summary>
    private bool m_bIsTime = false;
    private float m_TotalTime = 0;

    /// <summary>
    /// InitAttr runs before InitInspector so that m_IsOpen has its default before any click can
    /// arrive.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }

    /// <summary>
    /// Unregisters every handler this component may have added. Removing a handler that was never
    /// registered is expected here, because InitItem calls this before re-registering.
    /// </summary>
    void OnDestroy()
    {
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect_PetCrtitical);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect_KaiFuPaiHang);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect_FirstRecharge);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnCloseMainMenu, this.OnCloseMenu);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnOpenMainMenu, this.OnOpenMenu);
    }

    public override void Dispose()
    {
        // Reuses OnDestroy so that a disposed item stops receiving ET_ShouSuoResult and menu
        // open/close events.
        OnDestroy();
    }

    public override void Update()
    {
        // m_TotalTime keeps growing by frame time only while m_bIsTime is set. Once it passes 0.3
        // s both are reset, which re-enables the collapse click.
        if (m_bIsTime)
        {
            m_TotalTime += Time.deltaTime;
            if (m_TotalTime > 0.3f)
            {
                m_bIsTime = false;
                m_TotalTime = 0;
            }
        }
    }

    /// <summary>
    /// Slides the item 60 units right while fading it. Example: Index 13 has tens digit 1 and units
    /// digit 3, so from = (-174, 0, 0) and to = (-114, 0, 0). Index 23 gives from = (-174, -62, 0).
    /// Any other tens digit leaves from at zero.
    /// </summary>
    public void OnClose()
    {
        m_TweemAlpha.PlayForward();
        Vector3 from = Vector3.zero;
        if (Index / 10 == 1)
        {
            from = new Vector3((-1 * (Index % 10)) * 58, 0, 0);
        }
        else if (Index / 10 == 2)
        {
            from = new Vector3((-1 * (Index % 10)) * 58, -62, 0);
        }
        // The target only differs in x, so the slide is horizontal and keeps the row's y.
        Vector3 to = new Vector3(from.x+60, from.y, from.z);
        // from and to are written before PlayForward so the tween starts from this item's slot and
        // not from values left by an earlier call.
        m_TweenPosition.from = from;
        m_TweenPosition.to = to;
        m_TweenPosition.PlayForward();
    }

    public void OnOpen()
    {
        // The reverse playback starts first and ResetToBeginning follows. Both tweens end up at
        // their start values, with the item visible in its original place.
        m_TweemAlpha.PlayReverse();
        m_TweenPosition.PlayReverse();
        m_TweemAlpha.ResetToBeginning();
        m_TweenPosition.ResetToBeginning();
    }

    void InitAttr()
    {
        m_OpenRotate = new Vector3(0, 0, 0);
        m_CloseRotate = new Vector3(0, 0, 180);
        m_IsOpen = true;
    }

    void InitInspector()
    {
        // Slot order is fixed: 0 icon sprite, 1 shrink sprite, 2 red point, 3 effect root, 4
        // effect, 5 bubble, 6 TweenAlpha, 7 TweenPosition. The list needs at least eight entries.
        List<GameObject> gameAttr = GetAttrList().m_lstGameObj;
        if (m_MenuIcon == null)
        {
            m_MenuIcon = gameAttr[0].GetComponent<UISprite>();
        }

        if (m_ShrinkBtn == null)
        {
            m_ShrinkBtn = gameAttr[1].GetComponent<UISprite>();
        }

        if (m_RedPoint == null)
        {
            m_RedPoint = gameAttr[2];
        }

        // The effect root must have a child named "ZhuanEffect". The component is added to that
        // child only when the root is first cached.
        if (m_EffectRoot == null)
        {
            m_EffectRoot = gameAttr[3];
            CheckAndAddComp<ZhuanEffect>(m_EffectRoot.transform.Find("ZhuanEffect").gameObject, true, null);
        }


        if (m_Effect == null)
        {
            m_Effect = gameAttr[4];
        }

        if (m_QiPao == null)
        {
            m_QiPao = gameAttr[5];
        }

        if (m_TweemAlpha == null)
        {
            m_TweemAlpha = gameAttr[6].GetComponent<TweenAlpha>();
        }

        if (m_TweenPosition == null)
        {
            m_TweenPosition = gameAttr[7].GetComponent<TweenPosition>();
        }

        // The whole item root is the click target, so every click goes through ItemBtnOnClick
        // whatever the item's Type.
        UIEventListener.Get(rootObj).onClick = ItemBtnOnClick;
    }

    /// <summary>
    /// Can be called again on the same component. OnDestroy runs first, so handlers from an earlier
    /// binding are removed before new ones are added and nothing is registered twice.
    /// </summary>
    public void InitItem(Tab_TopRightMenu vData,bool bIsOpen = true)
    {
        OnDestroy();
        m_Data = vData;
        // Type_Invalid marks the collapse button. It takes the caller's open state, shows the
        // matching shrink sprite and listens for menu open/close fired by any collapse button.
        if (m_Data.Type == (int)EMenumType.Type_Invalid)
        {
            m_IsOpen = bIsOpen;
            m_ShrinkBtn.gameObject.SetActive(true);
            if (m_IsOpen)
            {
                m_ShrinkBtn.spriteName = "2_hud1_MenuBtn_B_1";
            }
            else
            {
                m_ShrinkBtn.spriteName = "2_hud1_MenuBtn_B_2";
            }
            CEventManager.Instance.RegisterEvent(EEventType.ET_OnCloseMainMenu, this.OnCloseMenu);
            CEventManager.Instance.RegisterEvent(EEventType.ET_OnOpenMainMenu, this.OnOpenMenu);
        }
        else
        {
            m_MenuIcon.gameObject.SetActive(true);
            m_MenuIcon.spriteName = m_Data.Icon;
        }
        // Effect order matters: every item except ID 11 first switches the effect off, and the ID
        // 18 and ID 17 blocks below may switch it back on for their own conditions.
        if(vData.ID == 11)
        {
            CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect);
            ControlEffect(true);
        }
        else
        {
            this.ControlEffect(false); 
        }
        if(vData.ID == 18)
        {
            // The effect for ID 18 is only wired up while the player has not opened it and
            // IsOpenRank still holds. Otherwise it stays off from the ControlEffect(false) above.
            if (GameManager.gameManager.PlayerDataPool.IsOpenKaiFuPaiHang == false && IsOpenRank())
            {
                CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect_KaiFuPaiHang);
                ControlEffect_KaiFuPaiHang(true);
            }
        }
        if (vData.ID == 17)
        {
            if(GameManager.gameManager.PlayerDataPool.IsOpenRecharge == false)
            {
                CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_ShouSuoResult, ControlEffect_FirstRecharge);
                ControlEffect_FirstRecharge(true);
            }
            int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_1007);
            bool isFLagSet = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMissionFlagId_194);
            // Uses the same test as the ActivityPanel branch of ItemBtnOnClick: while mission data
            // 1007 is 0 or flag 194 is unset, this item shows the "Icon_33" sprite in place of its
            // configured icon.
            if (missionData == 0 || !isFLagSet)
            {
                m_MenuIcon.spriteName = "Icon_33";
            }
        }
        SetQiPao();
    }

    /// <summary>
    /// Acts only when the bound ID equals Type_Up's value (5). IsOpenFuLi hides the bubble, which
    /// ItemBtnOnClick sets after item 5 is clicked. Otherwise the level-up gift text takes priority
    /// over the ShenQiRenZhu text. If neither check holds, m_QiPao keeps whatever state it already
    /// had.
    /// </summary>
    public void SetQiPao()
    {
        if (m_Data.ID == (int)EMenumType.Type_Up)
        {
            if (GameManager.gameManager.PlayerDataPool.IsOpenFuLi)
            {
                m_QiPao.SetActive(false);
                return;
            }

            if (IsLevelUpGift())
            {
                m_QiPao.SetActive(true);
                m_QiPao.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{40502}");
                return;
            }
            else if(IsShenQiRenZhuRed())
            {
                m_QiPao.SetActive(true);
                m_QiPao.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{40503}");
                return;
            }
        }
    }

    void ControlEffect_PetCrtitical(bool bIsShow)
    {
        // The effect shows only when all three hold: the event argument, the global menu-effect
        // switch and the pet's IsFirstClick flag.
        m_EffectRoot.SetActive(bIsShow && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect&&GameManager.gameManager.PlayerDataPool.PetData.IsFirstClick);
    }

    void ControlEffect(bool bIsShow)
    {
        // bIsShow comes from ET_ShouSuoResult, or from InitItem's direct call. The global
        // IsShowMenuEffect switch can still keep the effect hidden.
        m_EffectRoot.SetActive(bIsShow && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
    }

    void ControlEffect_FirstRecharge(bool bIsShow)
    {
        // This variant is called from InitItem and from the click handler as well as by the event,
        // so it checks that the effect root has been cached.
        if(m_EffectRoot != null)
        {
            // Once IsOpenRecharge is true, which happens on the first click of item 17, this
            // always hides the effect, whatever bIsShow is.
            m_EffectRoot.SetActive(bIsShow && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect && GameManager.gameManager.PlayerDataPool.IsOpenRecharge == false);
        }
    }

    void ControlEffect_KaiFuPaiHang(bool bIsShow)
    {
        // Same pattern as the recharge variant, gated by IsOpenKaiFuPaiHang, which the first click
        // of item 18 sets.
        m_EffectRoot.SetActive(bIsShow && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect && GameManager.gameManager.PlayerDataPool.IsOpenKaiFuPaiHang == false);
    }

    /// <summary>
    /// True while the current server time is before the end of the server open date plus 6 days, or
    /// when UpAndRedPointManager.CheckKaiFuPaiHang reports true. The open date is cut to midnight.
    /// </summary>
    bool IsOpenRank()
    {
        DateTime date = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year,
            GameManager.gameManager.ServerCfg.ServerOpenDate.Month,
            GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
        

        date = date.AddDays(6);
        // CurServerTime is multiplied by TicksPerMillisecond, so it is treated as milliseconds and
        // the product becomes DateTime ticks.
        DateTime nowDate = new DateTime(ServerTimeHelper.CurServerTime * System.TimeSpan.TicksPerMillisecond);
        TimeSpan ts = date - nowDate;
        // TotalDays is cast to int, which truncates toward zero. Example: with a deadline at 00:00
        // on day 6, a time of 18:00 on day 6 gives -0.75 days → 0 → true. Exactly 00:00 on day 7
        // gives -1 → false.
        if ((int)(ts.TotalDays) >= 0)
            return true;
        if(GameManager.gameManager.UpAndRedPointManager.CheckKaiFuPaiHang())
            return true;
        return false;
    }

    /// <summary>
    /// Does nothing before InitItem, and does nothing on an expanded collapse button. A red point
    /// lit here is remembered in m_bShouSuoRedPoint so that the collapse handlers can show it again
    /// or hide it.
    /// </summary>
    public void SetRedPointTrue()
    {
        if (this.m_Data == null)
            return;

        if (this.m_Data.Type == (int)EMenumType.Type_Invalid && this.m_IsOpen==true)
            return;

        // The flag is set only when the point was actually off. A second call while the point is
        // lit changes nothing.
        if (!m_RedPoint.activeSelf)
        {
            m_bShouSuoRedPoint = true;
            m_RedPoint.SetActive(true);
        }
    }

    /// <summary>
    /// Clearing m_bShouSuoRedPoint here stops later collapse/expand toggles from bringing the point
    /// back.
    /// </summary>
    public void SetRedPointFalse()
    {
        if (m_RedPoint.activeSelf)
        {
            m_bShouSuoRedPoint = false;
            m_RedPoint.SetActive(false);
        }
    }

    /// <summary>
    /// Handler for ET_OnCloseMainMenu; it applies the same collapsed state that a click on the
    /// collapse button sets locally.
    /// </summary>
    public void OnCloseMenu()
    {
        m_IsOpen = false;
        m_ShrinkBtn.spriteName = "2_hud1_MenuBtn_B_2";
        if (m_bShouSuoRedPoint)
        {
            m_RedPoint.SetActive(true);
        }
    }

    /// <summary>
    /// Handler for ET_OnOpenMainMenu; it restores the expanded sprite and hides any red point that
    /// collapsing had shown.
    /// </summary>
    void OnOpenMenu()
    {
        m_IsOpen = true;
        m_ShrinkBtn.spriteName = "2_hud1_MenuBtn_B_1";
        if (m_bShouSuoRedPoint)
        {
            m_RedPoint.SetActive(false);
        }
    }
    /// <summary>
    /// Dispatch order: ignore the click if there is no row, play the click sound, block the listed
    /// IDs in another world, open the panel for ID 22, switch on Type, and finally apply per-ID
    /// follow-ups. Any early return skips those follow-ups.
    /// </summary>
    public void ItemBtnOnClick(GameObject go)
    {
        if (this.m_Data == null)
            return;

        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundEnum.CommonButton);
        // For IDs 2, 7, 13, 17 and 18, Utils.IsInOtherWorld(true) returning true ends the click
        // before anything opens, and before the ID 17/18 flags are set.
        if ((this.m_Data.ID == 2)||(this.m_Data.ID==7)||(this.m_Data.ID==13) || (this.m_Data.ID == 18) || (this.m_Data.ID == 17))
        {
            if (Utils.IsInOtherWorld(true))
                return;
        }

        if (this.m_Data == null)
            return;

        if(this.m_Data.ID == 22)
        {
            UIManager.ShowUI(UIInfo.ProfanityPanel, null);
            return;
        }

        switch (this.m_Data.Type)
        {
            // Collapse toggle. The debounce flag is set before toggling, and clicks are refused
            // until Update clears it 0.3 s later. This item is itself registered for the fired
            // events, so its handlers repeat the same assignments, and the result does not depend
            // on when they run.
            case (int)EMenumType.Type_Invalid:
                {
                    if (m_bIsTime) return;
                    m_bIsTime = true;
                    if (m_IsOpen)
                    {
                        m_IsOpen = false;
                        m_ShrinkBtn.spriteName = "2_hud1_MenuBtn_B_2";
                        CEventManager.Instance.FireEvent(EEventType.ET_OnCloseMainMenu); 
                        if (m_bShouSuoRedPoint)
                        {
                            m_RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        m_IsOpen = true;
                        m_ShrinkBtn.spriteName = "2_hud1_MenuBtn_B_1";
                        CEventManager.Instance.FireEvent(EEventType.ET_OnOpenMainMenu);
                        if (m_bShouSuoRedPoint)
                        {
                            m_RedPoint.SetActive(false);
                        }
                    }
                    break;
                }
            case (int)EMenumType.Type_ShowUI:
                {
                    // A first parameter of -1 means no panel. IDs 21, 23 and 24 start platform
                    // features, and any other ID does nothing. The return skips the per-ID code
                    // after the switch.
                    if (this.m_Data.ParamList[0] == -1)
                    {
                        if (m_Data.ID == 21)
                        {
                            ChanConnector.YSDKPerformFeature("bbs");
                        }
                        else if(m_Data.ID == 23)
                        {
                            //-- OPPO社区
                            ChanConnector.LaunchOppoForum();
                        }
                        else if(m_Data.ID == 24)
                        {
                            //-- Vivo社区
                            ChanConnector.LaunchVivoForum();
                        }
                        return;
                    }
                    if (this.m_Data.ParamList[0] == (int)(EUIInfo.ResetBoxPanel))
                    {
                        // The tip position is the sum of the localPositions of the clicked object
                        // and its six nearest ancestors. It ignores their scale and rotation and
                        // needs at least six ancestors. MoveTipPos gets it as param[0].
                        UIManager.ShowUI(this.m_Data.ParamList[0], MoveTipPos, new object[] { go.transform.localPosition+ go.transform.parent.localPosition+ go.transform.parent.parent.localPosition
                            +go.transform.parent.parent.parent.localPosition+ go.transform.parent.parent.parent.parent.localPosition+ go.transform.parent.parent.parent.parent.parent.localPosition
                            +go.transform.parent.parent.parent.parent.parent.parent.localPosition});
                        // This branch plays the common button sound a second time, in addition to
                        // the one at the start of the method.
                        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundEnum.CommonButton);
                    }
                    else if (this.m_Data.ParamList[0] == (int)(EUIInfo.RewardBackPanel))
                    {
                        UIManager.ShowUI(this.m_Data.ParamList[0], MoveTipPos, new object[] { go.transform.localPosition+ go.transform.parent.localPosition+ go.transform.parent.parent.localPosition
                            + go.transform.parent.parent.parent.localPosition+ go.transform.parent.parent.parent.parent.localPosition+ go.transform.parent.parent.parent.parent.parent.localPosition 
                            +go.transform.parent.parent.parent.parent.parent.parent.localPosition});
                        GameManager.gameManager.SoundManager.PlaySoundEffect(SoundEnum.CommonButton);
                    }
                    else if (this.m_Data.ParamList[0] == (int)EUIInfo.EquipPanel)
                    {
                        // Once the equip panel reports it is shown, ET_HandleEquip is fired with
                        // EPT_Reset so that the panel opens in its reset mode.
                        UIManager.ShowUI((int)EUIInfo.EquipPanel, (bool bSync, object[] vParam)=>
                        {
                            CEventManager.Instance.FireEvent(EEventType.ET_HandleEquip, (int)Games.Item.EEquipPanelType.EPT_Reset);
                        });
                    }

                    else if (this.m_Data.ParamList[0] == (int)EUIInfo.ActivityPanel)
                    {
                        int missionId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_1007);
                        bool isFLagSet = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EMissionFlagId_194);
                        // Same condition that swaps this item's icon in InitItem: until mission
                        // data 1007 is non-zero and flag 194 is set, the first-gift panel opens in
                        // place of the activity panel.
                        if (missionId == 0 || !isFLagSet)
                        {
                            UIManager.ShowUI(UIInfo.FirstGiftBagPanel);
                        }
                        else
                        {
                            UIManager.ShowUI(UIInfo.ActivityPanel, 
                                (bool bSuccess, object[] param)=>
                                {
                                    if (RechargePanel.IsShowDailyGodBoxRedPoint())
                                    {
                                        CEventManager.Instance.FireEvent(EEventType.ET_DailyGodRemedyPrint, true);
                                    }
                                } );
                        }
                    }
                    else if (this.m_Data.ParamList[0] == (int)EUIInfo.TongTianTaPanel)
                    {
                        ShowTongTianTa();
                    }
                    else if (this.m_Data.ParamList[0] == (int)EUIInfo.RunesTreasurePanel)
                    {
                        // If the free time has come (FreeRunesTreasureTime not after the current
                        // server time) and mission data 25 is at least 101, PvpShowPanel is cached
                        // once the runes panel is shown. Otherwise the panel opens without that
                        // step.
                        if (GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime <= ServerTimeHelper.CurServerTime
                            && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_25) >= 101)
                        {
                            UIManager.ShowUI(UIInfo.RunesTreasurePanel, (bool bSync, object[] vParam) =>
                            {
                                UIManager.AddCacheUIInfo((int)EUIInfo.PvpShowPanel);
                            });
                        }
                        else
                        {
                            UIManager.ShowUI(UIInfo.RunesTreasurePanel);
                        }
                    }
                    else if (this.m_Data.ParamList[0] == (int)EUIInfo.XueJiPanel)
                    {
                        //-- 开启雪鸡功能要求链接天巡
                        if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenFlag.EFOF_KAIQITIANXUN_CHECK))
                        {
                            UIManager.ShowUI(UIInfo.XueJiPanel);
                        }
                        else
                        {
                            UIManager.ShowUI(UIInfo.TianXunPanel);
                        }
                    }
                    else
                    {
                        // For any other value, ParamList[0] is used directly as the UI id to show.
                        UIManager.ShowUI(this.m_Data.ParamList[0]);
                    }
                    break;
                }
            case (int)EMenumType.Type_Pvp:
                {
                    //-- 是否能够进入
                    Tab_SceneClass scene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
                    // A scene without a Tab_SceneClass row, or a PvP activity row that is missing,
                    // shows tip 12021. A scene that cannot transmit shows tip 12020.
                    if (scene == null)
                    {
                        MessageTipManager.ShowTips(12021);
                        return;
                    }

                    if (scene.CanTransmit)
                    {
                        Tab_ActivityBase activityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(PvPContestData.PVP_ACTIVITY_BASE_ID);
                        if (activityBase == null)
                        {
                            MessageTipManager.ShowTips(12021);
                            return;
                        }

                        // Near the PvP NPC, the contest panel opens unless the player is already
                        // in the WORLD_PVP_SCENE_FENGHUOLIAOYUAN scene, in which case the click
                        // does nothing. Farther away, an OK/Cancel box offers to auto-path there.
                        if (IsNearByPvpNpc(activityBase.TargetNpcSceneID, activityBase.TargetNpcPosX, activityBase.TargetNpcPosZ))
                        {
                            if (GameManager.gameManager.RunningScene != SharedConst.WORLD_PVP_SCENE_FENGHUOLIAOYUAN)
                            {
                                UIManager.ShowUI(UIInfo.PvpContestPanel);
                            }
                        }
                        else
                        {
                            string content = StrDictionary.GetClientDictionaryString("#{12022}");
                            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{12023}"), content, ConfirmAutoPathToPvPNpc);
                        }
                    }
                    else
                    {
                        MessageTipManager.ShowTips(12020);
                    }
                   
                    break;
                }
            case (int)EMenumType.Type_ZhuQue:
                {
                    UIManager.ShowUI(UIInfo.CollectPanel, null);
                    break;
                }
            case (int)EMenumType.Type_Up:
                {
                    // With pending entries in UpAndRedPointList, a ChatMessage popup is placed
                    // next to this button. With none, ET_HaveNewMail is fired.
                    if (GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList.Count > 0)
                    {
                        // Converts the button's world position into the local space of the first
                        // UIRoot, then moves 1.7 widths left and half a height up. Example: a
                        // 40×40 widget moves x by -68 and y by +20. The result is stored before
                        // ChatMessage is shown.
                        Vector3 TempMousePos = UIRoot.list[0].transform.InverseTransformPoint(rootObj.transform.position);
                        TempMousePos.x -= rootObj.transform.GetComponent<UIWidget>().width * 1.7f;
                        TempMousePos.y += rootObj.transform.GetComponent<UIWidget>().height / 2f;
                        GameManager.gameManager.PlayerDataPool.ChatUrlPosition = TempMousePos;
                        UIManager.ShowUI(UIInfo.ChatMessage); 
                    }
                    else
                    {
                        CEventManager.Instance.FireEvent(EEventType.ET_HaveNewMail);
                    }

                    break;
                }
            // Opens the same tower panel as the TongTianTaPanel parameter of Type_ShowUI, with the
            // same copy-scene check. Types with no case here, such as Type_Blood and Type_ZhiYin,
            // do nothing in the switch.
            case (int)EMenumType.Type_WeiTianLu:
                {
                    ShowTongTianTa();
                    break;
                }
            default:
                break;
        }

        // Plays an extra sound for ID 16, in addition to the common button sound played earlier.
        if (this.m_Data.ID == 16)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(SoundEnum.CommonButton_ID4);
        }

        //-- 点击总动员按钮后不再显示奖励特效
        if(this.m_Data.ID == 5)
        {
            // Setting IsOpenFuLi before SetQiPao makes SetQiPao hide the bubble on item 5.
            GameManager.gameManager.PlayerDataPool.IsOpenFuLi = true;
            SetQiPao();
        }

        //-- 点击首充后不再显示奖励特效
        if (this.m_Data.ID == 17)
        {
            // The flag is set first, so ControlEffect_FirstRecharge hides the effect now, and
            // later ET_ShouSuoResult events keep it hidden.
            GameManager.gameManager.PlayerDataPool.IsOpenRecharge = true;
            ControlEffect_FirstRecharge(false);
        }

        //-- 点击开服排行后不再显示奖励特效
        if (this.m_Data.ID == 18)
        {
            // As for ID 17: the flag is set first, so later ET_ShouSuoResult events can no longer
            // show this effect.
            GameManager.gameManager.PlayerDataPool.IsOpenKaiFuPaiHang = true;
            ControlEffect_KaiFuPaiHang(false);
        }
    }

    /// <summary>
    /// Inside a copy map, the current copy is looked up by CopySceneId and an ECST_TEAR copy is
    /// refused with tip 8603. In every other case the tower panel opens with OnShowTowerPanel as
    /// its callback.
    /// </summary>
    void ShowTongTianTa()
    {
        if (GameManager.gameManager.CheckIsSceneCopyMap())
        {
            Tab_CopySceneLimit copyTab = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.CopySceneId);
            if (copyTab.CopySceneType == (int)ECopySceneType.ECST_TEAR)
            {
                MessageTipManager.ShowTips(8603);
                return;
            }
            UIManager.ShowUI(UIInfo.TongTianTaPanel, OnShowTowerPanel);
        }
        else
        {
            UIManager.ShowUI(UIInfo.TongTianTaPanel, OnShowTowerPanel);
        }
    }

    /// <summary>
    /// Runs once the tower panel has been shown. If the tower guide is active, ET_TowerGuideEnd is
    /// fired.
    /// </summary>
    void OnShowTowerPanel(bool bSuccess,object[] param)
    {
        if(GameManager.gameManager.PlayerDataPool.IsOnTowerGuide)
        {
            //-- 关闭通天塔引导
            CEventManager.Instance.FireEvent(EEventType.ET_TowerGuideEnd);
        }
    }

    /// <summary>
    /// Callback for the ResetBoxPanel and RewardBackPanel branches. param[0] is the summed local
    /// position built in ItemBtnOnClick, and it is unboxed to Vector3 and passed on with
    /// ET_ShowPressIconTip.
    /// </summary>
    void MoveTipPos(bool bSuccess,object[] param)
    {
        CEventManager.Instance.FireEvent<Vector3>(EEventType.ET_ShowPressIconTip, (Vector3)param[0]);
    }

    /// <summary>
    /// The player counts as near only in the NPC's scene. The target takes the player's own y, so
    /// only the horizontal distance is compared against 30. Example: player at (10, 5, 0), NPC at
    /// (30, 0) → distance 20 → near.
    /// </summary>
    bool IsNearByPvpNpc(int sceneId, float x, float z)
    {
        if (sceneId != GameManager.gameManager.RunningScene)
            return false;
        Games.LogicObj.Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        return Vector3.Distance(mainPlayer.Position, new Vector3(x, mainPlayer.Position.y, z)) < 30f;
    }

    /// <summary>
    /// OK callback of the far-away PvP prompt. It reads the activity row again and builds an
    /// auto-search path to the NPC's scene and position.
    /// </summary>
    void ConfirmAutoPathToPvPNpc()
    {
        Tab_ActivityBase activityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(PvPContestData.PVP_ACTIVITY_BASE_ID);
        AutoSearchPoint point = new AutoSearchPoint(activityBase.TargetNpcSceneID, activityBase.TargetNpcPosX, activityBase.TargetNpcPosZ);
        point.ChangeSenceType = 2;
        GameManager.gameManager.AutoSearch.BuildPath(point, true, true, 2);
    }

    /// <summary>
    /// Returns false while the EFOF_CHUANQISHENQI_OPEN function bit is unset. Otherwise it walks
    /// the class table in dictionary enumeration order and decides whether the ShenQiRenZhu bubble
    /// should show.
    /// </summary>
    public bool IsShenQiRenZhuRed()
    {
        if(!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenFlag.EFOF_CHUANQISHENQI_OPEN))
        {
            return false;
        }
        Dictionary<int, Tab_ShenQiRenZhuClass>.Enumerator iter = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetData().GetEnumerator();
        Tab_ShenQiRenZhuClass preClass = null;
        bool isAdded = false;
        while (iter.MoveNext())
        {
            // The walk stops at the first class whose predecessor's reward is not activated. So it
            // covers every class up to and including the first class with an unactivated reward.
            if (preClass != null &&
                !GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(preClass.RewardId))
                break;
            preClass = iter.Current.Value;
            if (preClass != null)
            {
                int cnt = 0;
                int flagCnt = 0;
                for (int i = 0; i < preClass.TypeIdList.Count; ++i)
                {
                    // -1 ends a class's TypeIdList. Ids with no Tab_ShenQiRenZhuType row are
                    // skipped and not counted in cnt.
                    if (preClass.TypeIdList[i] == -1)
                        break;
                    Tab_ShenQiRenZhuType tabData = DataInstance<Tab_ShenQiRenZhuType>.Instance.GetDataById(preClass.TypeIdList[i]);
                    if (tabData != null)
                    {
                        ++cnt;
                        // Goals are only checked while the class reward is not activated. When the
                        // reward is activated, cnt still grows but flagCnt does not.
                        if (!GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(preClass.RewardId))
                        {
                            // Reads a completion bit: mission data 998 + ID/100 - 1, bit ID%10.
                            // Example: ID 205 → data 999, bit 5. A set bit counts as done and
                            // skips the goal check.
                            if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(998 + tabData.ID / 100 - 1)), tabData.ID % 10))
                            {
                                ++flagCnt;
                                continue;
                            }

                            switch (tabData.GoalType)
                            {
                                case (int)EArtifactGoalType.EAGT_ATTR:
                                    {
                                        // A goal whose RealPMDefence target is not yet met is
                                        // skipped; reaching it sets isAdded.
                                        if (GameManager.gameManager.PlayerDataPool.AttrData.RealPMDefence < tabData.GoalNum)
                                            continue;
                                        isAdded = true;
                                    }
                                    break;

                                case (int)EArtifactGoalType.EAGT_POS_EQUIP:
                                    {
                                        CItem item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(tabData.GoalNum);
                                        if (item == null)
                                            continue;
                                        Tab_CommonItem cItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
                                        Tab_EquipAttr eItem = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
                                        if (cItem == null || eItem == null)
                                            continue;
                                        // The equipped item in component GoalNum passes only with
                                        // StartCount ≥ 1 and either Quality ≥ 3 with JieLvl ≥ 5 or
                                        // Quality ≥ 4 with JieLvl ≥ 4. Example: Quality 4, JieLvl
                                        // 4, one star → passes. Quality 3, JieLvl 4 → skipped.
                                        if ((item.StartCount < 1 || (cItem.Quality < 3 || eItem.JieLvl < 5))
                                            && (item.StartCount < 1 || (cItem.Quality < 4 || eItem.JieLvl < 4)))
                                            continue;
                                        isAdded = true;
                                    }
                                    break;

                                case (int)EArtifactGoalType.EAGT_STAR_COUNT:
                                    {
                                        if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount() < tabData.GoalNum)
                                            continue;
                                        isAdded = true;
                                    }
                                    break;

                                case (int)EArtifactGoalType.EAGT_EQUIP_SUIT:
                                    {
                                        int suitNum = 0;
                                        // suitNum is not reset between j values. Matching stones
                                        // from suit slots 0 to 9 add up, and isAdded is set once
                                        // the running total reaches GoalNum.
                                        for (int j = 0; j < 10; ++j)
                                        {
                                            List<EquipSetStone> lstEquipSetStone = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(j);
                                            for (int k = 0; k < lstEquipSetStone.Count; ++k)
                                            {
                                                if (lstEquipSetStone[k].Id == tabData.Param)
                                                    ++suitNum;
                                            }
                                            if (suitNum >= tabData.GoalNum)
                                                isAdded = true;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
                // When every counted goal already has its completion bit, isAdded is set. This
                // includes a class with no valid type ids, where both counts are 0.
                if (cnt == flagCnt)
                {
                    isAdded = true;
                }
            }
        }
        return isAdded;
    }

    /// <summary>
    /// True when any level-type operation activity the player has reached still has a gift at or
    /// below the player's level that has not been claimed and is under its limit.
    /// </summary>
    public bool IsLevelUpGift()
    {
        bool isAdded = false;
        Dictionary<int, Tab_OperationActivityList>.Enumerator iter = DataInstance<Tab_OperationActivityList>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            Tab_OperationActivityList tabData = iter.Current.Value;
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= tabData.OpenLevel)
            {
                if (tabData.GiftType == (int)EOperationActivityGiftType.EOAGT_LEVEL)
                {
                    int missionDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_1005);
                    // Gifts of the activity's type are collected in dictionary enumeration order.
                    // Their position i is used as the bit in mission data 1005 and as the key for
                    // GetLvlGiftLimit, so that order has to match how those values are stored.
                    List<Tab_OperationActivityGift> lstTabData = new List<Tab_OperationActivityGift>();
                    Dictionary<int, Tab_OperationActivityGift>.Enumerator inner = DataInstance<Tab_OperationActivityGift>.Instance.GetData().GetEnumerator();
                    while (inner.MoveNext())
                    {
                        Tab_OperationActivityGift data = inner.Current.Value;
                        if (tabData.GiftType == data.Type)
                            lstTabData.Add(data);
                    }
     
                    for (int i = 0; i < lstTabData.Count; ++i)
                    {
                        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= lstTabData[i].Param)
                        {
                            if (!BitOperator.GetBitFlag(missionDate, i))
                            {
                                // A NumLimit of -1 means no limit. Otherwise GetLvlGiftLimit(i)
                                // must still be below it. The break ends only the gift loop, and
                                // the outer loop continues without clearing isAdded.
                                if (lstTabData[i].NumLimit == -1 || GameManager.gameManager.PlayerDataPool.GetLvlGiftLimit(i) < lstTabData[i].NumLimit)
                                {
                                    isAdded = true;
                                    break;
                                }
                            }
                        }
                        
                    }
                }
            }
        }


        return isAdded;
    }

    /// <summary>
    /// Values are compared with Tab_TopRightMenu.Type. -1 marks the collapse button rather than a
    /// missing value, and Type_Up's value 5 is also compared with item IDs in SetQiPao.
    /// </summary>
    private enum EMenumType
    {
        Type_Invalid = -1,
        Type_ShowUI = 0,
        Type_Blood = 1,
        Type_Pvp = 2,
        Type_ZhuQue = 3,
        Type_ZhiYin = 4,
        Type_Up = 5,
        Type_WeiTianLu = 6,
    }
}
