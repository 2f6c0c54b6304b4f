/*
 * Drives an entry panel for a copy scene with a daily attempt limit: it binds widgets by index,
 * shows the sweep and enter buttons, and works out the attempts left from two mission-data values.
 * In each value, the part above the last two digits is compared with the current day, and the last
 * two digits hold a count. Awake binds the widgets and then subscribes to the panel enable and
 * disable events, which add and remove a listener that refreshes the count after a purchase.
 * Dispose undoes all of these subscriptions. When no attempts are left, both action buttons open
 * the buy UI.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;


public class JuHunCopyScene : EnterModelPanelLogic
{
    int m_CDTime = 0;
    bool m_bIsCD = false;
    bool m_bIsEnougth = false;
    bool m_bCanJoin = false;
    bool m_IsCD = false;

    public int LevelLimit
    {
        get;
        set;
    }

    /// <summary>
    /// Unlike the other panel logic, this skips indices 9 and 10, does not reset the state fields,
    /// and wires Btn1, Btn2 and the buy button as well as Btn3.
    /// </summary>
    private void InitAttrbutes()
    {
        List<GameObject> AttributeList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        //副本名字
        m_CopySceneName = AttributeList[0].GetComponent<UILabel>();

        //时间
        m_TimeLimit = AttributeList[1].GetComponent<UILabel>();

        //次数
        m_CountLimit = AttributeList[2].GetComponent<UILabel>();

        //购买
        m_BuyAddBtn = AttributeList[3];
        m_BuyAddBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BuyAddCountBtnOnClick));

        //类型
        m_TypeLimit = AttributeList[4].GetComponent<UILabel>();

        //等级限制 
        m_LevelLimit = AttributeList[5].GetComponent<UILabel>();

        //副本描述
        m_CopySceneDesc = AttributeList[6].GetComponent<UILabel>();

        //门票数量
        m_MenPiaoCtrl = this.CheckAndAddComp<UIItemCtrl>(AttributeList[7]);

        //门票数量
        m_MenPiaoCost = AttributeList[8].GetComponent<UILabel>();

        //副本奖励ScrollView
        m_CopySceneScrollView = AttributeList[11].GetComponent<UIScrollView>();

        //副本奖励Grid
        m_CopySceneGrid = AttributeList[12].GetComponent<UIGrid>();

        //副本奖励Item
        m_CopySceneGiftItemObj = AttributeList[13];

        //扫荡限制ScrollView
        m_LimitScrollView = AttributeList[14].GetComponent<UIScrollView>();

        //扫荡限制Grid
        m_LimitGift = AttributeList[15].GetComponent<UIGrid>();

        //扫荡限制Item
        m_MopUpLimitItemObj = AttributeList[16];

        m_Btn1 = AttributeList[17];
        m_Btn1.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn1OnClick));

        m_Btn2 = AttributeList[18];
        m_Btn2.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn2OnClick));

        m_Btn3 = AttributeList[19];
        m_Btn3.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn3OnClick));
    }

    /// <summary>
    /// HandleOnEnable is called once directly, so the buy-count listener is active at once; after
    /// that, the enable and disable events keep it matched to the panel's visibility.
    /// </summary>
    public override void Awake()
    {
        InitAttrbutes();

        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnEntryLogicEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OnEntryLogicDisable, HandleOnDisable);
    }

    /// <summary>
    /// The events are broadcast with an object name, and only a name that IsEqualObjName matches to
    /// this panel adds the listener.
    /// </summary>
    void HandleOnEnable(string s)
    {
        if (!IsEqualObjName(s)) return;

        CEventManager.Instance.RegisterEvent(EEventType.UpdateCopySceneCountAfterBuyCount, UpdateAfterBuyCopySceneCount);
    }

    /// <summary>
    /// Removes the same listener, again only when the broadcast name matches this panel.
    /// </summary>
    void HandleOnDisable(string s)
    {
        if (!IsEqualObjName(s)) return;

        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateCopySceneCountAfterBuyCount, UpdateAfterBuyCopySceneCount);
    }

    public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
    {
        base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);

        // This panel hides the ticket widget altogether.
        m_MenPiaoCtrl.rootObj.SetActive(false);

        //按钮
        m_Btn1.SetActive(false);
        m_Btn2.SetActive(true);
        m_Btn3.SetActive(true);

        m_Btn2.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671006}");
        m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671007}");
    }

    void UpdateAfterBuyCopySceneCount()
    {
        UpdateCopyScene();
    }

    /// <summary>
    /// Builds the "left/total" label. Example: with Rounds 3, an attendance value of D*100+2 and a
    /// buy value of D*100+1, where D equals CurrentDay, the label is (3+1-2)/(3+1), which is "2/4".
    /// If the attendance day differs, the full count is shown, plus any purchases whose day
    /// matches.
    /// </summary>
    void UpdateCopyScene()
    {

        // Returns before reading mission data if no copy scene data has been supplied yet.
        if (m_CopySceneData == null) return;

        int CopyScendAttendCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        int BuyCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
        int CurrentDay = TimeCheckHelp.CheckRefreshTime(CopyScendAttendCount / 100, ERefreshType.ERT_Day);


        if (CopyScendAttendCount / 100 != CurrentDay)
        {
            if (BuyCount / 100 != CurrentDay)
            {
                m_CountLimit.text = +m_Data.Rounds + "/" + m_Data.Rounds;
            }
            else
            {
                m_CountLimit.text = (m_Data.Rounds + BuyCount % 100) + "/" + (m_Data.Rounds + BuyCount % 100);
            }
        }
        else
        {
            if (BuyCount / 100 != CurrentDay)
            {
                m_CountLimit.text = (m_Data.Rounds - CopyScendAttendCount % 100) + "/" + (m_Data.Rounds);
            }
            else
            {
                m_CountLimit.text = (m_Data.Rounds + BuyCount % 100 - CopyScendAttendCount % 100) + "/" + (m_Data.Rounds + BuyCount % 100);
            }
        }
    }

    /// <summary>
    /// Blocks some scenes, then takes the level requirement from the MopUpID of activity 48 and
    /// requires the ECFO_VIP_MopUpFunction bit in FunctionOpen. After that it either opens UI 228
    /// when the day's attempts are used up, or opens the sweep UI.
    /// </summary>
    public override void Btn2OnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Shark.ESoundEffectId.ButtonClick, 1);

        base.Btn2OnClick();

        Tab_SceneClass SceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (SceneData == null) return;

        if (SceneData.Type == (int)ESceneType.EST_CROSS_MAIN_CITY || SceneData.SceneID == 101 || SceneData.SceneID == 352)
        {
            MessageTipManager.ShowTips(24018);
            return;
        }

        Tab_ActivityBase m_ActivityBase = DataInstance<Tab_ActivityBase>.Instance.GetDataById(48);
        if (m_ActivityBase == null) return;

        Tab_MopUpBase MopUpData = DataInstance<Tab_MopUpBase>.Instance.GetDataById(m_ActivityBase.MopUpID);
        if (MopUpData == null) return;

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < MopUpData.LimitLvl)
        {
            MessageTipManager.ShowTips(24042, StrDictionary.GetClientDictionaryString("#{1671008}"));
            return;
        }

        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)ECheckFunctionOpen.ECFO_VIP_MopUpFunction))
        {
            MessageTipManager.ShowTips(24043);
            return;
        }


        int CopyScendAttendCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        int BuyCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
        int CurrentDay = TimeCheckHelp.CheckRefreshTime(CopyScendAttendCount / 100, ERefreshType.ERT_Day);


        // Attempts are checked only when the attendance day matches CurrentDay; an attendance day
        // that differs means nothing has been used and falls through to the sweep UI. Example:
        // with Rounds 2, an attendance value of D*100+2 and no purchase today, 2-2 is 0, so UI 228
        // opens.
        if (CopyScendAttendCount / 100 == CurrentDay)
        {
            if (BuyCount / 100 != CurrentDay)
            {
                if (m_Data.Rounds - CopyScendAttendCount % 100 == 0)
                {
                    UIManager.ShowUI(228, (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.UpdateCopySceneInfoByPriority, m_CopySceneData);
                    });

                    return;
                }
            }
            else
            {
                if ((m_Data.Rounds + BuyCount % 100 - CopyScendAttendCount % 100) == 0)
                {
                    UIManager.ShowUI(228, (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.UpdateCopySceneInfoByPriority, m_CopySceneData);
                    });

                    return;
                }
            }
        }

        // The callback fires UpdateMopUpLimit with both the copy scene limits and the activity
        // row; UI 314 is closed afterwards.
        UIManager.ShowUI(326, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent<Tab_CopySceneLimit, Tab_ActivityBase>(EEventType.UpdateMopUpLimit, m_CopySceneData, m_Data);
        });

        UIManager.CloseUI(314);
    }

    /// <summary>
    /// Goes on only if JugleGotoCopyScene passes, then applies the same day-and-count logic as
    /// Btn2OnClick. When attempts are used up, it opens UI 228 and returns without closing UI 314.
    /// </summary>
    public override void Btn3OnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Shark.ESoundEffectId.ButtonClick, 1);

        base.Btn3OnClick();

        if (!JugleGotoCopyScene())
        {
            return;
        }

        bool m_bIsExtraRewardSence = false;

        int CopyScendAttendCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        int BuyCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
        int CurrentDay = TimeCheckHelp.CheckRefreshTime(CopyScendAttendCount / 100, ERefreshType.ERT_Day);

        if (CopyScendAttendCount / 100 != CurrentDay)
        {
            m_bIsExtraRewardSence = true;
        }
        else
        {
            if (BuyCount / 100 != CurrentDay)
            {
                if (m_Data.Rounds - CopyScendAttendCount % 100 == 0)
                {
                    UIManager.ShowUI(228, (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.UpdateCopySceneInfoByPriority, m_CopySceneData);
                    });

                    return;
                }
                else
                {
                    m_bIsExtraRewardSence = true;
                }
            }
            else
            {
                if ((m_Data.Rounds + BuyCount % 100 - CopyScendAttendCount % 100) == 0)
                {
                    UIManager.ShowUI(228, (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.UpdateCopySceneInfoByPriority, m_CopySceneData);
                    });

                    return;
                }
                else
                {
                    m_bIsExtraRewardSence = true;
                }
            }
        }

        if (m_bIsExtraRewardSence)
        {
            // A player in a team gets an OK/Cancel box instead, with LeaveTeamAndGoCopyScene as
            // the OK action and the copy scene ID as its argument; returning here also leaves UI
            // 314 open.
            if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24033}"), String.Empty, LeaveTeamAndGoCopyScene, null, m_CopySceneData.Id);
                return;
            }

            // Sends the mop-up request with Type 1 for this copy scene.
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask kMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
            kMsg.Type = 1;
            kMsg.CopySceneId = m_CopySceneData.Id;
            NetworkSystem.Instance.SendMessage(kMsg);
        }

        UIManager.CloseUI(314);
    }

    /// <summary>
    /// Opens UI 228 and, once it is shown, fires UpdateCopySceneInfoByPriority with this copy
    /// scene's data. While the panel is enabled, a later UpdateCopySceneCountAfterBuyCount event
    /// redraws the count through UpdateAfterBuyCopySceneCount.
    /// </summary>
    public override void BuyAddCountBtnOnClick()
    {
        base.BuyAddCountBtnOnClick();

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Shark.ESoundEffectId.ButtonClick, 1);

        UIManager.ShowUI(228, (bSync, vParams) =>
        {
            CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(EEventType.UpdateCopySceneInfoByPriority, m_CopySceneData);
        });
    }

    /// <summary>
    /// Drops the buy-count listener as a disable would, then removes the enable and disable
    /// subscriptions added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnEntryLogicEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OnEntryLogicDisable, HandleOnDisable);
    }
}
