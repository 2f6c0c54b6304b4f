/*
 * Fills the detail panel for one chosen boss entry and handles its challenge, auto-match, mop-up
 * and close buttons. The panel listens for COPYSCENECHANGE carrying a Tab_ShiLianBoss id and looks
 * up that row. InitBossInfo then shows the boss model through a FakeObject whose camera renders
 * into a texture, rebuilds the reward grid, fills the labels and stores the row in vBossInfo.
 * UpdateActivityNum depends on vBossInfo to decide which mop-up button appears beside the
 * remaining-attempts count. The buttons read vBossInfo, and several fire CopySceneScrollViewEnable
 * true to unlock the hall underneath.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using ixlavo.hotfix;

// 副本活动选择界面右侧的信息界面
public class BossCopySceneInfo : ComponentBase
{
    private UITexture m_TexFakeObj;
    private UIScrollView m_CopySceneGiftScrollView;
    private UIGrid m_CopySceneGiftGrid;
    private GameObject m_CopySceneGiftItemObj;
    private Games.FakeObject.FakeObject m_BigIcon;
    private GameObject m_SaoDangBtn;
    private GameObject m_NoSaoDangBtn;

    private UILabel m_levelTips;
    private UILabel m_CopySceneName;
    private UILabel m_DropDic;
    private UILabel m_BossName;
    private UILabel m_CountLable2;
    /// <summary>
    /// Daily attempt cap, used as in the hall counter.
    /// </summary>
    private int TotalCount = 3;
    /// <summary>
    /// Row of the boss currently displayed. It is set by InitBossInfo and read by the count update
    /// and every action button.
    /// </summary>
    private Tab_ShiLianBoss vBossInfo = null;
    private UIItemCtrl m_RewardIcon;

    private void InitVariables()
    {
        TotalCount = 3;
        vBossInfo = null;
    }
    private void InitInspector()
    {
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();

        List<GameObject> objs = attrList.m_lstGameObj;
        // objs[2] is both the standalone reward icon and the template cloned for each reward slot.
        // objs[3] and objs[4] are the quality effect and title objects given to every slot.
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(objs[2]);
        m_RewardIcon.SetQualityEffect(objs[3]);
        m_RewardIcon.SetItemTitle(objs[4]);
        // Clearing first leaves BtnOnClick as the only click handler.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));
        m_CopySceneGiftScrollView = objs[0].GetComponent<UIScrollView>();
        m_CopySceneGiftGrid = objs[1].GetComponent<UIGrid>();
        m_CopySceneGiftItemObj = objs[2];
        m_SaoDangBtn = objs[5];
        m_NoSaoDangBtn = objs[6];

        List<UILabel> lables = attrList.m_lstLabel;
        m_levelTips = lables[0];
        m_CopySceneName = lables[1];
        m_DropDic = lables[2];
        m_BossName = lables[3];
        m_CountLable2 = lables[4];

        List<UITexture> vTextures = attrList.m_lstTexture;
        m_TexFakeObj = vTextures[0];

        List<UIButton> btns = attrList.m_lstUIButton;
        // Four buttons are wired here, in list order: challenge, auto-match, close and mop-up.
        btns[0].onClick.Add(new EventDelegate(TeamBtnOnClick));

        btns[1].onClick.Add(new EventDelegate(AutoBtnOnClick));
        btns[2].onClick.Add(new EventDelegate(CloseBtn));
        btns[3].onClick.Add(new EventDelegate(SaoDanngOnClick));
    }

    public override void Dispose()
    {
        // Event listeners are removed before the model is hidden.
        OnDisable();

        // 关闭UI必须关闭FakeObject,在UI上显示的Object都必须通过FakeObject的创建
        if (null != m_BigIcon)
        {
            m_BigIcon.HideFakeObj();
        }

        var attrList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 3; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }

        m_CopySceneGiftScrollView = null;
        m_CopySceneGiftGrid = null;
        m_CopySceneGiftItemObj = null;
        m_levelTips = null;
        m_CopySceneName = null;
        m_DropDic = null;
        m_BossName = null;
        m_CountLable2 = null;
        m_TexFakeObj = null;
    }

    public override void Awake()
    {
        InitInspector();
        OnEnable();
    }

    /// <summary>
    /// The FakeObject is a plain object rather than a component, so it gets its frame tick
    /// forwarded from here.
    /// </summary>
    public override void Update()
    {
        if (null != m_BigIcon)
        {
            m_BigIcon.Update();
        }
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.COPYSCENECHANGE, InitCopySceneInfo);
        CEventManager.Instance.RegisterEvent(EEventType.OnGetResetActivity, UpdateActivityNum);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.COPYSCENECHANGE, InitCopySceneInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnGetResetActivity, UpdateActivityNum);
    }

    public void UpdateActivityNum()
    {
        if (m_CountLable2 == null)
            return;

        // Both mop-up buttons are hidden first, and at most one is shown again below.
        m_SaoDangBtn.SetActive(false);
        m_NoSaoDangBtn.SetActive(false);

        // Same packing as the hall counter: thousands part is the refresh id, remainder is
        // attempts used.
        int dataId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Boss_Copy_ID) / 1000;

        int freetimes;
        //判断配置有没有修改（时间）
        if (TimeCheckHelp.CheckRefreshTime(dataId, ERefreshType.ERT_EveryDayFiveTime) == dataId)
        {
            freetimes = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Boss_Copy_ID) % 1000;
        }
        else
        {
            freetimes = 0;
        }

        int residue = TotalCount - freetimes;
        if (residue < 0)
        {
            residue = 0;
        }
        string colorstring = "";
        if (residue <= 0)
        {
            colorstring = "[ff0a0a]";
            // With no attempts left and mop-up allowed, the NoSaoDang button shows. With attempts
            // left and mop-up allowed, the SaoDang button shows. Without mop-up, neither shows.
            if (vBossInfo.IsCanMopUp)
            {
                m_NoSaoDangBtn.SetActive(true);
            }
        }
        else if (vBossInfo.IsCanMopUp)
        {
            m_SaoDangBtn.SetActive(true);
        }
        m_CountLable2.text = Utils.GetClientDictionaryString_WithNameSex("#{97001}", colorstring + residue, TotalCount);
        // The render texture is re-read from the fake-object camera on each count update.
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }
    public void SaoDanngOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // The scene currently running is checked first. Scene class type 2 or scene id 101 shows
        // tip 24018 and stops.
        Tab_SceneClass vSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (vSceneClass == null)
            return;

        if (vSceneClass.Type == 2 || vSceneClass.SceneID == 101)
        {
            // 您当前正在进行扫荡副本
            MessageTipManager.ShowTips(24018);
            return;
        }

        // The limit row is looked up by the same id as the boss row. A missing row ends the click
        // silently.
        Tab_CopySceneLimit m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vBossInfo.ID);
        if (null == m_CopySceneData)
        {
            return;
        }

        // The flag bit at PassIndex in FunctionOpen must be set, otherwise tip 24043 is shown.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, m_CopySceneData.PassIndex))
        {
            // 未通关不能进入
            MessageTipManager.ShowTips(24043);
            return;
        }

        Tab_ActivityBase m_Data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(40);
        // The event carrying the limit row, activity row 40 and 0 fires from the ShowUI callback,
        // after the form has been shown, rather than immediately.
        UIManager.ShowUI(UIInfo.SSForm, (bool bSync, object[] param1) =>
        {
            CEventManager.Instance.FireEvent(EEventType.OpenSScopySence, m_CopySceneData
                , m_Data, 0);
        });
    }
    public void InitCopySceneInfo(int Index)
    {
        // An id with no matching row leaves the panel unchanged.
        var typeData = DataInstance<Tab_ShiLianBoss>.Instance.GetDataById(Index);
        if (null == typeData)
        {
            return;
        }

        InitBossInfo(typeData);
    }

    public void InitBossInfo(Tab_ShiLianBoss vTypeData)
    {
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        // The FakeObject is created lazily and reused across selections.
        if (null == m_BigIcon)
            m_BigIcon = new Games.FakeObject.FakeObject();
        m_CopySceneName.text = vTypeData.TitalName;
        // The model is rebuilt only when the id differs from the one already shown. The same id
        // keeps the existing object, and ShowFakeObj runs in every case.
        if (null != m_BigIcon.FakeObjectById)
        {
            if (m_BigIcon.FakeObjectById.Id != vTypeData.FakeObjID)
            {
                m_BigIcon.HideFakeObj();

                m_BigIcon.initFakeObject(vTypeData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans);
            }
        }
        else
        {
            m_BigIcon.initFakeObject(vTypeData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans);
        }
        m_BigIcon.ShowFakeObj();

        // Previous reward slots are destroyed before the rebuild.
        NGUITools.DestroyChildren(m_CopySceneGiftGrid.transform);
        for (int i = 0; i < vTypeData.ShowItemIDList.Count; i++)
        {
            // An entry of -1 leaves no slot, so the grid holds only real item ids.
            if (-1 == vTypeData.ShowItemIDList[i])
                continue;

            GameObject goodsUI = NGUITools.AddChild(m_CopySceneGiftGrid.gameObject, m_CopySceneGiftItemObj);
            UIItemCtrl goodsUICtrl = CheckAndAddComp<UIItemCtrl>(goodsUI);
            var attr = rootTransform.GetComponent<AttributeList>();
            var objs = attr.m_lstGameObj;
            goodsUICtrl.SetQualityEffect(objs[3]);
            goodsUICtrl.SetItemTitle(objs[4]);
            goodsUICtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
            goodsUICtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(goodsUICtrl.BtnOnClick));
            Games.Item.CItem pCItem = new Games.Item.CItem();
            pCItem.ItemId = vTypeData.ShowItemIDList[i];
            goodsUICtrl.ChangeItem(pCItem);
            // Applied after ChangeItem, on every slot.
            goodsUICtrl.m_ShowGetPath = false;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vTypeData.LevelLimit)
        {
            m_levelTips.gameObject.SetActive(true);
        }
        else
        {
            m_levelTips.gameObject.SetActive(false);
        }

        // This must be assigned before UpdateActivityNum, which reads IsCanMopUp from it.
        vBossInfo = vTypeData;
        UpdateActivityNum();
        m_BossName.text = vTypeData.BossName;
        m_DropDic.text = Utils.GetClientDictionaryString_WithNameSex("#{" + vTypeData.DropDescID + "}");

        // The grid is laid out only after all slots are added, then the scroll view returns to its
        // start.
        m_CopySceneGiftGrid.Reposition();
        m_CopySceneGiftScrollView.ResetPosition();
    }

    // 按下挑战按钮
    public void TeamBtnOnClick()
    {
        if (null == vBossInfo)
        {
            return;
        }
        // 播放音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        // Below LevelLimit, tip 1671018 is shown and the panel stays open.
        if (vBossInfo.LevelLimit > level)
        {
            MessageTipManager.ShowTips(1671018); // 未达到等级限制
            return;
        }

        // 队伍相关
        if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
        {
            // Inside a team, only the leader sends the enter request, and a member gets tip
            // 1662069 with the panel left open. Outside a team, a confirm box offers BuildTeam,
            // and the panels still close below without waiting for the answer.
            if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene cg_CopyScene = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
                cg_CopyScene.CopySceneId = vBossInfo.ID;
                NetworkSystem.Instance.SendMessage(cg_CopyScene);
            }
            else
            {
                // 队伍中不是队长提示
                MessageTipManager.ShowTips(1662069);
                return;
            }
        }
        else
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24023}"), null, new MessageBoxLogic.OnOKClick(BuildTeam));
        }

        // The hall is unlocked before this panel and the type panel close.
        CEventManager.Instance.FireEvent(EEventType.CopySceneScrollViewEnable, true);
        UIManager.CloseUI(UIInfo.CopySceneTypeUI, false, true);
        UIManager.CloseUI(UIInfo.CopySceneInfoUI);
    }
    // 创建队伍
    public void BuildTeam()
    {
        // A team is requested for the boss's team platform id. vBossInfo must still be set when
        // the confirm box's OK fires.
        GameManager.gameManager.TeamManager.RequestBuildTeam(vBossInfo.TeamPlatformId);
    }
    // 按下自动匹配按钮
    public void AutoBtnOnClick()
    {
        // All three copy-scene UIs close first. vBossInfo is still readable here because this
        // component's fields are only cleared by its own Dispose.
        UIManager.CloseUI(UIInfo.CopySceneTypeUI, false, true);
        UIManager.CloseUI(UIInfo.CopySceneInfoUI);
        UIManager.CloseUI(UIInfo.CopySceneHallUI);
        if (!Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
        {
            // Without a team, the team UI opens on auto-match. A leader gets the target panel. A
            // member is asked whether to leave the team.
            UIManager.ShowUI(UIInfo.TeamRoot, TeamRootUILogic.AutoMatch, vBossInfo.TeamPlatformId);
        }
        else
        {
            if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
            {
                UIManager.ShowUI(UIInfo.TeamRoot, MyTeamUILogic.ShowTargetPanel, vBossInfo.TeamPlatformId);
            }
            else
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24009}"), null, new MessageBoxLogic.OnOKClick(LeaveTeam));
            }
        }
        CEventManager.Instance.FireEvent(EEventType.CopySceneScrollViewEnable, true);
    }
    // 离开队伍
    public void LeaveTeam()
    {
        // The main player's GUID is sent with the quit request.
        GameManager.gameManager.TeamManager.RequestQuitTeam(Singleton<ObjManager>.Instance.MainPlayer.GUID);
    }

    // 按下关闭按钮
    public void CloseBtn()
    {
        // 播放音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        // 小界面的启用禁用
        CEventManager.Instance.FireEvent(EEventType.CopySceneScrollViewEnable, true);
        // Only this detail panel closes, after the hall was unlocked above.
        UIManager.CloseUI(UIInfo.CopySceneInfoUI);
    }
}
