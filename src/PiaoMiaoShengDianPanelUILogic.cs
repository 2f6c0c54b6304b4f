/*
 * Lists world boss entries from the Tab_WorldBoss table that match the current page and floor,
 * shows details for the selected entry, and keeps both in step with boss-state events. Awake
 * resolves UI references, binds buttons, builds the list for page 7 floor 1 and subscribes to
 * events. It then calls OnEnable and Start by hand, and Start selects the first entry. Every
 * selection goes through OnBossUnitBtnClick, which stores CurSelectId, redraws the entry buttons,
 * rebuilds the right panel (model, monster or boss panel, remaining count) and centers the list.
 * Each list child is named after its table id, or "-1" when unused; the event handlers, the sort
 * and the centering parse that name back. Update throttles UpdateAnima to every 0.1 seconds, which
 * replays a skill motion on the displayed model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.Animation_Modle;
using Shark;

/// <summary>
/// 飘渺圣殿活动界面逻辑
/// </summary>
class PiaoMiaoShengDianPanelUILogic : ComponentBase
{
    #region Attribute
    /// <summary>
    /// 单位预设
    /// </summary>
    public GameObject UnitPrefab;
    /// <summary>
    /// 单位列表
    /// </summary>
    public UIGrid UnitList;
    /// <summary>
    /// 单位滚动列表
    /// </summary>
    public UIScrollView ScrollView;
    /// <summary>
    /// 单位列表定位UI
    /// </summary>
    public UICenterOnChild CenterOnChild;
    /// <summary>
    /// 楼层按钮列表
    /// </summary>
    private Transform FloorBtnList;
    /// <summary>
    /// 疲劳数值
    /// </summary>
    public UILabel TireLabel;
    /// <summary>
    /// 次数
    /// </summary>
    public UILabel CountLabel;
    /// <summary>
    /// BOSS信息Panel
    /// </summary>
    public GameObject BossPanel;
    /// <summary>
    /// 掉落Pannel
    /// </summary>
    public GameObject DropPanel;
    /// <summary>
    /// 掉落道具列表
    /// </summary>
    public Transform ItemList;
    /// <summary>
    /// 怪物信息Panel
    /// </summary>
    public GameObject MonsterPanel;
    /// <summary>
    /// 怪物名称
    /// </summary>
    public UILabel MonsterName;
    /// <summary>
    /// 怪物简介
    /// </summary>
    public UILabel MonsterDesc;
    /// <summary>
    /// 怪物Count说明
    /// </summary>
    public UILabel MonsterCountDesc;
    /// <summary>
    /// 怪物Count
    /// </summary>
    public UILabel MonsterCount;
    /// <summary>
    /// BOSS属性信息Panel
    /// </summary>
    public GameObject BossInfoPanel;
    /// <summary>
    /// 假对象Texture
    /// </summary>
    public UITexture FakeObjTexture;
    /// <summary>
    /// 属性栏
    /// </summary>
    public UILabel[] AttrValue;
    /// <summary>
    /// BOSSCount说明
    /// </summary>
    public UILabel BossCountDesc;
    /// <summary>
    /// BOSSCount
    /// </summary>
    public UILabel BossCount;
    /// <summary>
    /// 击杀记录Panel
    /// </summary>
    public GameObject KillInfoPanel;
    /// <summary>
    /// 击杀记录Label
    /// </summary>
    public UILabel[] KillList;
    /// <summary>
    /// 暂无数据提示
    /// </summary>
    public UILabel Notice;
    /// <summary>
    /// 小Icon
    /// </summary>
    public GameObject m_GoldItem;
    /// <summary>
    /// 小Icon的父对象
    /// </summary>
    public GameObject m_ParentForGoldItem;
    #endregion

    #region Fields
    /// <summary>
    /// Together these pick the table rows whose Class equals CurClassId * 100 + CurFloorId; page 7
    /// floor 1 matches Class 701. Both stay -1 until Awake sets them.
    /// </summary>
    private int CurClassId = -1;
    private int CurFloorId = -1;
    /// <summary>
    /// Table id of the selected entry, with -1 meaning none. Each helper that looks it up returns
    /// early, or skips its work, when no row is found.
    /// </summary>
    private int CurSelectId = -1;
    /// <summary>
    /// Model shown in the panel through the FakeObjRoot camera's texture. It is created in Awake,
    /// and InitModel creates it again if it is null.
    /// </summary>
    private FakeObject FakeObj;
    /// <summary>
    /// Read fresh from the player data pool on every access rather than cached, so it always
    /// reflects the pool's current object.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }
    /// <summary>
    /// Keeps the click sound from playing for the first selection, which Start makes automatically;
    /// every later selection plays it.
    /// </summary>
    private bool IsFirst = true;
    /// <summary>
    /// Next Time.time at which Update runs FixedUpdate. Starting at -1 lets the very first Update
    /// run it.
    /// </summary>
    private float m_FixedTime = -1f;
    /// <summary>
    /// UpdateAnima does nothing until Time.time passes this. A selection sets it 2 seconds ahead,
    /// and each played motion sets it 8 seconds ahead.
    /// </summary>
    float AnimaTime = 0f;
    /// <summary>
    /// Cached animation logic of the current model. InitModel resets it to null when the model
    /// changes, so UpdateAnima fetches it again from the new fake object.
    /// </summary>
    AnimationLogic AnimaLogic = null;

    #endregion

    #region WorldBoss

    #region 初始化函数
    /// <summary>
    /// 初始化
    /// </summary>
    public override void Awake()
    {
        // InitAttribute must come first: InitButton uses FloorBtnList, and the next line uses
        // FakeObjTexture, both of which InitAttribute assigns.
        InitAttribute();
        InitButton();
        FakeObj = new FakeObject();
        // The fake object camera renders into a target texture; showing that texture in the
        // UITexture puts the model inside this panel.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        /*选择 当前页*/
        CurClassId = 7;
        // The list starts on page 7 floor 1, which matches rows with Class 701.
        CurFloorId = 1;

        /*选择 boss条目设定*/
        CurSelectId = -1;
        // The custom comparer must be set before InitUnitList calls Reposition, or the first
        // layout would not use OnCustomCompare.
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        // CurSelectId is still -1 here, so the list is built with no entry marked as selected.
        InitUnitList();

        /*定位*/
        CenterOnChild.Recenter();

        /*订阅事件*/
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_UpdateCiShaState, UpdateWorldBossState);
        // The handlers are removed in Dispose with the same delegates.
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_UpdateSceneCiShaState, UpdateSceneWorldBossState);

        // With CurSelectId still -1, OnEnable skips centering and draws the right panel with no
        // row. Start then selects child 0, which sets the real selection.
        OnEnable();
        Start();
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public override void Dispose()
    {
        /*UnSubscribe事件*/
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_UpdateCiShaState, UpdateWorldBossState);
        // Unregisters the exact delegates that Awake registered, so events stop reaching this
        // panel.
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_UpdateSceneCiShaState, UpdateSceneWorldBossState);

        // Both hide calls run: OnDisable passes false to HideFakeObj and OnDestroy passes true.
        OnDisable();
        OnDestroy();

        // Releases the references that InitAttribute resolved. Any member that still uses them
        // must not run after Dispose.
        ScrollView = null;
        UnitList = null;
        CenterOnChild = null;
        FloorBtnList = null;
        UnitPrefab = null;
        TireLabel = null;
        CountLabel = null;
        BossPanel = null;
        DropPanel = null;
        ItemList = null;
        Notice = null;
        MonsterPanel = null;
        MonsterName = null;
        MonsterDesc = null;
        MonsterCount = null;
        MonsterCountDesc = null;
        BossPanel = null;
        DropPanel = null;
        ItemList = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        BossCountDesc = null;
        BossCount = null;
        KillInfoPanel = null;
        KillList = null;
        Notice = null;

        m_GoldItem = null;
        m_ParentForGoldItem = null;

        /*解绑按钮*/
        AttributeList _rootAttr = rootObj.GetComponent<AttributeList>();
        // Clears the same button indices 1 to 6 that InitButton bound; rootObj is read again here
        // because it is not among the nulled fields.
        _rootAttr.m_lstUIButton[1].onClick.Clear();
        _rootAttr.m_lstUIButton[2].onClick.Clear();
        _rootAttr.m_lstUIButton[3].onClick.Clear();
        _rootAttr.m_lstUIButton[4].onClick.Clear();
        _rootAttr.m_lstUIButton[5].onClick.Clear();
        _rootAttr.m_lstUIButton[6].onClick.Clear();
    }

    /// <summary>
    /// 初始化AttrList
    /// </summary>
    private void InitAttribute()
    {
        // Every lookup goes by hierarchy path. Transform.Find returns null for a renamed node, and
        // the GetComponent call after it then throws.
        ScrollView = (UIScrollView)rootTransform.Find("LeftList/Scroll View").GetComponent<UIScrollView>();
        UnitList = (UIGrid)ScrollView.transform.Find("List").GetComponent<UIGrid>();
        CenterOnChild = (UICenterOnChild)UnitList.transform.GetComponent<UICenterOnChild>();
        UnitPrefab = (GameObject)UnitList.transform.Find("UnitPrefab").gameObject;
        FloorBtnList = (Transform)rootTransform.Find("FloorList");
        TireLabel = (UILabel)rootTransform.Find("Tire").GetComponent<UILabel>();
        CountLabel = (UILabel)rootTransform.Find("CountDesc").GetComponent<UILabel>();
        BossPanel = (GameObject)rootTransform.Find("BossPanel").gameObject;
        DropPanel = (GameObject)rootTransform.Find("BossPanel/DropPanel").gameObject;
        ItemList = (Transform)rootTransform.Find("BossPanel/DropPanel/Scroll View/DropList");
        Notice = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/Notice").GetComponent<UILabel>();
        MonsterPanel = (GameObject)rootTransform.Find("MonsterPanel").gameObject;
        MonsterName = (UILabel)rootTransform.Find("MonsterPanel/Name").GetComponent<UILabel>();
        MonsterDesc = (UILabel)rootTransform.Find("MonsterPanel/Desc").GetComponent<UILabel>();
        MonsterCount = (UILabel)rootTransform.Find("MonsterPanel/Count").GetComponent<UILabel>();
        MonsterCountDesc = (UILabel)rootTransform.Find("MonsterPanel/Count/CountLabel").GetComponent<UILabel>();
        BossPanel = (GameObject)rootTransform.Find("BossPanel").gameObject;
        DropPanel = (GameObject)rootTransform.Find("BossPanel/DropPanel").gameObject;
        ItemList = (Transform)rootTransform.Find("BossPanel/DropPanel/Scroll View/DropList");
        BossInfoPanel = (GameObject)rootTransform.Find("BossInfoPanel").gameObject;
        // The model texture, the gold item template and, in InitDropPanel, the quality effect come
        // from the root's AttributeList lists rather than from paths.
        FakeObjTexture = (UITexture)rootObj.GetComponent<AttributeList>().m_lstTexture[0];
        // Attr0 to Attr4 receive the five values written by InitBossInfoPanel, in the same order.
        AttrValue = new UILabel[5];
        AttrValue[0] = (UILabel)rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = (UILabel)rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = (UILabel)rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = (UILabel)rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = (UILabel)rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr4/Value").GetComponent<UILabel>();
        BossCountDesc = (UILabel)rootTransform.Find("BossPanel/Count/CountLabel").GetComponent<UILabel>();
        BossCount = (UILabel)rootTransform.Find("BossPanel/Count").GetComponent<UILabel>();
        KillInfoPanel = (GameObject)rootTransform.Find("KillInfoPanel").gameObject;
        // Five label slots, so InitKillInfoPanel can show at most five kill records.
        KillList = new UILabel[5];
        KillList[0] = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc1").GetComponent<UILabel>();
        KillList[1] = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc2").GetComponent<UILabel>();
        KillList[2] = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc3").GetComponent<UILabel>();
        KillList[3] = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc4").GetComponent<UILabel>();
        KillList[4] = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc5").GetComponent<UILabel>();
        Notice = (UILabel)rootTransform.Find("KillInfoPanel/Anchor/Bg/Notice").GetComponent<UILabel>();

        // A template that Start clones under GoldItemParent.
        m_GoldItem = rootObj.GetComponent<AttributeList>().m_lstGameObj[0];
        m_ParentForGoldItem = (GameObject)rootTransform.Find("GoldItemParent").gameObject;
    }

    /// <summary>
    /// 初始化按钮绑定
    /// </summary>
    private void InitButton()
    {
        /*UIAttrList绑定*/
        AttributeList _rootAttr = rootObj.GetComponent<AttributeList>();
        // The button indices map to their handlers here; Dispose clears the same indices.
        EventDelegate.Add(_rootAttr.m_lstUIButton[1].onClick, OnBossInfoBtnClick);
        EventDelegate.Add(_rootAttr.m_lstUIButton[2].onClick, OnCloseBossInfoBtnClick);
        EventDelegate.Add(_rootAttr.m_lstUIButton[3].onClick, OnKillInfoPanelBtnClick);
        EventDelegate.Add(_rootAttr.m_lstUIButton[4].onClick, OnCloseKillInfoBtnClick);
        EventDelegate.Add(_rootAttr.m_lstUIButton[5].onClick, OnGotoBtnClick);
        EventDelegate.Add(_rootAttr.m_lstUIButton[6].onClick, OnHelpBtnClick);

        /*楼层按钮绑定*/
        UIEventListener.Get(FloorBtnList.Find("1/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("2/UnSelect").gameObject).onClick = OnFloorBtnClick;
    }

    /// <summary>
    /// 默认选中第一个，并添加货币栏
    /// </summary>
    private void Start()
    {
        /*默认选中第一个*/
        SelectMonster();
        // Clones the gold item template under its parent. The UIMoneyOpt found in that subtree is
        // then set up for the silver ticket currency.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem, true);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.TICKET_SLIVER);
    }
    #endregion

    /// <summary>
    /// 假怪物展示开启
    /// </summary>
    public void OnEnable()
    {
        // FakeObj is null only before Awake creates it, so this guards any earlier call.
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
        // CenterOnSelect clicks the stored selection again, and that click also calls
        // InitRightPanel. With a selection present, the right panel is therefore built twice here.
        CenterOnSelect();
        InitRightPanel();
        UIManager.AddCacheUIInfo(6);
    }

    /// <summary>
    /// 帧更新
    /// </summary>
    public override void Update()
    {
        // Throttles FixedUpdate to about 10 times a second. If Time.time is 5.03 and m_FixedTime
        // is 5.0, it runs and sets 5.13; frames before then skip it.
        if (Time.time > m_FixedTime)
        {
            FixedUpdate();
            m_FixedTime = Time.time + 0.1f;
        }

        if (FakeObj != null)
        {
            // The model is updated every frame, outside the throttle.
            FakeObj.Update();
        }
    }

    /// <summary>
    /// 定时器
    /// </summary>
    public void FixedUpdate()
    {
        UpdateAnima();
    }

    /// <summary>
    /// 假怪物展示关闭
    /// </summary>
    public void OnDisable()
    {
        if (FakeObj != null)
        {
            // Hides the model while the panel is inactive; OnEnable shows it again.
            FakeObj.HideFakeObj(false);
        }
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    private void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }
    #endregion

    #region 回调函数
    /// <summary>
    /// BOSS条目按钮点击事件
    /// </summary>
    /// <param name="go"></param>
    public void OnBossUnitBtnClick(GameObject go)
    {
        // An entry's name holds its table id. Unused entries are named "-1", which parses and is
        // then rejected by the check below.
        int bossId = -1;
        if (false == int.TryParse(go.name, out bossId))
        {
            return;
        }
        if (bossId < 0)
        {
            return;
        }

        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(bossId);
        if (vData == null)
        {
            return;
        }

        // The first selection, made by Start, is silent.
        if (false == IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        }
        IsFirst = false;

        ClearAllButton();
        CurSelectId = bossId;
        // Entries of Type 1 or 2 count as alive whatever BossData reports; other types ask
        // IsBossDie. ResetUnit decides the same state from respawn time instead.
        bool alive = (false == BossData.IsBossDie(CurSelectId)) || (vData.Type == 1) || (vData.Type == 2);
        // All entries are reset first, then this one is marked selected. Selecting disables its
        // UIButton, so the selected entry can't be clicked again.
        SetButtonSelect(go.transform, true, (false == alive));
        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);


        // Delays UpdateAnima by 2 seconds after each selection.
        AnimaTime = Time.time + 2f;
    }

    /// <summary>
    /// 楼层按钮点击响应事件
    /// </summary>
    /// <param name="go"></param>
    public void OnFloorBtnClick(GameObject go)
    {
        // The listener is on the UnSelect child; its parent carries the floor number as its name.
        go = go.transform.parent.gameObject;
        int floorfId = -1;
        if (false == int.TryParse(go.name, out floorfId))
        {
            return;
        }
        if (floorfId < 0)
        {
            return;
        }

        // Clears every floor button, highlights the clicked one, rebuilds the list for the new
        // floor, and then selects the list's first child.
        ClearAllFloorBtn();
        SetFloorBtnSelect(go.transform, true);
        CurFloorId = floorfId;
        InitUnitList();

        /*默认选中第一个*/
        SelectMonster();
    }

    /// <summary>
    /// BOSS信息打开按钮点击
    /// </summary>
    public void OnBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        InitBossInfoPanel();
    }

    /// <summary>
    /// BOSS信息关闭按钮点击
    /// </summary>
    public void OnCloseBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Passes the panel and a callback that deactivates it to CommonCloseUI.
        UIAnimationUtil.CommonCloseUI(BossInfoPanel, CloseBossInfoPanel);
    }

    private void CloseBossInfoPanel()
    {
        this.BossInfoPanel.SetActive(false);
    }

    /// <summary>
    /// BOSS击杀记录打开按钮点击
    /// </summary>
    public void OnKillInfoPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        InitKillInfoPanel();
    }

    /// <summary>
    /// BOSS击杀记录关闭按钮点击
    /// </summary>
    public void OnCloseKillInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UIAnimationUtil.CommonCloseUI(KillInfoPanel, CloseKillInfoPanel);
    }

    private void CloseKillInfoPanel()
    {
        this.KillInfoPanel.SetActive(false);
    }

    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        // Sends the current CurSelectId, which is -1 if nothing has been selected.
        BossData.RequestGotoWorldBoss(CurSelectId);
    }

    /// <summary>
    /// 活动帮助提示点击
    /// </summary>
    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Title and body come from the client string dictionary by key.
        string title = StrDictionary.GetClientDictionaryString("#{46210}");
        string desc = StrDictionary.GetClientDictionaryString("#{46209}");
        HelpTipsUI.OpenWaitBox(title, desc, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 进入自动战斗
    /// </summary>
    /// <param name="param"></param>
    private void EnterAutoCombar(params object[] param)
    {
        // The params arguments are ignored.
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }
    #endregion

    #region 界面更新
    /// <summary>
    /// 界面更新
    /// </summary>
    private void InitUnitList()
    {
        /*遍历BOSS表，筛选当前页和楼层*/
        int nCount = 0;
        // Walks the whole table in dictionary order; the order on screen comes later from
        // Reposition with OnCustomCompare.
        Dictionary<int, Tab_WorldBoss>.Enumerator Ite = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (Ite.MoveNext())
        {
            int nClass = Ite.Current.Value.Class;
            // Class packs page and floor: Class 702 gives 702 / 100 = 7 for the page and 702 % 100
            // = 2 for the floor.
            if ((nClass / 100 == CurClassId) && (nClass % 100 == CurFloorId))
            {
                GameObject tempBackupGameObj = null;
                // Existing children are reused by index before new ones are made. UnitPrefab is
                // itself a child of the list, so it serves as the first entry.
                if (nCount < UnitList.transform.childCount)
                {
                    tempBackupGameObj = UnitList.transform.GetChild(nCount).gameObject;
                    tempBackupGameObj.SetActive(true);
                }

                if (tempBackupGameObj == null)
                {
                    // New entries are parented to the list with an identity local transform.
                    tempBackupGameObj = GameObject.Instantiate(UnitPrefab) as GameObject;
                    tempBackupGameObj.transform.parent = UnitList.transform;
                    tempBackupGameObj.transform.localPosition = Vector3.zero;
                    tempBackupGameObj.transform.localRotation = Quaternion.identity;
                    tempBackupGameObj.transform.localScale = Vector3.one;
                }

                // The table id becomes the name, which the click handler, event handlers, sort and
                // centering all parse.
                tempBackupGameObj.name = Ite.Current.Key.ToString();
                ResetUnit(tempBackupGameObj.transform, Ite.Current.Value);
                nCount++;
            }
        }
        // Disposes the struct enumerator that the while loop used.
        Ite.Dispose();

        // Hides children beyond the match count and renames them "-1". With 6 children and 4
        // matches, children 4 and 5 are hidden.
        for (int i = nCount; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            trans.gameObject.SetActive(false);
            trans.name = "-1";
        }

        UnitList.Reposition();
    }

    /// <summary>
    /// 重设BOSS条目
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="vData"></param>
    private void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        // With no row, the entry keeps whatever it showed before.
        if (vData == null)
        {
            return;
        }
        /*点击事件*/
        UIEventListener.Get(trans.gameObject).onClick = OnBossUnitBtnClick;

        /*Boss活着的状态*/
        Tab_RoleBaseAttr _RoleData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        int role_level = (int)GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        string name = null;
        Tab_FakeObject _FakeObject = null;


        // RefreshType 1 or 2 takes its name from the fake object's character model. Other rows use
        // the role name, and Type 0 appends the level, for example "Name" + "Lv." + "45".
        if (1 == vData.RefreshType || 2 == vData.RefreshType)
        {
            _FakeObject = DataInstance<Tab_FakeObject>.Instance.GetDataById(vData.FakeObjID);

            if (_FakeObject != null)
            {
                Tab_CharModel _CharModelData = DataInstance<Tab_CharModel>.Instance.GetDataById(_FakeObject.CharModelId);
                if (_CharModelData != null)
                {
                    name = _CharModelData.Name;
                }
            }
        }
        else
        {
            if (_RoleData != null)
            {
                name = _RoleData.Name;
                if (0 == vData.Type)
                {
                    name = _RoleData.Name + "Lv." + _RoleData.Level;
                }
            }
        }


        long SceneBossRefreshTime = BossData.GetBossRespawnTime(vData.Id);

        // Types 1, 2 and 3 are always alive. Other types are alive once the respawn time is
        // earlier than server time, so respawn 1000 with server time 1200 is alive.
        bool alive = (1 == vData.Type) || (2 == vData.Type) || (3 == vData.Type) || (SceneBossRefreshTime < ServerTimeHelper.CurServerTime);
        // Resets the entry to unselected while applying the alive or dead look.
        SetButtonSelect(trans, false, (false == alive));

        // Alive and Die are toggled opposite each other, and the name is written only into the one
        // that is visible.
        Transform specialTrans = trans.Find("Alive");
        if (specialTrans != null)
        {
            specialTrans.gameObject.SetActive(alive);
            if (alive)
            {
                Transform t = specialTrans.Find("Name");
                if (t != null)
                {
                    UIManager.SetLabel(t.GetComponent<UILabel>(), name);
                }
            }
        }

        specialTrans = trans.Find("Die");
        if (specialTrans != null)
        {
            specialTrans.gameObject.SetActive(!alive);
            if (!alive)
            {
                Transform t = specialTrans.Find("Name");
                if (t != null)
                {
                    UIManager.SetLabel(t.GetComponent<UILabel>(), name);
                }
            }
        }

        specialTrans = trans.Find("Desc");
        if (specialTrans != null)
        {
            // The Desc child appears only for dead entries of Type 0.
            specialTrans.gameObject.SetActive((false == alive) && (0 == vData.Type));
        }

        /*Boss头像*/
        specialTrans = trans.Find("Icon");
        if (specialTrans != null)
        {
            GrayUISprite tempSprite = specialTrans.GetComponent<GrayUISprite>();

            // The icon is drawn gray when the entry is dead and in color when it is alive.
            UIManager.SetSprite(tempSprite, vData.Icon);

            if (alive)
            {
                tempSprite.ClearGray();
            }
            else
            {
                tempSprite.SetGray();
            }
        }

        /*场景传送点*/
        int nScenePoint = 0;
        // Type 2 takes its scene point from the group point's fourth parameter (ParamList[3]);
        // other types take it from the role row. The label is shown only for values above 0.
        if (2 == vData.Type)
        {
            Tab_GroupPoint _GroupBoss = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vData.Param);
            if (_GroupBoss != null)
            {
                nScenePoint = _GroupBoss.ParamList[3];
            }
        }
        else
        {
            if (_RoleData != null)
            {
                nScenePoint = _RoleData.ScenePoint;
            }
        }
        specialTrans = trans.Find("ScenePoint");
        if (specialTrans != null)
        {
            specialTrans.gameObject.SetActive(nScenePoint > 0);
            if (nScenePoint > 0)
            {
                UIManager.SetLabel(specialTrans.GetComponent<UILabel>(), nScenePoint.ToString());
            }
        }

        /*危险提示*/
        specialTrans = trans.Find("Danger");
        if (specialTrans != null)
        {
            // Marks Type 0 entries whose role level is more than 50 above the player. With role
            // level 120, a level 69 player sees it (69 < 70) and a level 70 player does not.
            specialTrans.gameObject.SetActive(vData.Type == 0 && (_RoleData != null) && (role_level < _RoleData.Level - 50));
        }
    }

    /// <summary>
    /// 设置按钮信息
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="bSelect"></param>
    /// <param name="bDie"></param>
    private void SetButtonSelect(Transform trans, bool bSelect, bool bDie)
    {
        /*UIButton部分*/
        UIButton _Button = trans.GetComponent<UIButton>();
        // A selected entry's button is disabled, which stops repeat clicks on it.
        if (_Button != null)
        {
            _Button.isEnabled = !bSelect;
        }

        /*Button_Select*/
        Transform _SpecialButtonTrans = trans.Find("Button");
        if (_SpecialButtonTrans != null)
        {
            Transform _SpecialTrans = _SpecialButtonTrans.Find("Select");
            if (_SpecialTrans != null)
            {
                _SpecialTrans.gameObject.SetActive(bSelect);
            }

            /*Button_UnSelect*/
            _SpecialTrans = _SpecialButtonTrans.Find("UnSelect");
            if (_SpecialTrans != null)
            {
                // Of Select, UnSelect and DieButton, one is visible: Select when selected,
                // UnSelect when unselected and alive, DieButton when unselected and dead.
                _SpecialTrans.gameObject.SetActive((false == bSelect) && (false == bDie));
            }

            /*Button_DieButton*/
            _SpecialTrans = _SpecialButtonTrans.Find("DieButton");
            if (_SpecialTrans != null)
            {
                // On two bools, & gives the same result as &&.
                _SpecialTrans.gameObject.SetActive(false == bSelect & bDie);
            }
        }

        /*ButtonSelect*/
        _SpecialButtonTrans = trans.Find("ButtonSelect");
        if (_SpecialButtonTrans != null)
        {
            _SpecialButtonTrans.gameObject.SetActive(bSelect);
        }
    }

    /// <summary>
    /// 当前BOSS信息
    /// </summary>
    private void InitRightPanel()
    {
        /*添加假对象*/
        InitModel();

        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        // Rows of Type 1 or 2 get the monster panel. Every other case, including no row at all,
        // gets the world boss panel.
        if ((vData != null) && ((vData.Type == 2) || (vData.Type == 1)))
        {
            InitMonsterPanel();
        }
        else
        {
            InitWorldBossPanel();
        }

        /*可参加次数*/
        InitCountlabel();
    }

    /// <summary>
    /// 怪物信息界面
    /// </summary>
    private void InitMonsterPanel()
    {
        // Both panels are toggled before the row check, so with no row the monster panel stays
        // visible with its old text.
        MonsterPanel.SetActive(true);
        BossPanel.SetActive(false);
        Tab_WorldBoss _WorldBossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (_WorldBossData == null)
        {
            return;
        }

        /*姓名，显示的是怪物姓名*/
        string name = null;
        Tab_FakeObject _FakeObject = DataInstance<Tab_FakeObject>.Instance.GetDataById(_WorldBossData.FakeObjID);
        if (_FakeObject != null)
        {
            Tab_CharModel _CharModelData = DataInstance<Tab_CharModel>.Instance.GetDataById(_FakeObject.CharModelId);
            if (_CharModelData != null)
            {
                name = _CharModelData.Name;
            }
        }
        UIManager.SetLabel(MonsterName, name);

        /*种类说明*/
        string desc_key = (1 == _WorldBossData.Type) ? "#{46202}" : "#{46201}";
        UIManager.SetLabel(MonsterDesc, StrDictionary.GetClientDictionaryString(desc_key));

        /*Count说明*/
        string count_desc_key = (1 == _WorldBossData.Type) ? "#{46204}" : "#{46203}";
        UIManager.SetLabel(MonsterCountDesc, StrDictionary.GetClientDictionaryString(count_desc_key));

        /*Count*/
        int count = BossData.GetWorldBossData(CurSelectId);
        UIManager.SetLabel(MonsterCount, count.ToString());
        // A count above 0 uses quality color 2; 0 or less uses quality color 5.
        UIManager.SetLabelColor(MonsterCount, (count > 0) ? ColorManager.ItemQualityColor[2] : ColorManager.ItemQualityColor[5]);

        // The tire label is hidden here; InitTirelabel shows it again when the world boss panel is
        // used.
        TireLabel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 楼层按钮信息
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="bSelect"></param>
    private void SetFloorBtnSelect(Transform trans, bool bSelect)
    {
        /*Select*/
        Transform _SpecialButtonTrans = trans.Find("Select");
        if (_SpecialButtonTrans != null)
        {
            // Select and UnSelect are toggled opposite each other.
            _SpecialButtonTrans.gameObject.SetActive(bSelect);
        }

        /*UnSelect*/
        _SpecialButtonTrans = trans.Find("UnSelect");
        if (_SpecialButtonTrans != null)
        {
            _SpecialButtonTrans.gameObject.SetActive(!bSelect);
        }
    }

    private void ClearAllFloorBtn()
    {
        // Resets every child of FloorList to unselected before the caller marks one.
        for (int i = 0; i < FloorBtnList.childCount; i++)
        {
            Transform trans = FloorBtnList.GetChild(i);
            SetFloorBtnSelect(trans, false);
        }
    }

    /// <summary>
    /// 普通的，搜索生死榜的BOSS信息界面
    /// </summary>
    private void InitWorldBossPanel()
    {
        MonsterPanel.SetActive(false);
        // The world boss panel fills the drop list and then the tire label.
        BossPanel.SetActive(true);
        /*掉落*/
        InitDropPanel();
        /*疲劳值*/
        InitTirelabel();
    }

    /// <summary>
    /// 参加次数
    /// </summary>
    private void InitCountlabel()
    {
        // The label shows total minus used, so a total of 3 with 1 used shows 2.
        int nUsedCount = BossData.GetCount(EMissionDataId.em_data_piaomiaoshengdian);
        int nTotalCount = BossData.GetPiaoMiaoShengDianCount();
        UIManager.SetLabel(CountLabel, StrDictionary.GetClientDictionaryString("#{46008}", (nTotalCount - nUsedCount)));
    }

    /// <summary>
    /// 疲劳值
    /// </summary>
    private void InitTirelabel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData != null)
        {
            TireLabel.gameObject.SetActive(true);
            int need_tired = 0;
            // Returns the current value and writes the required value to need_tired.
            int cur_tired = BossData.GetWorldBossTireCount(vData.Tired, out need_tired);

            string tired_str = null;
            // The current value is colored only when it reaches the requirement. With current 5
            // and required 3, a colored "5" is followed by "/3", and the whole text is then
            // wrapped in UITextColor[1].
            if (cur_tired >= need_tired)
            {
                tired_str = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], cur_tired.ToString());
            }
            else
            {
                tired_str = cur_tired.ToString();
            }

            UIManager.SetLabel(TireLabel, ChatTool.SetTextColor(ColorManager.UITextColor[1], tired_str + "/" + need_tired));

        }
    }

    /// <summary>
    /// 怪物模型
    /// </summary>
    private void InitModel()
    {
        /*添加假对象*/
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
        {
            return;
        }

        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }

        // Reloads only when the model id differs. Reselecting the same entry, or one with the same
        // FakeObjID, keeps the current model and its cached animation logic.
        if ((FakeObj.FakeObjectById == null) || (FakeObj.FakeObjectById.Id != vData.FakeObjID))
        {
            FakeObj.initFakeObject(vData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.FAKEOBJ_TYPE0, -1, -1, -1, -1, -1, -1,-1, EFakeObjActivityAvatarType.EFakeObjActivityAvatarType_ActiveWorldBoss);
            // Forces UpdateAnima to fetch the new model's animation logic.
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// 掉落道具信息
    /// </summary>
    private void InitDropPanel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
        {
            return;
        }

        /*添加掉落*/
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform trans = ItemList.GetChild(i);
            UIItemCtrl itemctrl = CheckAndAddComp<UIItemCtrl>(trans.gameObject);
            itemctrl.SetParam(false, false, false, false);
            itemctrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[1]);
            itemctrl.SetDefaultButtonClick();

            // Reuses the slot's existing item after CleanUp, and creates one only when the slot
            // has none.
            CItem tempItem = itemctrl.Item;
            if (tempItem == null)
            {
                tempItem = new CItem();
            }
            tempItem.CleanUp();
            tempItem.ItemId = vData.ShowItemIDList[i];
            itemctrl.ChangeItem(tempItem);
            itemctrl.SetShowGetWay(false);
        }

        /*Count*/
        BossCount.gameObject.SetActive(vData.Type == 3);

        if (vData.Type == 3)
        {
            int count = BossData.GetWorldBossData(CurSelectId);
            UIManager.SetLabel(BossCount, count.ToString());
            UIManager.SetLabelColor(BossCount, (count > 0) ? ColorManager.ItemQualityColor[2] : ColorManager.ItemQualityColor[5]);
        }

        UIManager.SetLabel(BossCountDesc, StrDictionary.GetClientDictionaryString("#{46211}"));
    }
    #endregion

    #region BossInfoPanel
    /// <summary>
    /// BOSS属性信息打开
    /// </summary>
    private void InitBossInfoPanel()
    {
        // The popup animation is added before the row check, so the panel opens even when no row
        // is found.
        UIAnimationUtil.AddPopUIAnimation(2, BossInfoPanel);
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
        {
            return;
        }

        // The five values go to Attr0 to Attr4 in this order.
        UIManager.SetLabel(AttrValue[0], vData.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], vData.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], vData.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[3], vData.Hit.ToString());
        UIManager.SetLabel(AttrValue[4], vData.Dodge.ToString());
    }
    #endregion

    #region KillInfoPanel
    /// <summary>
    /// 界面更新
    /// </summary>
    /// <param name="nBossId"></param>
    private void UpdateWorldBossState(int nBossId)
    {
        // Redraws only the entry whose name matches nBossId; others are left as they are.
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int currId = -1;

            if (int.TryParse(trans.name, out currId))
            {
                if (currId == nBossId)
                {
                    Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(currId);
                    if (vData != null)
                    {
                        ResetUnit(trans, vData);
                    }
                }
            }
        }

        /*信息状态*/
        if (KillInfoPanel.activeSelf)
        {
            /*击杀信息打开，刷新获取一遍*/
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// Redraws every entry whose row has the given SceneID, then refreshes the kill panel if it is
    /// active.
    /// </summary>
    private void UpdateSceneWorldBossState(int SceneId)
    {
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int currId = -1;
            if (int.TryParse(trans.name, out currId))
            {
                Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(currId);
                if (vData != null && vData.SceneID == SceneId)
                {
                    ResetUnit(trans, vData);
                }
            }
        }

        /*信息状态*/
        if (KillInfoPanel.activeSelf)
        {
            /*击杀信息打开，刷新获取一遍*/
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// 击杀记录界面更新
    /// </summary>
    private void InitKillInfoPanel()
    {
        // Runs on open and on each refresh, so the popup animation is added every time.
        UIAnimationUtil.AddPopUIAnimation(2, KillInfoPanel);

        /*击杀记录*/
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> KillInfoVector = BossData.GetBossKillInfo(CurSelectId);
        // A null list leaves the labels as they were; an empty list shows the notice.
        if (KillInfoVector == null)
        {
            return;
        }

        if (KillInfoVector.Count <= 0)
        {
            Notice.gameObject.SetActive(true);
            UIManager.SetLabel(Notice, StrDictionary.GetClientDictionaryString("#{11172}"));
        }
        else
        {
            Notice.gameObject.SetActive(false);
        }

        // Walks from the last record backwards. With 7 records, labels 0 to 4 show records 6 to 2.
        // With 2 records, labels 0 and 1 show records 1 and 0, and labels 2 to 4 are hidden.
        int vIndex = KillInfoVector.Count - 1;

        /*显示击杀记录*/
        for (int i = 0; i < KillList.Length; ++i)
        {
            if (vIndex < 0)
            {
                KillList[i].gameObject.SetActive(false);
                continue;
            }
            else
            {
                KillList[i].gameObject.SetActive(true);
            }

            UIManager.SetLabel(KillList[i], ChatTool.SetTextColor("[EADC96FF]", StrDictionary.GetClientDictionaryString("#{11157}", KillInfoVector[vIndex].KillerName)));
            Transform TimeLabelTrans = KillList[i].transform.Find("Time");
            if (TimeLabelTrans != null)
            {
                UIManager.SetLabel(TimeLabelTrans.GetComponent<UILabel>(), UITool.GetWorldBossKillTime(KillInfoVector[vIndex].KillTime));
            }
            vIndex--;
        }
    }
    #endregion

    #region 辅助函数
    /// <summary>
    /// 清除选择按钮
    /// </summary>
    private void ClearAllButton()
    {
        // Every entry is reset with bDie false; the caller then sets the clicked entry's real
        // state.
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            SetButtonSelect(trans, false, false);
        }
    }

    /// <summary>
    /// 默认选中第一个
    /// </summary>
    private void SelectMonster()
    {
        GameObject temp = null;
        if (temp == null)
        {
            // Clicks child 0 of the list. GetChild(0) throws if the list has no children.
            temp = UnitList.transform.GetChild(0).gameObject;
        }
        OnBossUnitBtnClick(temp);
    }

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    private int OnCustomCompare(Transform a, Transform b)
    {
        // A name that doesn't parse, or an id with no row, returns -1.
        int nIdA = -1;
        if (false == int.TryParse(a.name, out nIdA))
        {
            return -1;
        }
        int nIdB = -1;
        if (false == int.TryParse(b.name, out nIdB))
        {
            return -1;
        }

        Tab_WorldBoss _BossDataA = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nIdA);
        if (_BossDataA == null)
        {
            return -1;
        }
        Tab_WorldBoss _BossDataB = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nIdB);
        if (_BossDataB == null)
        {
            return -1;
        }

        // Type 2 sorts first, then Type 1, then Type 3, each by ascending id. A Type 1 id 5
        // therefore sorts after a Type 2 id 3.
        if (_BossDataA.Type == 2)
        {
            return (_BossDataB.Type == 2) ? nIdA.CompareTo(nIdB) : -1;
        }
        if (_BossDataB.Type == 2)
        {
            return 1;
        }

        if (_BossDataA.Type == 1)
        {
            return (_BossDataB.Type == 1) ? nIdA.CompareTo(nIdB) : -1;
        }
        if (_BossDataB.Type == 1)
        {
            return 1;
        }

        if (_BossDataA.Type == 3)
        {
            return (_BossDataB.Type == 3) ? nIdA.CompareTo(nIdB) : -1;
        }

        if (_BossDataB.Type == 3)
        {
            return 1;
        }

        // All other rows sort by ascending role level, and equal levels compare as 0.
        Tab_RoleBaseAttr _RoleDataA = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(_BossDataA.Param);
        if (_RoleDataA == null)
        {
            return -1;
        }
        Tab_RoleBaseAttr _RoleDataB = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(_BossDataB.Param);
        if (_RoleDataB == null)
        {
            return -1;
        }

        if (_RoleDataA.Level < _RoleDataB.Level)
        {
            return -1;
        }
        else if (_RoleDataA.Level == _RoleDataB.Level)
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// 定位
    /// </summary>
    private void CenterOnSelect()
    {
        // Runs only for a positive id. Clicking the matching entry restores its selected look and
        // centers it. If the entry is not in the current list, nothing happens.
        if (CurSelectId > 0)
        {
            for (int i = 0; i < UnitList.transform.childCount; ++i)
            {
                Transform trans = UnitList.transform.GetChild(i);
                int currId = -1;

                if (int.TryParse(trans.name, out currId))
                {
                    if (CurSelectId == currId)
                    {
                        OnBossUnitBtnClick(trans.gameObject);
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 动作
    /// </summary>
    private void UpdateAnima()
    {
        // Waits until AnimaTime has passed. A selection at t = 10 gives 12, so the first motion
        // plays at about 12.0 to 12.1 and the next about 8 seconds later.
        if(AnimaTime >= Time.time)
        {
            return;
        }

        if (AnimaLogic == null)
        {
            // The animation logic is fetched lazily because the fake object may not have it ready
            // yet. Until it appears, this retries on each 0.1 second tick.
            if (null != FakeObj.ObjAnim && null != FakeObj.ObjAnim.AnimLogic)
            {
                AnimaLogic = FakeObj.ObjAnim.AnimLogic;
            }
        }

        if (AnimaLogic != null)
        {
            Tab_WorldBoss worldboss_data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if(worldboss_data != null)
            {
                Tab_RoleBaseAttr roleBase_data = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(worldboss_data.Param);
                if(roleBase_data!= null)
                {
                    // Plays the start motion of the role's first skill (SkillIdList[0]).
                    Tab_SkillEx skillEx_data = DataInstance<Tab_SkillEx>.Instance.GetDataById(roleBase_data.SkillIdList[0]);
                    if(skillEx_data != null)
                    {
                        AnimaLogic.Play(skillEx_data.SatrtMotionId);
                    }
                }
            }

            // Rescheduled only after animation logic is found, even if no row or skill was found
            // to play.
            AnimaTime = Time.time + 8f;
        }
    }

    #endregion
}
