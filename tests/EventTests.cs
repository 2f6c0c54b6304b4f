/*
 * Exercises CEventManager, the shared event hub, and the UI start-up that other test classes
 * reuse. Handlers are registered, events are fired, and call counts or captured arguments show
 * which handlers ran. The target board test builds an NPC and a main player, then passes two
 * select-target answers through GC_SelectTarget_RetHandler. StartGameAndUI builds GameManager and
 * UIManager in a fixed order, and EnumTests calls it too. The event manager is a single shared
 * instance, so each test unregisters its handlers before it ends.
 */
using System.Collections.Generic;
using System.Linq;
using Games.LogicObj;
using Shark;
using UnityEngine;
using Xunit;

public class EventTests
{
    /// <summary>
    /// Records the call count and the last arguments, so a test can tell whether a handler ran and
    /// what it received.
    /// </summary>
    private class Listener
    {
        public int Calls;
        public int Value;
        public string Text;

        public void OnEvent(int nValue, string strText)
        {
            Calls++;
            Value = nValue;
            Text = strText;
        }
    }

    // Registered and unregistered as the screens do: each time with a new handler of the same method.
    [Fact]
    public void FiredValuesReachRegisteredListenersButNotOneThatLeft()
    {
        Listener stays = new Listener();
        Listener leaves = new Listener();
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.ET_SHENYI, new MyEventHandler<int, string>(stays.OnEvent));
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.ET_SHENYI, new MyEventHandler<int, string>(leaves.OnEvent));
        // The handler passed here is a new delegate, not the one registered above. The assertion
        // that leaves.Calls stays 0 shows the manager finds the earlier registration by the same
        // target and method.
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.ET_SHENYI, new MyEventHandler<int, string>(leaves.OnEvent));

        CEventManager.Instance.FireEvent(EEventType.ET_SHENYI, 7, "seven");

        Assert.Equal(1, stays.Calls);
        Assert.Equal(7, stays.Value);
        Assert.Equal("seven", stays.Text);
        Assert.Equal(0, leaves.Calls);
        // Because the manager is shared, a handler left registered would also count events fired
        // by later tests.
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.ET_SHENYI, new MyEventHandler<int, string>(stays.OnEvent));
    }

    // The rank answer is fired under RankManager's name and listened to under RankUILogic's; the
    // fly-root show and close of the main screen are two events, so closing runs no show handler.
    [Fact]
    public void JoinedNamesDeliverAndFormerlyMergedOnesStayApart()
    {
        int nRankType = 0;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> ranks = null;
        // The lambdas are kept in variables so the very same delegates can be passed to
        // UnRegisterEvent at the end.
        MyEventHandler<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>> onRank = (nType, vList) => { nRankType = nType; ranks = vList; };
        int nShown = 0;
        MyEventHandler onShow = () => nShown++;
        CEventManager.Instance.RegisterEvent(EEventType.RANK_RANKLIST, onRank);
        CEventManager.Instance.RegisterEvent(EEventType.ShowFlyRoot, onShow);

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> sent = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
        // This is fired under UI_RANK_INFO_BASE but caught by the RANK_RANKLIST handler. The same
        // list instance arrives, so Assert.Same holds.
        CEventManager.Instance.FireEvent(EEventType.UI_RANK_INFO_BASE, 3, sent);
        // If CloseFlyRoot reached ShowFlyRoot handlers, nShown would be 1 instead of 0.
        CEventManager.Instance.FireEvent(EEventType.CloseFlyRoot);

        Assert.Equal(3, nRankType);
        Assert.Same(sent, ranks);
        Assert.Equal(0, nShown);
        CEventManager.Instance.UnRegisterEvent(EEventType.RANK_RANKLIST, onRank);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowFlyRoot, onShow);
    }

    // The answer for the selected target shows the main screen's player target board, and for a
    // boss with a layered HP bar (ShowNameBoard above 1) closes it again.
    [Fact]
    public void SelectedTargetsAnswerShowsAndClosesTheTargetBoard()
    {
        // No UI manager: the NPC shows without loading its name board.
        WorldTests.NewGameManager();
        UIManager.SetInstance(null);
        // Only ShowNameBoard is filled, with 3. The boss takes this role only before the second
        // answer.
        DataInstance<Tab_RoleBaseAttr>.Instance.Load("id\tAttackType\tCanAttackFly\tCharModelID\tDialogID\tHeadIconType\tIsStatic\tLevel\tMaxAP\tName\tNpcType\tScenePoint\tSex\tShowNameBoard\tSkillIdList\tWorldBossType\n"
            + "9301\t\t\t\t\t\t\t\t\t\t\t\t\t3\t\t\n");
        GC_CREATE_NPC create = new GC_CREATE_NPC();
        create.serverId = 4545;
        create.dataId = -1;
        create.name = "Boss";
        GCCreateMonster.Execute(create, null);
        ObjManager objManager = Singleton<ObjManager>.Instance;
        objManager.ShowNPC();
        // The NPC is found by the serverId given at creation, 4545. The answers carry the same
        // value as their ObjId.
        Obj_Character boss = objManager.FindObjCharacterInScene(4545);
        objManager.MainPlayer = ComponetFactory.Inst.CheckAndCreateComponent<Obj_MainPlayer>(new GameObject("MainPlayer"), false);
        // The answers concern the main player's selected target, so the boss is selected before
        // either answer is handled.
        objManager.MainPlayer.SelectTarget = boss;
        int nShown = 0;
        int nClosed = 0;
        MyEventHandler onShow = () => nShown++;
        MyEventHandler onClose = () => nClosed++;
        CEventManager.Instance.RegisterEvent(EEventType.ShowTargetInfoBoard_Player, onShow);
        CEventManager.Instance.RegisterEvent(EEventType.CloseTargetInfoBoard_Player, onClose);

        GC_SelectTarget_Ret ret = new GC_SelectTarget_Ret();
        ret.ObjId = 4545;
        ret.CurHp = 900;
        ret.HpMax = 1000;
        ret.Guid = 77;
        // The boss still has its default role here, so the board is shown once and never closed.
        GC_SelectTarget_RetHandler.Execute(ret, null);
        Assert.Equal(1, nShown);
        Assert.Equal(0, nClosed);

        // With role 9301, the second answer reads ShowNameBoard 3. The counts move from 1/0 to
        // 1/1: the board closes, and no second show runs.
        boss.BaseAttr.RoleBaseID = 9301;
        ret = new GC_SelectTarget_Ret();
        ret.ObjId = 4545;
        ret.CurHp = 800;
        GC_SelectTarget_RetHandler.Execute(ret, null);
        Assert.Equal(1, nShown);
        Assert.Equal(1, nClosed);

        CEventManager.Instance.UnRegisterEvent(EEventType.ShowTargetInfoBoard_Player, onShow);
        CEventManager.Instance.UnRegisterEvent(EEventType.CloseTargetInfoBoard_Player, onClose);
        // Clears the main player so that later tests do not find this one.
        objManager.MainPlayer = null;
    }

    // GameManager and UIManager as the start-up makes them, so that UI ids can be shown.
    internal static void StartGameAndUI()
    {
        GameObject gameManagerObj = new GameObject("GameManager");
        gameManagerObj.AddComponent<ABManagerConvert>();
        // The instance returned by ProcessInit is stored in the static GameManager.gameManager,
        // where other code reads it. ABManager is assigned only after Awake runs.
        GameManager.gameManager = ComponetFactory.Inst.CheckAndCreateComponent<GameManager>(gameManagerObj).ProcessInit(gameManagerObj) as GameManager;
        GameManager.gameManager.Awake();
        GameManager.gameManager.ABManager = gameManagerObj.GetComponent<ABManagerConvert>();
        GameObject uiRootObj = new GameObject("UI Root");
        UIManager.SetInstance(ComponetFactory.Inst.CheckAndCreateComponent<UIManager>(uiRootObj).ProcessInit(uiRootObj) as UIManager);
    }

    // A UI id opens the window its catalogue row names, with the logic class that UIManager
    // registered under that window's name (UIInfo.HelpMessageBox: HelpTipsUI).
    [Fact]
    public void UIEntryOpensItsRegisteredLogicClass()
    {
        StartGameAndUI();
        // The catalogue has a single row: HelpMessageBox with path HelpTipsUI, the tip type, and
        // -1 for AnimationType and Layer.
        DataInstance<Tab_UIInfo>.Instance.Load("id\tAnimationType\tBlurBg\tIsShowJuHua\tLayer\tPath\tType\n"
            + UIInfo.HelpMessageBox + "\t-1\t0\t0\t-1\tHelpTipsUI\t" + (int)UIPathData.UIType.TYPE_TIP + "\n");
        PlayerLoop.Paced = false;

        // ShowUI returns as soon as the request is taken. The window appears only after frames
        // run, so it is polled for up to 30 frames.
        Assert.True(UIManager.ShowUI(UIInfo.HelpMessageBox));
        GameObject window = null;
        for (int i = 0; i < 30 && window == null; i++)
        {
            PlayerLoop.RunFrame();
            window = UIManager.GetUIByUIInfo(UIInfo.HelpMessageBox);
        }

        Assert.NotNull(window);
        Assert.Equal("HelpTipsUI", window.name);
        // allShowComponents holds a dictionary per key, so its values are flattened to find a
        // HelpTipsUI whose rootObj is this window.
        Assert.Contains(ComponetFactory.allShowComponents.Values.SelectMany(d => d.Values), c => c is HelpTipsUI && c.rootObj == window);
    }
}
