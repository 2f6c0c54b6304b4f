/*
 * Shows a small popup that turns a list of integer codes into clickable shortcut entries, one for
 * each code it recognises. When the popup wakes, it reads the fixed inspector objects and picks a
 * code list according to UpAndRedPointManager.SelectType. It clones a template entry into a grid
 * for each recognised code and stretches the background sprite to fit the entry count. It then
 * places the popup at PlayerDataPool.ChatUrlPosition, pulled up so the background fits, and
 * re-applies that position once if something moves it later. Each entry's handler closes the popup
 * and opens a target UI, often with a show callback that queues a follow-up UI, sets a flag or
 * fires an event.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UpdateUpList compares list entries against these explicit integer values, not their declaration
/// order. Renumbering a member changes which entry a code produces. Only some members have a case
/// there; codes with no case produce no entry.
/// </summary>
public enum EUpTipType
{
    Realm = 0,      //境界
    TunShi = 1,     //饕食
    QiangHua = 2,   //强化装备
    ShenTong = 3,   //神通
    XunYang = 4,    //寻阳
    ShenBing = 5,   //神兵
    LevelGift = 6,
    EquipExchange = 7,//兑换
    ShenWen = 8,
    ShouHun = 9,
    ZhanZhen = 10,   //战阵
    Analyze = 100,    //解析
    Richang = 50,    //日常
    ExpCopy = 51,    //经验副本
    Guaji = 19,      //挂机
    QiYuan = 52,
    XiLian = 54,
    Auction = 55,    //拍卖行
    GuildWarehouse = 56, //门派仓库
    MissionSkip = 57,    //主线任务跳转
    TunShiOpen = 20,  //饕食打开
    Switch = 13,
    QiangHuaOpen = 21, //强化装备打开
    ShenTongOpen = 22, //神通
    XunYangOpen = 23, //寻阳
    ShenBingOpen = 24, //神兵
    LevelGiftOpen = 25,
    EquipExchangeOpen = 26,//兑换
    ShenWenOpen = 27,
    ShouHunOpen = 28,
    ZhanZhenOpen = 29,   //战阵
    AnalyzeOpen = 30,    //解析
    RichangOpen = 31,    //日常
    ExpCopyOpen = 32,    //经验副本
    GuajiOpen = 53,      //挂机
    QiYuanOpen = 33,
    XiLianOpen = 34,
    AuctionOpen = 35,    //拍卖行
    GuildWarehouseOpen = 36,
    MissionSkipOpen = 37,    //主线任务跳转
    PillOpen = 38,
    TalentOpen = 14,  //天赋打开
    ChangeEquipOpen = 11,
    GhostOpen = 58,//器灵。
    BenYuanEquip = 61, //本源装备
    BenYuanLevelUp = 62, //本源升级
    BenYuanStepUp = 63, //本源升阶
    JieYuanEquip = 64, //结缘装备
    JieYuanLevelUp = 65, //结缘升级
    JieYuanQiYuanLevelUp = 66, //结缘气运升级
    ShenQiQiangHua = 15,//神器强化
    WingLevelUp = 16,//翅膀
    ZhanShouZhuZhan = 17,//兽魂转换
    ZhanShouQiangHua = 18,//兽魂强化
    LingbaoLevelUp = 59,//灵宝升级
    LingbaoQiLing = 60//灵宝器灵
}

/// <summary>
/// Awake wires the inspector objects, builds the list and positions the popup. Update then corrects
/// the position at most once. Every entry handler ends up in CloseBtnOnClick.
/// </summary>
public class TipUILogic : ComponentBase
{
    /// <summary>
    /// Parent of the generated entries; cleared before each rebuild and repositioned after it.
    /// </summary>
    private UIGrid m_UpGrid;
    /// <summary>
    /// Template cloned for every entry; its first child must carry a UILabel, because the label
    /// text is set through GetChild(0).
    /// </summary>
    private GameObject m_UpItemObj;
    /// <summary>
    /// Resized from the number of entries in UpdateUpList, then read in Start to clamp the vertical
    /// position, so its height must be final before Start reads it.
    /// </summary>
    private UISprite m_BackgroundIcon;
    /// <summary>
    /// Becomes true only after Update has had to correct the position; from then on Update stops
    /// checking.
    /// </summary>
    private bool isAdjust;
    /// <summary>
    /// Position computed in Start; Awake applies it and Update re-applies it if it drifts.
    /// </summary>
    Vector3 adjustPos;


    /// <summary>
    /// 初始话inspector对象
    /// </summary>
    void InitInspector()
    {
        // Depends on the fixed order of the attribute list: object 0 is the grid, 1 the entry
        // template, 2 the background sprite, and button 0 the close button. Reordering them in the
        // inspector breaks every later step.
        AttributeList tempAttList = GetAttrList();
        List<GameObject> tempGameObjList = tempAttList.m_lstGameObj;
        m_UpGrid = tempGameObjList[0].GetComponent<UIGrid>();
        m_UpItemObj = tempGameObjList[1];
        m_BackgroundIcon = tempGameObjList[2].GetComponent<UISprite>();
        // The close button uses the same path as the entry handlers, so it also plays the close
        // sound.
        tempAttList.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseBtnOnClick));
    }
    

    /// <summary>
    /// InitInspector must run before Start, because Start and UpdateUpList use the grid, the
    /// template and the background fields it fills.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        // Start is called directly here, so the list is built and the position is computed during
        // Awake.
        Start();
        // 解决 TipUI的初始位置没显示出来的问题
        rootObj.transform.localPosition = adjustPos;
    }

    public override void Update()
    {
        // If the position already equals adjustPos, isAdjust stays false and the check repeats
        // every frame. After one correction the flag stops further checks, so later moves are left
        // alone.
        if (!isAdjust && rootObj.transform.localPosition != adjustPos)
        {
            rootObj.transform.localPosition = adjustPos;
            isAdjust = true;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The anchor comes from shared player data, so the popup appears wherever that value was
        // last set.
        Vector3 pos = GameManager.gameManager.PlayerDataPool.ChatUrlPosition;
        // 错误修复，父节点UI未激活就调用，导致GetComponent()方法会调用失败
        UpdateUpList(); 
        // This is read after UpdateUpList on purpose, so it is the height already grown for the
        // entry count rather than the template height.
        int backGroundHeight = m_BackgroundIcon.height;
        // Uses the first registered UIRoot; its manual size gives the design-space extent used for
        // clamping.
        UIRoot uiRoot = UIRoot.list[0];
        if (uiRoot == null) 
        {
            Debug.LogError("UIRoot is null !");
        }
        // Half the root's design height; the bottom edge of the root sits at minus this value in
        // local space.
        float height = uiRoot.manualHeight / 2;
        // Keeps at least backGroundHeight between the bottom edge and pos.y. Example: manualHeight
        // 720 gives height 360; with background 170 and pos.y -250, -250 + 360 = 110 < 170, so
        // pos.y becomes 170 - 360 = -190. The x coordinate is never clamped.
        if (pos.y + height < backGroundHeight)
        {
            pos.y = backGroundHeight - height;
        }

        float width = uiRoot.manualWidth / 2;
        // local position not world position (防止控件在 ScrollView 里时 位置不正确)
        rootObj.transform.localPosition = pos;
        // Stored so Awake and Update can re-apply the same local position.
        adjustPos = pos;
    }


    /// <summary>
    /// Rebuilds the entries from the list chosen by the current select type. A select type with no
    /// case leaves the list null, which closes the popup.
    /// </summary>
    void UpdateUpList()
    {
        List<int> UpList = null;
        switch (GameManager.gameManager.UpAndRedPointManager.SelectType)
        {
            case UpAndRedPointManager.ESelectType.RedPoint:
                UpList = GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList;
                break;
            case UpAndRedPointManager.ESelectType.LevelMission:
                UpList = GameManager.gameManager.UpAndRedPointManager.GetLevelMissionList();
                break;
            case UpAndRedPointManager.ESelectType.ItemMission:
                UpList = GameManager.gameManager.UpAndRedPointManager.GetItemMissionList();
                break;
        }
        // A null or empty list, like a list with no recognised codes, closes the popup and fires
        // TipContentChanged so listeners can react.
        if (UpList != null && UpList.Count > 0)
        {
            // Old children are removed first so a rebuild does not stack new entries on top of
            // earlier ones.
            NGUITools.DestroyChildren(m_UpGrid.transform);
            // Counts only created entries, not list items, so unrecognised codes do not add
            // height.
            int num = 0;
            for (int i = 0; i < UpList.Count; i++)
            {
                GameObject go = null;
                // Every case follows the same pattern: clone the template under the grid, set the
                // label from a string id, attach the handler and count it. A code that appears
                // twice in the list produces two identical entries.
                switch (UpList[i])
                {
                    case (int)EUpTipType.Realm:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662310);
                        UIEventListener.Get(go).onClick = RealmBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.TunShi:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662311);
                        UIEventListener.Get(go).onClick = EquipTunShiBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.QiangHua:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662312);
                        UIEventListener.Get(go).onClick = EquipQHBtnOnClick;
                        num++;
                        break;
                    // Switch is handled by DiamondBtnOnClick, which picks its target from a
                    // function-open bit.
                    case (int)EUpTipType.Switch:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662313);
                        UIEventListener.Get(go).onClick = DiamondBtnOnClick;
                        num++;
                        break;
                    // For this code and some others, such as TalentOpen and GhostOpen, the "Open"
                    // member is the one matched, not a plain counterpart.
                    case (int)EUpTipType.ChangeEquipOpen:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662314);
                        UIEventListener.Get(go).onClick = ChangEquipBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ShenTong:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662315);
                        UIEventListener.Get(go).onClick = ShenTongBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.XunYang:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662316);
                        UIEventListener.Get(go).onClick = XunYangBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ShenBing:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662317);
                        UIEventListener.Get(go).onClick = ShenBingBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.LevelGift:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662318);
                        UIEventListener.Get(go).onClick = LevelGiftBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.EquipExchange:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662319);
                        UIEventListener.Get(go).onClick = EquipExchangeBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ShenWen:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662320);
                        UIEventListener.Get(go).onClick = ShenWenBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ShouHun:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662321);
                        UIEventListener.Get(go).onClick = ShouHunBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ZhanZhen:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662322);
                        UIEventListener.Get(go).onClick = ZhanZhenBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.Analyze:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662323);
                        UIEventListener.Get(go).onClick = AnalyzeBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.Richang:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662324);
                        UIEventListener.Get(go).onClick = RichangOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ExpCopy:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662325);
                        UIEventListener.Get(go).onClick = ExpCopyOnClick;
                        num++;
                        break;
                    // The matched value is GuajiOpen (53); a list holding Guaji (19) produces no
                    // entry.
                    case (int)EUpTipType.GuajiOpen:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662326);
                        UIEventListener.Get(go).onClick = GuajiOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.QiYuan:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662327);
                        UIEventListener.Get(go).onClick = QiYuanOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.XiLian:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662328);
                        UIEventListener.Get(go).onClick = XiLianOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.Auction:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662329);
                        UIEventListener.Get(go).onClick = AuctionOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.GuildWarehouse:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662330);
                        UIEventListener.Get(go).onClick = GuildWarehouseOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.MissionSkip:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662331);
                        UIEventListener.Get(go).onClick = MissionSkipOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.TalentOpen:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662332);
                        UIEventListener.Get(go).onClick = OnTianFuBtnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ShenQiQiangHua:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662333);
                        UIEventListener.Get(go).onClick = ShenQiQiangHuaBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.WingLevelUp:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662334);
                        UIEventListener.Get(go).onClick = WingLevelUpBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ZhanShouZhuZhan:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662335);
                        UIEventListener.Get(go).onClick = ZhanShouZhuZhanBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.ZhanShouQiangHua:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662336);
                        UIEventListener.Get(go).onClick = ZhanShouQiangHuaBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.GhostOpen:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662337);
                        UIEventListener.Get(go).onClick = EquipGhostBtnOnClick;
                        num++;
                        break;
                    case (int)EUpTipType.LingbaoLevelUp:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662338);
                        UIEventListener.Get(go).onClick = OnLingBaoLevelUpBtnClick;
                        num++;
                        break;
                    case (int)EUpTipType.LingbaoQiLing:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662339);
                        UIEventListener.Get(go).onClick = OnLingBaoQiLingBtnClick;
                        num++;
                        break;
                    case (int)EUpTipType.BenYuanEquip:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662340);
                        UIEventListener.Get(go).onClick = OnBenYuanEquip;
                        num++;
                        break;
                    case (int)EUpTipType.BenYuanLevelUp:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662341);
                        UIEventListener.Get(go).onClick = OnBenYuanLevelUp;
                        num++;
                        break;
                    case (int)EUpTipType.BenYuanStepUp:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662342);
                        UIEventListener.Get(go).onClick = OnBenYuanStepUp;
                        num++;
                        break;
                    case (int)EUpTipType.JieYuanEquip:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662343);
                        UIEventListener.Get(go).onClick = OnJieYuanEquip;
                        num++;
                        break;
                    case (int)EUpTipType.JieYuanLevelUp:
                        go = NGUITools.AddChild(m_UpGrid.gameObject, m_UpItemObj);
                        go.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662344);
                        UIEventListener.Get(go).onClick = OnJieYuanLevelUp;
                        num++;
                        break;
                }
            }
            // Grid layout runs once, after all children exist, so the entries are placed together.
            m_UpGrid.Reposition();
            // Reached when the list held only codes without a case; it closes the popup the same
            // way as an empty list.
            if (num == 0)
            {
                UIManager.CloseUI(EUIID.TipUI, true);
                CEventManager.Instance.FireEvent(EEventType.TipContentChanged);
            }
            else if (num == 1)
            {
                // A single entry uses the base background height.
                m_BackgroundIcon.height = 80;
            }
            else if (num > 1)
            {
                // Each extra entry adds 45 to the base 80; for example, 3 entries give 80 + 2 × 45
                // = 170.
                m_BackgroundIcon.height = 80 + (num - 1) * 45;
            }
        }
        else
        {
            UIManager.CloseUI(EUIID.TipUI, true);
            CEventManager.Instance.FireEvent(EEventType.TipContentChanged);
        }
    }

    /// <summary>
    /// Opens BagUI and, in its show callback, queues GhostUI through AddCacheUIInfo so the second
    /// UI follows the bag.
    /// </summary>
    public void EquipGhostBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.BagUI, delegate
        {
            UIManager.AddCacheUIInfo(EUIID.GhostUI);
        });
    }
    /// <summary>
    /// Picks the first artifact key, in table enumeration order, that CanShowRedPoint accepts. If
    /// none qualifies, -1 is passed through to ArtifactUILogic.ShowLevelUpPanel.
    /// </summary>
    public void ShenQiQiangHuaBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        int key = -1;
        foreach (var v in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
        {
            if (GameManager.gameManager.PlayerDataPool.ArtifactData.CanShowRedPoint(v.Key))
            {
                key = v.Key;
                break;
            }
        }
        UIManager.ShowUI(EUIID.ArtifactUI, ArtifactUILogic.ShowLevelUpPanel, key);
    }
    public void WingLevelUpBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.WingUI);
    }
    public void ZhanShouZhuZhanBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        // Opens BeaseticusUI with an explicit null callback, so no tab event follows.
        UIManager.ShowUI(EUIID.BeaseticusUI, null);
    }
    /// <summary>
    /// Same UI as ZhanShouZhuZhanBtnOnClick; only the event fired after showing differs.
    /// </summary>
    public void ZhanShouQiangHuaBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.BeaseticusUI, delegate(bool bSucc, object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.Event_Juewei_checklook, 2);//神兵升星界面都是0，战兽是3，战兽强化是2,战兽升星是1.
        });
    }

    /// <summary>
    /// The target depends on the SwithLine function bit: while that bit is off it opens BagUI, once
    /// it is on it opens RoleUI. Both queue BagContainItemUI afterwards.
    /// </summary>
    private void DiamondBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)Shark.EFunction.SwithLine))
        {
            UIManager.ShowUI(EUIID.BagUI, delegate (bool bSync, object[] vParam)
            {
                UIManager.AddCacheUIInfo(EUIID.BagContainItemUI);
            });
        }
        else
        {
            UIManager.ShowUI(EUIID.RoleUI, delegate (bool bSync, object[] vParam)
            {
                UIManager.AddCacheUIInfo(EUIID.BagContainItemUI);
            });
        }
    }
    /// <summary>
    /// Collects backpack items whose class is Equip and opens UIBagEquip for the first one that
    /// IsBetterThenEquiped accepts. If none is better, the popup still closes but nothing opens.
    /// </summary>
    private void ChangEquipBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        var list = GameManager.gameManager.PlayerDataPool.BackPack.GetList();

        List<Games.Item.CItem> tempEquip = new List<Games.Item.CItem>();
        for (int Iter = 0; Iter < list.Count; Iter++)
        {
            Games.Item.CItem item = list[Iter];
            if (item.GetCommonItemTab.ClassID == (int)Games.Item.EEquip.Equip)
            {
                tempEquip.Add(item);
            }
        }

        for (int i = 0; i < tempEquip.Count; i++)
        {
            if (UpAndRedPointManager.IsBetterThenEquiped(tempEquip[i]))
            {
                UIManager.ShowUI(EUIID.UIBagEquip, UIBagCtrl.ShowItem, tempEquip[i]);
                break;
            }
        }
    }
    private void RealmBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.RealmUI);
    }
    /// <summary>
    /// Opens McStrengthenUI and shows MCClawUI from its show callback, so the claw view opens only
    /// after the first UI.
    /// </summary>
    private void EquipTunShiBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.McStrengthenUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.ShowUI(EUIID.MCClawUI);
        });
    }
    /// <summary>
    /// Opens the bag and queues StrengthenEquipUI to follow it.
    /// </summary>
    private void EquipQHBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.BagUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(EUIID.StrengthenEquipUI);
        });
    }

    /// <summary>
    /// Same bag-then-queue path as EquipQHBtnOnClick, queuing ComponentStrengthenUI instead.
    /// </summary>
    private void XiLianOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.BagUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(EUIID.ComponentStrengthenUI);
        });
    }
    /// <summary>
    /// Opens SkillUI and queues SkillTabCtrlUI to follow it.
    /// </summary>
    private void ShenTongBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.SkillUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(EUIID.SkillTabCtrlUI);
        }
        );
    }
    /// <summary>
    /// Opens SoulUI before closing the popup, which is the reverse of most handlers here.
    /// </summary>
    private void XunYangBtnOnClick(GameObject vObj)
    {
        UIManager.ShowUI(EUIID.SoulUI);

        CloseBtnOnClick();
    }
    /// <summary>
    /// Opens BeaseticusUI and queues ShenBingStrengthenUI to follow it.
    /// </summary>
    private void ShenBingBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.BeaseticusUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(EUIID.ShenBingStrengthenUI);
        }
        );
    }
    /// <summary>
    /// Sets IsOpenLevelPanel before showing LeveOpenActivityUI, so the flag is already true while
    /// that UI opens; the popup closes last.
    /// </summary>
    private void LevelGiftBtnOnClick(GameObject vObj)
    {
        GameManager.gameManager.PlayerDataPool.IsOpenLevelPanel = true;
        UIManager.ShowUI(EUIID.LeveOpenActivityUI);
        CloseBtnOnClick();
    }
    private void ShenWenBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.PriestHoodUI);
    }
    /// <summary>
    /// Passes 0 as the extra ShowUI argument. The callback casts its first parameter to int and
    /// forwards it with Event_Soul_UpdataCoreUI.
    /// </summary>
    private void ShouHunBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.SoulUI, delegate (bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.Event_Soul_UpdataCoreUI, (int)vParam[0]);
        }
        , 0);
    }
    private void EquipExchangeBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.EquipExchangeUI);
    }
    private void ZhanZhenBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.BattlaArrayUI);
    }
    private void AnalyzeBtnOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.AnswerUI);
    }
    /// <summary>
    /// Closes AutoHungUp if it is open. If no daily round mission exists, it asks to accept one
    /// with id -1; otherwise it starts path search to the existing mission.
    /// </summary>
    private void RichangOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        if (UIManager.GetUIByUIInfo(EUIID.AutoHungUp) != null)
        {
            UIManager.CloseUI(EUIID.AutoHungUp, true);
        }
        Shark.MissionUnit tempMission = GameManager.gameManager.MissionManager.GetRoundMission((int)Shark.EMissionType.DailyMissionPosition);
        if (tempMission == null)
        {
            GameManager.gameManager.MissionManager.Mission_Accept(-1, null, (int)Shark.EMissionType.DailyMissionPosition);
        }
        else
        {
            GameManager.gameManager.MissionManager.OnMissionPathSearch(tempMission);
        }
    }
    /// <summary>
    /// GetPerfectGuaJiSceneId returns -1 when it has no pick, and then the current RunningScene is
    /// used. SceneId is written before AutoHungUp is shown, so that UI sees the chosen scene.
    /// </summary>
    private void GuajiOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        int tempSceneId = MiniMapData.GetPerfectGuaJiSceneId();
        if(tempSceneId == -1)
            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = GameManager.gameManager.RunningScene;
        else
            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = tempSceneId;
        UIManager.ShowUI(EUIID.AutoHungUp);
    }
    /// <summary>
    /// Looks up activity row 37. If that row is missing, nothing opens even though the popup is
    /// already closed.
    /// </summary>
    private void ExpCopyOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        Shark.Tab_ActivityBase dataById = Shark.DataInstance<Shark.Tab_ActivityBase>.Instance.GetDataById(37);
        if (dataById != null)
        {
            // The callback uses the looked-up row to query copy-map info with the OnceTime entry
            // type once ExpCopyUI is shown.
            UIManager.ShowUI(EUIID.ExpCopyUI, (bool bSync, object[] vParams)=> {
                CEventManager.Instance.FireEvent(EEventType.QueryCopyMapInfo, Games.GlobeDefine.ECopySceneEnterType.OnceTime, dataById);
            });
        }
    }
    private void QiYuanOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.FateUI);
    }
    private void AuctionOnClick(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.AuctionHouseUI);
    }
    /// <summary>
    /// A player with GuildId above 0 sends an open-warehouse request to the server instead of
    /// opening a UI directly. Otherwise it opens GuildUI with GetAllGuildDataMsg as its callback.
    /// </summary>
    private void GuildWarehouseOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenGuildWarehouse_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenGuildWarehouse_Ask();
            Shark.NetworkSystem.Instance.SendMessage(msg);
        }
        else
        {
            UIManager.ShowUI(EUIID.GuildUI, GameManager.gameManager.GuildManager.GetAllGuildDataMsg);
        }
    }
    /// <summary>
    /// Skips to the mission stored in LastItemMissionId.
    /// </summary>
    private void MissionSkipOnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        GameManager.gameManager.MissionManager.MissionSkip(GameManager.gameManager.MissionManager.LastItemMissionId);
    }
    /// <summary>
    /// Opens SkillUI, then fires an event asking it to select the TianFu tab.
    /// </summary>
    private void OnTianFuBtnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.SkillUI, delegate (bool bSucc, object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.Event_TopTabButton_ChecklookTab, SkillTabCtrlLogic.TabType.TianFuTab);
        }
        );
    }
    /// <summary>
    /// Queues LingBaoUI and sets AutoSelectLevelUp inside the callback, so the flag is set only
    /// after BeaseticusUI has been shown.
    /// </summary>
    private void OnLingBaoLevelUpBtnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.BeaseticusUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(EUIID.LingBaoUI);
            GameManager.gameManager.PlayerDataPool.LingBaoData.AutoSelectLevelUp = true;
        }
        );
    }
    /// <summary>
    /// Same as OnLingBaoLevelUpBtnClick but sets AutoSelectQiLing instead.
    /// </summary>
    private void OnLingBaoQiLingBtnClick(GameObject vObj)
    {
        CloseBtnOnClick();

        UIManager.ShowUI(EUIID.BeaseticusUI, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(EUIID.LingBaoUI);
            GameManager.gameManager.PlayerDataPool.LingBaoData.AutoSelectQiLing = true;
        }
        );
    }
    /// <summary>
    /// When the FunctionBenyuanEquip bit is set, it opens BenYuanUI. Otherwise it shows the locked
    /// tip from that function's table row, and shows nothing if the row is missing.
    /// </summary>
    private void OnBenYuanEquip(GameObject vObj)
    {
        CloseBtnOnClick();
        if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)Shark.EFunction.FunctionBenyuanEquip))
        {
            UIManager.ShowUI(EUIID.BenYuanUI);
        }
        else
        {
            Shark.Tab_FunctionBase dataById = Shark.DataInstance<Shark.Tab_FunctionBase>.Instance.GetDataById((int)Shark.EFunction.FunctionBenyuanEquip);
            if (dataById != null)
            {
                MessageTipManager.ShowTips(dataById.LockedTipsID);
            }
        }
    }
    /// <summary>
    /// Same bit check and target as OnBenYuanEquip.
    /// </summary>
    private void OnBenYuanLevelUp(GameObject vObj)
    {
        CloseBtnOnClick();
        if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)Shark.EFunction.FunctionBenyuanEquip))
        {
            UIManager.ShowUI(EUIID.BenYuanUI);
        }
        else
        {
            Shark.Tab_FunctionBase dataById = Shark.DataInstance<Shark.Tab_FunctionBase>.Instance.GetDataById((int)Shark.EFunction.FunctionBenyuanEquip);
            if (dataById != null)
            {
                MessageTipManager.ShowTips(dataById.LockedTipsID);
            }
        }
    }
    /// <summary>
    /// Same bit check and target as OnBenYuanEquip.
    /// </summary>
    private void OnBenYuanStepUp(GameObject vObj)
    {
        CloseBtnOnClick();
        if (Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)Shark.EFunction.FunctionBenyuanEquip))
        {
            UIManager.ShowUI(EUIID.BenYuanUI);
        }
        else
        {
            Shark.Tab_FunctionBase dataById = Shark.DataInstance<Shark.Tab_FunctionBase>.Instance.GetDataById((int)Shark.EFunction.FunctionBenyuanEquip);
            if (dataById != null)
            {
                MessageTipManager.ShowTips(dataById.LockedTipsID);
            }
        }
    }

    private void OnJieYuanEquip(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.JieYuanUI);
    }
    /// <summary>
    /// Opens JieYuanUI and then QiYunUI in sequence, without waiting for a callback.
    /// </summary>
    private void OnJieYuanLevelUp(GameObject vObj)
    {
        CloseBtnOnClick();
        UIManager.ShowUI(EUIID.JieYuanUI);
        UIManager.ShowUI(EUIID.QiYunUI);
    }


    /// <summary>
    /// Used by the close button and by every entry handler, usually before the target UI opens;
    /// XunYang and LevelGift call it after opening theirs.
    /// </summary>
    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(Shark.EUISoundType.CloseButton);
        UIManager.CloseUI(EUIID.TipUI, true);
    }
}
