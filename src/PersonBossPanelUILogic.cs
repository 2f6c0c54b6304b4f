/*
 * Drives the world boss panel: a left list of bosses from one class, and a right side showing the
 * selected boss's drops, model, remaining tries, VIP requirement and red point. Awake caches
 * widgets, binds buttons and builds the list sorted by monster level, then calls OnEnable and
 * Start. Start picks a default boss from the player's level. Each selection goes through
 * OnBossUnitBtnClick, which stores CurSelectId and rebuilds the right side; every part there looks
 * up the boss row by that id. Each list entry carries its boss id as its GameObject name, and
 * Update throttles UpdateAnima to one check per PERIOD.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games.FakeObject;
using Games.Animation_Modle;
using Games.Item;

class PersonBossPanelUILogic : ComponentBase
{
    private int CurClassId = -1;    // 当前大分类ID
    private int CurSelectId = -1;   // 当前选择的Boss的ID
	/// <summary>
	/// Stays true only until the first OnBossUnitBtnClick, so the automatic selection made from
	/// Start plays no click sound.
	/// </summary>
	private bool IsFirst = true;    // 是否是第一个Boss

    public override void Awake()
    { // 初始化变量及界面
        InitAttribute();
        InitButton();
        FakeObj = new FakeObject();
        // The panel texture shows the render target of the camera under the scene's fake-object
        // root, which is where InitModel places the boss model.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        // InitUnitList keeps rows whose Class divided by 100 equals this value. For example, Class
        // 305 gives 3 and is kept, while 412 gives 4 and is skipped.
        CurClassId = 3;
        CurSelectId = -1;
        // The custom sort is set before InitUnitList, so the Reposition at its end orders units
        // with OnCustomCompare.
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        InitUnitList();

        CEventManager.Instance.RegisterEvent(EEventType.ET_OnWorldBossRedPointChange, UpdateRedPoint);

        // CurSelectId is still -1 here, so CenterOnSelect skips its search and InitRightPanel has
        // no boss to show yet. Start then selects the default boss.
        OnEnable();
		Start();
    }

    private void InitAttribute()
    { // 初始化变量,需要保证变量的初始化在界面显示之前
        ScrollView = rootTransform.Find("LeftList/Scroll View").GetComponent<UIScrollView>();
        UnitList = ScrollView.transform.Find("List").GetComponent<UIGrid>();
        CenterOnChild = UnitList.transform.GetComponent<UICenterOnChild>();
        UnitPrefab = UnitList.transform.Find("UnitPrefab").gameObject;
        TireLabel = rootTransform.Find("Tire").GetComponent<UILabel>();
        DropPanel = rootTransform.Find("DropPanel").gameObject;
        SureItemList = rootTransform.Find("DropPanel/SureDropPanel/SureDropList").GetComponent<UIGrid>();
        ItemList = rootTransform.Find("DropPanel/Scroll View/DropList");
        BossInfoPanel = rootTransform.Find("BossInfoPanel").gameObject;
        FakeObjTexture = rootObj.GetComponent<AttributeList>().m_lstTexture[0];
        // InitBossInfoPanel fills these five labels in order: max HP, physical attack, defense,
        // hit and dodge.
        AttrValue = new UILabel[5];
        AttrValue[0] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr4/Value").GetComponent<UILabel>();
        VipSp = rootTransform.Find("EnterBtn/VIP");
        VipSp1 = rootTransform.Find("EnterBtn/VIP/Num1").GetComponent<UISprite>();
        VipSp2 = rootTransform.Find("EnterBtn/VIP/Num2").GetComponent<UISprite>();
        m_GoldItem = this.rootObj.GetComponent<AttributeList>().m_lstGameObj[0];
        m_ParentForGoldItem = this.rootTransform.Find("GoldItemParent").gameObject;
        m_RedPoint = this.rootTransform.Find("EnterBtn/RedPoint").gameObject;
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnWorldBossRedPointChange, UpdateRedPoint);

        OnDisable();
        OnDestroy();

        ScrollView = null;
        UnitList = null;
        CenterOnChild = null;
        UnitPrefab = null;
        TireLabel = null;
        DropPanel = null;
        SureItemList = null;
        ItemList = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        VipSp = null;
        VipSp1 = null;
        VipSp2 = null;
        m_GoldItem = null;
        m_ParentForGoldItem = null;
        m_RedPoint = null;

        // These are the same four button slots, 1 to 4, that InitButton bound. Slot 0 is touched
        // by neither method.
        AttributeList List = rootObj.GetComponent<AttributeList>();
        List.m_lstUIButton[1].onClick.Clear();
        List.m_lstUIButton[2].onClick.Clear();
        List.m_lstUIButton[3].onClick.Clear();
        List.m_lstUIButton[4].onClick.Clear();
    }

    public void OnEnable()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
        CenterOnSelect();
        InitRightPanel();
        UIManager.AddCacheUIInfo(EGameUiCacheType.UICACHETYPE_NO_RUNTIMECACHE);
    }

    public void OnDisable()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(false);
        }
    }

    private void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }

    void Start()
    {
        SelectMonster();
        // A fresh copy of the gold-item template is added under the parent, and
        // GetComponentInChildren then finds its UIMoneyOpt to set the two currencies it shows.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEYTYPE_PRESTIGE, MONEYTYPE.MONEYTYPE_CASH);
    }

    public override void Update()
    {
        // With m_FixedTime starting at -1, the first Update runs FixedUpdate at once. After that
        // it runs at most every PERIOD; for example, a run at 5.03 s sets the next one for after
        // 5.13 s.
        if (Time.time > m_FixedTime)
        {
            FixedUpdate();
            m_FixedTime = Time.time + PERIOD;
        }
        if (FakeObj != null)
        {
            // The model is ticked every frame, outside the throttle.
            FakeObj.Update();
        }
    }

    /// <summary>
    /// 定时更新
    /// </summary>
    private void FixedUpdate()
    {
        UpdateAnima();
    }

    #region 事件响应

    /// <summary>
    /// 按钮初始化
    /// </summary>
    private void InitButton()
    {
        AttributeList List = rootObj.GetComponent<AttributeList>();
        EventDelegate.Add(List.m_lstUIButton[1].onClick, OnBossInfoBtnClick);       // boss详情
        EventDelegate.Add(List.m_lstUIButton[2].onClick, OnCloseBossInfoBtnClick);  // 关闭boss详情界面
        EventDelegate.Add(List.m_lstUIButton[3].onClick, OnGotoBtnClick);           // 前往
        EventDelegate.Add(List.m_lstUIButton[4].onClick, OnHelpBtnClick);           // 帮助
    }

    public void OnBossUnitBtnClick(GameObject go)
    {
        int Boss = -1;
        // The boss id comes from the unit's name, which InitUnitList sets. Hidden units are named
        // "-1", so they stop at the negative check below.
        if (int.TryParse(go.name, out Boss) == false)
        {
            return;
        }
        if (Boss < 0)
        {
            return;
        }
        Tab_WorldBoss BossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(Boss);
        if (BossData == null)
        {
            return;
        }
		// Only selections after the first play the click sound.
		if(!IsFirst)
		{
		    GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
		}
		IsFirst = false;
        // Every unit is cleared before this one is marked, so at most one unit shows the selected
        // state.
        ClearAllButton();
        SetButtonSelect(go.transform, true);
        CurSelectId = Boss;
        // CurSelectId is assigned first because every part of the right panel reads the boss row
        // through it.
        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);
        // Delays the next skill motion in UpdateAnima until 2 seconds after the selection.
        AnimaTime = Time.time + 2f;
    }

    public void OnBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        InitBossInfoPanel();
    }

    public void OnCloseBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        // CloseBossInfoPanel is passed as the callback, so the panel is deactivated by it rather
        // than here.
        UIAnimationUtil.CommonCloseUI(BossInfoPanel,CloseBossInfoPanel);
    }

    private void CloseBossInfoPanel()
    {
        BossInfoPanel.SetActive(false);
    }

    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1);
        BossData.RequestGotoWorldBoss(CurSelectId);
    }

    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        string Title = StrDictionary.GetClientDictionaryString("#{11161}");
        string Msg = StrDictionary.GetClientDictionaryString("#{11162}");
        HelpTipsUI.OpenWaitBox(Title, Msg, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// 开启自动战斗
    /// </summary>
    private void EnterAutoCombar(params System.Object[] param)
    { 
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }

    #endregion

    #region 左侧列表相关
    /// <summary>
    /// Reuses list children by position and instantiates new ones only when it runs out. UnitPrefab
    /// is itself a child of UnitList, so it is reused and renamed as a unit like the others. For
    /// example, 3 matching bosses with 5 existing children fill children 0–2, and children 3–4 are
    /// hidden and named "-1".
    /// </summary>
    private void InitUnitList()
    {
        int i = 0;
        foreach (var info in DataInstance<Tab_WorldBoss>.Instance.GetData())
        {
            if (info.Value.Class / 100 == CurClassId)
            { // 属于当前列表
                GameObject Obj = null;
                if (i < UnitList.transform.childCount)
                {
                    Obj = UnitList.transform.GetChild(i).gameObject;
                    Obj.SetActive(true);
                }
                if (Obj == null)
                {
                    Obj = GameObject.Instantiate<GameObject>(UnitPrefab);
                    Obj.transform.parent = UnitList.transform;
                    Obj.transform.localPosition = Vector3.zero;
                    Obj.transform.localRotation = Quaternion.identity;
                    Obj.transform.localScale = Vector3.one;
                }
                Obj.name = info.Key.ToString();
                ResetUnit(Obj.transform, info.Value);
                i++;
            }
        }
        for (int j = i; j < UnitList.transform.childCount; j++)
        {
            Transform Trans = UnitList.transform.GetChild(j);
            Trans.gameObject.SetActive(false);
            // The "-1" name makes OnBossUnitBtnClick, SelectMonster and CenterOnSelect ignore the
            // hidden entry.
            Trans.name = "-1";
        }
        UnitList.Reposition();
    }

    private void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        if (vData == null)
        {
            return;
        }
        // The handler is assigned rather than added, so resetting a reused unit does not stack
        // click handlers.
        UIEventListener.Get(trans.gameObject).onClick = OnBossUnitBtnClick;
        Tab_RoleBaseAttr RoleAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (RoleAttr == null)
        {
            // A missing monster row returns before the selection state, name and icon are set, so
            // a reused unit keeps its earlier content.
            return;
        }
        SetButtonSelect(trans, false);
        // A boss is shown as dangerous when its level limit is above the player's. For example,
        // limit 60 and player level 55 shows the Danger group, and the name label is written under
        // that group.
        bool bShowDangerInfo = vData.LevelLimit > GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        Transform ParentTrans = null;
        Transform IconTran = trans.Find("Normal");
        if (IconTran != null)
        {
            IconTran.gameObject.SetActive(!bShowDangerInfo);
            if (!bShowDangerInfo)
            {
                ParentTrans = IconTran;
            }
        }
        IconTran = trans.Find("Danger");
        if (IconTran != null)
        {
            IconTran.gameObject.SetActive(bShowDangerInfo);
            if (bShowDangerInfo)
            {
                ParentTrans = IconTran;
            }
        }
        if (ParentTrans != null)
        {
            IconTran = ParentTrans.Find("Name");
            if (IconTran != null)
            {
                UIManager.SetLabel(IconTran.GetComponent<UILabel>(), RoleAttr.Name + "Lv." + RoleAttr.Level);
            }
        }
        IconTran = trans.Find("Icon");
        if (IconTran != null)
        {
            UIManager.SetSprite(IconTran.GetComponent<UISprite>(), vData.Icon);
        }
    }

    /// <summary>
    /// true disables the UIButton, shows Select and ButtonSelect, and hides UnSelect; false does
    /// the reverse.
    /// </summary>
    private void SetButtonSelect(Transform trans, bool bSelect)
    {
        UIButton Btn = trans.GetComponent<UIButton>();
        if (Btn != null)
        {
            Btn.isEnabled = !bSelect;
        }
        Transform ButtonParent = trans.Find("Button");
        if (ButtonParent != null)
        {
            Transform IconTran = ButtonParent.Find("Select");
            if (IconTran != null)
            {
                IconTran.gameObject.SetActive(bSelect);
            }
            IconTran = ButtonParent.Find("UnSelect");
            if (IconTran != null)
            {
                IconTran.gameObject.SetActive(!bSelect);
            }
        }
        ButtonParent = trans.Find("ButtonSelect");
        if (ButtonParent != null)
        {
            ButtonParent.gameObject.SetActive(bSelect);
        }
    }

    private void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform Trans = UnitList.transform.GetChild(i);
            SetButtonSelect(Trans, false);
        }
    }

    /// <summary>
    /// Walks active units in child order and keeps the last one whose monster level is at or below
    /// the player's, stopping at the first that is higher. For example, at player level 50, units
    /// of levels 30, 45 and 60 give the 45 unit. The early stop picks the closest boss only when
    /// child order rises by level.
    /// </summary>
    private void SelectMonster()
    {
        GameObject DefaultSelectObj = null;
        float distance = 0;
        int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;     // 自己的等级
        Transform MonsterTransform = null;
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            MonsterTransform = UnitList.transform.GetChild(i);
            if (MonsterTransform.gameObject.activeSelf)
            {
                int nMonsterID = -1;
                if (int.TryParse(MonsterTransform.name, out nMonsterID))
                { // 最接近自己的等级的BOSS区域
                    Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nMonsterID);
                    if (Data != null)
                    {
                        Tab_RoleBaseAttr monsteratrr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(Data.Param);
                        if (monsteratrr == null)
                        {
                            return;
                        }
                        if (monsteratrr.Level > level)
                        {
                            break;
                        }
                        DefaultSelectObj = MonsterTransform.gameObject;
                        // The chosen unit's local y is used below as the scroll offset, so that
                        // unit comes into view.
                        distance = MonsterTransform.localPosition.y;
                    }
                }
            }
        }

        //取选择框的值
        //两种情况，有小于或者没小于玩家的列表,当最低列表数据高于玩家的时候,默认选择离玩家最接近的那个列表
        if (DefaultSelectObj == null)
        {
            distance = 0;
            DefaultSelectObj = UnitList.transform.GetChild(0).gameObject;
        }
        UIManager.SetScrollViewOffset(ScrollView, -distance);
        // After the offset is applied, the view is clamped back inside its content bounds.
        ScrollView.RestrictWithinBounds(true);
        // The default goes through the same path as a click, which also centers it and rebuilds
        // the right panel.
        OnBossUnitBtnClick(DefaultSelectObj);
    }

    /// <summary>
    /// Orders units by their monster's level, lowest first, with equal levels returning 0. Any name
    /// that fails to parse, or any missing table row, returns -1.
    /// </summary>
    int OnCustomCompare(Transform a, Transform b)
    {
        int nId = -1;
        if (int.TryParse(a.name, out nId) == false)
        {
            return -1;
        }
        int nId1 = -1;
        if (int.TryParse(b.name, out nId1) == false)
        {
            return -1;
        }
        Tab_WorldBoss info0 = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (info0 == null)
        {
            return -1;
        }
        Tab_WorldBoss info1 = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId1);
        if (info1 == null)
        {
            return -1;
        }
        Tab_RoleBaseAttr Attr0 = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(info0.Param);
        if (Attr0 == null)
        {
            return -1;
        }
        Tab_RoleBaseAttr Attr1 = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(info1.Param);
        if (Attr1 == null)
        {
            return -1;
        }
        if (Attr0.Level < Attr1.Level)
        {
            return -1;
        }
        else if (Attr0.Level == Attr1.Level)
        {
            return 0;
        }
        return 1;
    }

    private void CenterOnSelect()
    {
        // When the panel is enabled again, the boss chosen earlier is selected again through
        // OnBossUnitBtnClick. Since IsFirst is false by then, this also plays the click sound.
        if (CurSelectId > 0)
        {
            for (int i = 0; i < UnitList.transform.childCount; i++)
            {
                Transform Trans = UnitList.transform.GetChild(i);
                int Id = -1;
                if (int.TryParse(Trans.name, out Id))
                {
                    if (CurSelectId == Id)
                    {
                        OnBossUnitBtnClick(Trans.gameObject);
                        return;
                    }
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 右侧面板
    /// </summary>
    private void InitRightPanel()
    {
        InitDropPanel();
        InitModel();
        InitTirelabel();
        UpdateRedPoint();
    }

    private void InitTirelabel()
    {
        Tab_WorldBoss BossInfo = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (BossInfo != null)
        {
            int TotalCount = 0;
            // The call returns the used count and gives the total through the out parameter. For
            // example, total 5 and used 5 leave 0, which is drawn in UINeedGoldColor[1]; the whole
            // "left/total" text then takes UITextColor[1].
            int UseCount = BossData.GetWorldBossTireCount(BossInfo.Tired, out TotalCount);
            int LeftCount = TotalCount - UseCount;
            string Value = null;
            if (LeftCount <= 0)
            {
                Value = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], LeftCount.ToString());
            }
            else
            {
                Value = LeftCount.ToString();
            }
            UIManager.SetLabel(TireLabel, ChatTool.SetTextColor(ColorManager.UITextColor[1], Value + "/" + TotalCount));

            Vector3 Pos = Vector3.zero;
            // Two-digit VIP limits use both digit sprites. For example, 12 shows "1" and "2" with
            // the group at x -54, while 7 shows only "7" at x -44.
            if (BossInfo.VIPLimit > 9)
            {
                Pos.x = -54;
                VipSp2.gameObject.SetActive(true);
                UIManager.SetSprite(VipSp2, (BossInfo.VIPLimit % 10).ToString());
            }
            else 
            {
                Pos.x = -44;
                VipSp2.gameObject.SetActive(false);
            }
            UIManager.SetSprite(VipSp1, (BossInfo.VIPLimit > 9 ? BossInfo.VIPLimit / 10 : BossInfo.VIPLimit % 10).ToString());
            VipSp.localPosition = Pos;
        }
    }

    /// <summary>
    /// 初始化怪物模型
    /// </summary>
    private void InitModel()
    {
        Tab_WorldBoss BossInfo = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (BossInfo == null)
        {
            return;
        }
        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }
        // The model is rebuilt only when none is loaded or the loaded one has a different id.
        // AnimaLogic is cleared so that UpdateAnima fetches the new model's animation logic.
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != BossInfo.FakeObjID)
        {
            FakeObj.initFakeObject(BossInfo.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans);
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// 加载掉落UI
    /// </summary>
    private void InitDropPanel()
    {
        Tab_WorldBoss BossInfo = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (BossInfo == null)
        {
            return;
        }
        // Each ItemList child takes the ShowItemIDList entry at the same index, so the list needs
        // an entry for every child.
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform IconTrans = ItemList.GetChild(i);
            UIItemCtrl Ctrl = CheckAndAddComp<UIItemCtrl>(IconTrans.gameObject);
            Ctrl.SetParam(false, false, false, false);
            Ctrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[1]);
            Ctrl.SetDefaultButtonClick();
            // The control's existing CItem is reused after CleanUp, and a new one is created only
            // the first time.
            CItem Item = Ctrl.Item;
            if (Item == null)
            {
                Item = new CItem();
            }
            Item.CleanUp();
            Item.ItemId = BossInfo.ShowItemIDList[i];
            Ctrl.ChangeItem(Item);
            Ctrl.SetShowGetWay(false);
        }
        // Slots are filled up to the smaller of the list length and the child count. A negative id
        // hides its slot, and children past the list's end are left as they are.
        for (int i = 0; i < BossInfo.SureDropItemIDList.Count; i++)
        {
            if (i >= SureItemList.transform.childCount)
            {
                break;
            }
            GameObject Obj = SureItemList.transform.GetChild(i).gameObject;
            if (BossInfo.SureDropItemIDList[i] < 0)
            {
                Obj.SetActive(false);
            }
            else
            {
                Obj.SetActive(true);
                UIItemCtrl Ctrl = CheckAndAddComp<UIItemCtrl>(Obj);
                Ctrl.SetParam(false, false, false, false);
                Ctrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[1]);
                Ctrl.SetDefaultButtonClick();
                CItem Item = Ctrl.Item;
                if (Item == null)
                {
                    Item = new CItem();
                }
                Item.CleanUp();
                Item.ItemId = BossInfo.SureDropItemIDList[i];
                Ctrl.ChangeItem(Item);
                Ctrl.SetShowGetWay(false);
            }
        }
        SureItemList.Reposition();
    }

    /// <summary>
    /// BOSS信息
    /// </summary>
    private void InitBossInfoPanel()
    {
        // The pop animation is started before the boss lookup, and the labels are filled only when
        // the row exists.
        UIAnimationUtil.AddPopUIAnimation(EUIType.POP, BossInfoPanel);
        Tab_WorldBoss BossInfo = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (BossInfo == null)
        {
            return;
        }
        UIManager.SetLabel(AttrValue[0], BossInfo.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], BossInfo.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], BossInfo.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[3], BossInfo.Hit.ToString());
        UIManager.SetLabel(AttrValue[4], BossInfo.Dodge.ToString());
    }

    /// <summary>
    /// 更新模型动作
    /// </summary>
    private void UpdateAnima()
    { 
        // Runs every PERIOD from FixedUpdate but does nothing until AnimaTime has passed. For
        // example, a selection at t = 10 first plays at about 12, then about 8 seconds later.
        if(AnimaTime >= Time.time)
        {
            return;
        }
        // The animation logic is fetched lazily because it may not exist yet right after a model
        // loads. While it is null, AnimaTime is not advanced, so the check repeats on each tick.
        if (AnimaLogic == null && FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
        {
            AnimaLogic = FakeObj.ObjAnim.AnimLogic;
        }
        if (AnimaLogic != null)
        { 
            Tab_WorldBoss Boss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if(Boss != null)
            {
                Tab_RoleBaseAttr Monster = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(Boss.Param);
                if(Monster != null)
                { 
                    // Plays the start motion of the monster's first listed skill.
                    Tab_SkillEx SkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(Monster.SkillIdList[0]);
                    if (SkillEx != null)
                    {
                        AnimaLogic.Play(SkillEx.SatrtMotionId);
                    }
                }
            }
            AnimaTime = Time.time + 8f;
        }
    }

    /// <summary>
    /// 更新红点
    /// </summary>
    private void UpdateRedPoint()
    {
        // Also runs on ET_OnWorldBossRedPointChange, which Awake registers and Dispose removes.
        m_RedPoint.SetActive(BossData.CanShowRedPoint());
    }

    #region 通用属性
    /// <summary>
    /// Reads through to the player data pool on each access instead of caching the instance.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    float m_FixedTime = -1;
    #endregion

    #region 变量
    UIScrollView ScrollView;    // 滚动区域(左侧列表)
    UIGrid UnitList;            // boss单元列表
    UICenterOnChild CenterOnChild;  // 使可见按钮为中心
    GameObject UnitPrefab;          // UI预设

    UILabel TireLabel;          // 右侧区域

    GameObject DropPanel;       // 掉落
    UIGrid SureItemList;        // 确定掉落物品
    Transform ItemList;         // 随机掉落物品

    GameObject BossInfoPanel;   // BOSS信息界面
    UITexture FakeObjTexture;   // 模型渲染界面
    UILabel[] AttrValue;        // BOSS属性值

    Transform VipSp;            // vip等级显示
    UISprite VipSp1, VipSp2;    // vip等级显示

    GameObject m_GoldItem;
    GameObject m_ParentForGoldItem;
    GameObject m_RedPoint;      // 红点

    FakeObject FakeObj;

    float AnimaTime;            // 播放动画时间

    /// <summary>
    /// Throttle interval in seconds between FixedUpdate runs.
    /// </summary>
    const float PERIOD = 0.1f;

    AnimationLogic AnimaLogic;  // 动作逻辑
    #endregion
}
