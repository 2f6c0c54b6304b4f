/*
 * Drives the two-sided tower panel, with an attack list on the left and a defence list on the
 * right: it builds both floor lists, shows how many daily entries are left and opens a detail
 * panel or a floating tip for a clicked floor. Every floor is an int id packed as type*100000 +
 * tower*1000 + floor, so 102003 is type 1, tower 2, floor 3, and most methods split it with / and
 * %. Awake wires the prefab references and then fills the counts and both lists. While the panel
 * is enabled, floor clicks come back through UIEvent_RefreshJuLingBtn into InitItemInfo, which
 * picks the detail panel or the tip. The detail panel stores CurBaseId, and the challenge and
 * sweep buttons later read it to pick attack or defence.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Item;
using UnityEngine;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using ixlavo.hotfix;
//巨灵塔界面
public class JuLingCopySceneEnterPanel : ComponentBase
{
    //最小副本限制表的id
    private const int MinCSattId = 1101;
    /// <summary>
    /// Copy-scene limit row ids for attack and defence; the entry counts, the sweep data and the
    /// challenge path all look up these two rows.
    /// </summary>
    private const int MinCSDefId = 1131;

    //特效的偏移量
    private int[] Pos = new int[5] { 0, 150, 270, 181, 60 };
    //标准阵容的名字数组
    private string[] EquipName = new string[9]
    {
        StrDictionary.GetClientDictionaryString("#{1662406}"),
        StrDictionary.GetClientDictionaryString("#{1662407}"),
        StrDictionary.GetClientDictionaryString("#{1662408}"),
        StrDictionary.GetClientDictionaryString("#{1662409}"),
        StrDictionary.GetClientDictionaryString("#{1662410}"),
        StrDictionary.GetClientDictionaryString("#{1662411}"),
        StrDictionary.GetClientDictionaryString("#{1662412}"),
        StrDictionary.GetClientDictionaryString("#{1662413}"),
        StrDictionary.GetClientDictionaryString("#{1669134}")
    };


    /// <summary>
    /// Indexed by type (1 attack, 2 defence), giving each type's lowest floor id; index 0 only
    /// fills the slot so the type can be used directly as the index.
    /// </summary>
    private int[] MinBaseId = new int[3] { -1, 101001, 201001 };
    /// <summary>
    /// Floor shown in the detail panel, set by InitEnterPanel; it stays -1 until then, and -1 /
    /// 100000 is 0, which matches neither type, so the challenge and sweep clicks do nothing.
    /// </summary>
    private int CurBaseId = -1;
    GameObject AttBtn;
    GameObject DefBtn;
    GameObject SaoDangAttBtn;
    GameObject SaoDangDefBtn;
    UIScrollView m_LeftAttList;
    UIGrid m_LeftGrid;
    UIScrollView m_RightDefList;
    UIGrid m_RightGrid;
    GameObject JuLingItem;
    GameObject m_CurEff;
    UIItemCtrl ExpItem;
    UIItemCtrl MoneyItem;
    GameObject ChallengePanel;
    /// <summary>
    /// Reset together with m_pageIndexQueue by CancleSpringMove.
    /// </summary>
    bool m_isOnSpringMove;
    //主区域拖拽转移队列
    Queue<Vector3> m_pageIndexQueue;
    //item放大动画
    TweenScale m_ItemScale;
    /// <summary>
    /// Marks on the detail panel (m_TongGuan) and on the tip (m_Tongguan2) that are shown when the
    /// floor lies below the next floor to challenge, i.e. is already passed.
    /// </summary>
    GameObject m_TongGuan;
    GameObject m_Tongguan2;
    TweenAlpha m_InfoPanelAlp;
    //透明动画
    TweenPosition m_InfoPanelPos;
    //位置动画
    GameObject NextInfo;
    //个人层数信息
    GameObject m_ChallengeBtn;
    /// <summary>
    /// Shown instead of m_ChallengeBtn when the floor lies above the next one to challenge.
    /// </summary>
    GameObject m_NoChallengeBtn;

    /// <summary>
    /// Item preview on the detail panel; RefreshPos moves it to a different side for attack and
    /// defence.
    /// </summary>
    GameObject m_Item;
    //右侧首通信息界面
    GameObject InfoPanel;
    //提示区域
    GameObject TipPanel;
    /// <summary>
    /// Reward slots of the floating tip, the tip's counterparts of ExpItem and MoneyItem.
    /// </summary>
    UIItemCtrl TipMoneyItem;
    UIItemCtrl TipExpItem;
    //层数信息
    GameObject NextTipInfo;

    //固定icon
    const int ExpIcon = 160000022;

    /// <summary>
    /// Item ids shown in the second reward slot, picked by floor type: AttIcon for attack, DefIcon
    /// for defence.
    /// </summary>
    const int AttIcon = 150000023;

    const int DefIcon = 150000022;

    /// <summary>
    /// Update scrolls the attack list toward TagAttPos at 650 units per second while this is true,
    /// then clears it.
    /// </summary>
    bool bAttMoveTo = false;

    /// <summary>
    /// Target clip offset y for the attack scroll in Update; the scroll only moves upward, so a
    /// target below the current offset is reached on the first frame.
    /// </summary>
    float TagAttPos;

    /// <summary>
    /// Working value Update reads from the clip offset each frame; it is not kept between frames.
    /// </summary>
    float OldAttPos;

    /// <summary>
    /// The defence-list twins of bAttMoveTo, TagAttPos and OldAttPos, used the same way in Update.
    /// </summary>
    bool bDefMoveTo = false;

    float TagDefPos;

    float OldDefPos;

    #region Label
    UILabel m_LeftTowerName;
    UILabel m_RightTowerName;
    UILabel m_LeftCount;
    UILabel m_RightCount;
    UILabel m_ExpNum;
    UILabel m_MoneyNum;
    UILabel m_Count;

    UILabel m_CurName;
    UILabel NextTowerInfo;

    UILabel NextTipTowerInfo;

    UILabel m_JieInfo;
    UILabel m_EquipInfo;
    UILabel m_EquipTipInfo;

    UILabel m_TipExpNum;
    UILabel m_TipMoneyNum;
    UILabel m_TipCurName;
    #endregion
    /// <summary>
    /// Pulls every reference out of the root's AttributeList by fixed index, so each index must
    /// match the order the prefab stores them in; adding or moving an entry shifts every later
    /// field.
    /// </summary>
    void InitInspector()
    {

        // The root must carry an AttributeList; without it the next line throws and no field is
        // set.
        AttributeList tAttribute = rootTransform.GetComponent<AttributeList>();
        List<GameObject> tObjList = tAttribute.m_lstGameObj;
        // The four reward slots (10, 11, 24, 25) all point at the same quality-effect object (27)
        // and title object (28), and each slot's click list is cleared and then given only its own
        // BtnOnClick.
        ExpItem = CheckAndAddComp<UIItemCtrl>(tObjList[10]);
        ExpItem.SetQualityEffect(tObjList[27]);
        ExpItem.SetItemTitle(tObjList[28]);
        ExpItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        ExpItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(ExpItem.BtnOnClick)));

        MoneyItem = CheckAndAddComp<UIItemCtrl>(tObjList[11]);
        MoneyItem.SetQualityEffect(tObjList[27]);
        MoneyItem.SetItemTitle(tObjList[28]);
        MoneyItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        MoneyItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(MoneyItem.BtnOnClick)));

        TipMoneyItem = CheckAndAddComp<UIItemCtrl>(tObjList[24]);
        TipMoneyItem.SetQualityEffect(tObjList[27]);
        TipMoneyItem.SetItemTitle(tObjList[28]);
        TipMoneyItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        TipMoneyItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(TipMoneyItem.BtnOnClick)));

        TipExpItem = CheckAndAddComp<UIItemCtrl>(tObjList[25]);
        TipExpItem.SetQualityEffect(tObjList[27]);
        TipExpItem.SetItemTitle(tObjList[28]);
        TipExpItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        TipExpItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(TipExpItem.BtnOnClick)));

        // Buttons and containers come by index; lists 4/6 must hold a UIScrollView and 5/7 a
        // UIGrid, or the later layout code gets null.
        AttBtn = tObjList[0];
        DefBtn = tObjList[1];
        SaoDangAttBtn = tObjList[2];
        SaoDangDefBtn = tObjList[3];
        m_LeftAttList = tObjList[4].GetComponent<UIScrollView>();
        m_LeftGrid = tObjList[5].GetComponent<UIGrid>();
        m_RightDefList = tObjList[6].GetComponent<UIScrollView>();
        m_RightGrid = tObjList[7].GetComponent<UIGrid>();
        JuLingItem = tObjList[8];
        m_CurEff = tObjList[9];
        ExpItem = CheckAndAddComp<UIItemCtrl>(tObjList[10]);
        MoneyItem = CheckAndAddComp<UIItemCtrl>(tObjList[11]);


        ChallengePanel = tObjList[12];
        m_ItemScale = tObjList[13].GetComponent<TweenScale>();
        m_TongGuan = tObjList[14];
        m_Tongguan2 = tObjList[15];
        m_InfoPanelAlp = tObjList[16].GetComponent<TweenAlpha>();
        m_InfoPanelPos = tObjList[17].GetComponent<TweenPosition>();
        NextInfo = tObjList[18];
        m_ChallengeBtn = tObjList[19];
        m_NoChallengeBtn = tObjList[20];
        m_Item = tObjList[21];
        InfoPanel = tObjList[22];
        TipPanel = tObjList[23];
        TipMoneyItem = CheckAndAddComp<UIItemCtrl>(tObjList[24]);
        TipExpItem = CheckAndAddComp<UIItemCtrl>(tObjList[25]);
        NextTipInfo = tObjList[26];

        List<UILabel> tLabelList = tAttribute.m_lstLabel;
        m_LeftTowerName = tLabelList[0];
        m_RightTowerName = tLabelList[1];
        m_LeftCount = tLabelList[2];
        m_RightCount = tLabelList[3];
        m_ExpNum = tLabelList[4];
        m_MoneyNum = tLabelList[5];
        m_Count = tLabelList[6];
        m_CurName = tLabelList[7];
        NextTowerInfo = tLabelList[8];
        NextTipTowerInfo = tLabelList[9];
        m_JieInfo = tLabelList[10];
        m_EquipInfo = tLabelList[11];
        m_EquipTipInfo = tLabelList[12];
        m_TipExpNum = tLabelList[13];
        m_TipMoneyNum = tLabelList[14];
        m_TipCurName = tLabelList[15];




        // Handlers are only added, never cleared first, so running InitInspector twice on one root
        // would fire each handler twice; buttons 0 and 5 both close the detail panel.
        var tUIButtonList = tAttribute.m_lstSprite;
        List<UIButton> tButtonList = tAttribute.m_lstUIButton;
        tButtonList[0].onClick.Add(new EventDelegate(OnClickCloseChallenge));
        tButtonList[1].onClick.Add(new EventDelegate(OnClickHelp));
        tButtonList[2].onClick.Add(new EventDelegate(CloseBtnOnClick));
        tButtonList[3].onClick.Add(new EventDelegate(ChallengeOnClick));
        tButtonList[4].onClick.Add(new EventDelegate(SaoDangBtnOnClick));
        tButtonList[5].onClick.Add(new EventDelegate(OnClickCloseChallenge));
        tButtonList[6].onClick.Add(new EventDelegate(CloseAllAtt));
        // Makes sure the preview item has its JuLingCSitem before InitCurItem calls InitSeeItem on
        // it.
        CheckAndAddComp<JuLingCSitem>(m_Item);
    }
    /// <summary>
    /// InitInspector must run first because every later step reads the fields it fills.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        // The panel is already enabled when Awake runs, so the enable handler is called by hand to
        // register the refresh events for the first show.
        HandleOnEnable(rootObj.name);
        // Later enable and disable broadcasts add and remove the refresh listeners; the handlers
        // filter by object name, so other panels' broadcasts are ignored.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UnityEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UnityEvent_OnDisable, HandleOnDisable);

        m_isOnSpringMove = false;
        // Created here, before any list is built, so CancleSpringMove never finds it null.
        m_pageIndexQueue = new Queue<Vector3>();

        //设置boss出现次数
        InitTowerInfo();
        //设置左侧攻击区
        InitLeftPanel();

        //设置右侧防守区
        InitRightPanel();

        // The background effect is only created when the holder has no child yet, so running Awake
        // again on the same root does not stack a second copy.
        if (m_CurEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhanjie_01", m_CurEff, 0, "BG_UI_qiyuan_01", -1, null);

        }
    }
    /// <summary>
    /// Undoes Awake in reverse: it drops the refresh listeners as a disable would, then stops
    /// listening for enable and disable broadcasts.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UnityEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UnityEvent_OnDisable, HandleOnDisable);
        rootObj.GetComponent<AttributeList>();
    }

    /// <summary>
    /// Runs for every enable broadcast, but only the broadcast carrying this panel's root name
    /// registers the tower-info refresh and the floor-click handler.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.UIEvent_RefreshJuLingInfo, InitTowerInfo);
        CEventManager.Instance.RegisterEvent<int, Vector3>(EEventType.UIEvent_RefreshJuLingBtn, InitItemInfo);
    }

    /// <summary>
    /// Removes exactly the two listeners HandleOnEnable adds, so a hidden panel no longer reacts to
    /// refresh or click events.
    /// </summary>
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.UIEvent_RefreshJuLingInfo, InitTowerInfo);
        CEventManager.Instance.UnRegisterEvent<int, Vector3>(EEventType.UIEvent_RefreshJuLingBtn, InitItemInfo);
    }

    /// <summary>
    /// Scrolls a list upward over frames: it adds 650*deltaTime to the clip offset y, clamps at the
    /// target, then moves the list by the negated amount so the clip area stays put on screen, as
    /// NGUI scroll panels expect.
    /// </summary>
    public override void Update()
    {
        if (bAttMoveTo)
        {
            // The start value comes from the panel each frame, so a drag by the user during the
            // scroll is picked up instead of overwritten with a stale value.
            OldAttPos = m_LeftAttList.GetComponent<UIPanel>().clipOffset.y;
            OldAttPos += Time.deltaTime * 650;

            if (OldAttPos >= TagAttPos)
            {
                OldAttPos = TagAttPos;
            }
            m_LeftAttList.GetComponent<UIPanel>().clipOffset = new Vector2(0, OldAttPos);
            // Clip offset and local position must move by opposite amounts; changing only one of
            // them would shift the visible window instead of the content.
            m_LeftAttList.transform.localPosition = new Vector2(0, -OldAttPos);
            if (OldAttPos >= TagAttPos)
            {
                bAttMoveTo = false;
            }
        }

        if (bDefMoveTo)
        {
            OldDefPos = m_RightDefList.GetComponent<UIPanel>().clipOffset.y;
            OldDefPos += Time.deltaTime * 650;
            if (OldDefPos >= TagDefPos)
            {
                OldDefPos = TagDefPos;
            }
            m_RightDefList.GetComponent<UIPanel>().clipOffset = new Vector2(0, OldDefPos);
            m_RightDefList.transform.localPosition = new Vector2(0, -OldDefPos);
            if (OldDefPos >= TagDefPos)
            {
                bDefMoveTo = false;
            }
        }
    }

    //进入滚动状态的时候调用
    void CancleSpringMove()
    {
        // Drops any queued drag targets along with the spring flag, so no old target is acted on
        // once scrolling starts.
        m_isOnSpringMove = false;
        m_pageIndexQueue.Clear();
    }
    /// <summary>
    /// Fills the left and right counters as "remaining/total" for today's entries; it is also
    /// called again on UIEvent_RefreshJuLingInfo while the panel is enabled.
    /// </summary>
    public void InitTowerInfo()
    {
        #region 攻击
        // If the attack limit row is missing, the method returns before the defence counter is
        // touched too.
        Tab_CopySceneLimit tCopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(MinCSattId);
        if (tCopySceneData == null)
        {
            return;
        }
        int BuyMissionLogValue;
        // The stored value packs two parts: value/100 is a stamp checked by CheckRefreshTime, and
        // value%100 is the number of entries already used.
        int MissionLogValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tCopySceneData.MDId);
        int Val_1 = TimeCheckHelp.CheckRefreshTime(MissionLogValue / 100, ERefreshType.ERefreshType_Day);
        // If CheckRefreshTime gives back the same stamp, the used count belongs to the current
        // day; otherwise the day has rolled over and zero entries count as used.
        if (MissionLogValue / 100 == Val_1)
        {
            BuyMissionLogValue = MissionLogValue % 100;
        }
        else
        {
            BuyMissionLogValue = 0;
        }

        // Example: AttendTimes 5 and a used count of 3 give "2/5"; a used count of 7 gives -2,
        // which is clamped to 0.
        int tSurplusCount = tCopySceneData.AttendTimes - BuyMissionLogValue;
        if (tSurplusCount < 0)
        {
            tSurplusCount = 0;
        }
        // At zero remaining the opening colour tag is swapped and a closing tag is added, so only
        // the remaining number changes colour while "/total" keeps the normal colour.
        string colorStr = "[1851A6FF]";
        string colorStrEnd = "";
        if (tSurplusCount <= 0)
        {
            colorStr = "[ff0a0a]";
            colorStrEnd = "[1851A6FF]";
        }

        m_LeftCount.text = colorStr + tSurplusCount + colorStrEnd + "/" + tCopySceneData.AttendTimes;
        #endregion

        #region 防守
        // Same steps as the attack block, using the defence limit row and the right-hand label.
        Tab_CopySceneLimit tCopySceneData2 = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(MinCSDefId);
        if (tCopySceneData2 == null)
        {
            return;
        }
        int BuyMissionLogValue2;

        int MissionLogValue2 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tCopySceneData2.MDId);
        int Val_2 = TimeCheckHelp.CheckRefreshTime(MissionLogValue2 / 100, ERefreshType.ERefreshType_Day);
        if (MissionLogValue2 / 100 == Val_2)
        {
            BuyMissionLogValue2 = MissionLogValue2 % 100;
        }
        else
        {
            BuyMissionLogValue2 = 0;
        }

        int tSurplusCount2 = tCopySceneData2.AttendTimes - BuyMissionLogValue2;
        if (tSurplusCount2 < 0)
        {
            tSurplusCount2 = 0;
        }
        string colorStr2 = "[1851A6FF]";
        string colorStrEnd2 = "";
        if (tSurplusCount2 <= 0)
        {
            colorStr2 = "[ff0a0a]";
            colorStrEnd2 = "[1851A6FF]";
        }
        m_RightCount.text = colorStr2 + tSurplusCount2 + colorStrEnd2 + "/" + tCopySceneData2.AttendTimes;
        #endregion

    }
    //设置左侧攻击区
    void InitLeftPanel()
    {
        // Old floor items are destroyed first, so calling this again rebuilds the list instead of
        // adding to it.
        NGUITools.DestroyChildren(m_LeftGrid.transform);
        // The list always shows the tower that holds the next floor to challenge; a missing row
        // for that id leaves the grid empty and the name unchanged.
        int LeftBaseId = GetNextJuLingCSbaseId(EJuLingCsType.EJuLingCsType_Att);
        DataInstance<Tab_JuLingCSbase>.Instance.GetData();
        Tab_JuLingCSbase tJuLingCSbase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(LeftBaseId);
        if (tJuLingCSbase == null)
        {
            return;
        }
        m_LeftTowerName.text = tJuLingCSbase.TowerName;
        // Tower number, e.g. 112004 gives 12; towers 1-9 put the name at y 54, 10-19 at 64 and the
        // rest at 74.
        int Id = (LeftBaseId % 100000) / 1000;
        if (Id <= 9)
        {
            m_LeftTowerName.transform.localPosition = new Vector3(0, 54f, 0);
        }
        else if (Id <= 19 && Id > 9)
        {
            m_LeftTowerName.transform.localPosition = new Vector3(0, 64f, 0);
        }
        else
        {
            m_LeftTowerName.transform.localPosition = new Vector3(0, 74f, 0);
        }
        LeftBaseId = LeftBaseId - (LeftBaseId % 100);//基础按钮变成10层
        // Items are added from floor 9 down to floor 1, so after Reposition floor 9 is at the top
        // of the grid and floor 1 at the bottom.
        for (int i = 9; i >= 1; i--)
        {
            GameObject tGameObj = NGUITools.AddChild(m_LeftGrid.gameObject, JuLingItem);
            JuLingCSitem MyItem = CheckAndAddComp<JuLingCSitem>(tGameObj);
            MyItem.InitItem(LeftBaseId + i, false);
        }

        // focusNum counts the rows above the current floor: floor 5 gives 4, so the list is offset
        // by (4-1)*135 = 405; floors 1 and 2 and a -1 floor lookup all push focusNum past 7 and
        // use the 810 limit, while floors 7-9 keep the top at 0.
        int InitIndex = GetCurTowerCengNum(EJuLingCsType.EJuLingCsType_Att);
        int focusNum = 9 - InitIndex;
        m_LeftGrid.Reposition();
        // The scroll view is reset before the manual offset below, so the offset starts from a
        // known position.
        m_LeftAttList.ResetPosition();
        //移动至当前层数以下两层的位置。
        if (focusNum > 7)
        {
            m_LeftAttList.GetComponent<UIPanel>().clipOffset = new Vector2(0, -810);
            m_LeftAttList.gameObject.transform.localPosition = new Vector3(0, 810);
        }
        else if (focusNum <= 2)
        {
            m_LeftAttList.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
            m_LeftAttList.gameObject.transform.localPosition = new Vector3(0, 0);
        }
        else
        {
            m_LeftAttList.GetComponent<UIPanel>().clipOffset = new Vector2(0, -((focusNum - 1) * 135));
            m_LeftAttList.gameObject.transform.localPosition = new Vector3(0, (focusNum - 1) * 135);
        }
    }

    //刷新item信息
    public void InitItemInfo(int BaseId, Vector3 m_Pos)
    {

        //当前最大层数，进入按钮，次级按钮显示左侧层数信息
        EJuLingCsType NEJuLingCsType = (EJuLingCsType)(BaseId / 100000);
        // Clicking the next floor to challenge opens the full detail panel; any other floor,
        // passed or locked, only gets the floating tip at the click position.
        int NextBaseId = GetNextJuLingCSbaseId(NEJuLingCsType);
        if (BaseId == NextBaseId)
        {
            InitCurItem(BaseId);
        }
        else
        {

            InitTipsItem(BaseId, m_Pos);
        }
    }

    public void CloseAllAtt()
    {
        // Plays the shared close animation on the tip; CloseTip runs when it ends and deactivates
        // the tip.
        UIAnimationUtil.CommonCloseUI(TipPanel, CloseTip);
    }

    public void CloseTip()
    {
        TipPanel.SetActive(false);
    }
    //设置tips信息
    public void InitTipsItem(int BaseId, Vector3 m_Pos)
    {
        // Places the tip next to a clicked floor in either list and fills its reward and
        // next-reward text through InitTipPanel.
        int mIndex = 0;
        float m_OldDeta = 0;
        EJuLingCsType NEJuLingCsType = (EJuLingCsType)(BaseId / 100000);
        int NextBaseId = GetNextJuLingCSbaseId(NEJuLingCsType);
        // The passed mark is hidden first and shown again only when the clicked floor is strictly
        // below the next floor to challenge.
        m_Tongguan2.SetActive(false);
        if (BaseId <= NextBaseId)
        {
            if (NextBaseId > BaseId)
            {
                m_Tongguan2.SetActive(true);
            }
        }
        // The x position comes from Pos by floor parity: attack floors ending in an even digit use
        // Pos[1] (150), odd use Pos[2] (270); defence uses Pos[3] (181) or Pos[4] (60).
        if (NEJuLingCsType == EJuLingCsType.EJuLingCsType_Att)
        {
            //根据末尾是1，2，3，
            mIndex = 1 + (BaseId % 10) % 2;
            m_OldDeta = m_LeftAttList.transform.localPosition.y;
        }
        else
        {
            //根据末尾是4，5，6
            mIndex = 3 + (BaseId % 10) % 2;
            m_OldDeta = m_RightDefList.transform.localPosition.y;
        }
        // The click y is converted into panel space by adding the list's scroll position plus 95,
        // then clamped to -90..38; e.g. a click at -200 in a list scrolled to 405 gives 300, which
        // is clamped to 38.
        float CurY = m_Pos.y + m_OldDeta + 95;
        if (CurY >= 38)
        {
            CurY = 38;
        }
        if (CurY <= -90)
        {
            CurY = -90;
        }
        TipPanel.transform.localPosition = new Vector3(Pos[mIndex], CurY, 0);
        UIAnimationUtil.AddPopUIAnimation((int)UIAnimationUtil.AnimationType.TipPopToUp, TipPanel.gameObject);
        InitTipPanel(BaseId);
    }

    //当前层数以下的tip显示
    public void InitCurItem(int BaseId)
    {
        // RefreshPos must come first so the position tween gets this type's from/to values before
        // it is restarted.
        RefreshPos(BaseId);

        // Each tween is started and then rewound, so every opening plays the scale, fade and slide
        // from the first frame even if they already ran to the end earlier.
        m_ItemScale.PlayForward();
        m_InfoPanelAlp.PlayForward();
        m_InfoPanelPos.PlayForward();

        m_ItemScale.ResetToBeginning();
        m_InfoPanelAlp.ResetToBeginning();
        m_InfoPanelPos.ResetToBeginning();
        //设置左侧item信息
        JuLingCSitem MyItem = CheckAndAddComp<JuLingCSitem>(m_Item);
        MyItem.InitSeeItem(BaseId);
        ChallengePanel.SetActive(true);

        //设置右侧入口信息
        InitEnterPanel(BaseId);
    }

    /// <summary>
    /// Attack floors put the info panel at x 106 and the preview item on the left at -475; defence
    /// floors put the info panel at x 0 and the item at 95. In both cases the panel slides from 120
    /// above down to y 0.
    /// </summary>
    public void RefreshPos(int BaseId)
    {
        if (BaseId / 100000 == 1)
        {

            m_InfoPanelPos.from = new Vector3(106f, 120f, 0f);
            m_InfoPanelPos.to = new Vector3(106f, 0f, 0f);
            InfoPanel.transform.localPosition = new Vector3(106f, 0f, 0f);
            m_Item.transform.localPosition = new Vector3(-475, 28, 0);
        }
        else
        {
            m_InfoPanelPos.from = new Vector3(0, 120f, 0f);
            m_InfoPanelPos.to = new Vector3(0, 0f, 0f);
            InfoPanel.transform.localPosition = new Vector3(0, 0f, 0f);
            m_Item.transform.localPosition = new Vector3(95, 28, 0);
        }
    }

    /// <summary>
    /// 设置巨灵塔层数信息
    /// </summary>
    public void ShopTowerInfo()
    {

    }

    //更新Tip信息
    public void InitTipPanel(int BaseId)
    {
        // Type 1 or 2 picks the second reward icon; for any other type that slot keeps whatever
        // item it showed before.
        EJuLingCsType NEJuLingCsType = (EJuLingCsType)(BaseId / 100000);

        //设置经验icon
        CItem tCItem = new CItem();
        // The item is only used to carry an id to ChangeItem; turning off m_ShowGetPath affects
        // only this slot.
        tCItem.ItemId = ExpIcon;
        TipExpItem.ChangeItem(tCItem);
        TipExpItem.m_ShowGetPath = false;
        if (NEJuLingCsType == EJuLingCsType.EJuLingCsType_Att)
        {
            //设置灵魂icon
            CItem tCItem2 = new CItem();
            tCItem2.ItemId = AttIcon;
            TipMoneyItem.ChangeItem(tCItem2);
            TipMoneyItem.m_ShowGetPath = false;
        }
        else if (NEJuLingCsType == EJuLingCsType.EJuLingCsType_Def)
        {
            //设置灵魂icon
            CItem tCItem2 = new CItem();
            tCItem2.ItemId = DefIcon;
            TipMoneyItem.ChangeItem(tCItem2);
            TipMoneyItem.m_ShowGetPath = false;
        }
        //设置信息
        Tab_JuLingCSbase tJuLingCSbase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(BaseId);
        if (tJuLingCSbase == null)
        {
            return;
        }
        //上一层没完成，显示自身数值，上一层完成，显示和的数值
        int tLastBaseId = GetLastBaseId(BaseId);

        // GetLastBaseId returns the id itself only for a type's lowest floor, which then shows its
        // own totals; any other floor shows its own totals plus the previous floor's, e.g. 100 +
        // 80 exp shows as 180.
        if (tLastBaseId == BaseId)
        {
            m_TipExpNum.text = Utils.GetExpString(tJuLingCSbase.TotalExp);
            m_TipMoneyNum.text = tJuLingCSbase.Totaljifen.ToString();
        }
        else
        {
            Tab_JuLingCSbase tLastJuLingCSbase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(tLastBaseId);
            if (tLastJuLingCSbase == null)
            {
                return;
            }
            m_TipExpNum.text = Utils.GetExpString(tJuLingCSbase.TotalExp + tLastJuLingCSbase.TotalExp);
            m_TipMoneyNum.text = (tJuLingCSbase.Totaljifen + tLastJuLingCSbase.Totaljifen).ToString();
        }

        //巨灵塔层数信息
        int NextInfoId = GetNextInfoId(BaseId, true);

        if (NextInfoId == -1)
        {
            NextTipInfo.SetActive(false);
        }
        else
        {
            NextTipInfo.SetActive(true);
            InitTipNextInfo(NextInfoId);
        }
    }

    //入口处的Tip信息
    public void InitEnterPanel(int BaseId)
    {
        // Fills the detail panel for the floor to challenge and stores it in CurBaseId, which the
        // challenge and sweep buttons read later.
        EJuLingCsType NEJuLingCsType = (EJuLingCsType)(BaseId / 100000);

        //副本类型ID
        int CopyBaseId = -1;
        CurBaseId = BaseId;

        // A floor above the next one is locked and shows the disabled button; a floor at or below
        // it shows the challenge button, plus the passed mark when it is strictly below.
        int NextBaseId = GetNextJuLingCSbaseId(NEJuLingCsType);
        //按钮显示，层数显示
        m_TongGuan.SetActive(false);
        if (CurBaseId > NextBaseId)
        {
            m_ChallengeBtn.SetActive(false);
            m_NoChallengeBtn.SetActive(true);
        }
        else
        {
            m_ChallengeBtn.SetActive(true);
            m_NoChallengeBtn.SetActive(false);
            if (NextBaseId > CurBaseId)
            {
                m_TongGuan.SetActive(true);
            }
        }

        //设置经验icon
        CItem tCItem = new CItem();
        tCItem.ItemId = ExpIcon;
        ExpItem.ChangeItem(tCItem);
        ExpItem.m_ShowGetPath = false;
        if (NEJuLingCsType == EJuLingCsType.EJuLingCsType_Att)
        {
            //设置灵魂icon
            CItem tCItem2 = new CItem();
            tCItem2.ItemId = AttIcon;
            MoneyItem.ChangeItem(tCItem2);
            MoneyItem.m_ShowGetPath = false;
            CopyBaseId = MinCSattId;
        }
        else if (NEJuLingCsType == EJuLingCsType.EJuLingCsType_Def)
        {
            //设置灵魂icon
            CItem tCItem2 = new CItem();
            tCItem2.ItemId = DefIcon;
            MoneyItem.ChangeItem(tCItem2);
            MoneyItem.m_ShowGetPath = false;
            CopyBaseId = MinCSDefId;
        }

        // For a type that is neither attack nor defence CopyBaseId stays -1, so this lookup
        // decides whether the rest of the panel is filled.
        Tab_CopySceneLimit tCopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(CopyBaseId);
        if (tCopySceneData == null)
        {
            return;
        }
        // Same daily remaining-count calculation as in InitTowerInfo, written to the detail
        // panel's counter.
        int BuyMissionLogValue;
        int MissionLogValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tCopySceneData.MDId);
        int Val_1 = TimeCheckHelp.CheckRefreshTime(MissionLogValue / 100, ERefreshType.ERefreshType_Day);
        if (MissionLogValue / 100 == Val_1)
        {
            BuyMissionLogValue = MissionLogValue % 100;
        }
        else
        {
            BuyMissionLogValue = 0;
        }

        int tSurplusCount = tCopySceneData.AttendTimes - BuyMissionLogValue;
        if (tSurplusCount < 0)
        {
            tSurplusCount = 0;
        }
        string colorStr = "[1851A6FF]";
        string colorStrEnd = "";
        if (tSurplusCount <= 0)
        {
            colorStr = "[ff0a0a]";
            colorStrEnd = "[1851A6FF]";
        }
        m_Count.text = colorStr + tSurplusCount + colorStrEnd + "/" + tCopySceneData.AttendTimes;

        //设置信息
        Tab_JuLingCSbase tJuLingCSbase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(BaseId);
        if (tJuLingCSbase == null)
        {
            return;
        }

        //上一层没完成，显示自身数值，上一层完成，显示和的数值
        int tLastBaseId = GetLastBaseId(BaseId);

        // Unlike the tip, only this floor's Totaljifen is shown in both branches; the previous
        // floor's row is only looked up, and a missing row ends the method before the name and
        // next reward are set.
        if (tLastBaseId == BaseId)
        {
            m_MoneyNum.text = tJuLingCSbase.Totaljifen.ToString();
        }
        else
        {
            Tab_JuLingCSbase tLastJuLingCSbase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(tLastBaseId);
            if (tLastJuLingCSbase == null)
            {
                return;
            }
            m_MoneyNum.text = Utils.GetExpString(tJuLingCSbase.Totaljifen);
        }

        // The panel is activated again here, so InitEnterPanel also opens it when called on its
        // own.
        ChallengePanel.SetActive(true);
        m_CurName.text = tJuLingCSbase.CSName;
        // Passing no isTips flag writes the reward description into the detail panel's label
        // rather than the tip's.
        int NextInfoId = GetNextInfoId(BaseId);

        if (NextInfoId == -1)
        {
            NextInfo.SetActive(false);
        }
        else
        {
            NextInfo.SetActive(true);
            InitNextInfo(NextInfoId);
        }
    }

    public void InitNextInfo(int NextInfoId)
    {
        // The id packs a slot and a level: id/10000 indexes EquipName and id%10000 is the level,
        // e.g. 30005 is slot 3, level 5; a slot outside 0-8 leaves the text as it was.
        int equipId = NextInfoId / 10000;
        if (equipId >= 0 && equipId <= 8)
        {
            string equipName = EquipName[equipId];
            // Level 1 is shown as unlocking the slot; any other level needs a matching
            // Tab_EquipFuLingLevelUp row before the level text is written, and without it the text
            // is left unchanged.
            if (NextInfoId % 10000 == 1)
            {
                m_EquipInfo.text = "[FFF0B6FF]" + StrDictionary.GetClientDictionaryString("#{1671009}") + "[00FF61FF]" + equipName;
            }
            else
            {
                Tab_EquipFuLingLevelUp tEquipFuLingLevelUp = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(NextInfoId);
                if (tEquipFuLingLevelUp == null)
                {
                    return;
                }
                m_EquipInfo.text = "[00FF61FF]" + equipName + "[FFF0B6FF]" + StrDictionary.GetClientDictionaryString("#{1671010}") + "[00FF61FF]" + (NextInfoId % 10000) + StrDictionary.GetClientDictionaryString("#{1671011}");
            }

        }
    }

    //初始化tip界面下一层的信息
    public void InitTipNextInfo(int NextInfoId)
    {
        // Same decoding as InitNextInfo, written to the tip's label instead of the detail panel's.
        int equipId = NextInfoId / 10000;
        if (equipId >= 0 && equipId <= 8)
        {
            string equipName = EquipName[equipId];
            if (NextInfoId % 10000 == 1)
            {
                m_EquipTipInfo.text = "[FFF0B6FF]" + StrDictionary.GetClientDictionaryString("#{1671009}") + "[00FF61FF]" + equipName;
            }
            else
            {
                Tab_EquipFuLingLevelUp tEquipFuLingLevelUp = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(NextInfoId);
                if (tEquipFuLingLevelUp == null)
                {
                    return;
                }
                m_EquipTipInfo.text = "[00FF61FF]" + equipName + "[FFF0B6FF]" + StrDictionary.GetClientDictionaryString("#{1671010}") + "[00FF61FF]" + (NextInfoId % 10000) + StrDictionary.GetClientDictionaryString("#{1671011}");
            }

        }
    }
    /// <summary>
    /// Walks all floor rows in the order GetData enumerates them; after the row equal to BaseId,
    /// the first later row of the same type whose FuLingId is not -1 gives the result, and its
    /// LimitDesc goes into the tip or detail label chosen by isTips.
    /// </summary>
    public int GetNextInfoId(int BaseId, bool isTips = false)
    {
        int isType = BaseId / 100000;

        int NextInfoId = -1;
        // The answer depends on the table's enumeration order, so it relies on rows being
        // enumerated in ascending id order; if BaseId is not in the table, or no later row
        // qualifies, the result is -1 and no label is written.
        List<Tab_JuLingCSbase> dataList = GetCopySceneList();
        bool isChanged = false;
        if (dataList.Count > 0)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].ID == BaseId)
                {
                    isChanged = true;
                }
                else if (isChanged)
                {
                    if (dataList[i].ID / 100000 == isType)
                    {
                        if (dataList[i].FuLingId != -1)
                        {
                            NextInfoId = dataList[i].FuLingId;
                            if (isTips)
                            {
                                NextTipTowerInfo.text = StrDictionary.GetClientDictionaryString("#{1671012}") + dataList[i].LimitDesc;
                            }
                            else
                            {
                                NextTowerInfo.text = StrDictionary.GetClientDictionaryString("#{1671012}") + dataList[i].LimitDesc;
                            }
                            break;
                        }
                    }
                }
            }
        }

        return NextInfoId;
    }

    /// <summary>
    /// Hides the detail panel without rewinding its tweens, unlike OnClickCloseChallenge.
    /// </summary>
    public void ClickCloseChallenge()
    {
        ChallengePanel.SetActive(false);
    }
    //关闭右侧界面
    public void OnClickCloseChallenge()
    {
        // The tweens are rewound on close, so the next InitCurItem starts them from their first
        // frame.
        ChallengePanel.SetActive(false);
        m_ItemScale.ResetToBeginning();
        m_InfoPanelAlp.ResetToBeginning();
        m_InfoPanelPos.ResetToBeginning();
    }
    //根据传入BaseId，返回上一层的BaseId
    public int GetLastBaseId(int BaseId)
    {
        // Steps one floor back inside the packed id: 101005 becomes 101004, and floor 1 of a tower
        // goes to floor 9 of the tower before, so 102001 becomes 101009.
        int tCeng = BaseId % 1000;
        int tTower = (BaseId % 100000) / 1000;
        int tType = BaseId / 100000;
        int tConfId = -1;
        if (tType != (int)EJuLingCsType.EJuLingCsType_Att && tType != (int)EJuLingCsType.EJuLingCsType_Def)
        {
            return -1;//没有此类型
        }
        if (tType == (int)EJuLingCsType.EJuLingCsType_Att)
        {
            tConfId = 2400;
        }
        else if (tType == (int)EJuLingCsType.EJuLingCsType_Def)
        {
            tConfId = 2401;
        }
        // Without the config row for this type the method returns -1; callers then look up floor
        // -1 and stop when no row is found.
        Tab_ClientConfig tMaxCsBaseIdData = DataInstance<Tab_ClientConfig>.Instance.GetDataById(tConfId);
        if (tMaxCsBaseIdData == null)
        {
            return -1;//头表没有借口
        }
        int MaxCsBaseId = tMaxCsBaseIdData.Param;
        // The type's lowest floor (101001 or 201001) has no floor before it, so it returns itself;
        // callers use that to tell the first floor apart.
        if (BaseId == MinBaseId[tType])
        {
            return BaseId;
        }
        if (tCeng == 1)
        {
            tTower -= 1;
            tCeng = 9;
        }
        else
        {
            tCeng = tCeng - 1;
        }

        return tType * 100000 + tTower * 1000 + tCeng;
    }

    /// <summary>
    /// The help text's literal backslash-n pairs are turned into real line breaks before it is
    /// shown with left alignment.
    /// </summary>
    public void OnClickHelp()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{185001}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{185000}"), NGUIText.Alignment.Left);
    }

    //设置右侧防守区
    void InitRightPanel()
    {
        // Defence twin of InitLeftPanel: it uses the defence type, the right grid and the right
        // scroll view, with the same name heights, item order and scroll offsets.
        NGUITools.DestroyChildren(m_RightGrid.transform);
        int LeftBaseId = GetNextJuLingCSbaseId(EJuLingCsType.EJuLingCsType_Def);
        Tab_JuLingCSbase tJuLingCSbase = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(LeftBaseId);
        if (tJuLingCSbase == null)
        {
            return;
        }
        m_RightTowerName.text = tJuLingCSbase.TowerName;
        
        int Id = (LeftBaseId%100000)/1000;
        if (Id <= 9)
        {
            m_RightTowerName.transform.localPosition = new Vector3(0, 54f, 0);
        }
        else if (Id <= 19 && Id > 9)
        {
            m_RightTowerName.transform.localPosition = new Vector3(0, 64f, 0);
        }
        else
        {
            m_RightTowerName.transform.localPosition = new Vector3(0, 74f, 0);
        }

        LeftBaseId = LeftBaseId - (LeftBaseId % 100);//基础按钮变成10层
        for (int i = 9; i >= 1; i--)
        {
            GameObject tGameObj = NGUITools.AddChild(m_RightGrid.gameObject, JuLingItem);
            JuLingCSitem MyItem = CheckAndAddComp<JuLingCSitem>(tGameObj);
            MyItem.InitItem(LeftBaseId + i, false);
        }

        // Same focus rule as the attack list: floor 5 scrolls to 405, floors 1 and 2 to 810 and
        // floors 7-9 stay at the top.
        int InitIndex = GetCurTowerCengNum(EJuLingCsType.EJuLingCsType_Def);
        int focusNum = 9 - InitIndex;
        m_RightGrid.Reposition();
        m_RightDefList.ResetPosition();
        //移动至当前层数以下两层的位置。
        if (focusNum > 7)
        {
            m_RightDefList.GetComponent<UIPanel>().clipOffset = new Vector2(0, -(810));
            m_RightDefList.gameObject.transform.localPosition = new Vector3(0, 810);
        }
        else if (focusNum <= 2)
        {
            m_RightDefList.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
            m_RightDefList.gameObject.transform.localPosition = new Vector3(0, 0);
        }
        else
        {
            m_RightDefList.GetComponent<UIPanel>().clipOffset = new Vector2(0, -((focusNum - 1) * 135));
            m_RightDefList.gameObject.transform.localPosition = new Vector3(0, (focusNum - 1) * 135);
        }
    }

    /// <summary>
    /// 获取当前类型的塔数
    /// </summary>
    /// <returns>当前类型塔数</returns>
    public int GetCurTowerId(EJuLingCsType vType)
    {
        // Extracts the tower number from the next floor to challenge, e.g. 102003 gives 2; if
        // GetNextJuLingCSbaseId returns -1 the result is -1.
        int curCengbaseId = GetNextJuLingCSbaseId(vType);
        if (curCengbaseId > 0)
        {
            return (int)(curCengbaseId % 100000) / 1000;
        }
        return -1;
    }

    /// <summary>
    /// 获取当前塔的层数数
    /// </summary>
    /// <returns>当前塔的层数数</returns>
    public int GetCurTowerCengNum(EJuLingCsType vType)
    {
        // Extracts the floor within its tower, e.g. 102003 gives 3, or -1 when no next floor could
        // be worked out.
        int curCengbaseId = GetNextJuLingCSbaseId(vType);
        if (curCengbaseId > 0)
        {
            return curCengbaseId % 1000;
        }
        return -1;
    }

    /// <summary>
    /// 获取下一个塔的id
    /// </summary>
    /// <returns>下一个塔的id</returns>
    public int GetNextJuLingCSbaseId(EJuLingCsType vType)
    {
        // The next floor is the last passed id plus one; a stored 0 means nothing has been passed
        // yet and starts at 101001 (attack) or 201001 (defence).
        int copyBaseId = -1;
        if (vType == EJuLingCsType.EJuLingCsType_Att)
        {
            copyBaseId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_JulingCS_LastPassID) + 1;
            if (copyBaseId == 1)
            {
                copyBaseId = 101001;
            }
            Tab_ClientConfig m_MaxFloor = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2400);
            if (m_MaxFloor == null)
            {
                return -1;
            }
            // The id is capped at the config's highest floor before the tower rollover below, so a
            // capped id can still roll into the next tower.
            if (copyBaseId >= m_MaxFloor.Param)
                copyBaseId = m_MaxFloor.Param;

            // Floors only go up to 9: last pass 101009 gives 101010, which rolls over to
            // (101+1)*1000+1 = 102001.
            if (copyBaseId % 1000 > 9)
            {
                copyBaseId = ((copyBaseId / 1000) + 1) * 1000 + 1;
            }

        }
        else if (vType == EJuLingCsType.EJuLingCsType_Def)
        {
            // Defence counterpart: it reads the last passed defence id and uses config row 2401
            // for the cap.
            copyBaseId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMissionDataId_JulingCS_LastDefenceID) + 1;
            if (copyBaseId == 1)
            {
                copyBaseId = 201001;
            }
            Tab_ClientConfig m_MaxFloor = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2401);
            if (m_MaxFloor == null)
            {
                return -1;
            }
            if (copyBaseId >= m_MaxFloor.Param)
                copyBaseId = m_MaxFloor.Param;

            if (copyBaseId % 1000 > 9)
            {
                copyBaseId = ((copyBaseId / 1000) + 1) * 1000 + 1;
            }
        }
        return copyBaseId;
    }

    //挑战
    public void ChallengeOnClick()
    {
        // A challenge is refused with a tip while the player is in a scene class from 1100 to
        // 1160.
        int tSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        if ((tSceneId >= 1100 && tSceneId <= 1160))
        {
            MessageTipManager.ShowTips(1671013);
            return;
        }
        // The type comes from CurBaseId as set by the last InitEnterPanel; attack sends challenge
        // type 1 and defence type 2.
        EJuLingCsType tType = (EJuLingCsType)(CurBaseId / 100000);
        if (tType == EJuLingCsType.EJuLingCsType_Att)
        {
            AttBtnOnClick();
        }
        else if (tType == EJuLingCsType.EJuLingCsType_Def)
        {
            DefBtnOnClick();
        }
    }
    //扫荡
    public void SaoDangBtnOnClick()
    {
        // The detail panel is closed and its tweens are rewound before the sweep window is opened.
        EJuLingCsType tType = (EJuLingCsType)(CurBaseId / 100000);
        if (tType == EJuLingCsType.EJuLingCsType_Att)
        {
            OnClickCloseChallenge();
            AttSaoDangOnClick();
        }
        else if (tType == EJuLingCsType.EJuLingCsType_Def)
        {
            OnClickCloseChallenge();
            DefSaoDanngOnClick();
        }
    }

    /// <summary>
    /// Copies every floor row into a new list in the table's enumeration order; GetNextInfoId
    /// depends on that order.
    /// </summary>
    List<Tab_JuLingCSbase> GetCopySceneList()
    {
        List<Tab_JuLingCSbase> CopySceneList = new List<Tab_JuLingCSbase>();
        var enumer = DataInstance<Tab_JuLingCSbase>.Instance.GetData().GetEnumerator();
        while (enumer.MoveNext())
        {
            Tab_JuLingCSbase tTab_JuLingCSbase = enumer.Current.Value;
            CopySceneList.Add(tTab_JuLingCSbase);
        }
        return CopySceneList;
    }
    //根据不同的类型发送请求
    public void AttBtnOnClick()
    {
        // Asks the server for an attack challenge (type 1) with IsFreeChallenge false; no floor id
        // is sent with it.
        CG_RequestJuLingChallenge msg = new CG_RequestJuLingChallenge();
        msg.IsFreeChallenge = false;
        msg.JuLingType = 1;
        NetworkSystem.Instance.SendMessage(msg);
    }
    /// <summary>
    /// Same request with type 2 for defence.
    /// </summary>
    public void DefBtnOnClick()
    {
        CG_RequestJuLingChallenge msg = new CG_RequestJuLingChallenge();
        msg.IsFreeChallenge = false;
        msg.JuLingType = 2;
        NetworkSystem.Instance.SendMessage(msg);
    }
    /// <summary>
    /// Plays the click sound first, then refuses the sweep with tip 24018 when the running scene's
    /// Type is 2 or its SceneID is 101.
    /// </summary>
    public void AttSaoDangOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Tab_SceneClass tRelivescene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (tRelivescene == null)
        {
            return;
        }
        //特殊场景现在仅限荣耀巅峰场景，101原来的屏蔽
        if (tRelivescene.Type == 2 || tRelivescene.SceneID == 101)//来自场景表。2，三界挑战场景，特殊场景
        {
            MessageTipManager.ShowTips(24018);
            return;
        }
        Tab_CopySceneLimit m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(MinCSattId);
        if (m_CopySceneData == null)
        {
            return;
        }
        // Activity row 52 is passed unchanged to the sweep window along with the attack limit row.
        Tab_ActivityBase m_Data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(52);

        int MissionLogValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId); //每日副本次数任务
        int BuyMissionLogValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID); //购买的副本次数任务

        int Val_1 = TimeCheckHelp.CheckRefreshTime(MissionLogValue / 100, ERefreshType.ERefreshType_Day);
        int allConut;
        if (MissionLogValue / 100 == Val_1)
        {
            allConut = m_CopySceneData.AttendTimes + BuyMissionLogValue % 100 - MissionLogValue % 100;
        }

        // The refresh event is fired from the ShowUI callback rather than directly, and carries
        // the limit row, the activity row and 0.
        UIManager.ShowUI(UIInfo.ArenaChallengeUI, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent<Tab_CopySceneLimit, Tab_ActivityBase, int>(EEventType.UIEvent_RefreshArenaCallenge, m_CopySceneData, m_Data, 0);
        });
    }
    /// <summary>
    /// Defence twin of AttSaoDangOnClick: the same sound and scene checks, but it passes the
    /// defence limit row to the sweep window.
    /// </summary>
    public void DefSaoDanngOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Tab_SceneClass tRelivescene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (tRelivescene == null)
        {
            return;
        }
        //特殊场景现在仅限荣耀巅峰场景，101原来的屏蔽
        if (tRelivescene.Type == 2 || tRelivescene.SceneID == 101)//来自场景表。2，三界挑战场景，特殊场景
        {
            MessageTipManager.ShowTips(24018);
            return;
        }
        Tab_CopySceneLimit m_CopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(MinCSDefId);
        if (m_CopySceneData == null)
        {
            return;
        }
        Tab_ActivityBase m_Data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(52);

        int MissionLogValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId); //每日副本次数任务
        int BuyMissionLogValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID); //购买的副本次数任务

        int Val_1 = TimeCheckHelp.CheckRefreshTime(MissionLogValue / 100, ERefreshType.ERefreshType_Day);
        int allConut;
        if (MissionLogValue / 100 == Val_1)
        {
            allConut = m_CopySceneData.AttendTimes + BuyMissionLogValue % 100 - MissionLogValue % 100;
        }

        UIManager.ShowUI(UIInfo.ArenaChallengeUI, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent<Tab_CopySceneLimit, Tab_ActivityBase, int>(EEventType.UIEvent_RefreshArenaCallenge, m_CopySceneData, m_Data, 0);
        });
    }

    //关闭
    public void CloseBtnOnClick()
    {
        // Closes the whole panel through UIManager rather than just deactivating it.
        UIManager.CloseUI(UIInfo.JuLingCopySceneEnterPanel);
    }
}
