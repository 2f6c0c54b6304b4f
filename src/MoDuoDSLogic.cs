/*
 * Drives a panel that shows the daily entry count, rewards and requirements for one copy scene and
 * its activity, and lets the player enter it, auto-match or form a team. Awake wires controls from
 * the root AttributeList by index, subscribes to show and hide events, and fills the panel from
 * table rows keyed by MoDuoCopySceneId and ActivityId. Team-page listeners live only while this
 * panel is shown; Dispose undoes both subscriptions and clears the button handlers. Every button
 * path looks up the copy-scene limit row again rather than caching it.
 */
using UnityEngine;
using System;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Mission;
using Games.Item;

/// <summary>
/// Panel logic for the copy-scene entry UI; each UI reference is filled by InitInspector from fixed
/// AttributeList slots.
/// </summary>
public class MoDuoDSLogic : ComponentBase
{
    UIGrid gridGift;//奖励
    UIScrollView m_GiftScrollView;
    UILabel m_CountLabel;//次数显示
    UILabel m_TypeLabel;//副本类型
    UILabel m_TimeLabel;//副本次数
    UILabel m_LevelLabel;//副本等级
    UILabel m_InfoLabel;//副本简介
    /// <summary>
    /// Template cloned once per reward item in InitCopySceneInfo; it is the same object that
    /// RewardIcon is attached to.
    /// </summary>
    GameObject m_GiftTypeObj;
    
    UIItemCtrl RewardIcon;

    /// <summary>
    /// Table key for the copy-scene limit and reward rows; it is set in Awake before
    /// InitCopySceneInfo reads it.
    /// </summary>
    public int MoDuoCopySceneId;
    public int ActivityId;

    /// <summary>
    /// Binds fields and button handlers by list position, so the prefab's AttributeList order must
    /// match these indices: objects 0 to 4, labels 0 to 4, buttons 0 to 3.
    /// </summary>
    void InitInspector()
    {
        //数据
        AttributeList mList = rootTransform.GetComponent<AttributeList>();
        var _gameObjectList = mList.m_lstGameObj;

        RewardIcon = CheckAndAddComp<UIItemCtrl>(_gameObjectList[2], true);
        RewardIcon.SetQualityEffect(_gameObjectList[3]);
        RewardIcon.SetItemTitle(_gameObjectList[4]);

        // Clearing before adding keeps a single click handler on the icon even if the prefab
        // already carried one.
        RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(RewardIcon.BtnOnClick));

        gridGift = _gameObjectList[0].GetComponent<UIGrid>();
        m_GiftScrollView = _gameObjectList[1].GetComponent<UIScrollView>();
        m_GiftTypeObj = _gameObjectList[2];


        var _spriteList = mList.m_lstSprite;

        var _labelList = mList.m_lstLabel;
        m_CountLabel = _labelList[0];
        m_TypeLabel = _labelList[1];
        m_TimeLabel = _labelList[2];
        m_LevelLabel = _labelList[3];
        m_InfoLabel = _labelList[4];

        var vButtonList = mList.m_lstUIButton;

