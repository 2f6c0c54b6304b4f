/*
 * Drives an entry panel for one activity's dungeon with two actions: a sweep (mop-up) action on
 * the second button and an entry request on the third, each gated by player level and remaining
 * attempts. Panel widgets come from the prefab's AttributeList in a fixed index order, and
 * per-show event handlers are added and dropped whenever an enable or disable event names this
 * panel's root object. InitEnterPanel fills the panel and builds the level-tier list, whose
 * selected tier is kept in LevelLimit. Btn2OnClick and Btn3OnClick read that tier, and both decode
 * attempt counters from mission data.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

/// <summary>
/// Extends the shared entry panel with a level-tier picker; LevelLimit is the tier both buttons
/// send or check, so it must be set by InitLevelLimit or UpdateMopUpGift before they are clicked.
/// </summary>
public class TaiGuJiTanEnterPanelLogic : EnterModelPanelLogic
{
    public int LevelLimit { get; set; }

    private int m_CDTime;

    private bool m_bIsCD;

    private bool m_bIsEnougth;

    private bool m_bCanJoin;

    private bool m_IsCD;

    private Tab_ActivityBase vActivityBase;

    private void InitAttrbutes()
    {
        // Widgets are fetched by position, so this list must match the prefab order exactly;
        // indices 9 and 10 are not read here.
        List<GameObject> vItemList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;

        m_CopySceneName = vItemList[0].GetComponent<UILabel>();
        m_TimeLimit = vItemList[1].GetComponent<UILabel>();
        m_CountLimit = vItemList[2].GetComponent<UILabel>();
        m_BuyAddBtn = vItemList[3];
        // Handlers added here stay on the button until Dispose strips them.
        m_BuyAddBtn.GetComponent<UIButton>().onClick.Add(new
            EventDelegate(BuyAddCountBtnOnClick)
        );
        m_TypeLimit = vItemList[4].GetComponent<UILabel>();
        m_LevelLimit = vItemList[5].GetComponent<UILabel>();

        m_CopySceneDesc = vItemList[6].GetComponent<UILabel>();

        m_MenPiaoCtrl = CheckAndAddComp<UIItemCtrl>(vItemList[7], true);

        m_MenPiaoCost = vItemList[8].GetComponent<UILabel>();

        m_CopySceneScrollView = vItemList[11].GetComponent<UIScrollView>();
        m_CopySceneGrid = vItemList[12].GetComponent<UIGrid>();
        m_CopySceneGiftItemObj = vItemList[13];

        m_LimitScrollView = vItemList[14].GetComponent<UIScrollView>();
        m_LimitGift = vItemList[15].GetComponent<UIGrid>();

        m_MopUpLimitItemObj = vItemList[16];

        m_Btn1 = vItemList[17];

        m_Btn2 = vItemList[18];
        m_Btn2.GetComponent<UIButton>().onClick.Add(new
            EventDelegate(Btn2OnClick)
        );

        m_Btn3 = vItemList[19];
        m_Btn3.GetComponent<UIButton>().onClick.Add(new
            EventDelegate(Btn3OnClick)
        );
    }

    public override void Awake()
    {
        InitAttrbutes();
        // Called directly because the panel may already be enabled when Awake runs, so the
        // per-show handlers are registered right away; the matching disable call in Dispose
        // removes them.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(
            EEventType.ET_OnUIObjectEnable, HandleOnEnable
        );
        CEventManager.Instance.RegisterEvent<string>(
            EEventType.ET_OnUIObjectDisable, HandleOnDisable
        );
    }

    private void HandleOnEnable(string s)
    {
        // Enable and disable events are broadcast for every UI object, so only events naming this
        // panel's root object are handled.
        if (!IsEqualObjName(s))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent(
            EEventType.ET_OnBuyAddCountScussee, UpdateAfterBuyCopySceneCount
        );

        CEventManager.Instance.RegisterEvent(
            EEventType.ET_ProcessMopUpGift, SetMopUpLimitAllFalse
        );

        CEventManager.Instance.RegisterEvent<int>(
            EEventType.ET_OnProcessMopUpCopySceneGift, UpdateMopUpGift
        );
    }

    private void HandleOnDisable(string s)
    {
        if (!IsEqualObjName(s))
        {
            return;
        }

        // Must remove exactly the handlers HandleOnEnable added, or a hidden panel would keep
        // reacting to purchase and sweep events.
        CEventManager.Instance.UnRegisterEvent(
            EEventType.ET_OnBuyAddCountScussee, UpdateAfterBuyCopySceneCount
        );

        CEventManager.Instance.UnRegisterEvent(
            EEventType.ET_ProcessMopUpGift, SetMopUpLimitAllFalse
        );

        CEventManager.Instance.UnRegisterEvent<int>(
            EEventType.ET_OnProcessMopUpCopySceneGift, UpdateMopUpGift
        );
    }

    public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
    {
        // Stored before the base call so Btn2OnClick can later look up the sweep level limit by
        // this activity's MopUpID.
        vActivityBase = vData;
        base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);

        // The ticket widget is hidden and only the second and third buttons are shown for this
        // activity.
        m_MenPiaoCtrl.rootObj.SetActive(false);

        m_Btn1.SetActive(false);
        m_Btn2.SetActive(true);
        m_Btn3.SetActive(true);

        m_Btn2.transform.GetChild(0).GetComponent<UILabel>().text =
            StrDictionary.GetClientDictionaryString("#{1669135}");
        m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text =
            StrDictionary.GetClientDictionaryString("#{1669136}");

        InitLevelLimit();
    }

    public void InitLevelLimit()
    {
        // Copies every tier row into a list so rows can be addressed by index, matching the order
        // of the child widgets created below.
        Dictionary<int, Tab_CopySceneMoNengFeiXu>.Enumerator vInfoEnum =
            DataInstance<Tab_CopySceneMoNengFeiXu>.Instance.GetData().GetEnumerator();

        List<Tab_CopySceneMoNengFeiXu> vlst = new List<Tab_CopySceneMoNengFeiXu>();
        while (vInfoEnum.MoveNext())
        {
            vlst.Add(vInfoEnum.Current.Value);
        }

        // Old rows are destroyed first so repeated calls do not pile up duplicate tiers.
        NGUITools.DestroyChildren(m_LimitGift.transform);

        if (vlst.Count > 0)
        {
            for (int i = 0; i < vlst.Count; i++)
            {
                GameObject itemObj = NGUITools.AddChild(m_LimitGift.gameObject, m_MopUpLimitItemObj);
                CheckAndAddComp<MopLinitItem>(itemObj, true).Init(i, vlst[i]);
            }

            int selectIndex = 0;
            // Walks backward so the last row whose LevelLimit is at most the player level becomes
            // selected; if none qualifies, selectIndex stays 0 and the label is set by
            // UpdateMopUpGift instead.
            for (int i = vlst.Count - 1; i >= 0; i--)
            {
                if (vlst[i].LevelLimit <=
                    GameManager.gameManager.PlayerDataPool.AttrData.Level)
                {
                    selectIndex = i;
                    m_LevelLimit.text = vlst[i].LevelLimit.ToString();
                    LevelLimit = vlst[i].LevelLimit;
                    break;
                }

            }

            // Child index equals list index because the rows were added in list order just above.
            GameObject vGo = m_LimitGift.transform.GetChild(selectIndex).gameObject;

            MopLinitItem vItem = CheckAndAddComp<MopLinitItem>(vGo, true);

            vItem.SetSelectTrue();

            // Also sets LevelLimit, label colour and the reward grid for the chosen tier.
            UpdateMopUpGift(vlst[selectIndex].LevelLimit);

            // Rows 0 to 3 are visible without scrolling, so only later rows shift the view.
            // Example: selectIndex 5 with cellHeight 80 moves the panel up 160 and sets clipOffset
            // to -160, keeping the clip window in place while the content scrolls.
            if (selectIndex > 3)
            {
                m_LimitScrollView.transform.localPosition =
                    new Vector3(0, (selectIndex - 3) * m_LimitGift.cellHeight, 0);
                m_LimitScrollView.GetComponent<UIPanel>().clipOffset =
                    new Vector2(0, -(selectIndex - 3) * m_LimitGift.cellHeight);
            }
        }
    }

    private void UpdateMopUpGift(int nLevel)
    {
        // Reached both from InitLevelLimit and from the tier event, so a tier picked by the player
        // replaces the one chosen automatically.
        LevelLimit = nLevel;
        // Tier rows are looked up by their level value, so nLevel must be a key of this table or
        // the reward grid is left unchanged.
        Tab_CopySceneMoNengFeiXu vTabTable = DataInstance<Tab_CopySceneMoNengFeiXu>.Instance.
            GetDataById(nLevel);

        // The label takes one colour when the player is below the tier level and another
        // otherwise.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nLevel)
        {
            m_LevelLimit.color = Utils.GetColorByString("ff0a0a");
        }
        else
        {
            m_LevelLimit.color = Utils.GetColorByString("2983FF");
        }

        m_LevelLimit.text = nLevel.ToString();

        if (vTabTable != null)
        {
            List<int> List = vTabTable.ItemIDList;
            NGUITools.DestroyChildren(m_CopySceneGrid.transform);
            for (int i = 0; i < List.Count; i++)
            {
                // An ItemIDList entry of -1 produces no reward icon.
                if (List[i] != -1)
                {
                    GameObject itemObj = NGUITools.AddChild(m_CopySceneGrid.gameObject, m_CopySceneGiftItemObj);
                    UIItemCtrl vItemCtrl = CheckAndAddComp<UIItemCtrl>(itemObj, true);

                    CItem vTemp = new CItem();
                    vTemp.ItemId = List[i];
                    vItemCtrl.ChangeItem(vTemp);
                    vItemCtrl.m_ShowGetPath = false;
                }

                m_CopySceneGrid.Reposition();
                m_CopySceneScrollView.ResetPosition();
            }
        }
    }

    private void SetMopUpLimitAllFalse()
    {
        // Clears the highlight on every tier row; rows missing the component get one added by
        // CheckAndAddComp.
        for (int i = 0; i < m_LimitGift.transform.childCount; i++)
        {
            GameObject vGo = m_LimitGift.transform.GetChild(i).gameObject;
            MopLinitItem vItem = CheckAndAddComp<MopLinitItem>(vGo, true);
            vItem.SetSelectFalse();
        }
    }

    private void UpdateAfterBuyCopySceneCount()
    {
        UpdateCopyScene();
    }

    private void UpdateCopyScene()
    {
        // No copy-scene data means InitEnterPanel has not filled the panel yet, so nothing is
        // shown.
        if (m_CopySceneData == null)
        {
            return;
        }

        // Each mission value packs two parts: value / 100 is a stamp compared with the refresh
        // result, and value % 100 is a count.
        int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)m_CopySceneData.MDId);
        int nBuyMission = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);

        // If the used-count stamp differs from the refresh result, the used count is treated as
        // zero; the purchased count works the same way with its own stamp.
        int nRefreshTime = TimeCheckHelp.CheckRefreshTime(missionData / 100, ERefreshType.ERT_Dungeon);

        if (missionData / 100 != nRefreshTime)
        {
            if (nBuyMission / 100 != nRefreshTime)
            {
                // Stale use and stale purchases: the label shows full base rounds, for example
                // 3/3.
                m_CountLimit.text = m_Data.Rounds + "/" + (m_Data.Rounds);
            }
            else
            {
                // Stale use but a current purchase of 2: Rounds 3 shows 5/5.
                m_CountLimit.text = (m_Data.Rounds + nBuyMission % 100) + "/" + (m_Data.Rounds + nBuyMission % 100);
            }

        }
        else
        {
            if (nBuyMission / 100 != nRefreshTime)
            {
                // Current use of 1, stale purchases: Rounds 3 shows 2/3.
                m_CountLimit.text = (m_Data.Rounds - missionData % 100) + "/" + (m_Data.Rounds);
            }
            else
            {
                // Current use of 1 and purchase of 2: Rounds 3 shows 4/5.
                m_CountLimit.text = (m_Data.Rounds + nBuyMission % 100 - missionData % 100) + "/" + (m_Data.Rounds + nBuyMission % 100);
            }

        }
    }

    public override void Btn2OnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        base.Btn2OnClick();

        Tab_SceneClass vTableScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(
            GameManager.gameManager.RunningScene);

        if (vTableScene == null)
        {
            return;
        }

        // Leaves with a tip when the running scene is a sweep scene or the scene whose ID is the
        // city type times 100 plus 1.
        if (vTableScene.Type == (int)ESceneType.EST_Mopup || vTableScene.SceneID == ((int)ESceneType.EST_City) * 100 + 1)
        {
            MessageTipManager.ShowTips(24018);
            return;
        }

        //========横扫等级限制=========
        int nLimitLvl = -1;
        if (vActivityBase != null)
        {
            Tab_MopUpBase vTable = DataInstance<Tab_MopUpBase>.Instance.GetDataById(vActivityBase.MopUpID);
            if (vTable != null)
            {
                nLimitLvl = vTable.LimitLvl;
            }

            if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nLimitLvl)
            {
                MessageTipManager.ShowTips(24042, new object[] { nLimitLvl });
                return;
            }
        }

        Tab_CopySceneMoNengFeiXu vTableLevel = DataInstance<Tab_CopySceneMoNengFeiXu>.Instance.GetDataById(LevelLimit);
        if (vTableLevel != null)
        {
            // The tier's PassIndex bit in FunctionOpen must be set before sweeping that tier.
            if (!BitOperator.GetBitFlag(
                GameManager.gameManager.PlayerDataPool.FunctionOpen, vTableLevel.PassIndex))
            {
                MessageTipManager.ShowTips(24043);
                return;
            }
        }

        if (LevelLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(1669139);
            return;
        }

        int nMissionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
           (EMissionDataId)m_CopySceneData.MDId);

        int nBuyMission = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);

        int nRefreshTime = TimeCheckHelp.CheckRefreshTime(nMissionData / 100, ERefreshType.ERT_Dungeon);

        // Attempt checks only apply when the used count is current; a stale stamp skips straight
        // to opening the sweep UI.
        if (nMissionData / 100 == nRefreshTime)
        {
            if (nBuyMission / 100 != nRefreshTime)
            {
                // No purchases counted and base rounds used up: the buy-count UI opens instead of
                // the sweep.
                if (m_Data.Rounds - nMissionData % 100 == 0)
                {
                    UIManager.ShowUI(228,
                     (bSync, vParams) =>
                     {
                         CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(
                          EEventType.ET_TaiGuJinTanBuyConnt, m_CopySceneData);
                     });
                    return;
                }
            }
            else if (m_Data.Rounds + nBuyMission % 100 - nMissionData % 100 == 0)
            {
                UIManager.ShowUI(228,
                    (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(
                         EEventType.ET_TaiGuJinTanBuyConnt, m_CopySceneData);
                    });
                return;
            }
        }

        // The sweep UI receives the copy-scene row, the activity row and the selected tier, all
        // fired from the ShowUI callback; the entry panel is then closed.
        UIManager.ShowUI(225, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent<Tab_CopySceneLimit, Tab_ActivityBase, int>(
            EEventType.ET_OpenTaiGuJiTanMopUp, m_CopySceneData, m_Data, LevelLimit);
        });
        UIManager.CloseUI(314);
    }

    public override void Btn3OnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        base.Btn3OnClick();

        // Uses the base class check before entering; a false result stops the request.
        if (!JugleGotoCopyScene())
        {
            return;
        }

        if (LevelLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(1669139);
            return;
        }

        bool bBuyConnt = false;

        int nMissionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)m_CopySceneData.MDId);

        int nBuyMission = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);

        int nRefreshTime = TimeCheckHelp.CheckRefreshTime(nMissionData / 100, ERefreshType.ERT_Dungeon);

        // A stale used-count stamp means no attempts are spent yet, so entry is allowed.
        if (nMissionData / 100 != nRefreshTime)
        {
            bBuyConnt = true;
        }
        else if (nBuyMission / 100 != nRefreshTime)
        {
            // Current use and no counted purchases: entry is allowed while base rounds remain,
            // otherwise the buy-count UI opens.
            if (m_Data.Rounds - nMissionData % 100 != 0)
            {
                bBuyConnt = true;
            }
            else
            {
                UIManager.ShowUI(228,
                    (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(
                         EEventType.ET_TaiGuJinTanBuyConnt, m_CopySceneData);
                    });
                return;
            }
        }
        else if (m_Data.Rounds + nBuyMission % 100 - nMissionData % 100 != 0)
        {
            bBuyConnt = true;
        }
        else
        {
            UIManager.ShowUI(228,
                (bSync, vParams) =>
                {
                    CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(
                     EEventType.ET_TaiGuJinTanBuyConnt, m_CopySceneData);
                });
            return;
        }

        if (bBuyConnt)
        {
            // The request carries the copy-scene ID and the selected tier level.
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
            vAsk.Type = 1;
            vAsk.CopySceneId = m_CopySceneData.Id;
            vAsk.Level = LevelLimit;
            NetworkSystem.Instance.SendMessage(vAsk);
        }

        // The panel closes once the request is sent.
        UIManager.CloseUI(314);
    }

    public override void BuyAddCountBtnOnClick()
    {
        base.BuyAddCountBtnOnClick();
        Debug.Log("m_CopySceneData" + m_CopySceneData.MDId);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The buy-count event is fired from the callback passed to ShowUI rather than right away,
        // matching the two button paths above.
        UIManager.ShowUI(228,
                    (bSync, vParams) =>
                    {
                        CEventManager.Instance.FireEvent<Tab_CopySceneLimit>(
                         EEventType.ET_TaiGuJinTanBuyConnt, m_CopySceneData);
                    });
    }

    public override void Dispose()
    {
        // Drops the per-show handlers first, then the enable and disable listeners added in Awake.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(
            EEventType.ET_OnUIObjectEnable, HandleOnEnable
        );
        CEventManager.Instance.UnRegisterEvent<string>(
            EEventType.ET_OnUIObjectDisable, HandleOnDisable
        );
        // The page is cached when closed, and its next panel adds its own handlers to the buttons.
        Utils.RemoveButtonOnClickEnvent(m_BuyAddBtn.GetComponent<UIButton>());
        Utils.RemoveButtonOnClickEnvent(m_Btn2.GetComponent<UIButton>());
        Utils.RemoveButtonOnClickEnvent(m_Btn3.GetComponent<UIButton>());
    }
}
