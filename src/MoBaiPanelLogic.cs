/*
 * Drives the side panel for activity KingActivityId. Flower requests (Type 0, cap 2, cooldown
 * 40000) and bomb requests (Type 1, cap 3, cooldown 40001) go to a selected WORLD_FIRST NPC. Other
 * controls toggle the danmu UI and open KingMoBoPanelUI. ShowMoBaoPanel sets b_bIsOpenMoBaiPanel
 * and slides both tweens forward; ShowSkillPanel reverses them. While the flag is set, Update
 * refreshes cooldowns every frame and rechecks the activity about every two seconds. The tooltip
 * events register or unregister the four panel events when the name they carry matches this
 * object.
 */
using UnityEngine;
using System;
using Games.LogicObj;
using Games.Item;
using Shark;
using Games.GlobeDefine;
using ixlavo;
using ixlavo.hotfix;

public class MoBaiPanelLogic : ComponentBase
{
    TweenPosition  m_SkillTweenPos;
    TweenPosition  m_MoBaiTweemPos;

    GrayUISprite   m_FlowerIcon;
    GrayUISprite   m_BombIcon;

    GameObject     m_DanMuOnBtn;
    GameObject     m_DanMuOffBtn;

    UILabel        m_FlowerCD;
    UILabel        m_FlowerCount;
    UILabel        m_BombCD;
    UILabel        m_BombCount;

    /// <summary>
    /// Cached result of ActivityUtils.IsActivityTime, refreshed only in ShowMoBaoPanel and in
    /// Update's two-second pass. Every other check reads this cached value.
    /// </summary>
    bool           m_bIsKingActivityTime;
    /// <summary>
    /// Set true only when the cooldown check finds time left while the icon is not yet gray. The
    /// click handler reads it to show the cooldown tip instead of sending.
    /// </summary>
    bool           m_IsFlowerCD;
    bool           m_IsBombCD;
    /// <summary>
    /// Gates Update: ShowMoBaoPanel sets it and ShowSkillPanel clears it.
    /// </summary>
    bool           b_bIsOpenMoBaiPanel = false;

    private void InitInspector()
    {
        // Bound by position. The button order is 0 bomb, 1 flower, 2 off, 3 on, 4 look.
        var AttrList = GetAttrList();
        var objlist = AttrList.m_lstGameObj; //物体列表
        var labellist = AttrList.m_lstLabel; //文本列表
        var speritelist = AttrList.m_lstSprite; // 图片列表
        var buttonlist = AttrList.m_lstUIButton; // 按钮列表

        m_SkillTweenPos = objlist[0].GetComponent<TweenPosition>();
        m_MoBaiTweemPos = objlist[1].GetComponent<TweenPosition>();

        m_FlowerIcon = objlist[2].GetComponent<GrayUISprite>();
        m_BombIcon = objlist[3].GetComponent<GrayUISprite>();

        m_DanMuOnBtn = objlist[4];
        m_DanMuOffBtn = objlist[5];

        m_FlowerCD = labellist[0];
        m_FlowerCount = labellist[1];
        m_BombCD = labellist[2];
        m_BombCount = labellist[3];

       // When the tween finishes, OnTweenEnd fires the screen mask event with true. Both Show
       // methods send false before starting their tweens.
       m_MoBaiTweemPos.onFinished.Add(new EventDelegate(OnTweenEnd));
        buttonlist[0].onClick.Add(new EventDelegate(BombBtnOnClick));
        buttonlist[1].onClick.Add(new EventDelegate(FlowerBtnOnClick));
        buttonlist[2].onClick.Add(new EventDelegate(OffBtnOnClick));
        buttonlist[3].onClick.Add(new EventDelegate(OnBtnOnClick));
        buttonlist[4].onClick.Add(new EventDelegate(LookBtnOnClick));
    }

    public override void Awake()
    {
        InitInspector();
        // The activity flag is still false here, so the flower icon is drawn gray with 0/2 until
        // ShowMoBaoPanel refreshes it.
        UpdateFlower();
        // Registers the four panel events once under this object's own name. Later tooltip events
        // toggle them by name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.E_Event_UI_IsTooltipActive, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.E_Event_UI_NotTooltipActive, HandleOnDisable);
    }

