/*
 * Drives a world-boss selection panel: a scrollable list of boss units filtered by class and
 * floor, floor and peace tab buttons, and a right-hand panel for the selected boss showing its
 * model, drops, stats, kill records, VIP entry requirement and remaining challenge count. Awake
 * looks up every widget, binds buttons and events, builds the list, then calls OnEnable and Start
 * itself. Selection always goes through OnBossUnitBtnClick, which stores CurSelectId and rebuilds
 * the right panel. Tab clicks change CurClassId and CurFloorId, rebuild the list with InitUnitList
 * and pick a unit with SelectMonster. Update runs a 0.1-second tick for respawn countdowns and
 * model animation, and registered events refresh single units when a boss's state, scene or
 * attention flag changes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using Games.LogicObj;
using Games.FakeObject;
using Shark;
using Games.GlobeDefine;
using Games.Animation_Modle;
using Games.Mission;

class HomeBossPanelUILogic : ComponentBase
{
    /// <summary>
    /// Template for list units; it is found under the grid itself, so it is also one of the
    /// children InitUnitList reuses by index.
    /// </summary>
    GameObject UnitPrefab;
    UIGrid UnitList;
    UIScrollView ScrollView;
    UICenterOnChild CenterOnChild;
    Transform FloorBtnList;
    Transform PeaceBtnList;
    GameObject BossPanel;
    GameObject MonsterPanel;
    UILabel MonsterName;
    UILabel MonsterDesc;
    UILabel Notice;
    GameObject DropPanel;
    Transform ItemList;
    GameObject AttentionSprite;
    GameObject AttentionGo;
    GameObject LevelTip;
    UILabel BossTire;
    GameObject BossInfoPanel;
    UITexture FakeObjTexture;
    /// <summary>
    /// Five stat labels filled by InitBossInfoPanel in a fixed order: max HP, physical attack,
    /// defense, hit, dodge.
    /// </summary>
    UILabel[] AttrValue;
    GameObject KillInfoPanel;
    /// <summary>
    /// Five kill-record rows; InitKillInfoPanel fills them newest first and hides the rows it has
    /// no record for.
    /// </summary>
    UILabel[] KillList;
    /// <summary>
    /// Container of the one- or two-digit VIP sprites; InitRightPanel shifts it horizontally
    /// depending on how many digits are shown.
    /// </summary>
    Transform VipSp;
    UISprite VipSp1;
    UISprite VipSp2;

    UILabel VIPDesc;
    GameObject m_GoldItem;
    GameObject m_ParentForGoldItem;

    /// <summary>
    /// Model preview rendered by the fake-object camera into FakeObjTexture; it is rebuilt only
    /// when the selected boss needs a different model.
    /// </summary>
    FakeObject FakeObj = null;

    /// <summary>
    /// Class filter applied to each table row's Class value divided by 100; Awake starts it at 6
    /// and the tab handlers overwrite it.
    /// </summary>
    int CurClassId = -1;
    /// <summary>
    /// Floor filter applied to Class modulo 100; it also decides the VIP description, the NoDrap
    /// badge and the level tip (floors below 4).
    /// </summary>
    int CurFloorId = -1;
    /// <summary>
    /// Table id of the boss shown on the right; every right-panel builder and the goto and
    /// attention requests read it.
    /// </summary>
    int CurSelectId = -1;
    /// <summary>
    /// Lets the first selection, which the panel makes on its own, happen without the click sound.
    /// </summary>
    bool IsFirst = true;

    /// <summary>
    /// Read from the player data pool on each access, so the panel never holds its own copy of the
    /// boss data.
    /// </summary>
    WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    /// <summary>
    /// Widgets must be looked up before buttons are bound, because InitButton reads FloorBtnList
    /// and PeaceBtnList.
    /// </summary>
    public override void Awake()
    {
        InitAttribute();
        InitButton();

        FakeObj = new FakeObject();
        // The preview texture shows whatever the fake-object camera renders, which is how the 3D
        // model appears inside the UI.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        CurClassId = 6;
        CurFloorId = 1;
        CurSelectId = 1;

        // The custom comparer is installed before InitUnitList so its Reposition call orders units
        // by boss level.
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;

        InitUnitList();

        //事件绑定
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_OnResetWorldBoss, UpdateWorldBossState);
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.ET_AttentionWorldBoss, UpdateWorldBossAttention);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_ResetSceneWorldBoss, UpdateSceneWorldBossState);

        // OnEnable centres on CurSelectId (1 by default) if such a unit exists, then Start runs
        // SelectMonster, which may pick a different unit.
        OnEnable();
        Start();
    }

    /// <summary>
    /// Undoes Awake in reverse: each event registration is removed with the same handler, then the
    /// model is hidden and widget references are dropped.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_OnResetWorldBoss, UpdateWorldBossState);
        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.ET_AttentionWorldBoss, UpdateWorldBossAttention);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_ResetSceneWorldBoss, UpdateSceneWorldBossState);

        OnDisable();
        OnDestroy();

        ScrollView = null;
        UnitList = null;
        CenterOnChild = null;
        UnitPrefab = null;
        FloorBtnList = null;
        PeaceBtnList = null;
        BossPanel = null;
        MonsterPanel = null;
        MonsterName = null;
        MonsterDesc = null;
        Notice = null;
        DropPanel = null;
        ItemList = null;
        AttentionSprite = null;
        AttentionGo = null;
        LevelTip = null;
        BossTire = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        KillInfoPanel = null;
        KillList = null;
        VipSp = null;
        VipSp1 = null;
        VipSp2 = null;
        VIPDesc = null;
        m_GoldItem = null;
        m_ParentForGoldItem = null;
        m_DicCountDown = null;

        // Clears the same button slots 1 to 7 that InitButton bound; slot 0 is never bound here.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        attrList.m_lstUIButton[1].onClick.Clear();
        attrList.m_lstUIButton[2].onClick.Clear();
        attrList.m_lstUIButton[3].onClick.Clear();
        attrList.m_lstUIButton[4].onClick.Clear();
        attrList.m_lstUIButton[5].onClick.Clear();
        attrList.m_lstUIButton[6].onClick.Clear();
        attrList.m_lstUIButton[7].onClick.Clear();
    }

    void InitAttribute()
    {
        // Every path is relative to the panel root, so renaming a node in the prefab makes the
        // matching Find return null and the GetComponent call throw.
        ScrollView = rootTransform.Find("LeftList/Scroll View").GetComponent<UIScrollView>();
        UnitList = ScrollView.transform.Find("List").GetComponent<UIGrid>();
        CenterOnChild = UnitList.transform.GetComponent<UICenterOnChild>();

        UnitPrefab = UnitList.transform.Find("UnitPrefab").gameObject;
        FloorBtnList = rootTransform.Find("FloorList");
        PeaceBtnList = rootTransform.Find("PeaceList");
        BossPanel = rootTransform.Find("BossPanel").gameObject;
        MonsterPanel = rootTransform.Find("MonsterPanel").gameObject;
        MonsterName = rootTransform.Find("MonsterPanel/Name").GetComponent<UILabel>();
        MonsterDesc = rootTransform.Find("MonsterPanel/Label").GetComponent<UILabel>();
        Notice = rootTransform.Find("BossPanel/KillInfoPanel/Anchor/Bg/Notice").GetComponent<UILabel>();
        DropPanel = rootTransform.Find("BossPanel/DropPanel").gameObject;//右侧掉落显示
        ItemList = rootTransform.Find("BossPanel/DropPanel/Scroll View/DropList");//掉落列表面板
        AttentionSprite = rootTransform.Find("BossPanel/DropPanel/Attention/AttentionSprite").gameObject;
        AttentionGo = rootTransform.Find("BossPanel/DropPanel/Attention").gameObject;
        LevelTip = rootTransform.Find("BossPanel/DropPanel/Tip").gameObject;
        BossTire = rootTransform.Find("BossPanel/Tire").GetComponent<UILabel>();
        BossInfoPanel = rootTransform.Find("BossPanel/BossInfoPanel").gameObject;//Boss信息面板显示
        // The texture, gold item template and drop quality effect come from the root AttributeList
        // by index rather than by path.
        FakeObjTexture = rootObj.GetComponent<AttributeList>().m_lstTexture[0];
        AttrValue = new UILabel[5];
        AttrValue[0] = rootTransform.Find("BossPanel/BossInfoPanel/Bg/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = rootTransform.Find("BossPanel/BossInfoPanel/Bg/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = rootTransform.Find("BossPanel/BossInfoPanel/Bg/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = rootTransform.Find("BossPanel/BossInfoPanel/Bg/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = rootTransform.Find("BossPanel/BossInfoPanel/Bg/AttrList/Attr4/Value").GetComponent<UILabel>();
        KillInfoPanel = rootTransform.Find("BossPanel/KillInfoPanel").gameObject;//Boss击杀情况面板显示
        KillList = new UILabel[5];
        KillList[0] = rootTransform.Find("BossPanel/KillInfoPanel/Anchor/Bg/InfoList/Desc1").GetComponent<UILabel>();
        KillList[1] = rootTransform.Find("BossPanel/KillInfoPanel/Anchor/Bg/InfoList/Desc2").GetComponent<UILabel>();
        KillList[2] = rootTransform.Find("BossPanel/KillInfoPanel/Anchor/Bg/InfoList/Desc3").GetComponent<UILabel>();
        KillList[3] = rootTransform.Find("BossPanel/KillInfoPanel/Anchor/Bg/InfoList/Desc4").GetComponent<UILabel>();
        KillList[4] = rootTransform.Find("BossPanel/KillInfoPanel/Anchor/Bg/InfoList/Desc5").GetComponent<UILabel>();

        VipSp = rootTransform.Find("EnterBtn/VIP");
        VipSp1 = rootTransform.Find("EnterBtn/VIP/Num1").GetComponent<UISprite>();
        VipSp2 = rootTransform.Find("EnterBtn/VIP/Num2").GetComponent<UISprite>();

        VIPDesc = rootTransform.Find("Desc").GetComponent<UILabel>();
        m_GoldItem = rootObj.GetComponent<AttributeList>().m_lstGameObj[0];
        m_ParentForGoldItem = rootTransform.Find("GoldItemParent").gameObject;

        m_DicCountDown = new Dictionary<int, UILabel>();
    }

    void InitButton()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        // Button indexes 1 to 7 must line up with the AttributeList order in the prefab; Dispose
        // clears exactly these slots.
        EventDelegate.Add(attrList.m_lstUIButton[1].onClick, OnBossInfoBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[2].onClick, OnCloseBossInfoBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[3].onClick, OnKillInfoPanelBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[4].onClick, OnCloseKillInfoBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[5].onClick, OnGotoBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[6].onClick, OnAttentionBtnClick);
        EventDelegate.Add(attrList.m_lstUIButton[7].onClick, OnHelpBtnClick);

        // Listeners sit on each tab's UnSelect child; the handlers climb to the parent and read
        // its name (1 to 6 or 1 to 4) as the floor number.
        UIEventListener.Get(FloorBtnList.Find("1/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("2/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("3/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("4/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("5/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("6/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(PeaceBtnList.Find("1/UnSelect").gameObject).onClick = OnPeaceBossBtnClick;
        UIEventListener.Get(PeaceBtnList.Find("2/UnSelect").gameObject).onClick = OnPeaceBossBtnClick;
        UIEventListener.Get(PeaceBtnList.Find("3/UnSelect").gameObject).onClick = OnPeaceBossBtnClick;
        UIEventListener.Get(PeaceBtnList.Find("4/UnSelect").gameObject).onClick = OnPeaceBossBtnClick;
    }

    /// <summary>
    /// Picks the initial unit, then adds the currency bar showing boss money and diamonds.
    /// </summary>
    void Start()
    {
        SelectMonster();

        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_BOSS, MONEYTYPE.MONEY_DIAMOND, MONEYTYPE.MONEY_INVALID, MONEYTYPE.MONEY_INVALID);
    }

    /// <summary>
    /// Runs on each re-show: the model reappears, the current selection is re-centred and the right
    /// panel is rebuilt from fresh data.
    /// </summary>
    public void OnEnable()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        CenterOnSelect();
        InitRightPanel();

        // Registers this panel with the UI manager's cache at the dialog layer.
        UIManager.AddCacheUIInfo(EUIPanelLayer.DiablogUI);
    }

    public void OnDisable()
    {
        if (FakeObj != null)
        {
            // Passes false here, while OnDestroy calls the default overload, so hiding on disable
            // and on teardown take different paths.
            FakeObj.HideFakeObj(false);
        }
    }

    void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj();
        }
    }

    /// <summary>
    /// Starts below any Time.time, so the first Update runs the tick immediately.
    /// </summary>
    float m_FixedTime = -1f;
    public override void Update()
    {
        // Throttles FixedUpdate to about ten times per second; the model's own Update still runs
        // every frame.
        if (Time.time > m_FixedTime)
        {
            FixedUpdate();
            m_FixedTime = Time.time + 0.1f;
        }

        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    /// <summary>
    /// A plain tick driven by Update, not by frame physics; countdown text only needs sub-second
    /// refresh.
    /// </summary>
    void FixedUpdate()
    { 
        //更新倒计时时间
        UpdateCountDownTime();

        //更新模型动作
        UpdateAnima();
    }

    #region 事件处理

    /// <summary>
    /// Unit names are their table ids, so the clicked GameObject's name is parsed; hidden spare
    /// units are named -1 and stop at the negative check.
    /// </summary>
    public void OnBossUnitBtnClick(GameObject go)
    {
        int boss_Id = -1;
        if (!int.TryParse(go.name, out boss_Id))
            return;

        if (boss_Id < 0)
            return;

        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(boss_Id);
        if (vData == null)
            return;

        if (!IsFirst)
            GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone);
        IsFirst = false;

        // Deselects every unit first so exactly one unit shows the selected state after this call.
        ClearAllButton();
        // A selected unit shows its Select state whether or not the boss is dead; the die flag
        // only matters for the unselected look.
        SetButtonSelect(go.transform, true, BossData.IsBossDie(boss_Id));

        CurSelectId = boss_Id;

        InitRightPanel();

        CenterOnChild.CenterOn(go.transform);

        // Holds back the skill animation for two seconds after a selection so the new model can
        // settle before UpdateAnima plays it.
        AnimaTime = Time.time + 2f;
    }

    public void OnBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone); 
        InitBossInfoPanel();
    }

    public void OnCloseBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone); 
        // The close animation runs first and CloseBossInfoPanel deactivates the panel from its
        // callback.
        UIAnimationUtil.CommonCloseUI(BossInfoPanel, CloseBossInfoPanel);
    }

    void CloseBossInfoPanel()
    {
        BossInfoPanel.SetActive(false);
    }

    public void OnKillInfoPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone); 
        InitKillInfoPanel();
    }

    public void OnCloseKillInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone); 
        UIAnimationUtil.CommonCloseUI(KillInfoPanel, CloseKillInfoPanel);
    }

    void CloseKillInfoPanel()
    {
        KillInfoPanel.SetActive(false);
    }

    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Forward); 

        // Only the request is sent; nothing in this panel changes here.
        BossData.RequestGotoWorldBoss(CurSelectId);
    }

    /// <summary>
    /// The listener is on the UnSelect child, so go is replaced by its parent, whose name is the
    /// floor number.
    /// </summary>
    public void OnFloorBtnClick(GameObject go)
    {
        go = go.transform.parent.gameObject;

        int floorId = -1;
        if (!int.TryParse(go.name, out floorId))
            return;

        if (floorId < 0)
            return;

        ClearAllFloorBtn();
        SetFloorBtnSelect(go.transform, true);


        // Floor tabs and peace tabs share the floor number space but set different classes, so
        // peace tab 2 and floor tab 2 filter different rows.
        CurClassId = (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_FLOOR;
        CurFloorId = floorId;
        // The list is rebuilt before SelectMonster, which walks the new children to choose a unit.
        InitUnitList();
        SelectMonster();
    }

    public void OnPeaceBossBtnClick(GameObject go)
    {
        go = go.transform.parent.gameObject;

        int floorId = -1;
        if (!int.TryParse(go.name, out floorId))
            return;

        if (floorId < 0)
            return;

        ClearAllFloorBtn();
        SetFloorBtnSelect(go.transform, true);


        CurClassId = (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE;
        CurFloorId = floorId;
        InitUnitList();
        SelectMonster();
    }

    /// <summary>
    /// Toggles the attention flag by asking for the opposite of the current state.
    /// </summary>
    public void OnAttentionBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone);
        bool bAdd = !BossData.IsAttentioned(CurSelectId);

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask Protocol = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask();
        Protocol.BossId = CurSelectId;
        Protocol.Add = bAdd;
        // The unit badge and right panel are refreshed by UpdateWorldBossAttention when the
        // attention event arrives, not here.
        NetworkSystem.Instance.SendMessage(Protocol);
    }

    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)Games.GlobeDefine.GUISOUNDEFFECTID.ButtonClick_Commone); 

        // Title and body come from the client string dictionary by key.
        string title = StrDictionary.GetClientDictionaryString("#{11160}");
        string str = StrDictionary.GetClientDictionaryString("#{11162}");

        HelpTipsUI.OpenWaitBox(title, str, NGUIText.Alignment.Left);
    }

    void EnterAutoCombar(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }

    #endregion

    #region 界面显示刷新

    /// <summary>
    /// Rebuilds the list in place: children are reused by index, extra units are cloned from
    /// UnitPrefab, and leftovers are hidden.
    /// </summary>
    void InitUnitList()
    {
        // Countdown labels are registered again by ResetUnit for the units kept, so labels of
        // units from the previous floor stop updating.
        m_DicCountDown.Clear();

        int count = 0;
        Dictionary<int, Tab_WorldBoss>.Enumerator enumerator = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Class packs class and floor into one number; for example 603 matches only when
            // CurClassId is 6 and CurFloorId is 3.
            int value = enumerator.Current.Value.Class;
            if (value / 100 != CurClassId)
                continue;

            if (value % 100 != CurFloorId)
                continue;

            GameObject unit = null;
            if (count < UnitList.transform.childCount)
            {
                unit = UnitList.transform.GetChild(count).gameObject;
                unit.SetActive(true);
            }
            if (unit == null)
            {
                unit = GameObject.Instantiate(UnitPrefab) as GameObject;
                // Resetting the local transform keeps clones from inheriting the template's world
                // offset before the grid positions them.
                unit.transform.parent = UnitList.transform;
                unit.transform.localPosition = Vector3.zero;
                unit.transform.localRotation = Quaternion.identity;
                unit.transform.localScale = Vector3.one;
            }

            // The name holds the table id; every handler and lookup in this panel finds a unit's
            // boss through this name.
            unit.name = enumerator.Current.Key.ToString();
            ResetUnit(unit.transform, enumerator.Current.Value);

            count++;
        }
        enumerator.Dispose();

        for (int i = count; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            trans.gameObject.SetActive(false);
            // Spare units get a numeric name so int.Parse in ClearAllButton does not throw, and -1
            // is rejected by the negative-id checks.
            trans.name = "-1";
        }

        // Sorting through OnCustomCompare happens here, after every unit's name is set.
        UnitList.Reposition();
    }

    /// <summary>
    /// Refreshes one unit's visuals from its table row and the live boss data; a missing role row
    /// leaves the unit as it was after the click binding.
    /// </summary>
    void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        if (vData == null)
            return;

        UIEventListener.Get(trans.gameObject).onClick = OnBossUnitBtnClick;

        int nCharLevel = (int)GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        Tab_RoleBaseAttr roleData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (roleData == null)
            return;

        long respawnTime = BossData.GetBossRespawnTime(vData.Id);
        // A respawn time already in the past counts as alive; for example respawn 1000 with server
        // time 1200 gives alive.
        bool alive = respawnTime < ServerTimeHelper.CurServerTime;
        UILabel previewLabel = null;
        //选中状态
        SetButtonSelect(trans, false, !alive);

        //活着状态
        Transform transPreview = trans.Find("Alive");
        if (transPreview != null)
        {
            transPreview.gameObject.SetActive(alive);
            if (alive == true)
            {
                Transform transName = transPreview.Find("Name");
                if (transName != null)
                {
                    previewLabel = transName.GetComponent<UILabel>();
                    UIManager.SetLabel(previewLabel, roleData.Name + "Lv." + roleData.Level);
                }
            }
        }

        //死亡状态
        transPreview = trans.Find("Die");
        if (transPreview != null)
        {
            transPreview.gameObject.SetActive(alive == false);
            if (alive == false)
            {
                Transform transName = transPreview.Find("FName");
                if (transName != null)
                {
                    // Dead floor bosses show their name in FName and dead peace bosses in SName;
                    // the other label is hidden.
                    transName.gameObject.SetActive(CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_FLOOR);
                    if (CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_FLOOR)
                    {
                        previewLabel = transName.GetComponent<UILabel>();
                        UIManager.SetLabel(previewLabel, roleData.Name + "Lv." + roleData.Level);
                    }
                }
                transName = transPreview.Find("SName");
                if (transName != null)
                {
                    transName.gameObject.SetActive(CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE);
                    if (CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE)
                    {
                        previewLabel = transName.GetComponent<UILabel>();
                        UIManager.SetLabel(previewLabel, roleData.Name + "Lv." + roleData.Level);
                    }
                }
            }
        }

        transPreview = trans.Find("Attention");
        if (transPreview != null)
        {
            transPreview.gameObject.SetActive(BossData.IsAttentioned(vData.Id));
        }

        transPreview = trans.Find("Floor");
        if (transPreview != null)
        {
            Vector3 pos = transPreview.localPosition;
            // The floor label sits at y 0 for floor-class units and is raised to 15 for peace
            // units.
            pos.y = CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_FLOOR ? 0 : 15;
            transPreview.localPosition = pos;
            previewLabel = transPreview.GetComponent<UILabel>();
            UIManager.SetLabel(previewLabel, UITool.GetFloorName(CurFloorId));
        }

        //死亡的地界boss才显示倒计时时间
        transPreview = trans.Find("CountDown");
        if (transPreview != null)
        {
            // Only dead floor-class bosses show a countdown; dead peace bosses show a fixed
            // description instead.
            transPreview.gameObject.SetActive(alive == false && CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_FLOOR);
            if (alive == false && CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_FLOOR)
            {
                previewLabel = transPreview.GetComponent<UILabel>();
                if (previewLabel != null)
                {
                    UIManager.SetLabel(previewLabel, UITool.GetLeftTimeString(respawnTime));
                }

                // The id guard keeps the first label if the same boss is reset again before the
                // next InitUnitList clears the map.
                if (!m_DicCountDown.ContainsKey(vData.Id))
                {
                    m_DicCountDown.Add(vData.Id, previewLabel);
                }
            }
        }
        
        transPreview = trans.Find("Desc");
        if (transPreview != null)
        {
            transPreview.gameObject.SetActive(alive == false && CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE);
            if (alive == false && CurClassId == (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE)
            {
                previewLabel = transPreview.GetComponent<UILabel>();
                if (previewLabel != null)
                {
                    UIManager.SetLabel(previewLabel, StrDictionary.GetClientDictionaryString("#{11182}"));
                }
            }
        }
 
        transPreview = trans.Find("Icon");
        if (transPreview != null)
        {
            GrayUISprite previewSprite = transPreview.GetComponent<GrayUISprite>();
            UIManager.SetSprite(previewSprite, vData.Icon);

            // The icon is greyed while the boss is dead and restored once it is alive.
            if (alive == true)
            {
                previewSprite.ClearGray();
            }
            else
            {
                previewSprite.SetGray();
            }
        }

        transPreview = trans.Find("Danger");
        if (transPreview != null)
        {
            // Warns when the boss is more than 50 levels above the player; for example player 100
            // and boss 160 gives 100 < 110, so the badge shows.
            transPreview.gameObject.SetActive(nCharLevel < roleData.Level - 50);
        }

        transPreview = trans.Find("NoDrap");
        if (transPreview != null)
        {
            // Same rule as the drop panel's level tip: floors 1 to 3 when the player exceeds the
            // boss by more than 100 levels, such as player 250 and boss 140.
            transPreview.gameObject.SetActive(CurFloorId < 4 && nCharLevel - 100 > roleData.Level);
        }
    }

    /// <summary>
    /// Sets one unit's button look: selected shows Select, unselected and alive shows UnSelect,
    /// unselected and dead shows DieButton.
    /// </summary>
    void SetButtonSelect(Transform trans, bool bSelect, bool bDie)
    {
        UIButton unitBtn = trans.GetComponent<UIButton>();
        if (unitBtn != null)
        {
            // Turning off the selected unit's UIButton prevents re-selecting the unit that is
            // already selected.
            unitBtn.isEnabled = !bSelect;
        }

        Transform transButton = trans.Find("Button");
        if (transButton != null)
        {
            Transform transPreview = transButton.Find("Select");
            if (transPreview != null)
            {
                transPreview.gameObject.SetActive(bSelect);
            }

            transPreview = transButton.Find("UnSelect");
            if (transPreview != null)
            {
                transPreview.gameObject.SetActive(!bSelect && !bDie);
            }

            transPreview = transButton.Find("DieButton");
            if (transPreview != null)
            {
                transPreview.gameObject.SetActive(!bSelect & bDie);
            }
        }

        transButton = trans.Find("ButtonSelect");
        if (transButton != null)
        {
            transButton.gameObject.SetActive(bSelect);
        }
    }

    /// <summary>
    /// Event handler: refreshes only the unit whose name matches the boss id, then rebuilds the
    /// kill list if it is open, since the kill may have added a record.
    /// </summary>
    void UpdateWorldBossState(int nBossId)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int boss_Id = -1;
            if (!int.TryParse(trans.name, out boss_Id))
                continue;

            if (boss_Id != nBossId)
                continue;

            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(boss_Id);
            if (vData == null)
                continue;

            ResetUnit(trans, vData);
        }

        if (KillInfoPanel.activeSelf)
        {
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// Same as UpdateWorldBossState but matches every listed boss whose table row belongs to the
    /// given scene.
    /// </summary>
    void UpdateSceneWorldBossState(int SceneId)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int boss_Id = -1;
            if (!int.TryParse(trans.name, out boss_Id))
                continue;

            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(boss_Id);
            if (vData == null || vData.SceneID != SceneId)
                continue;            

            ResetUnit(trans, vData);
        }

        if (KillInfoPanel.activeSelf)
        {
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// Refreshes the unit's attention badge, the right panel when it shows this boss, and then
    /// shows an OK box when attention was added or a tip when it was removed.
    /// </summary>
    void UpdateWorldBossAttention(int nBossId, bool bAdd)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int boss_Id = -1;
            if (!int.TryParse(trans.name, out boss_Id))
                continue;

            if (boss_Id != nBossId)
                continue;

            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(boss_Id);
            if (vData == null)
                continue;

            ResetUnit(trans, vData);
        }

        if (nBossId == CurSelectId)
        {
            InitRightPanel();
        }

        //显示提示窗口
        if (bAdd)
        {
            MessageBoxLogic.OpenOKBox(StrDictionary.GetClientDictionaryString("#{11158}"), null, null, NGUIText.Alignment.Left);
        }
        else
        {
            MessageTipManager.ShowTips(11169);
        }
    }

    void OnRefreshWorldBoss()
    {
        InitUnitList();
    }

    /// <summary>
    /// Tabs use a Select/UnSelect pair; only UnSelect carries the listener, so a selected tab
    /// cannot be clicked again.
    /// </summary>
    void SetFloorBtnSelect(Transform trans, bool bSelect)
    {
        Transform transBtn = trans.Find("Select");
        if (transBtn != null)
        {
            transBtn.gameObject.SetActive(bSelect);
        }

        transBtn = trans.Find("UnSelect");
        if (transBtn != null)
        {
            transBtn.gameObject.SetActive(!bSelect);
        }
    }

    /// <summary>
    /// Floor and peace tabs are cleared together so only one tab in either group looks selected.
    /// </summary>
    void ClearAllFloorBtn()
    {
        for (int i = 0; i < FloorBtnList.childCount; i++)
        {
            SetFloorBtnSelect(FloorBtnList.GetChild(i), false);
        }

        for (int i = 0; i < PeaceBtnList.childCount; i++)
        {
            SetFloorBtnSelect(PeaceBtnList.GetChild(i), false);
        }
    }

    /// <summary>
    /// Rebuilds the right side for CurSelectId; an id missing from the table leaves the previous
    /// content in place.
    /// </summary>
    void InitRightPanel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
            return;

        // Type 1 rows use the simple monster panel; every other type gets the boss panel with
        // drops and model.
        if (vData.Type == 1)
        {
            InitMonsterPanel();
        }
        else
        {
            InitBossPanel();
        }

        //VIP Sprite
        Vector3 vPos = Vector3.zero;
        // Two-digit limits split into two sprites; for example 12 moves the container to x -54 and
        // shows 1 then 2, while 7 uses x -44 and one sprite.
        if (vData.VIPLimit > 9)
        {
            vPos.x = -54;
            VipSp2.gameObject.SetActive(true);
            UIManager.SetSprite(VipSp2, (vData.VIPLimit % 10).ToString());
        }
        else
        {
            vPos.x = -44;
            VipSp2.gameObject.SetActive(false);
        }

        UIManager.SetSprite(VipSp1, (vData.VIPLimit > 9 ? vData.VIPLimit / 10 : vData.VIPLimit % 10).ToString());
        VipSp.localPosition = vPos;


        //花钱还能进的描述
        string descFormat = StrDictionary.GetClientDictionaryString("#{11167}", vData.MoneyCost, vData.MoneyCost);
        // Hidden on floor 1 and shown on all other floors.
        VIPDesc.gameObject.SetActive(CurFloorId != 1);
        UIManager.SetLabel(VIPDesc, descFormat);
        
        //剩余挑战次数
        int nCanChallengeCount = 0;
        // The mission value packs two numbers: nCount / 100 is compared with the daily refresh
        // result, and nCount % 100 is a count.
        int nCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MDID_WORLD_BOSS_PER_MINUTE);
        int nTime = TimeCheckHelp.CheckRefreshTime(nCount / 100, ERefreshType.Daily);
        // If the stored value belongs to the current refresh period, any positive low part counts
        // as one challenge; for example 1234507 with a matching 12345 shows 1/1, otherwise 0/1.
        if (nCount / 100 == nTime)
        {
            nCanChallengeCount = (nCount % 100) > 0 ? 1 : 0;
        }

        BossTire.gameObject.SetActive(CurClassId != (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE);
        if (CurClassId != (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE)
        {
            // The count is shown out of 1, and a non-zero count gets the orange quality colour
            // inside the normal text colour.
            UIManager.SetLabel(BossTire, ChatTool.SetTextColor(ColorManager.UITextColor[(int)ColorDefine.TEXT_NORMAL],
            (nCanChallengeCount > 0 ? ChatTool.SetTextColor(ColorManager.ItemQualityColor[(int)Shark.EItemQuality.EIQ_Orange], nCanChallengeCount.ToString()) : nCanChallengeCount.ToString()) + "/1"));
        }
    }

    void InitMonsterPanel()
    {
        MonsterPanel.SetActive(true);
        BossPanel.SetActive(false);

        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
            return;

        Tab_RoleBaseAttr monsterData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (monsterData == null)
            return;

        FakeObjTexture.gameObject.SetActive(true);
        // The model is rebuilt only when the table asks for a different fake object, so
        // reselecting a boss with the same model keeps it running.
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != vData.FakeObjID)
        {
            FakeObj.initFakeObject(vData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EFOT_BASE, -1, -1, -1, -1, -1, -1, -1);
            // Dropping the cached animation makes UpdateAnima fetch it again from the new model.
            AnimaLogic = null;
        }

        //Boss简介
        UIManager.SetLabel(MonsterName, monsterData.Name + "LV." + monsterData.Level);
    }

    void InitBossPanel()
    {
        MonsterPanel.SetActive(false);
        BossPanel.SetActive(true);

        // Drops are filled before the model, and neither step depends on the other.
        InitDropPanel();
        InitModel();
    }

    void InitModel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
            return;

        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != vData.FakeObjID)
        {
            FakeObj.initFakeObject(vData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EFOT_BASE, -1, -1, -1, -1, -1, -1, -1);
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// Fills each drop slot under ItemList from the table's item id list by slot index, so that
    /// list needs at least as many entries as there are slots.
    /// </summary>
    void InitDropPanel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
            return;

        Tab_RoleBaseAttr baseData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (baseData == null)
            return;

        //Item
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform trans = ItemList.GetChild(i);
            // Each slot gets an item control on first use and keeps it after that.
            UIItemCtrl ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(trans.gameObject);
            ItemCtrl.SetParam(false);
            ItemCtrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[1]);
            ItemCtrl.SetDefaultButtonClick();

            Games.Item.CItem item = ItemCtrl.Item;
            {
                // The slot's existing item is reused and cleared, so only ItemId carries over from
                // the table.
                if (item == null) item = new Games.Item.CItem();
                item.CleanUp();
                item.ItemId = vData.ShowItemIDList[i];
                ItemCtrl.ChangeItem(item);
            }

            ItemCtrl.SetShowGetWay(false);
        }

        // Peace-class bosses have no attention toggle, so the whole attention control is hidden
        // for them.
        AttentionGo.SetActive(CurClassId != (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE);
        if (CurClassId != (int)Games.GlobeDefine.GameDefine_Result.WORLD_BOSS_CLASS_PEACE)
        {
            AttentionSprite.SetActive(BossData.IsAttentioned(CurSelectId));
        }

        //提示
        bool bShowTips = (CurFloorId < 4) && GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level - baseData.Level > 100;
        LevelTip.SetActive(bShowTips);
    }

    void InitBossInfoPanel()
    {
        // The fade-in starts before the data check, so the panel still opens when the row is
        // missing.
        UIAnimationUtil.AddPopUIAnimation(ePopAnimation.FadeIn, BossInfoPanel);

        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
            return;

        //Attrval
        UIManager.SetLabel(AttrValue[0], vData.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], vData.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], vData.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[3], vData.Hit.ToString());
        UIManager.SetLabel(AttrValue[4], vData.Dodge.ToString());
    }

    void InitKillInfoPanel()
    {
        UIAnimationUtil.AddPopUIAnimation(ePopAnimation.FadeIn, KillInfoPanel);

        // Records arrive oldest first and are shown newest first; a null list leaves the rows as
        // they were.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> killInfo = BossData.GetBossKillInfo(CurSelectId);
        if (killInfo == null)
        {
            return;
        }

        //Info
        if (killInfo.Count <= 0)
        {
            Notice.gameObject.SetActive(true);
            UIManager.SetLabel(Notice, StrDictionary.GetClientDictionaryString("#{11172}"));
        }
        else
        {
            Notice.gameObject.SetActive(false);
        }

        // Walks backward from the last record; with 3 records rows 0 to 2 show records 2, 1 and 0
        // and rows 3 and 4 are hidden, and with more than 5 only the newest 5 appear.
        int nInfoIndex = killInfo.Count - 1;
        for (int i = 0; i < KillList.Length; i++)
        {
            if (nInfoIndex < 0)
            {
                KillList[i].gameObject.SetActive(false);
            }
            else
            {
                KillList[i].gameObject.SetActive(true);
                UIManager.SetLabel(KillList[i], ChatTool.SetTextColor("[EADC96FF]", StrDictionary.GetClientDictionaryString("#{11157}", killInfo[nInfoIndex].KillerName)));
                Transform transTime = KillList[i].transform.Find("Time");
                if (transTime != null)
                {
                    UIManager.SetLabel(transTime.GetComponent<UILabel>(), UITool.GetWorldBossKillTime(killInfo[nInfoIndex].KillTime));
                }
                nInfoIndex--;
            }
        }
    }

    /// <summary>
    /// Resets every child to the unselected look, using each boss's dead state to choose between
    /// UnSelect and DieButton.
    /// </summary>
    void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            SetButtonSelect(trans, false, BossData.IsBossDie(int.Parse(trans.name)));
        }
    }

    //主要是更新到死亡时间要刷新一次
    Dictionary<int, UILabel> m_DicCountDown = null;
    /// <summary>
    /// Ticks each visible countdown; once the respawn time has passed, the unit is reset, which
    /// hides the label and stops further ticks.
    /// </summary>
    void UpdateCountDownTime()
    {
        Dictionary<int, UILabel>.Enumerator enumerator = m_DicCountDown.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.gameObject.activeSelf)
            {
                long respawnTime = BossData.GetBossRespawnTime(enumerator.Current.Key);
                if (respawnTime < ServerTimeHelper.CurServerTime)
                {                
                    Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(enumerator.Current.Key);
                    if (vData != null)
                    {
                        // The label's parent is the unit root, because ResetUnit found CountDown
                        // directly under it; the alive path adds nothing, so the map is not
                        // changed during enumeration.
                        ResetUnit(enumerator.Current.Value.transform.parent, vData);
                    }
                }
                else
                {
                    UIManager.SetLabel(enumerator.Current.Value, UITool.GetLeftTimeString(respawnTime));
                }
            }
        }
        enumerator.Dispose();
    }

    /// <summary>
    /// Picks the unit to select after a list rebuild and scrolls the view so that unit is in sight.
    /// </summary>
    void SelectMonster()
    {
        ScrollView.ResetPosition();

        GameObject first_live_boss = null;
        float height = 0;
        int nCharLevel = (int)GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        Transform trans = null;
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {            
            trans = UnitList.transform.GetChild(i);
            if (trans.gameObject.activeSelf)
            {
                int boss_Id = -1;
                if (!int.TryParse(trans.name, out boss_Id))
                    continue;

                Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(boss_Id);
                if (vData == null)
                    continue;

                Tab_RoleBaseAttr roleData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
                if (roleData == null)
                {
                    // A boss without a role row ends the whole search, so nothing is selected or
                    // scrolled on this call.
                    return;
                }

                // Walks children in order and keeps the last one whose level the player has
                // reached, stopping at the first higher one; for levels 50, 80 and 120 and a
                // player at 90, the 80 unit is chosen.
                if (roleData.Level > nCharLevel)
                {
                    break;
                }
                first_live_boss = trans.gameObject;
                height = trans.localPosition.y;
            }
        }

        if (UnitList.transform.childCount <= 0)
        {
            return;
        }

        // When every boss is above the player's level, the first child is selected and the view
        // stays at the top.
        if (first_live_boss == null)
        {
            height = 0;
            first_live_boss = UnitList.transform.GetChild(0).gameObject;
        }
        
        UIManager.SetScrollViewOffset(ScrollView, -height);
        ScrollView.RestrictWithinBounds(true);

        // Selecting through the click handler keeps selection, right panel and centring on a
        // single path.
        OnBossUnitBtnClick(first_live_boss);
    }


    /// <summary>
    /// Orders units by boss role level, lowest first; equal levels compare as 0, and any parse or
    /// lookup failure returns -1.
    /// </summary>
    int OnCustomCompare(Transform left, Transform right)
    {
        int nLeftBossId = -1;
        if (!int.TryParse(left.name, out nLeftBossId))
            return -1;

        int nRightBossId = -1;
        if (!int.TryParse(right.name, out nRightBossId))
            return -1;

        Tab_WorldBoss leftBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nLeftBossId);
        if (leftBoss == null)
            return -1;

        Tab_WorldBoss rightBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nRightBossId);
        if (rightBoss == null)
            return -1;

        Tab_RoleBaseAttr leftData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(leftBoss.Param);
        if (leftData == null)
            return -1;

        Tab_RoleBaseAttr rightData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(rightBoss.Param);
        if (rightData == null)
            return -1;

        if (leftData.Level < rightData.Level)
            return -1;

        if (leftData.Level == rightData.Level)
            return 0;

        return 1;
    }

    /// <summary>
    /// Re-selects the stored boss when the panel is shown again; ids of 0 or below, or ids not in
    /// the current list, leave the selection unchanged.
    /// </summary>
    void CenterOnSelect()
    {
        if (CurSelectId <= 0)
            return;

        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);

            int nBossId = -1;
            if (!int.TryParse(trans.name, out nBossId))
                continue;

            if (CurSelectId != nBossId)
                continue;

            OnBossUnitBtnClick(trans.gameObject);
            break;
        }
    }

    /// <summary>
    /// Time before which UpdateAnima does nothing; set 2 seconds ahead on selection and 8 seconds
    /// ahead after each play.
    /// </summary>
    float AnimaTime = 0f;
    AnimationLogic AnimaLogic = null;
    /// <summary>
    /// Replays the boss's first skill motion on the preview model, waiting for the model's
    /// animation logic to become available after a rebuild.
    /// </summary>
    void UpdateAnima()
    {
        if (AnimaTime >= Time.time)
            return;

        if (AnimaLogic == null && FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
        {
            AnimaLogic = FakeObj.ObjAnim.AnimLogic;
        }

        if (AnimaLogic != null)
        {
            Tab_WorldBoss worldBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if (worldBoss != null) 
            {
                Tab_RoleBaseAttr monsterData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(worldBoss.Param);
                if (monsterData != null) 
                {
                    // Only the first entry of the role's skill list is used, and its start motion
                    // is what plays.
                    Tab_SkillEx skillData = DataInstance<Tab_SkillEx>.Instance.GetDataById(monsterData.SkillIdList[0]);
                    if (skillData != null)
                        AnimaLogic.Play(skillData.SatrtMotionId);
                }
            }
            
            AnimaTime = Time.time + 8f;
        }
    }

    #endregion
}