        vButtonList[0].onClick.Add(new EventDelegate(CloseBtn1));
        vButtonList[1].onClick.Add(new EventDelegate(AutoBtnOnClick));
        vButtonList[2].onClick.Add(new EventDelegate(TeamBtnOnClick));
        vButtonList[3].onClick.Add(new EventDelegate(OnClickHelp));

    }

    /// <summary>
    /// InitInspector has to run first, because InitCopySceneInfo uses the grid, scroll view and
    /// labels it assigns.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        MoDuoCopySceneId = 957;
        ActivityId = 47;

        // Called directly because the panel is already active when Awake runs, so the team-page
        // listeners are registered now rather than on the next OnEnable broadcast.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);

        InitCopySceneInfo();
    }

    /// <summary>
    /// Reverses Awake: it drops the team listeners, unsubscribes from show and hide events, and
    /// strips the click handlers from the four buttons bound in InitInspector.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);

        var vList = this.rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 4; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(vList.m_lstUIButton[i]);
        }
    }

    /// <summary>
    /// OnEnable is a shared broadcast carrying an object name; only a name matching this panel
    /// registers the team listeners.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        //监听组队信息页面
        CEventManager.Instance.RegisterEvent(EEventType.ChooseTeamInfo, ShowTeamInfo);
        CEventManager.Instance.RegisterEvent(EEventType.ChooseTeamPlatform, ShowTeamPlatform);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ChooseTeamInfo, ShowTeamInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.ChooseTeamPlatform, ShowTeamPlatform);
    }

    public void SignTypeBtnOnClick(GameObject nObj)
    {
    }

    /// <summary>
    /// The gridGift check returns early when InitInspector never assigned the grid; otherwise the
    /// team UI opens on its platform page and this panel closes.
    /// </summary>
    public void ShowTeamPlatform()
    {
        if (this.gridGift == null)
        {
            return;
        }
        UIManager.ShowUI(UIInfo.TeamRootUI, TeamRootUILogic.ShowPlatformUI);
        UIManager.CloseUI(UIInfo.MoDuoDSUI, true, false);

    }

    public void ShowTeamInfo()
    {
        if (this.gridGift == null)
        {
            return;
        }
        UIManager.ShowUI(UIInfo.TeamRootUI, null);//显示个人队伍信息
        UIManager.CloseUI(UIInfo.MoDuoDSUI, true, false);
    }

    /// <summary>
    /// Rebuilds the reward grid and labels. A missing limit or activity row leaves the panel empty;
    /// a missing reward row only skips the reward items.
    /// </summary>
    private void InitCopySceneInfo()
    {
        //初始化
        NGUITools.DestroyChildren(gridGift.transform);
        m_GiftScrollView.ResetPosition();

        var vActivityBase = Shark.DataInstance<Shark.Tab_ActivityBase>.Instance.GetDataById(ActivityId);
        var vReward = Shark.DataInstance<Shark.Tab_CSEvalueReward>.Instance.GetDataById(MoDuoCopySceneId);
        var vLimit = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(MoDuoCopySceneId);
        if (vLimit == null)
        {
            return;
        }
        if (vActivityBase == null)
        {
            return;
        }
        if (vReward != null)
        {
            // Each reward id gets its own clone of the template, set up like RewardIcon, with the
            // get-path hint turned off on both the item data and the control.
            for (int i = 0; i < vReward.ItemIDList.Count; i++)
            {
                GameObject obj = NGUITools.AddChild(gridGift.gameObject, m_GiftTypeObj);
                UIItemCtrl item = CheckAndAddComp<UIItemCtrl>(obj, true);
                var _gameObjectList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                item.SetQualityEffect(_gameObjectList[3]);
                item.SetItemTitle(_gameObjectList[4]);

                item.rootObj.GetComponent<UIButton>().onClick.Clear();
                item.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(item.BtnOnClick));
                CItem mItem = new CItem();
                mItem.ItemShowGetPath = false;
                mItem.ItemId = vReward.ItemIDList[i];
                item.ChangeItem(mItem);
                item.m_ShowGetPath = false;

                gridGift.Reposition();
            }
        }
        m_TimeLabel.text = vActivityBase.TxtTips;
        m_LevelLabel.text = vLimit.MinLvl.ToString();


        m_TypeLabel.text = vActivityBase.ActivityTxtType;


        m_InfoLabel.text = StrDictionary.GetClientDictionaryString("#{" + vLimit.IntroduceId.ToString() + "}");


        // The mission value packs two numbers: value / 1000 is a time stamp and value % 1000 is
        // the count. For example, 1700003 gives stamp 1700 and count 3.
        int nStamp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_PvpMapAnswerCount) / 1000;
        int nTypeCurTime;
        // The stored count is used only when CheckRefreshTime returns the stored stamp unchanged;
        // any other result is treated as a refresh, so the count is 0.
        if (Shark.TimeCheckHelp.CheckRefreshTime(nStamp, Shark.ERefreshType.ERT_Day) == nStamp)
        {
            nTypeCurTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Shark.EMissionDataId.EMDI_PvpMapAnswerCount) % 1000;
        }
        else
        {
            nTypeCurTime = 0;
        }

        // Remaining entries are clamped at zero. With CSBonusTimes 1, a count of 0 gives 1 and a
        // count of 3 gives -2, which becomes 0.
        int nNum = vLimit.CSBonusTimes - nTypeCurTime;
        if (nNum < 0)
        {
            nNum = 0;
        }

        // These bracketed hex codes are NGUI color markup. A zero count is drawn in red with the
        // "/1" suffix in blue; a positive count is drawn all in blue.
        string vColor = "";
        if (nNum <= 0)
        {
            vColor = "[ff0a0a]";
            m_CountLabel.text = vColor + nNum + "[399FF6]/1";
        }
        else
        {
            vColor = "[399FF6]";
            m_CountLabel.text = vColor + nNum + "/1";
        }

        // Repositioning after all children are added lays out the whole grid, and resetting the
        // scroll view then fits it to the new content.
        gridGift.Reposition();
        m_GiftScrollView.ResetPosition();
    }



    public void CloseBtn1()
    {
        UIManager.CloseUI(UIInfo.MoDuoDSUI);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    public void OnClickHelp()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{8566}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{8563}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Entry requires the table's minimum level. A team leader sends the enter request after
    /// closing this panel, a team member gets a tip and the panel closes, and a player without a
    /// team is offered a confirm box whose OK runs BuildTeam.
    /// </summary>
    public void TeamBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        var vLimit = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(MoDuoCopySceneId);
        if (vLimit != null)
        {
            var nLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            if (vLimit.MinLvl > nLevel)
            {
                MessageTipManager.ShowTips(1671018);
            }
            else
            {
                if (Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
                {
                    if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
                    {
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene mMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene();
                        mMsg.CopySceneId = MoDuoCopySceneId;
                        UIManager.CloseUI(UIInfo.MoDuoDSUI);
                        Shark.NetworkSystem.Instance.SendMessage(mMsg);
                    }
                    else
                    {
                        MessageTipManager.ShowTips(1662069);
                        UIManager.CloseUI(UIInfo.MoDuoDSUI);
                    }
                }
                else
                {
                    MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24023}"), null, BuildTeam);
                }
            }
        }
    }

    /// <summary>
    /// Without a team, the team UI opens with the table's platform id as a parameter, and the
    /// callback auto-matches on that id and then closes this panel. A leader gets the target panel,
    /// and a member is asked to confirm leaving the team.
    /// </summary>
    public void AutoBtnOnClick()
    {
        var vLimit = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(MoDuoCopySceneId);
        if (vLimit != null)
        {
            if (!Singleton<ObjManager>.Instance.MainPlayer.IsInTeam())
            {
                UIManager.ShowUI(UIInfo.TeamRootUI, (bool bSyncc, object[] vParams) =>
                {
                    // The first callback parameter is expected to be the platform id passed to
                    // ShowUI, and it is cast to int here.
                    int mPlatformInt = (int)vParams[0];
                    TeamRootUILogic.AutoMatch(bSyncc, mPlatformInt);
                    UIManager.CloseUI(UIInfo.MoDuoDSUI);
                }, vLimit.TeamPlatformId);
            }
            else
            {
                if (Singleton<ObjManager>.Instance.MainPlayer.IsTeamLeader())
                {
                    UIManager.ShowUI(UIInfo.TeamRootUI, MyTeamUILogic.ShowTargetPanel, vLimit.TeamPlatformId);
                    UIManager.CloseUI(UIInfo.MoDuoDSUI);
                }
                else
                {
                    MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{24009}"), null, LeaveTeam);
                }
            }
        }
    }

    public void LeaveTeam()
    {
        GameManager.gameManager.TeamManager.RequestQuitTeam(Singleton<ObjManager>.Instance.MainPlayer.GUID);
    }

    /// <summary>
    /// Runs from the confirm box in TeamBtnOnClick; a missing limit row means no team request is
    /// sent.
    /// </summary>
    public void BuildTeam()
    {
        var vLimit = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(MoDuoCopySceneId);
        if (vLimit != null)
        {
            GameManager.gameManager.TeamManager.RequestBuildTeam(vLimit.TeamPlatformId);
        }
    }
}