    float m_TotalTime = 0;
    public override void Update()
    {
        if (b_bIsOpenMoBaiPanel == true)
        {
            UpdateCDTime_Bomb();
            UpdateCDTime_Flower();

            // The timer grows only while the panel is open and resets once past 2 seconds, so the
            // heavier refresh below runs about every two seconds.
            m_TotalTime += Time.deltaTime;
            if (m_TotalTime > 2)
            {
                m_bIsKingActivityTime = ActivityUtils.IsActivityTime((int)KingStartLogic.KingActivityId);
                // These null checks skip the redraw after Dispose has cleared the labels.
                if (m_FlowerCD != null)
                {
                    UpdateFlower();
                }
                if (m_BombCD != null)
                {
                    UpdateBomb();
                }
                // Once the activity has ended, this closes the danmu UI and restores the open
                // button.
                if (m_bIsKingActivityTime == false)
                {
                    OnBtnOnClick();
                }

                m_TotalTime = 0;
            }
        }
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.RegisterEvent(EEventType.UIEvent_UIKingMoBoOpen, ShowMoBaoPanel);
        CEventManager.Instance.RegisterEvent(EEventType.UIEvent_UIKingSkillOpen, ShowSkillPanel);
        CEventManager.Instance.RegisterEvent(EEventType.UIEvent_KingData_UpDateFlower, UpdateFlower);
        CEventManager.Instance.RegisterEvent(EEventType.UIEvent_KingData_UpDateBomb, UpdateBomb);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.UnRegisterEvent(EEventType.UIEvent_UIKingMoBoOpen, ShowMoBaoPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UIEvent_UIKingSkillOpen, ShowSkillPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UIEvent_KingData_UpDateFlower, UpdateFlower);
        CEventManager.Instance.UnRegisterEvent(EEventType.UIEvent_KingData_UpDateBomb, UpdateBomb);
    }


    public override void Dispose()
    {
        // Passes its own name so the name check succeeds and the four panel events are
        // unregistered.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.E_Event_UI_IsTooltipActive, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.E_Event_UI_NotTooltipActive, HandleOnDisable);

        m_MoBaiTweemPos.onFinished.Clear();

        // Clears click handlers on every button in the list, which includes the five bound in
        // InitInspector.
        var ButtonList = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < ButtonList.Count; ++i)
        {
            Utils.RemoveButtonOnClickEnvent(ButtonList[i]);
        }

        m_SkillTweenPos = null;
        m_MoBaiTweemPos = null;

        m_FlowerIcon = null;
        m_BombIcon = null;

        m_DanMuOnBtn = null;
        m_DanMuOffBtn = null;

