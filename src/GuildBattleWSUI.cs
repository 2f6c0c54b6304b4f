/*
 * Drives the guild battle win-streak window: it lists the reward for each streak from 2 to 100 and
 * lets a qualified member of the champion guild give one of the champion's reward items to a
 * chosen guild member. Opening the assign panel shows up to two reward items and a sorted member
 * list; clicking a reward or a member stores the choice in fields that the send button packs into
 * a CG_AssignGuildBattleReward message. Between this window's open and close events, a
 * GuildChampionChanged subscription lets RefreshAssignPanel redraw the reward choice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;
using SMDGuildMember = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember;
using CG_AssignGuildBattleReward = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AssignGuildBattleReward;

public class GuildBattleWSUI : ComponentBase
{

    //奖励分配按钮
    private GameObject m_AssignBtn;
    //无奖励分配按钮
    private GameObject m_NoneBtn;
    //待分配
    private GameObject m_nNoAssign;
    //已分配
    private GameObject m_nAssign;

    private GameObject m_PrefGuildBattleRewardUnit;
    private GameObject m_AssignPanel;
    private GameObject m_AssignReward1;
    private GameObject m_AssignReward2;
    private GameObject m_PrefGuildBattleMemberUnit;
    private UIGrid m_GuildBattleMemberGrid;
    private UIGrid m_GuildBattleRewardGrid;

    private UIItemCtrl m_AssignItemCtrl1;
    private UIItemCtrl m_AssignItemCtrl2;
    private UILabel m_AssignRewardLabel1;
    private UILabel m_AssignRewardLabel2;

    private UILabel m_WSLabel;

    /// <summary>
    /// Inclusive streak range for the reward list; Start builds one unit per value, 99 units for 2
    /// to 100.
    /// </summary>
    private int m_MinWSCount;
    private int m_MaxWSCount;
    private int m_AssignItemId1;
    private int m_AssignItemId2;
    /// <summary>
    /// Selection state written by the click handlers and read when the assign request is sent.
    /// </summary>
    private int m_CurAssignItemId;
    private long m_CurGuildMemberGuid;

    private GameObject m_CurAssignReward;
    private GuildBattleMemberUnit m_CurGuildMember;

    /// <summary>
    /// InitVariables must run before Start, whose loop reads the streak range, and InitInspector
    /// before both since they use the bound widgets; the direct HandleOnEnable call subscribes to
    /// champion changes at once.
    /// </summary>
    public override void Awake()
    {
        //初始化变量
        InitVariables();
        //初始化名组件
        InitInspector();
        //更新显界面
        HandleOnEnable(rootObj.name);
        //Init
        Start();


        //事件注册
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Event_OpenPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Event_ClosePanel, HandleOnDisable);
    }

    void InitVariables()
    {
        m_MinWSCount = 2;
        m_MaxWSCount = 100;
    }

    /// <summary>
    /// Needs at least 13 game objects, 3 labels and 4 buttons in the attribute list; the objects at
    /// indices 9 and 10 must carry a UIGrid.
    /// </summary>
    void InitInspector()
    {
        //List
        List<GameObject> gameobjs = GetAttrList().m_lstGameObj;
        List<UILabel> lstLabel = GetAttrList().m_lstLabel;
        List<UIButton> uiButton = GetAttrList().m_lstUIButton;

        m_AssignBtn = gameobjs[0];
        m_NoneBtn = gameobjs[1];
        m_nNoAssign = gameobjs[2];
        m_nAssign = gameobjs[3];
        m_PrefGuildBattleRewardUnit = gameobjs[4];
        m_AssignPanel = gameobjs[5];
        m_AssignReward1 = gameobjs[6];
        m_AssignReward2 = gameobjs[7];
        m_PrefGuildBattleMemberUnit = gameobjs[8];
        m_GuildBattleMemberGrid = gameobjs[9].GetComponent<UIGrid>();
        m_GuildBattleRewardGrid = gameobjs[10].GetComponent<UIGrid>();

        m_AssignItemCtrl1 = this.CheckAndAddComp<UIItemCtrl>(gameobjs[11]);
        m_AssignItemCtrl2 = this.CheckAndAddComp<UIItemCtrl>(gameobjs[12]);

        m_AssignRewardLabel1 = lstLabel[0];
        m_AssignRewardLabel2 = lstLabel[1];
        m_WSLabel = lstLabel[2];

        // Buttons 0 to 3 close the window, open the assign panel, close it again and send the
        // assignment.
        uiButton[0].onClick.Add(new EventDelegate(OnClickCloseBtn));
        uiButton[1].onClick.Add(new EventDelegate(OnClickAssignBtn));
        uiButton[2].onClick.Add(new EventDelegate(OnClickCloseAssignBtn));
        uiButton[3].onClick.Add(new EventDelegate(OnClickAssignRewardToMemberBtn));

    }

    void Start()
    {
        // Old units are destroyed first so running this again does not stack a second set of rows.
        NGUITools.DestroyChildren(m_GuildBattleRewardGrid.gameObject.transform);
        m_GuildBattleRewardGrid.gameObject.SetActive(true);

        for (int i = m_MinWSCount; i <= m_MaxWSCount; i++)
        {
            GameObject go = NGUITools.AddChild(m_GuildBattleRewardGrid.gameObject, m_PrefGuildBattleRewardUnit);
            GuildBattleRewardUnit rewardUnit = this.CheckAndAddComp<GuildBattleRewardUnit>(go);
            rewardUnit.SetGuildBattleReward(i);
        }
        m_GuildBattleRewardGrid.transform.GetComponent<UIGrid>().Reposition();
        m_GuildBattleRewardGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        // Players outside the champion guild see a streak of 0; members of it see the champion's
        // WinCount.
        if(GameManager.gameManager.GuildManager.GuildBattle.Champion.GuildGuid != GameManager.gameManager.PlayerDataPool.GuildId)
        {
            m_WSLabel.text = StrDictionary.GetClientDictionaryString("#{1663073}") + 0 + StrDictionary.GetClientDictionaryString("#{1663074}");
        }
        else
        {
            m_WSLabel.text = StrDictionary.GetClientDictionaryString("#{1663073}") + GameManager.gameManager.GuildManager.GuildBattle.Champion.WinCount + StrDictionary.GetClientDictionaryString("#{1663074}");
        }

        // The assign panel starts hidden, and CheckAssignBtn decides which entry button is
        // visible.
        CheckAssignBtn();
        m_AssignPanel.SetActive(false);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) { return; }

        // The champion subscription lives only while the window is open; HandleOnDisable removes
        // it when this panel's close event arrives.
        CEventManager.Instance.RegisterEvent(EEventType.GuildChampionChanged, RefreshAssignPanel);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) { return; }
        CEventManager.Instance.UnRegisterEvent(EEventType.GuildChampionChanged, RefreshAssignPanel);
    }
    
    public void CheckAssignBtn()
    {
        bool isAssign = CheckAssign();

        // Exactly one of the two buttons is active, and OnClickAssignBtn treats an active none
        // button as the signal to ignore the click.
        m_AssignBtn.SetActive(isAssign);
        m_NoneBtn.SetActive(!isAssign);

    }

    //是否可以分配
    public static bool CheckAssign()
    {
        // Assigning is allowed only for a guild position of at most 1 in the guild that holds the
        // championship, with at least one reward item left and a streak of at least 2.
        if (GameManager.gameManager.PlayerDataPool.GuildPosition > 1
            || GameManager.gameManager.GuildManager.GuildBattle.Champion.GuildGuid != GameManager.gameManager.PlayerDataPool.GuildId
            || GameManager.gameManager.GuildManager.GuildBattle.Champion.ItemIdList.Count == 0
            || GameManager.gameManager.GuildManager.GuildBattle.Champion.WinCount < 2)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    //关闭按钮回调
    public void OnClickCloseBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        UIManager.CloseUI(303);
    }

    //点击关闭奖励分配面板按钮回调
    public void OnClickCloseAssignBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        // Undoes what OnClickAssignBtn hid and showed, re-checks the entry buttons since the
        // reward list may have changed, and puts the status back to pending.
        m_GuildBattleRewardGrid.gameObject.SetActive(true);

        m_AssignPanel.SetActive(false);
        CheckAssignBtn();

        m_nNoAssign.SetActive(true);
        m_nAssign.SetActive(false);
    }

    //奖励分配栏按钮回调
    public void OnClickAssignBtn()
    {
        // Leaves the panel closed when the last CheckAssignBtn call showed the none button.
        if (m_NoneBtn.activeSelf)
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        m_GuildBattleRewardGrid.gameObject.SetActive(false);

        UIAnimationUtil.AddPopUIAnimation(2, m_AssignPanel);

        m_AssignPanel.SetActive(true);

        // With a null or empty item list the panel is shown, but no reward or member rows are
        // built.
        if (GameManager.gameManager.GuildManager.GuildBattle.Champion.ItemIdList == null)
        {
            return;
        }
    
        List<SMDGuildMember> GuildMemberList;

        List<int> ItemIdList = GameManager.gameManager.GuildManager.GuildBattle.Champion.ItemIdList;


        if(ItemIdList.Count == 0) { return; }

        m_AssignReward1.SetActive(true);
        UIEventListener.Get(m_AssignReward1).onClick = OnClickAssignReward;
        CItem citem1 = new CItem();

        citem1.ItemId = ItemIdList[0];
        citem1.ItemCount = 1;
        m_AssignItemCtrl1.ChangeItem(citem1);

        Tab_CommonItem item1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(citem1.ItemId);

        // If the item table has no row for the id, the name label and m_AssignItemId1 keep their
        // previous values while the icon already shows the new id.
        if (item1 != null)
        {
            m_AssignRewardLabel1.text = item1.Name;
            m_AssignItemId1 = citem1.ItemId;
        }

        if (ItemIdList.Count > 1)
        {
            m_AssignReward2.SetActive(true);
            UIEventListener.Get(m_AssignReward2).onClick = OnClickAssignReward;
            CItem citem2 = new CItem();
            citem2.ItemId = ItemIdList[1];
            citem2.ItemCount = 1;
            m_AssignItemCtrl2.ChangeItem(citem2);

            Tab_CommonItem item2 = DataInstance<Tab_CommonItem>.Instance.GetDataById(citem2.ItemId);

            if (item2 != null)
            {
                m_AssignRewardLabel2.text = item2.Name;
                m_AssignItemId2 = citem2.ItemId;
            }
        }

        //默认选择第一个奖励;
        OnClickAssignReward(m_AssignReward1);

        // The member grid is rebuilt from the current guild member list on every opening, after
        // sorting with Compare.
        NGUITools.DestroyChildren(m_GuildBattleMemberGrid.gameObject.transform);
        m_GuildBattleMemberGrid.gameObject.SetActive(true);
        GuildMemberList = GameManager.gameManager.GuildManager.GetGuildMemList();

        GuildMemberList.Sort(Compare);

        if (GuildMemberList != null)
        {
            for (int i = 0; i < GuildMemberList.Count; i++)
            {
                SMDGuildMember member = GuildMemberList[i];
                GameObject go = NGUITools.AddChild(m_GuildBattleMemberGrid.gameObject, m_PrefGuildBattleMemberUnit);
                GuildBattleMemberUnit memberUnit = this.CheckAndAddComp<GuildBattleMemberUnit>(go);
                memberUnit.SetGuildBattleMember(member.CharName, member.GuildPosition, member.CharGuid);
                UIEventListener.Get(go).onClick = OnClickGuildMember;
            }
            m_GuildBattleMemberGrid.transform.GetComponent<UIGrid>().Reposition();
            m_GuildBattleMemberGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

    }

    /// <summary>
    /// Orders members by ascending GuildPosition, then by CharLevel with the higher level first;
    /// positions 1 and 3 put the position-1 member first, and two position-2 members at levels 50
    /// and 40 put the level-50 member first.
    /// </summary>
    public int Compare(SMDGuildMember a, SMDGuildMember b)
    {
        if (a.GuildPosition < b.GuildPosition)
        {
            return -1;
        }
        else if (a.GuildPosition > b.GuildPosition)
        {
            return 1;
        }
        else
        {
            if (a.CharLevel > b.CharLevel)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }
    }

    /// <summary>
    /// Moves the highlight to the clicked reward and stores its item id; each reward object needs
    /// children named ChooseSprite and UnChooseSprite. Clicking the selected reward changes
    /// nothing, and since the selection survives closing the panel, reopening with reward 1 still
    /// selected skips the update.
    /// </summary>
    public void OnClickAssignReward(GameObject go)
    {
        if(go == m_CurAssignReward)
        {
            return;
        }

        if (m_CurAssignReward != null)
        {
            m_CurAssignReward.transform.Find("ChooseSprite").gameObject.SetActive(false);
            m_CurAssignReward.transform.Find("UnChooseSprite").gameObject.SetActive(true);
        }
        else
        {
            // On the first selection, the id is seeded with item 2 before the clicked item is read
            // below.
            m_CurAssignItemId = m_AssignItemId2;
        }

        go.transform.Find("ChooseSprite").gameObject.SetActive(true);
        go.transform.Find("UnChooseSprite").gameObject.SetActive(false);

        m_CurAssignReward = go;
        // Reads the id from the clicked reward object.
        m_CurAssignItemId = go == m_AssignReward1 ? m_AssignItemId1 : m_AssignItemId2;

    }

    /// <summary>
    /// Switches the status from pending to assigned, moves the ChooseSprite highlight to the
    /// clicked row and stores the member's guid; clicking the current member again does nothing.
    /// </summary>
    public void OnClickGuildMember(GameObject go)
    {
        if(this.CheckAndAddComp<GuildBattleMemberUnit>(go) == m_CurGuildMember)
        {
            return;
        }

        if (m_nNoAssign.activeSelf)
        {
            m_nNoAssign.SetActive(false);
        }

        m_nAssign.SetActive(true);

        go.transform.Find("ChooseSprite").gameObject.SetActive(true);

        if (m_CurGuildMember != null)
        {
            m_CurGuildMember.rootTransform.Find("ChooseSprite").gameObject.SetActive(false);
        }

        m_CurGuildMember = this.CheckAndAddComp<GuildBattleMemberUnit>(go);
        m_CurGuildMemberGuid = m_CurGuildMember.GetMemberGuid();
    }

    public void OnClickAssignRewardToMemberBtn()
    {
        // Sends whatever member guid and item id are currently selected; the guid stays 0 until a
        // member row has been clicked.
        CG_AssignGuildBattleReward msg = new CG_AssignGuildBattleReward();
        msg.CharGuid = m_CurGuildMemberGuid;
        msg.ItemId = m_CurAssignItemId;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Runs on GuildChampionChanged while subscribed. An empty item list closes the assign view;
    /// otherwise the second slot is hidden, the first slot is redrawn from the list's first id, and
    /// the current item id is set to that id.
    /// </summary>
    public void RefreshAssignPanel()
    {
        List<int> ItemIdList = GameManager.gameManager.GuildManager.GuildBattle.Champion.ItemIdList;
        if (ItemIdList.Count == 0) { OnClickCloseAssignBtn();  return; }

        m_AssignReward2.SetActive(false);
      
        UIEventListener.Get(m_AssignReward1).onClick = OnClickAssignReward;
        CItem citem1 = new CItem();

        citem1.ItemId = ItemIdList[0];
        citem1.ItemCount = 1;
        m_AssignItemCtrl1.ChangeItem(citem1);

        Tab_CommonItem item1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(citem1.ItemId);

        if (item1 != null)
        {
            m_AssignRewardLabel1.text = item1.Name;
            m_AssignItemId1 = citem1.ItemId;
        }

        m_CurAssignItemId = ItemIdList[0];
    }

    public override void Dispose()
    {
        // Passes its own name so HandleOnDisable drops the champion subscription before the panel
        // events are removed.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Event_OpenPanel, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Event_ClosePanel, HandleOnDisable);
    }
}
