/*
 * Drives a GM debug panel built on NGUI. Awake takes labels, objects and buttons by fixed position
 * from an AttributeList, fills the category name lists and builds a table from EGMCommand values
 * to handler methods. A category button opens a popup listing that category's entries. Clicking an
 * entry stores its name as the current pick and echoes it on a label. The matching execute button
 * turns the pick back into a list position, maps that position to a command number and dispatches
 * through the table. Each handler parses the shared input labels and sends a CG_GMCommand through
 * NetworkSystem.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

/// <summary>
/// Must sit next to an AttributeList whose label, object and button lists are ordered exactly as
/// Awake reads them, because every reference is taken by index rather than by name.
/// </summary>
public class GMPanelLogic : MonoBehaviour
{

    /// <summary>
    /// Assigned only in Awake, and only after the first label slot resolves. If Awake returns
    /// early, this keeps whatever value it had before, which is null when no panel has set it.
    /// </summary>
    public static GMPanelLogic Instance;

    /// <summary>
    /// Shared id input for the item, card, buff, NPC, passive skill, artifact, duration-system and
    /// special-equip handlers, which parse it with int.Parse into Param1.
    /// </summary>
    public UILabel m_ItemID;

    /// <summary>
    /// Count paired with m_ItemID; the two-value handlers parse it into Param2 and refuse to send
    /// while it is empty.
    /// </summary>
    public UILabel m_ItemCount;

    /// <summary>
    /// Shared amount input for the money category. GMAddMoney and GMAddBindMoney parse it as long
    /// into Param3, the other handlers as int into Param1, and GMStartActivity reads it as an
    /// activity number.
    /// </summary>
    public UILabel m_MoneyCount;

    /// <summary>
    /// Shared value input for the experience category. GMAddPlayerExp and GMSetPlayerHp parse it as
    /// long into Param3, the others as int into Param1, and GMStartGuilBattle only checks whether
    /// it is empty.
    /// </summary>
    public UILabel m_ExpCount;

    public UILabel m_NpcID;

    public UILabel NpcCpunt;

    /// <summary>
    /// Mission number typed by the user; SetMissionSchedule forwards to GMSetMission only when this
    /// text is non-empty.
    /// </summary>
    public UILabel m_MissionInput;

    /// <summary>
    /// Achievement id; GMSetAchievement also uses it as the key for reading the goal count from the
    /// achievement table.
    /// </summary>
    public UILabel m_AchievementId;

    /// <summary>
    /// Working lists copied from the name arrays (and, for scenes, from table names); the execute
    /// switches branch on positions in these lists.
    /// </summary>
    List<string> m_ItemTypeList = new List<string>();
    List<string> m_MoneyTypeList = new List<string>();
    List<string> m_ExpTypeList = new List<string>();
    List<string> m_ChangScenList = new List<string>();
    /// <summary>
    /// Labels that echo the current pick of each category; the GMBtnOnClcik_* and scene click
    /// handlers write them.
    /// </summary>
    public UILabel m_GMItemLabel;
    public UILabel m_GMExpLabel;
    public UILabel m_GMMoneyLabel;
    public UILabel m_GMChangeSceneLabel;

    /// <summary>
    /// Entry 0 is a prompt. Every other entry's position is its case number in ItemTypeBtnOnClick,
    /// so inserting or reordering names changes which command each name runs.
    /// </summary>
    string[] m_ItemTypeNames = new string[]{"请选择","装备", "道具", "卡牌", "Buff", "Npc", "增加被动技能", 
        "删除被动技能", "添加神器", "添加系统公告", "本源物品", "界元物品", "星魂特质装备"};

    /// <summary>
    /// Positions are the case numbers in MoneyTypeBtnOnClick. For example, 元宝 sits at index 3, so
    /// picking it reaches case 3 and ProcessGMCommand(2). Adding a name here needs a matching case
    /// at its new position.
    /// </summary>
    string[] m_MoneyTypeNames = new string[]{"请选择","非绑银", "绑银", "元宝", "星魂感悟", "活力", "天符宝阁点", "VIP等级", 
        "补签次数", "抽奖次数", "妖兽高级洗炼积分", "卡牌积分", "侠义值", "势力资金", "势力分红", "斗战货币", "势力贡献", "绑定元宝", 
        "通天塔","神纹精华", "神纹精魄", "势力战连胜次数", "清除云购数据", "武魂魔尘", 
        "凝魂珠", "天魂珠", "开启限时活动", "跨服积分", "跨服荣誉", "世界杯积分", "灵攻副本", "灵御副本",
        "灵攻点", "灵御点", "灵宝点紫色", "灵宝点橙色", "灵宝点红色", "灵宝点金色", "先天之源", "特质点", "专精点",
        "Boss攻城点数", "须弥仙意", "遗失宝符"};
    /// <summary>
    /// Positions are the case numbers in ExpTypeBtnOnClick; for example, 转职 at index 16 leads to
    /// ProcessGMCommand(47).
    /// </summary>
    string[] m_ExpTypeNames = new string[]{"请选择","玩家经验", "境界经验", "境界物品", "淬体等级", "功能全开", "指定功能", "杀意值"
        , "天谴BUFF", "开启势力战", "清空转盘数", "重置祈福次数", "重置免费祈福", "重置Boss疲劳", 
        "玩家血量", "AP", "转职", "支付", "转门派"};

    /// <summary>
    /// Current pick per category. Empty means nothing has been chosen yet, and the execute buttons
    /// then return at once. A pick stays set after execution, so pressing execute again repeats the
    /// same command.
    /// </summary>
    string m_GMItemStr = "";
    string m_GMExpStr = "";
    string m_GMMoneyStr = "";
    string m_GMChangeSceneStr = "";
    /// <summary>
    /// Popup that holds the scroll view and grid; it lists one category's entries at a time.
    /// </summary>
    public GameObject m_SubPanel; 
    public UIScrollView m_SubScrollView;
    public UIGrid m_SubGrid;
    /// <summary>
    /// Template cloned once per entry. It must carry a GMItem component, because the list builder
    /// and the click handlers fetch GMItem from every clone.
    /// </summary>
    public GameObject m_GMItemObj;


    /// <summary>
    /// Tells the single list builder which click handler to attach to each entry, so one builder
    /// serves all four categories.
    /// </summary>
    private enum EGMType 
    {
        Type_Item,// 道具
        Type_Exp,// 经验
        Type_Money,// 金钱
        Type_ChangeScene,//场景
    }
    /// <summary>
    /// Takes no arguments: every handler reads its own input from the panel's labels.
    /// </summary>
    private delegate void GMHandler();
    /// <summary>
    /// Filled once by Init. Dictionary.Add throws on a repeated key, so each EGMCommand maps to
    /// exactly one handler.
    /// </summary>
    private Dictionary<EGMCommand, GMHandler> m_dicHandler = new Dictionary<EGMCommand,GMHandler>();
    private Dictionary<int,Tab_SceneClass> m_AllSceneInfos;
    /// <summary>
    /// Read by GMChangeScene, which will not send while this is null and resets it to null after
    /// sending, so each assigned target is used for a single command.
    /// </summary>
    private Tab_SceneClass m_TargetSceneInfo;


    /// <summary>
    /// Resolves every reference by fixed position first, so the null check on m_ItemID can stop
    /// setup before Instance is published, the handler table is built or any button is wired.
    /// </summary>
    void Awake()
    {
        AttributeList tList = GetComponent<AttributeList>();
        m_ItemID = tList.m_lstLabel[0];
        m_ItemCount = tList.m_lstLabel[1];
        m_MoneyCount = tList.m_lstLabel[2];
        m_ExpCount = tList.m_lstLabel[3];
        m_NpcID = tList.m_lstLabel[5];
        m_MissionInput = tList.m_lstLabel[6];
        m_AchievementId = tList.m_lstLabel[7];
        m_GMItemLabel = tList.m_lstLabel[8];
        m_GMExpLabel = tList.m_lstLabel[9];
        m_GMMoneyLabel = tList.m_lstLabel[10];
        m_GMChangeSceneLabel = tList.m_lstLabel[11];

        m_SubPanel = tList.m_lstGameObj[0];
        m_SubScrollView = tList.m_lstGameObj[1].GetComponent<UIScrollView>();
        m_SubGrid = tList.m_lstGameObj[2].GetComponent<UIGrid>();
        m_GMItemObj = tList.m_lstGameObj[3];

        // An empty first label slot means the panel is not set up. Nothing below then runs: no
        // lists are filled and no button responds.
        if (m_ItemID == null)
        {
			return;
        }

		Instance = this;
		// Init must run only once per component; a second call would reach Dictionary.Add with
		// keys already present and throw.
		Init();

        // Copies the arrays in order, keeping the index correspondence that FindIndex and the
        // execute switches depend on.
        for (int i = 0;i < m_ItemTypeNames.Length; i++ )
        {
            m_ItemTypeList.Add(m_ItemTypeNames[i]);
        }

        for (int i = 0; i < m_MoneyTypeNames.Length; i++)
        {
            m_MoneyTypeList.Add(m_MoneyTypeNames[i]);
        }

        for (int i = 0; i < m_ExpTypeNames.Length; i++)
        {
            m_ExpTypeList.Add(m_ExpTypeNames[i]);
        }

        //得到场景
        var AllSceneInfo = DataInstance<Tab_SceneClass>.Instance.GetData().GetEnumerator();
        // Scene names are added in the table's enumeration order. Duplicate names each get an
        // entry, but picking any of them resolves to the first matching row in
        // GMBtnOnClick_ChangeScene.
        while (AllSceneInfo.MoveNext())
        {
            Tab_SceneClass vSceneInfo = AllSceneInfo.Current.Value;
            m_ChangScenList.Add(vSceneInfo.Name);
        }

		// Handlers are tied to button slots by index. Slot 0 closes the panel. Slots 3 to 5
		// execute the money, experience and item picks. Slots 9 to 12 open the experience, scene,
		// item and money lists. Slot 8 hides the popup.
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[0], CloseBtnOnClick);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[1], GM_CoerceCompleteCurMissionList);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[2], SetMissionSchedule);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[3], MoneyTypeBtnOnClick);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[4], ExpTypeBtnOnClick);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[5], ItemTypeBtnOnClick);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[7], SetAchievement);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[8], CloseSubPanel);

		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[9], ExpGMeBtnOnClick);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[10], ChangeSceneGMBtnOnClcik);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[11], ItemGMeBtnOnClick);
		Utils.RegistButtonOnClickEnvent(tList.m_lstUIButton[12], MoneyGMeBtnOnClick);   
    }
    //金钱GM
    public void MoneyGMeBtnOnClick()
    {
        // Shows the popup first, then rebuilds its grid with the money names; each entry then
        // calls GMBtnOnClcik_Money when clicked.
        ShowSubPanel();
        UpdateGMItemList(m_MoneyTypeList,EGMType.Type_Money);
    }

    /// <summary>
    /// Only records the pick, shows it on the money label and hides the popup; nothing is sent
    /// until the execute button is pressed.
    /// </summary>
    void GMBtnOnClcik_Money(GameObject vObj)
    {
        GMItem vItem = vObj.GetComponent<GMItem>();
        m_GMMoneyStr = vItem.GMName;
        m_GMMoneyLabel.text = m_GMMoneyStr;
        CloseSubPanel();
    }

    //金钱Gm执行按钮
    public void MoneyTypeBtnOnClick()
    {
        // With no pick the button does nothing at all, not even the error log from the default
        // branch.
        if (string.IsNullOrEmpty(m_GMMoneyStr))
        {
            return;
        }
        // Turns the picked name back into its position. The prompt entry yields 0 and a name that
        // is not in the list yields -1; both fall to the default branch.
        int index = FindIndex(m_MoneyTypeList, m_GMMoneyStr);
        // Cases follow the order of m_MoneyTypeNames. Each value passed on must equal a key
        // registered in Init, otherwise ProcessGMCommand silently does nothing.
        switch (index)
        {
            case 1://非绑银
                {
                    ProcessGMCommand(0);
                }
                break;
            case 2://绑银
                {
                    ProcessGMCommand(1);
                }
                break;
            case 3://元宝
                {
                    ProcessGMCommand(2);
                }
                break;
            case 4://星魂感悟
                {
                    ProcessGMCommand(7);
                }
                break;
            case 5://活力
                {
                    ProcessGMCommand(11);
                }
                break;
            case 6://天符宝阁点
                {
                    ProcessGMCommand(14);
                }
                break;
            case 7://VIP等级
                {
                    ProcessGMCommand(17);
                }
                break;
            case 8://补签次数
                {
                    ProcessGMCommand(18);
                }
                break;
            case 9://抽奖次数
                {
                    ProcessGMCommand(19);
                }
                break;
            case 10://妖兽高级洗炼积分
                {
                    ProcessGMCommand(23);
                }
                break;
            case 11://卡牌积分
                {
                    ProcessGMCommand(24);
                }
                break;
            case 12://侠义值
                {
                    ProcessGMCommand(25);
                }
                break;
            case 13://势力资金
                {
                    ProcessGMCommand(26);
                }
                break;
            case 14://势力分红
                {
                    ProcessGMCommand(28);
                }
                break;
            case 15://斗战货币
                {
                    ProcessGMCommand(29);
                }
                break;
            case 16://势力贡献
                {
                    ProcessGMCommand(30);
                }
                break;
            case 17://绑定元宝
                {
                    ProcessGMCommand(41);
                }
                break;
            case 18://通天塔
                {
                    ProcessGMCommand(43);
                }
                break;
			case 19://神纹精华
				{
                    ProcessGMCommand(45);
				}
				break;
			case 20://神纹精魄
				{
                    ProcessGMCommand(46);
				}
				break;
            // Here positions stop following command numbers: entry 21 passes 27, a lower number
            // than the entries just before it.
            case 21://势力战连胜次数
                {
                    ProcessGMCommand(27);
                }
                break;
            // Entry 22 in m_MoneyTypeNames is 清除云购数据, so the amount input plays no part in
            // choosing this branch.
            case 22:
                {
                    ProcessGMCommand(48);                    
                }
                break;
			case 23:
				{
					//武魂魔尘
					ProcessGMCommand(49);
				}
				break;
			case 24:
				{
					//凝魂珠
					ProcessGMCommand(50);
				}
				break;
			case 25:
				{
					//天魂珠
					ProcessGMCommand(51);
				}
				break;
            // From here on the number is written as an EGMCommand member cast to int.
            // ProcessGMCommand casts it back, so the round trip lands on the same dictionary key.
            case 26:
                {
                    //开启限时活动
                    ProcessGMCommand((int)EGMCommand.E_OpenActivity);
                    break;
                }
            case 27:
                {
                    //跨服积分
                    ProcessGMCommand((int)EGMCommand.E_AddLadderScore);
                    break;
                }
            case 28:
                {
                    //加跨服荣誉
                    ProcessGMCommand((int)EGMCommand.E_AddLadderHonor);
                    break;
                }
            case 29:
                {
                    //世界杯积分
                    ProcessGMCommand((int)EGMCommand.E_AddWorldCupPoint);
                    break;
                }
            case 30:
                {
                    //灵攻副本次数
                    ProcessGMCommand((int)EGMCommand.E_EquipGhostGongCopyScene);
                    break;
                }
            case 31:
                {
                    // 灵御副本次数
                    ProcessGMCommand((int)EGMCommand.E_EquipGhostYuCopyScene);
                    break;
                }
			case 32:
                {
                    //灵攻点
                    ProcessGMCommand((int)EGMCommand.E_EquipGhostGongMoney);
                    break;
                }
			case 33:
				{
                    //灵御点
                    ProcessGMCommand((int)EGMCommand.E_EquipGhostYuMoney);
					break;
				}
            case 34:
                {
                    //灵宝点紫色
                    ProcessGMCommand((int)EGMCommand.E_CreateLingBaoPointPurple);
                    break;
                }
            case 35:
                {
                    //灵宝点橙色
                    ProcessGMCommand((int)EGMCommand.E_CreateLingBaoPointOrange);
                    break;
                }
            case 36:
                {
                    //灵宝点红色
                    ProcessGMCommand((int)EGMCommand.E_CreateLingBaoPointRed);
                    break;
                }
			case 37:
				{
                    //灵宝点金色
					ProcessGMCommand((int)EGMCommand.E_CreateLingBaoPointGold);
					break;
				}
            case 38:
                {
                    //先天之源
                    ProcessGMCommand((int)EGMCommand.E_CreateJieYuanPoint);
                    break;
                }
            case 39:
                {
                    //特质点
                    ProcessGMCommand((int)EGMCommand.E_AddXingHunTeZhiPoint);
                    break;
                }
            case 40:
                {
                    //专精点
                    ProcessGMCommand((int)EGMCommand.E_AddXingHunZhuanJingPoint);
                    break;
                }
            case 41:
                {
                    //Boss攻城点数
                    ProcessGMCommand((int)EGMCommand.E_AddGongCHengPoint);
                    break;
                }
            case 42:
                {
                    //须弥仙意
                    ProcessGMCommand((int)EGMCommand.E_AddChiJiPoint);
                    break;
                }
            case 43:
                {
                    //遗失宝符
                    ProcessGMCommand((int)EGMCommand.E_AddYiLuoZhanJingPoint);
                    break;
                }
            // Reached for the prompt entry (index 0) or for a stored name that is not in the list.
            default:
                Debug.LogError("GMPanelLogic.MoneyTypeBtnOnClick: index is Error");
                break;
        }
    }


    //场景GM按钮
    public void ChangeSceneGMBtnOnClcik()
    {
        // Fills the popup with the scene names gathered in Awake; clicks on these entries go to
        // GMBtnOnClick_ChangeScene.
        ShowSubPanel();
        UpdateGMItemList(m_ChangScenList, EGMType.Type_ChangeScene);
    }

    /// <summary>
    /// A scene pick sends immediately, with no execute step. It scans the scene table for the first
    /// row whose Name equals the pick, sends command 8 with that row's SceneID in Param1, and
    /// closes the whole GM panel. If no row matches, only the label changes and the popup stays
    /// open.
    /// </summary>
    void GMBtnOnClick_ChangeScene(GameObject vObj)
    {
        GMItem vItem = vObj.GetComponent<GMItem>();
        m_GMChangeSceneStr = vItem.GMName;
        m_GMChangeSceneLabel.text = m_GMChangeSceneStr;
        int targetIndex = -1;
        var AllSceneInfo = DataInstance<Tab_SceneClass>.Instance.GetData().GetEnumerator();
        while (AllSceneInfo.MoveNext())
        {
            Tab_SceneClass vSceneInfo = AllSceneInfo.Current.Value;
            if (m_GMChangeSceneStr.Equals(vSceneInfo.Name))
            {
                targetIndex = vSceneInfo.SceneID;
                CG_GMCommand vCmd = new CG_GMCommand();
                vCmd.CommandId = 8;
                vCmd.Param1 = targetIndex;
                NetworkSystem.Instance.SendMessage(vCmd);
                UIManager.CloseUI(UIInfo.GMPanel, true);
                // Stops at the first match, so each click sends at most one command.
                break;
            }
        }
    }


    //道具GM按钮
    public void ItemGMeBtnOnClick()
    {
        // Fills the popup with the item category names; clicks go to GMBtnOnClcik_Item.
        ShowSubPanel();
        UpdateGMItemList(m_ItemTypeList, EGMType.Type_Item);
    }

    /// <summary>
    /// Records the item pick, echoes it on its label and hides the popup, ready for
    /// ItemTypeBtnOnClick.
    /// </summary>
    void GMBtnOnClcik_Item(GameObject vObj)
    {
        GMItem vItem = vObj.GetComponent<GMItem>();
        m_GMItemStr = vItem.GMName;
        m_GMItemLabel.text = m_GMItemStr;
        CloseSubPanel();
    }

    //道具GM执行按钮
    public void ItemTypeBtnOnClick()
    {
        // Without a pick the execute button returns silently.
        if (string.IsNullOrEmpty(m_GMItemStr))
        {
            return;
        }
        // Position lookup. For example, picking 卡牌 gives 3, which dispatches 6.
        int index = FindIndex(m_ItemTypeList, m_GMItemStr);
        switch (index)
        {
            // 装备 and 道具 (positions 1 and 2) share command 5, so both run the same handler and read
            // the same id and count labels.
            case 1://装备
            case 2://道具 
                {
                    ProcessGMCommand(5);
                }
                break;
            case 3://卡牌
                {
                    ProcessGMCommand(6);
                }
                break;
            case 4://Buff
                {
                    ProcessGMCommand(31);
                }
                break;
            case 5://NPC
                {
                    ProcessGMCommand(32);
                }
                break;
            case 6://增加被动技能
                {
                    ProcessGMCommand(38);
                }
                break;
            case 7://删除被动技能
                {
                    ProcessGMCommand(39);
                }
                break;
            case 8://添加神器
                {
                    ProcessGMCommand(53);
                }
                break;
			case 9://添加系统公告
				{
					ProcessGMCommand(55);
				}
				break;
			case 10://添加本源物品
				{
					ProcessGMCommand(63);
				}
				break;
			case 11://添加界元物品
				{
					ProcessGMCommand(69);
				}
				break;
            case 12:
                {
                    //添加星魂特质装备
                    ProcessGMCommand(72);
                    break;
                }
            // Covers the prompt entry at index 0 and any stored name that is not in the list.
            default:
                Debug.LogError("GMPanelLogic.ItemTypeBtnOnClick: index is Error");
                break;
        }
    }

    //经验GM按钮
    public void ExpGMeBtnOnClick()
    {
        // Fills the popup with the experience category names; clicks go to GMBtnOnClcik_Exp.
        ShowSubPanel();
        UpdateGMItemList(m_ExpTypeList, EGMType.Type_Exp);
    }

    /// <summary>
    /// Records the experience pick, echoes it and hides the popup, ready for ExpTypeBtnOnClick.
    /// </summary>
    void GMBtnOnClcik_Exp(GameObject vObj)
    {
        GMItem vItem = vObj.GetComponent<GMItem>();
        m_GMExpStr = vItem.GMName;
        m_GMExpLabel.text = m_GMExpStr;
        CloseSubPanel();
    }

    //经验GM执行按钮
    public void ExpTypeBtnOnClick()
    {
        // Returns silently when nothing has been picked.
        if (string.IsNullOrEmpty(m_GMExpStr))
        {
            return;
        }

        // Position lookup. For example, picking 玩家经验 gives 1, which dispatches 3.
        int index = FindIndex(m_ExpTypeList, m_GMExpStr);
        switch (index)
        {
            case 1://玩家经验
                {
                    ProcessGMCommand(3);
                }
                break;
            case 2://境界经验
                {
                    ProcessGMCommand(4);
                }
                break;
            case 3://境界物品
                break;
            case 4://崔提等级
                {
                    ProcessGMCommand(9);
                }
                break;
            case 5://功能全开
                {
                    ProcessGMCommand(15);
                }
                break;
            case 6://指定功能
                {
                    ProcessGMCommand(16);
                }
                break;
            case 7://杀意值
                {
                    ProcessGMCommand(20);
                }
                break;
            case 8://天谴BUFF
                {
                    ProcessGMCommand(21);
                }
                break;
            case 9://开启势力战
                {
                    ProcessGMCommand(22);
                }
                break;
            case 10://清空转盘数
                {
                    ProcessGMCommand(35);
                }
                break;
            case 11://重置祈福次数
                {
                    ProcessGMCommand(36);
                }
                break;
            case 12://重置免费祈福
                {
                    ProcessGMCommand(37);
                }
                break;
            case 13://重置Boss疲劳
                {
                    ProcessGMCommand(40);
                }
                break;
            case 14://玩家血量
                {
                    ProcessGMCommand(42);
                }
                break;
            case 15://AP
            {
                ProcessGMCommand(44);
                }
                break;
            case 16://转职
                {
                    ProcessGMCommand(47);
                }
                break;
            case 17://支付
                {
                    // This entry sends no GM command; it calls
                    // PushNotificationConnector.restartApp() directly.
                    PushNotificationConnector.restartApp();
                }
                break;
			case 18://转门派
				{
                    ProcessGMCommand(52);
				}
				break;
            // Reached for the prompt entry or for a pick that is not in the list.
            default:
                Debug.LogError("GMPanelLogic.ExpTypeBtnOnClick: index is Error");
                break;
        }
    }

    /// <summary>
    /// Linear scan using string.Equals, so matching is exact and case-sensitive. It returns the
    /// earliest position when names repeat, and -1 when the string is absent or the list is empty.
    /// </summary>
    public int FindIndex(List<string> vList,string vStr)
    {
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i].Equals(vStr))
            {
                return i;
            }
        }
        return -1;
    }

    //更新列表
    void UpdateGMItemList(List<string> vList,EGMType eType)
    {
        // A null or empty list returns early and leaves the grid as it was, including the entries
        // of the previously opened category.
        if (vList == null || vList.Count == 0)
        {
            return;
        }

        // Destroys the old entries first, so switching category replaces the list instead of
        // appending to it.
        NGUITools.DestroyChildren(m_SubGrid.transform);

        for (int i = 0; i < vList.Count; i++)
        {
            // AddChild parents the clone under the grid; InitItem then gives it the name that the
            // click handlers later read back as GMName.
            GameObject vObj = NGUITools.AddChild(m_SubGrid.gameObject, m_GMItemObj);
            GMItem vItem = vObj.GetComponent<GMItem>();
            vItem.InitItem(vList[i]);
            // onClick is assigned rather than added to, so every clone has exactly one click
            // handler, chosen by eType.
            switch (eType)
            {
                case EGMType.Type_Item:
                    UIEventListener.Get(vObj).onClick = GMBtnOnClcik_Item; 
                    break;
                case EGMType.Type_Exp:
					UIEventListener.Get(vObj).onClick = GMBtnOnClcik_Exp;
                    break;
                case EGMType.Type_Money:
                    UIEventListener.Get(vObj).onClick = GMBtnOnClcik_Money;
                    break;
                case EGMType.Type_ChangeScene:
                    UIEventListener.Get(vObj).onClick = GMBtnOnClick_ChangeScene;
                    break;
            }
        }
        // The grid is laid out before the scroll view resets, so the reset uses the bounds of the
        // new entries.
        m_SubGrid.Reposition();
        m_SubScrollView.ResetPosition();
    }

    void ShowSubPanel()
    {
        m_SubPanel.SetActive(true);
    }

    /// <summary>
    /// Wired to button slot 8, and also called after every non-scene pick.
    /// </summary>
    public void CloseSubPanel()
    {
        m_SubPanel.SetActive(false);
    }

    /// <summary>
    /// Guards only against empty text. Non-numeric text still reaches GMSetMission, where
    /// Convert.ToInt32 throws FormatException.
    /// </summary>
    public void SetMissionSchedule()
    {
        if (!string.IsNullOrEmpty(m_MissionInput.text))
        {
            GMSetMission();
        }
    }

    /// <summary>
    /// Guards only against empty text; the id is converted and looked up in GMSetAchievement.
    /// </summary>
    public void SetAchievement()
    {
        if (!string.IsNullOrEmpty(m_AchievementId.text))
        {
            GMSetAchievement();
        }
    }

	/// <summary>
	/// Registers each EGMCommand with its handler; ProcessGMCommand finds only commands listed
	/// here. The key is used only for dispatch. Each handler sets CommandId itself, either as a
	/// literal or by casting its own EGMCommand member.
	/// </summary>
	void Init()
	{
		m_dicHandler.Add(EGMCommand.E_AddGold, GMAddMoney);
		m_dicHandler.Add(EGMCommand.E_AddBindGoldIngot, GMAddBindMoney);
		m_dicHandler.Add(EGMCommand.E_AddYuanBao, GMAddYuanBao);
		m_dicHandler.Add(EGMCommand.E_AddHonour, GMAddStarSoul);
		m_dicHandler.Add(EGMCommand.E_AddItem, GMAddItem);
		m_dicHandler.Add(EGMCommand.E_AddCard, GMAddCard);
		m_dicHandler.Add(EGMCommand.E_AddPlayerExp, GMAddPlayerExp);
		m_dicHandler.Add(EGMCommand.E_AddDomainExp, GMAddRealmExp);
		m_dicHandler.Add(EGMCommand.E_ChangeScene, GMChangeScene);
		m_dicHandler.Add(EGMCommand.E_SetPlayerStvLevel, GMSetCuiTiLvl);
		m_dicHandler.Add(EGMCommand.E_SetLineTask, GMSetMission);
		m_dicHandler.Add(EGMCommand.E_AddVitality, GMSetVitality);
		m_dicHandler.Add(EGMCommand.E_AddTeamGold, GMAddTeamMoney);
		m_dicHandler.Add(EGMCommand.E_SetFunctionAllOpen, GMSetFunctionAllOpen);
		m_dicHandler.Add(EGMCommand.E_OpenAssignFunction, GMOpenAssignFunction);
		m_dicHandler.Add(EGMCommand.E_SetVipLevel, GMSetVipLvl);
		m_dicHandler.Add(EGMCommand.E_AddRetroactiveTimes, GMAddRetroactiveTimes);
		m_dicHandler.Add(EGMCommand.E_AddPrizeDrawTimes, GMAddPrizeDrawTimes);
		m_dicHandler.Add(EGMCommand.E_SetPkValue, GMSetPkValue);
		m_dicHandler.Add(EGMCommand.E_TianQianBuff, GMTianQianBuff);
		m_dicHandler.Add(EGMCommand.E_StartGuildBattle, GMStartGuilBattle);
		m_dicHandler.Add(EGMCommand.E_PetPoint, GMAddPetPoint);
		m_dicHandler.Add(EGMCommand.E_AddCardScore, GMAddCardScore);
		m_dicHandler.Add(EGMCommand.E_AddChivalrous, GMAddChivalrous);
		m_dicHandler.Add(EGMCommand.E_AddGuildCapital, GMAddGuildCapital);
		m_dicHandler.Add(EGMCommand.E_AddGuildGameWS, GMAddGuildBattleWS);
		m_dicHandler.Add(EGMCommand.E_AddGuildDividend, GMAddGuildDividend);
		m_dicHandler.Add(EGMCommand.E_AddPvpMoney, GMAddPvpMoney);
		m_dicHandler.Add(EGMCommand.E_AddGuildContribution, GMAddGuildContribution);
		m_dicHandler.Add(EGMCommand.E_AddImpact, GMAddImpact);
		m_dicHandler.Add(EGMCommand.E_AddNpc, GMAddNpc);
		m_dicHandler.Add(EGMCommand.E_StartQuestionAcitivity, GMStartQuestionAcitivity);
		m_dicHandler.Add(EGMCommand.E_RefreshWish, GMRefreshWish);
		m_dicHandler.Add(EGMCommand.E_RefreshFreeWish, GMRefreshFreeWish);
		m_dicHandler.Add(EGMCommand.E_AddPassiveSkill, GMAddPassiveSkill);
		m_dicHandler.Add(EGMCommand.E_RemovePassiveSkill, GMRemovePassiveSkill);
		m_dicHandler.Add(EGMCommand.E_RefreshWorldBossKillCount, RefreshWorldBossKillCount);
		m_dicHandler.Add(EGMCommand.E_BuyYuanBao, GM_AddBindYuanBao);
		m_dicHandler.Add(EGMCommand.E_SetPlayerHp, GMSetPlayerHp);
		m_dicHandler.Add(EGMCommand.E_AddTowerLayer, GMAddTowerLayer);
		m_dicHandler.Add(EGMCommand.E_FulAp, GMFulAp);
		m_dicHandler.Add(EGMCommand.E_AddRuneExp, GMAddRuneExp);
		m_dicHandler.Add(EGMCommand.E_AddRuneSpar, GMAddRuneSpar);
		m_dicHandler.Add(EGMCommand.E_ChangeJob, GMChangeJob);
		m_dicHandler.Add(EGMCommand.E_ClearYunGouData, GM_ClearYunGouData);
		m_dicHandler.Add(EGMCommand.E_AddJuHunExp, GMAddJuHunExp);
		m_dicHandler.Add(EGMCommand.E_AddJuHunStone, GMAddJuHunStone);
		m_dicHandler.Add(EGMCommand.E_AddJuHunSpar, GMAddJuHunSpar);
		m_dicHandler.Add(EGMCommand.E_ChangeMenPai, GMChangeMenPai);
		m_dicHandler.Add(EGMCommand.E_AddLadderArtifact, GMAddLadderArtifact);
		m_dicHandler.Add(EGMCommand.E_OpenActivity, GMStartActivity);
		m_dicHandler.Add(EGMCommand.E_OpenDurationSystem, GMStartDurationSys);
		m_dicHandler.Add(EGMCommand.E_AddLadderScore, GMLadderScore);
		m_dicHandler.Add(EGMCommand.E_AddLadderHonor, GMLadderHonor);
		m_dicHandler.Add(EGMCommand.E_AddWorldCupPoint, GMWorldCupPoint);
		m_dicHandler.Add(EGMCommand.E_EquipGhostGongCopyScene, GMEquipGhostGongCopyScene);
		m_dicHandler.Add(EGMCommand.E_EquipGhostYuCopyScene, GMEquipGhostYuCopyScene);
		m_dicHandler.Add(EGMCommand.E_EquipGhostGongMoney, GMEquipGhostGongMoney);
		m_dicHandler.Add(EGMCommand.E_EquipGhostYuMoney, GMEquipGhostYuMoney);
		m_dicHandler.Add(EGMCommand.E_CreateBenYuanItem, GMCreateBenYuanItem);
		m_dicHandler.Add(EGMCommand.E_CreateLingBaoPointPurple, GMCreateLingBaoPointPurple);
		m_dicHandler.Add(EGMCommand.E_CreateLingBaoPointOrange, GMCreateLingBaoPointOrange);
		m_dicHandler.Add(EGMCommand.E_CreateLingBaoPointRed, GMCreateLingBaoPointRed);
		m_dicHandler.Add(EGMCommand.E_CreateLingBaoPointGold, GMCreateLingBaoPointGold);
		m_dicHandler.Add(EGMCommand.E_CreateJieYuanPoint, GMCreateJieYuanPoint);
		m_dicHandler.Add(EGMCommand.E_CreateJieYuanItem, GMCreateJieYuanItem);
        m_dicHandler.Add(EGMCommand.E_AddXingHunTeZhiPoint, GMAddXingHunTeZhiPoint);
        m_dicHandler.Add(EGMCommand.E_AddXingHunZhuanJingPoint, GMAddXingHunZhuanJingPoint);
        m_dicHandler.Add(EGMCommand.E_CreateXingHunTeZhiEquip, GMCreateXingHunTeZhiEquip);
        m_dicHandler.Add(EGMCommand.E_AddGongCHengPoint, GMAddGongCHengPoint);
        m_dicHandler.Add(EGMCommand.E_AddChiJiPoint, GMAddChiJiPoint);
        m_dicHandler.Add(EGMCommand.E_AddYiLuoZhanJingPoint, GMAddYiLuoZhanJingPoint);
	}

    /// <summary>
    /// Public and also dispatched through E_OpenDurationSystem. It requires both item labels to be
    /// non-empty, then sends the id in Param1 and the count in Param2; int.Parse throws on
    /// non-numeric text.
    /// </summary>
    public void GMStartDurationSys()
    {
        string ItemId = m_ItemID.text;
        string ItemCount = m_ItemCount.text;
        if (string.IsNullOrEmpty(ItemId) || string.IsNullOrEmpty(ItemCount))
        {
            Debug.LogError("GMPanelLogic.GMAddImpact: m_ImpactId is Null or m_ImpactCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = (int)EGMCommand.E_OpenDurationSystem;
        vCmd.Param1 = int.Parse(ItemId);
        vCmd.Param2 = int.Parse(ItemCount);

        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Registered under E_AddTowerLayer. It sends the money-input amount as an int in Param1 with
    /// command 43, the same number that the 通天塔 money entry passes to ProcessGMCommand.
    /// </summary>
    void GMAddTowerLayer()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTowerLayer: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 43;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }


    /// <summary>
    /// Casts the number to EGMCommand and calls the registered handler. An unregistered number does
    /// nothing and logs nothing, unlike the callers' default branches. For example,
    /// ProcessGMCommand(5) runs whatever Init registered under (EGMCommand)5.
    /// </summary>
    void ProcessGMCommand(int vId)
    {
        GMHandler vFunc = null;
        if (m_dicHandler.TryGetValue((EGMCommand)vId, out vFunc))
        {
            vFunc();
        }
    }

    /// <summary>
    /// Sends command 48 with no parameters and reads no input.
    /// </summary>
    private void GM_ClearYunGouData()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 48;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Registered under E_BuyYuanBao. It sends the money-input amount as an int in Param1 with
    /// command 41, the number that the 绑定元宝 money entry passes.
    /// </summary>
    void GM_AddBindYuanBao()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GM_AddBindYuanBao: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 41;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Wired to button slot 1. It sends command 34 with no parameters and reads no input.
    /// </summary>
    public void GM_CoerceCompleteCurMissionList()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 34;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Uses the experience input as an int in Param1 for command 21.
    /// </summary>
    void GMTianQianBuff()
    {
        string vExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(vExpCount))
        {
            Debug.LogError("GMPanelLogic.GMTianQianBuff: m_ExpCount is Null");
            return;
        }

        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 21;
        vCmd.Param1 = int.Parse(vExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Param1 is 1 whenever the experience input has any text; otherwise it keeps the message's
    /// default. The text itself is never parsed.
    /// </summary>
    void GMStartGuilBattle()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 22;
        if(!string.IsNullOrEmpty(m_ExpCount.text))
        {
            vCmd.Param1 = 1;
        }
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends the experience input as an int in Param1 with command 20; empty text is logged and
    /// nothing is sent.
    /// </summary>
    void GMSetPkValue()
    {
        string vExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(vExpCount))
        {
            Debug.LogError("GMPanelLogic.GMSetPkValue: m_ExpCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 20;
        vCmd.Param1 = int.Parse(vExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }


    /// <summary>
    /// Sends the money input as an int in Param1 with command 17.
    /// </summary>
    void GMSetVipLvl()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMSetVipLvl: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 17;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }


    /// <summary>
    /// Parses as long into Param3, so amounts beyond the int range are accepted. For example,
    /// 3000000000 works here, but an int.Parse handler would throw an OverflowException on it.
    /// </summary>
    void GMAddMoney()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 0;
        vCmd.Param3 = long.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    //增加天梯积分
    void GMLadderScore()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMLadderScore: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = (int)EGMCommand.E_AddLadderScore;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);

    }

    //增加天梯荣誉
    void GMLadderHonor()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMLadderHonor: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = (int)EGMCommand.E_AddLadderHonor;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Money input as an int in Param1, with E_EquipGhostGongCopyScene as the CommandId.
    /// </summary>
    void GMEquipGhostGongCopyScene()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMEquipGhostGongCopyScene: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = (int)EGMCommand.E_EquipGhostGongCopyScene;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Money input as an int in Param1, with E_EquipGhostYuCopyScene as the CommandId.
    /// </summary>
    void GMEquipGhostYuCopyScene()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMEquipGhostYuCopyScene: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = (int)EGMCommand.E_EquipGhostYuCopyScene;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

	 /// <summary>
	 /// Money input as an int in Param1, with E_EquipGhostGongMoney as the CommandId.
	 /// </summary>
	 void GMEquipGhostGongMoney()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMEquipGhostGongMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
		vCmd.CommandId = (int)EGMCommand.E_EquipGhostGongMoney;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

	 /// <summary>
	 /// Money input as an int in Param1, with E_EquipGhostYuMoney as the CommandId.
	 /// </summary>
	 void GMEquipGhostYuMoney()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMEquipGhostYuMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
		vCmd.CommandId = (int)EGMCommand.E_EquipGhostYuMoney;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
	}

     /// <summary>
     /// Money input as an int in Param1, with E_AddWorldCupPoint as the CommandId.
     /// </summary>
     void GMWorldCupPoint()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMLadderHonor: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = (int)EGMCommand.E_AddWorldCupPoint;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 1 with the amount parsed as long into Param3; the static BuyBindMoney sends
    /// command 1 with its count in Param1 instead.
    /// </summary>
    void GMAddBindMoney()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddBindMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 1;
        vCmd.Param3 = long.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 2 with the amount as an int in Param1, so values above the int range throw in
    /// int.Parse.
    /// </summary>
    void GMAddYuanBao()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddYuanBao: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 2;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);

    }

    /// <summary>
    /// Sends command 7 with the money input as an int in Param1.
    /// </summary>
    void GMAddStarSoul()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddStarSoul: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 7;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);

    }


    /// <summary>
    /// Needs both item labels. It sends command 5 with the id in Param1 and the count in Param2,
    /// the same message that the static BuyItem builds from its arguments.
    /// </summary>
    void GMAddItem()
    {
        string ItemId = m_ItemID.text;
        string ItemCount = m_ItemCount.text;
        if (string.IsNullOrEmpty(ItemId) || string.IsNullOrEmpty(ItemCount))
        {
            Debug.LogError("GMPanelLogic.GMAddItem: m_ItemID is Null or m_ItemCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 5;
        vCmd.Param1 = int.Parse(ItemId);
        vCmd.Param2 = int.Parse(ItemCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }
	/// <summary>
	/// Builds the same message as GMAddItem (command 5, id and count); only the dispatch key it is
	/// registered under differs.
	/// </summary>
	void GMCreateBenYuanItem()
	{
		string ItemId = m_ItemID.text;
		string ItemCount = m_ItemCount.text;
		if (string.IsNullOrEmpty(ItemId) || string.IsNullOrEmpty(ItemCount))
		{
			Debug.LogError("GMPanelLogic.GMCreateBenYuanItem: m_ItemID is Null or m_ItemCount is Null");
			return;
		}
		CG_GMCommand vCmd = new CG_GMCommand();
		vCmd.CommandId = 5;
		vCmd.Param1 = int.Parse(ItemId);
		vCmd.Param2 = int.Parse(ItemCount);
		NetworkSystem.Instance.SendMessage(vCmd);
	}

	/// <summary>
	/// Also builds the command 5 id-and-count message; it is registered under E_CreateJieYuanItem.
	/// </summary>
	void GMCreateJieYuanItem()
	{
		string ItemId = m_ItemID.text;
		string ItemCount = m_ItemCount.text;
		if (string.IsNullOrEmpty(ItemId) || string.IsNullOrEmpty(ItemCount))
		{
			Debug.LogError("GMPanelLogic.GMCreateJieYuanItem: m_ItemID is Null or m_ItemCount is Null");
			return;
		}
		CG_GMCommand vCmd = new CG_GMCommand();
		vCmd.CommandId = 5;
		vCmd.Param1 = int.Parse(ItemId);
		vCmd.Param2 = int.Parse(ItemCount);
		NetworkSystem.Instance.SendMessage(vCmd);
	}

    /// <summary>
    /// This group of point handlers sends the money input as an int in Param1, with the handler's
    /// own EGMCommand value cast to int, so the sent id equals its dispatch key.
    /// </summary>
    void GMCreateLingBaoPointPurple()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateLingBaoPointPurple: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_CreateLingBaoPointPurple;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Orange variant of the LingBao point command.
    /// </summary>
    void GMCreateLingBaoPointOrange()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateLingBaoPointOrange: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_CreateLingBaoPointOrange;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Red variant of the LingBao point command.
    /// </summary>
    void GMCreateLingBaoPointRed()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateLingBaoPointRed: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_CreateLingBaoPointRed;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Gold variant of the LingBao point command.
    /// </summary>
    void GMCreateLingBaoPointGold()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateLingBaoPointGold: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_CreateLingBaoPointGold;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Sends E_CreateJieYuanPoint with the money input as its count.
    /// </summary>
    void GMCreateJieYuanPoint()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateJieYuanPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_CreateJieYuanPoint;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Sends E_AddGongCHengPoint with the money input as its count.
    /// </summary>
    void GMAddGongCHengPoint()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateJieYuanPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_AddGongCHengPoint;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Sends E_AddChiJiPoint with the money input as its count.
    /// </summary>
    void GMAddChiJiPoint()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateChiJiPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_AddChiJiPoint;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }

    /// <summary>
    /// Sends E_AddYiLuoZhanJingPoint with the money input as its count.
    /// </summary>
    void GMAddYiLuoZhanJingPoint()
    {
        string tCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(tCount))
        {
            Debug.LogError("GMPanelLogic.GMCreateChiJiPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand tCmd = new CG_GMCommand();
        tCmd.CommandId = (int)EGMCommand.E_AddYiLuoZhanJingPoint;
        tCmd.Param1 = int.Parse(tCount);
        NetworkSystem.Instance.SendMessage(tCmd);
    }


    /// <summary>
    /// Checks the id against the card table before sending, so an id with no card row is logged
    /// instead of sent. The count must be non-empty; the message is command 6 with the id and the
    /// count.
    /// </summary>
    void GMAddCard()
    {
        string CardId = m_ItemID.text;
        string ItemCount = m_ItemCount.text;
        if (DataInstance<Tab_CardBase>.Instance.GetDataById(int.Parse(CardId)) == null || string.IsNullOrEmpty(ItemCount))
        {
            Debug.LogError("GMPanelLogic.GMAddCard: m_ItemID is not exist or m_ItemCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 6;
        vCmd.Param1 = int.Parse(CardId);
        vCmd.Param2 = int.Parse(ItemCount);
        NetworkSystem.Instance.SendMessage(vCmd);

    }

    /// <summary>
    /// Needs both item labels. It sends command 31 with the id label as Param1 and the count label
    /// as Param2.
    /// </summary>
    void GMAddImpact()
    {
        string ImpactId = m_ItemID.text;
        string ItemCount = m_ItemCount.text;
        if (string.IsNullOrEmpty(ImpactId) || string.IsNullOrEmpty(ItemCount))
        {
            Debug.LogError("GMPanelLogic.GMAddImpact: m_ImpactId is Null or m_ImpactCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 31;
        vCmd.Param1 = int.Parse(ImpactId);
        vCmd.Param2 = int.Parse(ItemCount);

        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Parses without an emptiness check, so empty or non-numeric text makes int.Parse throw
    /// FormatException before anything is sent.
    /// </summary>
    void GMAddCardScore()
    {
        string Count = m_MoneyCount.text;
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 24;
        vCmd.Param1 = int.Parse(Count);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Same shape as GMAddCardScore, with command 25.
    /// </summary>
    void GMAddChivalrous()
    {
        string Count = m_MoneyCount.text;
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 25;
        vCmd.Param1 = int.Parse(Count);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends only when the player's GuildId is above zero; otherwise nothing happens and nothing is
    /// logged.
    /// </summary>
    void GMAddGuildCapital()
    {
        if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
        {
            string Count = m_MoneyCount.text;
            CG_GMCommand vCmd = new CG_GMCommand();
            vCmd.CommandId = 26;
            vCmd.Param1 = int.Parse(Count);
            NetworkSystem.Instance.SendMessage(vCmd);
        }
    }

    /// <summary>
    /// Guild-gated like GMAddGuildCapital; it sends command 27 with the money input.
    /// </summary>
    void GMAddGuildBattleWS()
    {
        if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
        {
            string Count = m_MoneyCount.text;
            CG_GMCommand vCmd = new CG_GMCommand();
            vCmd.CommandId = 27;
            vCmd.Param1 = int.Parse(Count);
            NetworkSystem.Instance.SendMessage(vCmd);
        }
    }

    /// <summary>
    /// Guild-gated; it sends command 28 with the money input.
    /// </summary>
    void GMAddGuildDividend()
    {
        if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
        {
            string Count = m_MoneyCount.text;
            CG_GMCommand vCmd = new CG_GMCommand();
            vCmd.CommandId = 28;
            vCmd.Param1 = int.Parse(Count);
            NetworkSystem.Instance.SendMessage(vCmd);
        }
    }

    /// <summary>
    /// No guild check and no empty check; it sends command 29 with the money input.
    /// </summary>
    void GMAddPvpMoney()
    {
        string Count = m_MoneyCount.text;
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 29;
        vCmd.Param1 = int.Parse(Count);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 30 with the money input, with no guild or empty check.
    /// </summary>
    void GMAddGuildContribution()
    {
        string Count = m_MoneyCount.text;
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 30;
        vCmd.Param1 = int.Parse(Count);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Parses the experience input as long into Param3, so large amounts fit.
    /// </summary>
    void GMAddPlayerExp()
    {
        string ExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(ExpCount))
        {
            Debug.LogError("GMPanelLogic.GMAddPlayerExp: m_ExpCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 3;
        vCmd.Param3 = long.Parse(ExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 4 with the experience input as an int in Param1.
    /// </summary>
    void GMAddRealmExp()
    {
        string ExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(ExpCount))
        {
            Debug.LogError("GMPanelLogic.GMAddRealmExp: m_ExpCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 4;
        vCmd.Param1 = int.Parse(ExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);

    }

    /// <summary>
    /// Sends command 9 with the experience input as an int in Param1.
    /// </summary>
    void GMSetCuiTiLvl()
    {
        string ExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(ExpCount))
        {
            Debug.LogError("GMPanelLogic.GMSetCuiTiLvl: m_ExpCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 9;
        vCmd.Param1 = int.Parse(ExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);

    }

    /// <summary>
    /// Sends the scene id from GetId, with entry x in Param2 and entry z in Param3. The casts
    /// truncate both coordinates to int, so 12.7 becomes 12. The target is cleared afterwards.
    /// </summary>
    void GMChangeScene()
    {
        if (m_TargetSceneInfo == null)
        {
            Debug.LogError("GMPanelLogic.GMChangeScene: m_TargetSceneInfo is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 8;
        vCmd.Param1 = m_TargetSceneInfo.GetId();
        vCmd.Param2 = (int)m_TargetSceneInfo.Entry_x;
        vCmd.Param3 = (int)m_TargetSceneInfo.Entry_z;
        NetworkSystem.Instance.SendMessage(vCmd);
        m_TargetSceneInfo = null;
    }

    /// <summary>
    /// Wired to button slot 0; closes the panel through UIManager.
    /// </summary>
    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.GMPanel, true);
    }


    /// <summary>
    /// These static helpers need neither a panel instance nor Instance. They send the given numbers
    /// unchanged, with no validation.
    /// </summary>
    public static void BuyItem(int id, int count)
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 5;
        vCmd.Param1 = id;
        vCmd.Param2 = count;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Puts the count in Param1 under command 1.
    /// </summary>
    public static void BuyBindMoney(int count)
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 1;
        vCmd.Param1 = count;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 6 with the card id and count as given, without checking the card table the way
    /// GMAddCard does.
    /// </summary>
    public static void BuyCard(int cardId, int count)
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 6;
        vCmd.Param1 = cardId;
        vCmd.Param2 = count;
        NetworkSystem.Instance.SendMessage(vCmd);
    }


    /// <summary>
    /// Convert.ToInt32 turns the mission text into Param1 for command 10; the caller has already
    /// ruled out empty text.
    /// </summary>
    void GMSetMission()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 10;
        vCmd.Param1 = Convert.ToInt32(m_MissionInput.text);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 11 with the money input as an int in Param1.
    /// </summary>
    void GMSetVitality()
    {
        string vVitalityCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vVitalityCount))
        {
            Debug.LogError("GMPanelLogic.GMSetVitality: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 11;
        vCmd.Param1 = int.Parse(vVitalityCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 14 with the money input as an int in Param1.
    /// </summary>
    void GMAddTeamMoney()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTeamMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 14;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 23 with the money input as an int in Param1.
    /// </summary>
    void GMAddPetPoint()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddPetPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 23;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 45 with the money input as an int in Param1.
    /// </summary>
    private void GMAddRuneExp()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTeamMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 45;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 46 with the money input as an int in Param1.
    /// </summary>
    private void GMAddRuneSpar()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTeamMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 46;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 49 with the money input as an int in Param1.
    /// </summary>
    private void GMAddJuHunExp()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTeamMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 49;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 50 with the money input as an int in Param1.
    /// </summary>
    private void GMAddJuHunStone()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTeamMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 50;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 51 with the money input as an int in Param1.
    /// </summary>
    private void GMAddJuHunSpar()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddTeamMoney: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 51;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends the achievement id in Param1, and in Param3 that achievement's GoalNum read from the
    /// table, so the goal count comes from data rather than from user input.
    /// </summary>
    void GMSetAchievement()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 12;
        vCmd.Param1 = Convert.ToInt32(m_AchievementId.text);
        vCmd.Param3 = DataInstance<Tab_AchievementBase>.Instance.GetDataById(vCmd.Param1).GoalNum;
        NetworkSystem.Instance.SendMessage(vCmd);
    }


    /// <summary>
    /// Sends command 15 with no parameters and reads no input.
    /// </summary>
    void GMSetFunctionAllOpen()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 15;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// No empty check. It reads the experience input as the function number for command 16, and
    /// int.Parse throws on empty text.
    /// </summary>
    void GMOpenAssignFunction()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 16;
        vCmd.Param1 = int.Parse(m_ExpCount.text);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 18 with the money input as an int in Param1.
    /// </summary>
    void GMAddRetroactiveTimes()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMSetVipLvl: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 18;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 19 with the money input as an int in Param1.
    /// </summary>
    void GMAddPrizeDrawTimes()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMSetVipLvl: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 19;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Reads only the id label and sends it as Param1 with command 32; the count label is not used.
    /// </summary>
    void GMAddNpc()
    {
        string vNpcId = m_ItemID.text;
        if (string.IsNullOrEmpty(vNpcId))
        {
            Debug.LogError("GMPanelLogic.GMSetVipLvl: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 32;
        vCmd.Param1 = int.Parse(vNpcId);
        NetworkSystem.Instance.SendMessage(vCmd);
    }


    /// <summary>
    /// Sends command 35 with no parameters.
    /// </summary>
    private void GMStartQuestionAcitivity()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 35;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 36 with no parameters.
    /// </summary>
    private void GMRefreshWish()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 36;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 37 with no parameters.
    /// </summary>
    private void GMRefreshFreeWish()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 37;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Reads the skill id from the item id label with no empty check, and sends command 38.
    /// </summary>
    private void GMAddPassiveSkill()
    {
        string skillId = m_ItemID.text;
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 38;
        vCmd.Param1 = int.Parse(skillId);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Mirror of GMAddPassiveSkill, using command 39.
    /// </summary>
    private void GMRemovePassiveSkill()
    {
        string skillId = m_ItemID.text;
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 39;
        vCmd.Param1 = int.Parse(skillId);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Needs both item labels; it sends command 53 with the id and the count.
    /// </summary>
    private void GMAddLadderArtifact()
    {
        string ItemId = m_ItemID.text;
        string ItemCount = m_ItemCount.text;
        if (string.IsNullOrEmpty(ItemId) || string.IsNullOrEmpty(ItemCount))
        {
            Debug.LogError("GMPanelLogic.GMAddLadderArtifact: m_ItemID is Null or m_ItemCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 53;
        vCmd.Param1 = int.Parse(ItemId);
        vCmd.Param2 = int.Parse(ItemCount);

        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Public, and also dispatched through E_RefreshWorldBossKillCount; it sends command 40 with no
    /// parameters.
    /// </summary>
    public void RefreshWorldBossKillCount()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 40;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Parses the experience input as long into Param3 for command 42.
    /// </summary>
    void GMSetPlayerHp()
    {
        string vExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(vExpCount))
        {
            Debug.LogError("GMPanelLogic.GMAddPlayerExp: m_ExpCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 42;
        vCmd.Param3 = long.Parse(vExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 44 with no parameters; the input labels are ignored.
    /// </summary>
    void GMFulAp()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 44;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 47 with the experience input as an int in Param1.
    /// </summary>
    private void GMChangeJob()
    {
            string vExpCount = m_ExpCount.text;
        if (string.IsNullOrEmpty(vExpCount))
        {
            Debug.LogError("GMPanelLogic.GMChangeJob: m_Level is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 47;
        vCmd.Param1 = int.Parse(vExpCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

	/// <summary>
	/// Sends command 52 with the experience input as an int in Param1.
	/// </summary>
	private void GMChangeMenPai()
	{
		string vExpCount = m_ExpCount.text;
		if (string.IsNullOrEmpty(vExpCount))
		{
			Debug.LogError("GMPanelLogic.GMChangeMenPai: menpai is Null");
			return;
		}
		CG_GMCommand vCmd = new CG_GMCommand();
		vCmd.CommandId = 52;
		vCmd.Param1 = int.Parse(vExpCount);
		NetworkSystem.Instance.SendMessage(vCmd);
	}

    //开启限时活动
    private void GMStartActivity()
    {
        // The activity number comes from the money input, because the 开启限时活动 entry sits in the
        // money list. It is sent with command 54.
        string vActivity = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vActivity))
        {
            Debug.LogError("GMPanelLogic.GMChangeActivity: Activity is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 54;
        vCmd.Param1 = int.Parse(vActivity);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 70 with the money input as an int in Param1.
    /// </summary>
    void GMAddXingHunTeZhiPoint()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddXingHunTeZhiPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 70;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 71 with the money input as an int in Param1.
    /// </summary>
    void GMAddXingHunZhuanJingPoint()
    {
        string vMoneyCount = m_MoneyCount.text;
        if (string.IsNullOrEmpty(vMoneyCount))
        {
            Debug.LogError("GMPanelLogic.GMAddXingHunTeZhiPoint: m_MoneyCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 71;
        vCmd.Param1 = int.Parse(vMoneyCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Needs both item labels; it sends command 72 with the id and the count.
    /// </summary>
    void GMCreateXingHunTeZhiEquip()
    {
        string ItemId = m_ItemID.text;
        string ItemCount = m_ItemCount.text;
        if (string.IsNullOrEmpty(ItemId) || string.IsNullOrEmpty(ItemCount))
        {
            Debug.LogError("GMPanelLogic.GMAddItem: m_ItemID is Null or m_ItemCount is Null");
            return;
        }
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 72;
        vCmd.Param1 = int.Parse(ItemId);
        vCmd.Param2 = int.Parse(ItemCount);
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Opens the GM panel through UIManager and uses no state of this instance.
    /// </summary>
    public void GMBtnOnClick()
    {
        UIManager.ShowUI(UIInfo.GMPanel);
    }

    /// <summary>
    /// The GreenHand buttons all send command 33 and differ only in Param1, from 57 to 63. This one
    /// also destroys the GameObject this component is attached to, after sending.
    /// </summary>
    public void GreenHandDoneBtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 57;
        NetworkSystem.Instance.SendMessage(vCmd);

        GameObject.Destroy(gameObject);
    }

    /// <summary>
    /// Sends command 33 with Param1 58.
    /// </summary>
    public void GreenHandAttackBtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 58;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 33 with Param1 59.
    /// </summary>
    public void GreenHandSkillBtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 59;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 33 with Param1 60.
    /// </summary>
    public void GreenHandBloodBtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 60;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 33 with Param1 61.
    /// </summary>
    public void GreenHandSkill2BtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 61;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 33 with Param1 62.
    /// </summary>
    public void GreenHandSkill3BtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 62;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    /// <summary>
    /// Sends command 33 with Param1 63; unlike the Done button, it leaves the GameObject in place.
    /// </summary>
    public void GreenHandSkill4BtnOnClick()
    {
        CG_GMCommand vCmd = new CG_GMCommand();
        vCmd.CommandId = 33;
        vCmd.Param1 = 63;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

}