        m_FlowerCD = null;
        m_FlowerCount = null;
        m_BombCD = null;
        m_BombCount = null;
    }


    public void OnTweenEnd()
    {
        CEventManager.Instance.FireEvent(EEventType.E_Event_UI_CutScreeMask, true);
    }

    #region Button
    public void ShowMoBaoPanel()
    {
        b_bIsOpenMoBaiPanel = true;
        // The activity check runs before the counts are drawn, because UpdateFlower and UpdateBomb
        // read this flag.
        m_bIsKingActivityTime = ActivityUtils.IsActivityTime((int)KingStartLogic.KingActivityId);
        UpdateFlower();
        UpdateBomb();

        CEventManager.Instance.FireEvent(EEventType.E_Event_UI_CutScreeMask, false);

        m_MoBaiTweemPos.enabled = true;
        m_MoBaiTweemPos.PlayForward();

        m_SkillTweenPos.enabled = true;
        m_SkillTweenPos.PlayForward();

        // The danmu UI opens automatically only during the activity; otherwise OffBtnOnClick would
        // just show a tip.
        if (m_bIsKingActivityTime == true)
        {
            OffBtnOnClick();
        }
    }

    public void ShowSkillPanel()
    {
        // Acts only while the panel is open, so repeated skill events do nothing.
        if (b_bIsOpenMoBaiPanel == true)
        {
            b_bIsOpenMoBaiPanel = false;
            CEventManager.Instance.FireEvent(EEventType.E_Event_UI_CutScreeMask, false);

            m_MoBaiTweemPos.PlayReverse();
            m_SkillTweenPos.PlayReverse();

            OnBtnOnClick();

            UIManager.CloseUI(UIInfo.KingMoBoPanelUI);
        }
    }

    void UpdateCDTime_Flower()
    {
        // The time left on cooldown 40000 is divided by 1000. The label shows that quotient plus
        // one, so a quotient of 2 reads 3.
        var flowerCdTime = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40000) / 1000;
        if (flowerCdTime > 0)
        {
            if (!m_FlowerIcon.IsGray)
            {
                m_FlowerIcon.SetGray();
                m_IsFlowerCD = true;
            }
            m_FlowerCD.text = (flowerCdTime + 1).ToString();
        }
        else
        {
            // With no cooldown left, the icon loses its gray only when the count is under 2 and
            // the activity is running. At the cap it stays gray with an empty label.
            if (GameManager.gameManager.PlayerDataPool.FlowerCount < 2)
            {
                if (m_FlowerIcon.IsGray)
                {
                    if (this.m_bIsKingActivityTime)
                        m_FlowerIcon.ClearGray();

                    m_FlowerCD.text = string.Empty;
                }
                m_IsFlowerCD = false;
            }
            else
            {
                if (!m_FlowerIcon.IsGray)
                {
                    m_FlowerIcon.SetGray();
                }
                m_IsFlowerCD = false;
                m_FlowerCD.text = string.Empty;
            }
        }
    }

    private void UpdateFlower()
    {
        // During the activity the icon is ungrayed even at the cap or mid-cooldown; the next
        // UpdateCDTime_Flower grays it again. The count reads used/2, with 2 in green markup below
        // the cap and the whole text in red at the cap.
        if (m_bIsKingActivityTime)
        {
            if (GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40000) / 1000 <= 0)
            {
                m_IsFlowerCD = false;
                m_FlowerCD.text = string.Empty;
            }
            m_FlowerIcon.ClearGray();
            int vvv = GameManager.gameManager.PlayerDataPool.FlowerCount;
            if (vvv < 2)
            {
                m_FlowerCount.text = string.Format("{0}/[0CD42FFF]{1}", vvv, 2);
            }
            else
            {
                m_FlowerCount.text = string.Format("[ff0a0aff]{0}/{1}", vvv, 2);
            }
        }
        else
        {
            // Outside the activity the count is always drawn as 0/2, whatever FlowerCount holds.
            m_FlowerIcon.SetGray();
            m_FlowerCount.text = string.Format("0/[0CD42FFF]{0}", 2);
        }
    }

    public void FlowerBtnOnClick()
    {
        // Checks run in order: level below 110, activity not running, count at the cap, then
        // target, then cooldown. Every failed check shows a tip except the target checks, which
        // end silently.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 110)
        {
            MessageTipManager.ShowTips(14512);
            return;
        }

        if (m_bIsKingActivityTime)
        {
            if (GameManager.gameManager.PlayerDataPool.FlowerCount < 2)
            {
                var SelectTarget = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget;
                // Only an NPC of type WORLD_FIRST that has king avatar data gets the request; any
                // other selection does nothing.
                if (SelectTarget != null && SelectTarget.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_NPC)
                {
                    Obj_NPC npcData = SelectTarget as Obj_NPC;
                    if (npcData.NPCType == NPCType.WORLD_FIRST)
                    {
                        if (m_IsFlowerCD == true)
                        {
                            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662270));
                            return;
                        }
                        if (npcData.m_KingAvatarData != null)
                        {
                            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMoBai_Ask Askprotocol = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMoBai_Ask();
                            Askprotocol.Type = 0;//0:送花
                            // The request carries both the NPC's server object ID and the king
                            // avatar GUID.
                            Askprotocol.KingObjid = npcData.ServerID;
                            Askprotocol.KingGuid = npcData.m_KingAvatarData.Guid;
                            Shark.NetworkSystem.Instance.SendMessage(Askprotocol);
                        }
                    }
                }
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662271));
                return;
            }
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662272));
        }

    }

    void UpdateCDTime_Bomb()
    {
        // Same rules as UpdateCDTime_Flower, but with cooldown 40001, a cap of 3 and the bomb
        // widgets.
        var bombCdTime = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40001) / 1000;
        if (bombCdTime > 0)
        {
            if (!m_BombIcon.IsGray)
            {
                m_BombIcon.SetGray();
                m_IsBombCD = true;
            }
            m_BombCD.text = (bombCdTime + 1).ToString();
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.BombCount < 3)
            {
                if (m_BombIcon.IsGray)
                {
                    if (this.m_bIsKingActivityTime)
                        m_BombIcon.ClearGray();

                    m_BombCD.text = string.Empty;
                }
                m_IsBombCD = false;
            }
            else
            {
                if (!m_BombIcon.IsGray)
                {
                    m_BombIcon.SetGray();
                }
                m_IsBombCD = false;
                m_BombCD.text = string.Empty;
            }
        }
    }
    /// <summary>
    /// Mirrors UpdateFlower with BombCount and a cap of 3. During the activity, 2 reads 2/3 with
    /// the 3 in green, and 3 reads entirely in red.
    /// </summary>
    private void UpdateBomb()
    {
        if (m_bIsKingActivityTime)
        {
            if (GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40001) / 1000 <= 0)
            {
                m_IsBombCD = false;
                m_BombCD.text = string.Empty;
            }

            m_BombIcon.ClearGray();
            int vvv = GameManager.gameManager.PlayerDataPool.BombCount;
            if (vvv < 3)
            {
                m_BombCount.text = string.Format("{0}/[0CD42FFF]{1}", vvv, 3);
            }
            else
            {
                m_BombCount.text = string.Format("[ff0a0aff]{0}/{1}", vvv, 3);
            }
        }
        else
        {
            m_BombIcon.SetGray();
            m_BombCount.text = string.Format("0/[0CD42FFF]{0}", 3);
        }
    }

    /// <summary>
    /// Same check order as FlowerBtnOnClick, with a cap of 3, its own tips and request Type 1.
    /// </summary>
    public void BombBtnOnClick()
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 110)
        {
            MessageTipManager.ShowTips(14512);
            return;
        }
        if (m_bIsKingActivityTime)
        {
            if (GameManager.gameManager.PlayerDataPool.BombCount < 3)
            {
                var SelectTarget = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget;
                if (SelectTarget != null && SelectTarget.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_NPC)
                {
                    Obj_NPC npcData = SelectTarget as Obj_NPC;
                    if (npcData.NPCType == NPCType.WORLD_FIRST)
                    {
                        if (m_IsBombCD == true)
                        {
                            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662273));
                            return;
                        }
                        if (npcData.m_KingAvatarData != null)
                        {
                            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMoBai_Ask Askprotocol = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMoBai_Ask();
                            Askprotocol.Type = 1;//1:爆竹
                            Askprotocol.KingObjid = npcData.ServerID;
                            Askprotocol.KingGuid = npcData.m_KingAvatarData.Guid;
                            Shark.NetworkSystem.Instance.SendMessage(Askprotocol);
                        }
                    }
                }
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662274));
                return;
            }
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662272));
        }
    }

    public void OffBtnOnClick()
    {
        // Outside the activity only a tip is shown and the buttons keep their state.
        if (m_bIsKingActivityTime)
        {
            // The danmu data request is sent from the callback passed to ShowUI.
            UIManager.ShowUI(UIInfo.KingActivityDanMuUI, (bOpenSync, vParams) =>
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask Askprotocol = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask();
                Askprotocol.Type = 5;//5:请求弹幕数据
                Shark.NetworkSystem.Instance.SendMessage(Askprotocol);
            });
            // The off button hides and the on button shows, so the on button is the one that
            // closes the UI again.
            m_DanMuOffBtn.SetActive(false);
            m_DanMuOnBtn.SetActive(true);
        }
        else
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662275));
        }


    }

    public void OnBtnOnClick()
    {
        // Also called from Update when the activity ends and from ShowSkillPanel.
        UIManager.CloseUI(UIInfo.KingActivityDanMuUI);
        m_DanMuOffBtn.SetActive(true);
        m_DanMuOnBtn.SetActive(false);
    }


    public void LookBtnOnClick()
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 110)
        {
            MessageTipManager.ShowTips(14512);
            return;
        }
        // The sound plays only after the level check passes.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22001);
        var SelectTarget = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget;
        if (SelectTarget != null && SelectTarget.ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_NPC)
        {
            Obj_NPC npcData = SelectTarget as Obj_NPC;
            if (npcData.NPCType == NPCType.WORLD_FIRST)
            {
                // Unlike the flower and bomb buttons, this does not require the activity to be
                // running.
                if (npcData.m_KingAvatarData != null)
                {
                    UIManager.ShowUI(UIInfo.KingMoBoPanelUI, (bOpenSync, vParams) =>
                    {
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask Askprotocol = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask();
                        Askprotocol.Type = 5;//5:请求冠业面板数据
                        Shark.NetworkSystem.Instance.SendMessage(Askprotocol);
                    });
                }

            }
        }
    }
    #endregion
}
