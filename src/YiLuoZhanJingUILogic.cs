/*
 * Shows a panel for picking a world boss and inspecting it. Awake binds child widgets and buttons,
 * builds the boss list, and has Start choose an opening floor and boss. Choosing a floor rebuilds
 * the left list from Tab_WorldBoss rows whose Class equals CurClassId * 100 + floor, then selects
 * the list's first child. Choosing a boss stores its table key in CurSelectId, which the model,
 * name, drop, attribute and animation code read back from the table. UI enable and disable events
 * show or hide the rendered model and subscribe UpdateTime to the one-second event.
 */
using UnityEngine;
using Games.Item;
using Games.Animation_Modle;
using Games.FakeObject;
using System;
using Games.Mission;
using Games.GlobeDefine;

/// <summary>
/// 遗落战场UI Logic
/// </summary>
class YiLuoZhanJingUILogic : ComponentBase
{
    #region 属性
    /// <summary>
    /// Template row found inside the grid itself, so InitUnitList reuses it as an ordinary row and
    /// renames it; later clones copy its current state, which ResetUnit then overwrites.
    /// </summary>
    GameObject UnitPrefab = null;
    UIGrid UnitList = null;
    UICenterOnChild CenterOnChild = null;
    /// <summary>
    /// Children are named by floor number; SelectMonster finds a floor button with
    /// Find(floor.ToString()) and OnFloorBtnClick parses that name.
    /// </summary>
    Transform FloorBtnList = null;

    UILabel EnterCountLabel = null;
    UILabel EnterCountDesc = null;
    UILabel TuTengTimeLabel = null;
    UILabel TuTengDesc = null;
    /// <summary>
    /// One frame per floor, indexed by floor number minus one, so floor 1 uses index 0.
    /// </summary>
    GameObject[] BgList = null;

    Transform ItemList = null;
    UILabel MonsterName = null;
    UILabel MonsterDesc = null;
    UITexture FakeObjTexture = null;
    /// <summary>
    /// Five value labels; slots 2 and 4 are compared against the player's own defence and attack
    /// and recoloured.
    /// </summary>
    UILabel[] AttrValue = null;
    /// <summary>
    /// Names for value slots 2 and 4, which change with the camp chosen in InitBossInfoPanel.
    /// </summary>
    UILabel[] AttrName = null;
    GameObject m_GoldItem = null;
    GameObject m_ParentForGoldItem = null;

    /// <summary>
    /// Hundreds part of Tab_WorldBoss.Class used to filter rows; Awake sets it to 9.
    /// </summary>
    int CurClassId = -1;
    /// <summary>
    /// Units part of Tab_WorldBoss.Class; Class 902 with CurClassId 9 belongs to floor 2.
    /// </summary>
    int CurFloorId = -1;
    /// <summary>
    /// Tab_WorldBoss key of the selected boss, or -1 before any selection; the goto button sends
    /// this id.
    /// </summary>
    int CurSelectId = -1;
    /// <summary>
    /// Keeps the click sound silent for the first selection, which is made by code rather than by
    /// the player.
    /// </summary>
    bool IsFirst = true;
    #endregion

    FakeObject FakeObj = null;
    /// <summary>
    /// Time.time after which UpdateAnima plays a motion; selecting a boss pushes it 2 seconds ahead
    /// and each play pushes it 8 seconds ahead.
    /// </summary>
    float AnimaTime = 0;
    /// <summary>
    /// Cached from the current model; InitModel clears it when the model changes so it is fetched
    /// again.
    /// </summary>
    AnimationLogic AnimaLogic = null;

    /// <summary>
    /// Read from the player data pool on every access instead of being cached.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }


    #region 基本接口
    /// <summary>
    /// Widgets must be bound before the texture and grid are used, and the class, floor and custom
    /// sort must be set before InitUnitList repositions the grid. HandleOnEnable is called directly
    /// with the panel's own name, so the model and right panel appear without waiting for an enable
    /// event.
    /// </summary>
    public override void Awake()
    {
        InitAttribute();
        InitButton();

        FakeObj = new FakeObject();
        // The texture displays the model camera's render target, which is how the boss model
        // appears inside the panel.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        CurClassId = 9;
        CurFloorId = 1;
        CurSelectId = -1;

        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        InitUnitList();

        Start();
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableUI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableUI, HandleOnDisable);
    }

    /// <summary>
    /// Hides the model with true here, where HandleOnDisable passes false, then drops both event
    /// subscriptions registered in Awake.
    /// </summary>
    public override void Dispose()
    {
        OnDestroy();
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableUI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableUI, HandleOnDisable);
    }
    #endregion

    #region 控件绑定相关
    void InitAttribute()
    {
        AttributeList a = GetAttrList();
        UnitList = rootTransform.Find("LeftList/Scroll View/List").GetComponent<UIGrid>();
        UnitPrefab = UnitList.transform.Find("UnitPrefab").gameObject;
        CenterOnChild = UnitList.GetComponent<UICenterOnChild>();
        FloorBtnList = rootTransform.Find("FloorList");

        EnterCountLabel = rootTransform.Find("Tire").GetComponent<UILabel>();
        EnterCountDesc = EnterCountLabel.transform.Find("TireDesc").GetComponent<UILabel>();
        TuTengTimeLabel = rootTransform.Find("CountLabel").GetComponent<UILabel>();
        TuTengDesc = TuTengTimeLabel.transform.Find("CountDesc").GetComponent<UILabel>();

        ItemList = rootTransform.Find("BossPanel/DropPanel/Scroll View/DropList");
        MonsterName = rootTransform.Find("MonsterPanel/Name").GetComponent<UILabel>();
        MonsterDesc = rootTransform.Find("MonsterPanel/Desc").GetComponent<UILabel>();
        FakeObjTexture = rootTransform.Find("Texture").GetComponent<UITexture>();

        AttrName = new UILabel[2];
        AttrName[0] = rootTransform.Find("BossInfoPanel/AttrList/Attr2").GetComponent<UILabel>();
        AttrName[1] = rootTransform.Find("BossInfoPanel/AttrList/Attr4").GetComponent<UILabel>();

        AttrValue = new UILabel[5];
        AttrValue[0] = rootTransform.Find("BossInfoPanel/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = rootTransform.Find("BossInfoPanel/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = rootTransform.Find("BossInfoPanel/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = rootTransform.Find("BossInfoPanel/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = rootTransform.Find("BossInfoPanel/AttrList/Attr4/Value").GetComponent<UILabel>();

        // Template for the currency widget; Start instantiates it under GoldItemParent.
        m_GoldItem = a.m_lstGameObj[0];
        m_ParentForGoldItem = rootTransform.Find("GoldItemParent").gameObject;
        BgList = new GameObject[3];
        BgList[0] = rootTransform.Find("Frame/XuanMing").gameObject;
        BgList[1] = rootTransform.Find("Frame/ChunYang").gameObject;
        BgList[2] = rootTransform.Find("Frame/WuJi").gameObject;
    }

    /// <summary>
    /// Buttons 1 to 3 are floor buttons, 4 is goto, 5 is help and 6 is shop; existing onClick
    /// delegates are cleared first so handlers are not doubled.
    /// </summary>
    void InitButton()
    {
        AttributeList a = GetAttrList();
        UIButton button = null;
        button = a.m_lstUIButton[1];
        button.onClick.Clear();
        // UIEventListener passes the clicked object; OnFloorChildBtnClick climbs to its parent,
        // whose name is the floor number.
        UIEventListener.Get(button.gameObject).onClick = OnFloorChildBtnClick;

        button = a.m_lstUIButton[2];
        button.onClick.Clear();
        UIEventListener.Get(button.gameObject).onClick = OnFloorChildBtnClick;

        button = a.m_lstUIButton[3];
        button.onClick.Clear();
        UIEventListener.Get(button.gameObject).onClick = OnFloorChildBtnClick;

        button = a.m_lstUIButton[4];
        button.onClick.Clear();
        EventDelegate.Add(button.onClick, OnGotoBtnClick);

        button = a.m_lstUIButton[5];
        button.onClick.Clear();
        EventDelegate.Add(button.onClick, OnHelpBtnClick);

        button = a.m_lstUIButton[6];
        button.onClick.Clear();
        EventDelegate.Add(button.onClick, OnShopBtnClick);
    }

    /// <summary>
    /// SelectMonster runs first so a floor and boss are chosen before the currency widget is added.
    /// </summary>
    void Start()
    {
        SelectMonster();

        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem, true);
        // The widget is looked up under the parent after AddChild, since AddChild creates a new
        // instance from the template.
        UIMoneyOpt moneyOpt = m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>();
        moneyOpt.InitBtn(Shark.MONEYTYPE.MONEY_HUOBI, Shark.MONEYTYPE.MONEY_BANGDING_SILVER, Shark.MONEYTYPE.MONEY_INVALID, Shark.MONEYTYPE.MONEY_INVALID);
    }

    /// <summary>
    /// The enable event is broadcast for UI in general, so the name check keeps other panels'
    /// events from acting here.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        InitRightPanel();
        // HandleOnDisable removes this subscription, so it exists only while the panel is enabled.
        CEventManager.Instance.RegisterEvent(EEventType.OneSeconed, UpdateTime);
    }

    /// <summary>
    /// Forwards to FixedUpdate, so animation and countdown both refresh each time Update is called.
    /// </summary>
    public override void Update()
    {
        FixedUpdate();
    }

    private void FixedUpdate()
    {
        this.UpdateAnima();
        this.UpdateTime();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(false);
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.OneSeconed, UpdateTime);
    }

    /// <summary>
    /// Passes true to HideFakeObj, unlike the false used when the panel is only disabled.
    /// </summary>
    void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }

    }

    #endregion

    #region 按键相关处理
    /// <summary>
    /// The row's name is its Tab_WorldBoss key; hidden rows are named "-1" and are rejected by the
    /// negative check.
    /// </summary>
    public void OnBossUnitBtnClick(GameObject go)
    {
        int iKey = -1;
        if (!int.TryParse(go.name, out iKey))
        {
            return;
        }

        if (iKey < 0)
        {
            return;
        }

        Shark.Tab_WorldBoss tabData = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(iKey);
        if (tabData == null)
        {
            return;
        }

        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(SystemAudioEx.UI_COMMON_GROUPLISTBTN, 1.0f);
        }

        IsFirst = false;

        // Every row is cleared before the new one is marked, so only one row shows as selected.
        ClearAllButton();
        CurSelectId = iKey;
        SetButtonSelect(go.transform, true);

        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);
        // Gives the newly shown model 2 seconds before UpdateAnima plays its skill motion.
        AnimaTime = Time.time + 2.0f;
    }

    public void OnFloorChildBtnClick(GameObject go)
    {
        OnFloorBtnClick(go.transform.parent.gameObject);
    }

    /// <summary>
    /// For a button named "2", CurFloorId becomes 2, BgList[1] is shown, the list is rebuilt for
    /// Class 902 and the first child row is selected.
    /// </summary>
    public void OnFloorBtnClick(GameObject go)
    {
        int iClass = -1;
        if (!int.TryParse(go.name, out iClass))
        {
            return;
        }

        if (iClass < 0)
        {
            return;
        }

        // Clearing also hides every background, so only the chosen floor's frame is shown
        // afterwards.
        ClearAllFloorBtn();
        SetFloorBtnSelect(go.transform, true);
        CurFloorId = iClass;
        BgList[CurFloorId - 1].SetActive(true);
        InitUnitList();
        OnBossUnitBtnClick(UnitList.transform.GetChild(0).gameObject);
    }

    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(SystemAudioEx.UI_COMMON_DEFAULTBTN, 1.0f);
        // Sends the selected Tab_WorldBoss id with no callback.
        BossData.RequestGotoWorldBoss(CurSelectId, null);
    }

    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(SystemAudioEx.UI_COMMON_GROUPLISTBTN, 1.0f);
        string sTitle = StrDictionary.GetClientDictionaryString("#{25601}");
        string sContent = StrDictionary.GetClientDictionaryString("#{25600}");
        HelpTipsUI.OpenWaitBox(sTitle, sContent, NGUIText.Alignment.Left);
    }

    public void OnShopBtnClick()
    {
        ShopHelper.ShowShopUIByType((int)SHOP_TYPE.SHOP_TYPE_MONEY, (int)CommerceUI.DialogIdx.Dialog_CityExchange);     
    }

    void EnterAutoCombar(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }
    #endregion

    #region 界面显示相关
    /// <summary>
    /// Walks the whole Tab_WorldBoss table and keeps rows whose Class / 100 equals CurClassId and
    /// Class % 100 equals CurFloorId. Existing grid children are reused by position and new ones
    /// are cloned only when more rows are needed. Leftover children are hidden and renamed "-1" so
    /// clicks and Find by key skip them.
    /// </summary>
    void InitUnitList()
    {
        int index = 0;
        foreach (var data in Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetData())
        {
            int iClass = data.Value.Class;
            if (iClass / 100 != CurClassId)
            {
                continue;
            }

            if (iClass % 100 != CurFloorId)
            {
                continue;
            }

            GameObject unit = null;
            // Reuses an existing child, possibly hidden by an earlier rebuild, before cloning a
            // new one.
            if (index < UnitList.transform.childCount)
            {
                unit = UnitList.transform.GetChild(index).gameObject;
                unit.SetActive(true);
            }

            if (unit == null)
            {
                // Clones get identity local transform so the grid layout, not the template's world
                // position, places them.
                unit = GameObject.Instantiate<GameObject>(UnitPrefab);
                unit.transform.parent = UnitList.transform;
                unit.transform.localPosition = Vector3.zero;
                unit.transform.localRotation = Quaternion.identity;
                unit.transform.localScale = Vector3.one;
            }

            // The key becomes the object name; click handling, sorting and SelectMonster all parse
            // or find rows by it.
            unit.name = data.Key.ToString();
            ResetUnit(unit.transform, data.Value);
            UIEventListener.Get(unit).onClick = OnBossUnitBtnClick;
            ++index;
        }

        for (int i = index; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            trans.gameObject.SetActive(false);
            trans.name = "-1";
        }
        // Reposition applies OnCustomCompare, set as the custom sort in Awake.
        UnitList.Reposition();
    }

    /// <summary>
    /// The display name comes from the FakeObject row's CharModel; if either lookup fails the label
    /// is set to null.
    /// </summary>
    void ResetUnit(Transform trans, Shark.Tab_WorldBoss vData)
    {
        if (vData == null)
        {
            return;
        }

        Shark.Tab_RoleBaseAttr data = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        string sName = null;

        Shark.Tab_FakeObject fakeData = Shark.DataInstance<Shark.Tab_FakeObject>.Instance.GetDataById(vData.FakeObjID);
        if (fakeData != null)
        {
            Shark.Tab_CharModel charData = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(fakeData.CharModelId);
            if (charData != null)
            {
                sName = charData.Name;
            }
        }

        // Each rebuilt row starts unselected; OnBossUnitBtnClick marks the chosen one afterwards.
        SetButtonSelect(trans, false);
        Transform child = null;
        child = trans.Find("Alive");
        if (child != null)
        {
            Transform temp = child.Find("Name");
            if (temp != null)
            {
                UIManager.SetLabel(temp.GetComponent<UILabel>(), sName);
            }
        }

        child = trans.Find("Icon");
        if (child != null)
        {
            UIManager.SetSprite(child.GetComponent<GrayUISprite>(), vData.Icon, null);
        }

        int iScenePoint = 0;
        // Param is read as a Tab_GroupPoint id for LONGYAO rows, which take ParamList[3], and as a
        // Tab_RoleBaseAttr id for other rows, which take ScenePoint.
        if (vData.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_LONGYAO)
        {
            Shark.Tab_GroupPoint groupData = Shark.DataInstance<Shark.Tab_GroupPoint>.Instance.GetDataById(vData.Param);
            if (groupData != null)
            {
                iScenePoint = groupData.ParamList[3];
            }
        }
        else
        {
            if (data != null)
            {
                iScenePoint = data.ScenePoint;
            }
        }

        child = trans.Find("ScenePoint");
        if (child != null)
        {
            // Rows with zero or negative points hide the label instead of showing 0.
            child.gameObject.SetActive(iScenePoint > 0);
            if (iScenePoint > 0)
            {
                UIManager.SetLabel(child.GetComponent<UILabel>(), iScenePoint.ToString());
            }
        }

        child = trans.Find("Danger");
        if (child != null)
        {
            // Uses the same comparison as the red values in the boss info panel.
            child.gameObject.SetActive(IsDanger(vData));
        }
    }

    /// <summary>
    /// A selected row disables its own UIButton so it cannot be clicked again; the Button, Select,
    /// UnSelect and ButtonSelect children are each optional.
    /// </summary>
    void SetButtonSelect(Transform trans, bool bSelect)
    {
        UIButton button = trans.GetComponent<UIButton>();
        if (button != null)
        {
            button.isEnabled = !bSelect;
        }

        Transform buttonTrans = trans.Find("Button");
        if (buttonTrans != null)
        {
            Transform child = buttonTrans.Find("Select");
            if (child != null)
            {
                child.gameObject.SetActive(bSelect);
            }

            child = buttonTrans.Find("UnSelect");
            if (child != null)
            {
                child.gameObject.SetActive(!bSelect);
            }
        }

        buttonTrans = trans.Find("ButtonSelect");
        if (buttonTrans != null)
        {
            buttonTrans.gameObject.SetActive(bSelect);
        }
    }

    void SetFloorBtnSelect(Transform trans, bool bSelect)
    {
        Transform child = trans.Find("Select");
        if (child != null)
        {
            child.gameObject.SetActive(bSelect);
        }

        child = trans.Find("UnSelect");
        if (child != null)
        {
            child.gameObject.SetActive(!bSelect);
        }
    }

    void ClearAllFloorBtn()
    {
        for (int i = 0; i < FloorBtnList.childCount; ++i)
        {
            SetFloorBtnSelect(FloorBtnList.GetChild(i), false);
        }

        for (int i = 0; i < BgList.Length; ++i)
        {
            BgList[i].SetActive(false);
        }
    }

    /// <summary>
    /// Each builder except InitCountlabel returns early when CurSelectId has no table row, such as
    /// the initial -1.
    /// </summary>
    void InitRightPanel()
    {
        InitModel();
        InitMonsterPanel();
        InitDropPanel();
        InitCountlabel();
        InitBossInfoPanel();
    }

    void InitMonsterPanel()
    {
        Shark.Tab_WorldBoss data = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (data == null)
        {
            return;
        }

        string sName = null;

        Shark.Tab_FakeObject fakeData = Shark.DataInstance<Shark.Tab_FakeObject>.Instance.GetDataById(data.FakeObjID);
        if (fakeData != null)
        {
            Shark.Tab_CharModel charData = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(fakeData.CharModelId);
            if (charData != null)
            {
                sName = charData.Name;
            }
        }

        UIManager.SetLabel(MonsterName, sName);
    }

    /// <summary>
    /// Remaining entries are max minus count, drawn in red once count reaches max; count 3 of 5
    /// shows 2 in the normal colour, and count 5 of 5 shows 0 in red.
    /// </summary>
    void InitCountlabel()
    {
        int iCount = this.BossData.GetCount(Shark.EMissionDataId.EMDataId_YiLuoZhanJing_Count);
        int iMax = this.BossData.GetYiLuoZhanJingMaxCount();
        string sCount = ChatTool.SetTextColor((iCount >= iMax) ? ColorManager.ItemQualityColor[(int)QualityType.QUALITY_RED] : ColorManager.UITextColor[1], (iMax - iCount).ToString());
        UIManager.SetLabel(this.EnterCountLabel, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{46305}", sCount)));
        UIManager.SetLabel(this.EnterCountDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{46306}")));

        // Refreshes the countdown along with the counter so both labels are current when the panel
        // is built.
        this.UpdateTime();
    }

    /// <summary>
    /// Times are milliseconds. While the server time has not passed TuTengLifeTime, it shows the
    /// time left until then with key #{46302}; afterwards it shows the time left until
    /// TuTengRefreshTime in red with key #{46303}. With current 1000 and life 61000, 60000 ms is
    /// formatted.
    /// </summary>
    public void UpdateTime()
    {
        long curTime = ServerTimeHelper.CurServerTime;
        long tuTengTime = this.BossData.TuTengLifeTime;
        string key = "#{46302}";
        string countColor = ColorManager.UITextColor[1];
        if (curTime > this.BossData.TuTengLifeTime)
        {
            key = "#{46303}";
            tuTengTime = this.BossData.TuTengRefreshTime;
            countColor = ColorManager.ItemQualityColor[(int)QualityType.QUALITY_RED];
        }
        string sCountStr = ChatTool.SetTextColor(countColor, ixlavo.hotfix.Utils.GetTimeStrByMilSec(tuTengTime - curTime));
        sCountStr = StrDictionary.GetClientDictionaryString(key, sCountStr);
        UIManager.SetLabel(this.TuTengTimeLabel, ChatTool.SetTextColor(ColorManager.UITextColor[0], sCountStr));
        UIManager.SetLabel(this.TuTengDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{46304}")));
    }

    void InitModel()
    {
        Shark.Tab_WorldBoss data = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (data == null)
        {
            return;
        }

        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }

        // The model is rebuilt only when the selected boss uses a different FakeObjID, so
        // switching between bosses that share a model keeps the loaded one.
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != data.FakeObjID)
        {
            FakeObj.initFakeObject(data.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
                GameDefine_Globe.EFakeObjType.EFOT_BOSS, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.MountActivityAvatarType_NULL);
            // Forces UpdateAnima to fetch the animation logic of the newly built model.
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// Fills one slot per DropList child from ShowItemIDList at the same index. Card items get a
    /// JieYuanItemCtrl and others get a UIItemCtrl, both through CheckAndAddComp. Click delegates
    /// are cleared before adding, so repeated selections do not stack handlers.
    /// </summary>
    void InitDropPanel()
    {
        Shark.Tab_WorldBoss data = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (data == null)
        {
            return;
        }

        for (int i = 0; i < ItemList.childCount; ++i)
        {
            Transform child = ItemList.GetChild(i);

            int itemId = data.ShowItemIDList[i];
            Shark.EItemClass eClass = ItemTool.GetItemClass(itemId);

            UIItemCtrl itemComp = null;
            if (eClass != Shark.EItemClass.EIC_CARD)
            {
                itemComp = this.CheckAndAddComp<UIItemCtrl>(child.gameObject, true, null);
            }

            JieYuanItemCtrl cardComp = null;
            if (eClass == Shark.EItemClass.EIC_CARD)
            {
                cardComp = this.CheckAndAddComp<JieYuanItemCtrl>(child.gameObject, true, null);
            }

            // A slot whose control could not be obtained is hidden and skipped.
            if (cardComp == null && itemComp == null)
            {
                child.gameObject.SetActive(false);
                continue;
            }
            else
            {
                child.gameObject.SetActive(true);
            }

            UIButton button = child.GetComponent<UIButton>();
            if (button == null)
            {
                continue;
            }

            if (eClass == Shark.EItemClass.EIC_CARD)
            {
                cardComp.ChangeItem(itemId, true, false);
                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(cardComp.NoneBtnOnClick));
            }
            else
            {
                // The slot's existing CItem is reused when present and reset by CleanUp before its
                // id is set.
                CItem item = itemComp.Item;
                if (item == null)
                {
                    item = new CItem();
                }

                item.CleanUp();
                item.ItemId = data.ShowItemIDList[i];
                itemComp.ChangeItem(item);
                itemComp.SetShowGetWay(false);

                button.onClick.Clear();
                button.onClick.Add(new EventDelegate(itemComp.BtnOnClick));
            }
        }
    }

    /// <summary>
    /// The camp is chosen from SceneID, defaulting to XuanMing, and selects both the label ids and
    /// the player stats to compare. Penetrate is compared with the player's defence and Tenacity
    /// with the player's attack. With Penetrate 500 and defence 420 slot 2 reads "500(-80)" in red;
    /// with defence 600 it reads "500" in green.
    /// </summary>
    void InitBossInfoPanel()
    {
        Shark.Tab_WorldBoss data = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (data == null)
        {
            return;
        }

        int iDesc1 = 101;  //玄冥
        int iDesc2 = 102;
        RoleAttrData tempData = GameManager.gameManager.PlayerDataPool.AttrData;
        int iSelfAttack = tempData.XuanMingAttack;
        int iSelfDefence = tempData.XuanMingDefence;
        if (data.SceneID == (int)GameDefine_Globe.EScenePk.EScenePk_PlayerCamp_ChunYang)
        {
            iDesc1 = 103;
            iDesc2 = 104;
            iSelfAttack = tempData.ChunYangAttack;
            iSelfDefence = tempData.ChunYangDefence;
        }
        else if (data.SceneID == (int)GameDefine_Globe.EScenePk.EScenePk_PlayerCamp_WuJi)
        {
            iDesc1 = 105;
            iDesc2 = 106;
            iSelfAttack = tempData.WuJiAttack;
            iSelfDefence = tempData.WuJiDefence;
        }

        UIManager.SetLabel(AttrName[0], StrDictionary.GetClientDictionaryString("#{ " + iDesc1 + "}"));
        UIManager.SetLabel(AttrName[1], StrDictionary.GetClientDictionaryString("#{ " + iDesc2 + "}"));

        UIManager.SetLabel(AttrValue[0], data.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], data.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], data.Penetrate.ToString() + 
            ((iSelfDefence < data.Penetrate) ? ("(" + (iSelfDefence - data.Penetrate).ToString() + ")") : "")
            );
        UIManager.SetLabelColor(AttrValue[2], (iSelfDefence < data.Penetrate) ? 
            ColorManager.ItemQualityColor[(int)QualityType.QUALITY_RED] : ColorManager.ItemQualityColor[(int)QualityType.QUALITY_GREEN]);
        UIManager.SetLabel(AttrValue[3], data.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[4], data.Tenacity.ToString() +
            ((iSelfAttack < data.Tenacity) ? ("(" + (iSelfAttack - data.Tenacity).ToString() + ")") : "")
            );
        UIManager.SetLabelColor(AttrValue[4], (iSelfAttack < data.Tenacity) ? 
            ColorManager.ItemQualityColor[(int)QualityType.QUALITY_RED] : ColorManager.ItemQualityColor[(int)QualityType.QUALITY_GREEN]);
    }
    #endregion    

    #region 辅助函数
    /// <summary>
    /// Also visits hidden rows, which is harmless since they are reset anyway on reuse.
    /// </summary>
    void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            SetButtonSelect(trans, false);
        }
    }

    

    /// <summary>
    /// Scans class 9 rows, skipping dangerous ones; the last qualifying row in the table's
    /// enumeration order wins. Its floor button is clicked to rebuild the list, then its row is
    /// found by name and selected. If every row is dangerous, no floor click happens and child 0 of
    /// the list built in Awake is selected.
    /// </summary>
    void SelectMonster()
    {
        int iValue = -1;
        int iClass = -1;
        GameObject go = null;
        foreach (var tab in Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetData())
        {
            if (tab.Value.Class / 100 != 9)
            {
                continue;
            }

            if (IsDanger(tab.Value))
            {
                continue;
            }

            iValue = tab.Key;
            iClass = tab.Value.Class % 100;
        }

        if (iClass > 0)
        {
            OnFloorBtnClick(FloorBtnList.Find(iClass.ToString()).gameObject);
        }

        if (iValue > 0)
        {
            Transform trans = UnitList.transform.Find(iValue.ToString());
            if (trans != null)
            {
                go = trans.gameObject;
            }
        }

        if (go == null)
        {
            go = UnitList.transform.GetChild(0).gameObject;
        }

        OnBossUnitBtnClick(go);
    }

    /// <summary>
    /// Orders LONGYAO rows first, then BOSS, then WORLD_BOSS, then all other types by ascending
    /// RoleBaseAttr level; BOSS against WORLD_BOSS returns -1, so BOSS comes first. Unparsable
    /// names or missing rows return -1.
    /// </summary>
    int OnCustomCompare(Transform a, Transform b)
    {
        int iId1 = -1;
        if (!int.TryParse(a.name, out iId1))
        {
            return -1;
        }
        int iId2 = -1;
        if (!int.TryParse(b.name, out iId2))
        {
            return -1;
        }
        Shark.Tab_WorldBoss data1 = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(iId1);
        if (data1 == null)
        {
            return -1;
        }
        Shark.Tab_WorldBoss data2 = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(iId2);
        if (data2 == null)
        {
            return -1;
        }

        // Type is checked on the first item before the second, so two rows of the same leading
        // type compare as 0.
        if (data1.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_LONGYAO)
        {
            return (data2.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_LONGYAO) ? 0 : -1;
        }

        if (data2.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_LONGYAO)
        {
            return 1;
        }

        if (data1.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_BOSS)
        {
            return (data2.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_BOSS) ? 0 : -1;
        }

        if (data2.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_BOSS)
        {
            return 1;
        }

        if (data1.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_WORLD_BOSS)
        {
            return (data2.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_WORLD_BOSS) ? 0 : -1;
        }

        if (data2.Type == (int)Shark.WorldBossType.WORLD_BOSS_TYPE_WORLD_BOSS)
        {
            return 1;
        }

        // Only rows of none of the three listed types reach this level comparison.
        Shark.Tab_RoleBaseAttr roleAttr1 = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(data1.Param);
        if (roleAttr1 == null)
        {
            return -1;
        }
        Shark.Tab_RoleBaseAttr roleAttr2 = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(data2.Param);
        if (roleAttr2 == null)
        {
            return -1;
        }
        if (roleAttr1.Level < roleAttr2.Level)
        {
            return -1;
        }
        else if (roleAttr1.Level == roleAttr2.Level)
        {
            return 0;
        }

        return 1;
    }

    /// <summary>
    /// The timer is reset only after AnimaLogic is available, so while the model is still loading,
    /// the check repeats on each call until the animation logic appears. It then plays the start
    /// motion of the boss's first skill and waits 8 seconds.
    /// </summary>
    void UpdateAnima()
    {
        if (AnimaTime < Time.time)
        {
            if (AnimaLogic == null && FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
            {
                AnimaLogic = FakeObj.ObjAnim.AnimLogic;
            }

            if (AnimaLogic != null)
            {
                Shark.Tab_WorldBoss worldBoss = Shark.DataInstance<Shark.Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
                if (worldBoss != null)
                {
                    Shark.Tab_RoleBaseAttr roleBaseAttr = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(worldBoss.Param);
                    if (roleBaseAttr != null)
                    {
                        Shark.Tab_SkillEx skill = Shark.DataInstance<Shark.Tab_SkillEx>.Instance.GetDataById(roleBaseAttr.SkillIdList[0]);
                        if (skill != null)
                        {
                            AnimaLogic.Play(skill.SatrtMotionId);
                        }
                    }
                }
                AnimaTime = Time.time + 8.0f;
            }
        }
    }

    /// <summary>
    /// The camp comes from Class % 100: 2 is ChunYang, 3 is WuJi, anything else is XuanMing. A boss
    /// is dangerous when its Penetrate exceeds the player's defence or its Tenacity exceeds the
    /// player's attack; Penetrate 500 against defence 420 is dangerous even with enough attack.
    /// </summary>
    bool IsDanger(Shark.Tab_WorldBoss data)
    {
        RoleAttrData tempData = GameManager.gameManager.PlayerDataPool.AttrData;
        int iSelfAttack = tempData.XuanMingAttack;
        int iSelfDefence = tempData.XuanMingDefence;

        if (data.Class % 100 == 2)
        {
            iSelfAttack = tempData.ChunYangAttack;
            iSelfDefence = tempData.ChunYangDefence;
        }
        else if (data.Class % 100 == 3)
        {
            iSelfAttack = tempData.WuJiAttack;
            iSelfDefence = tempData.WuJiDefence;
        }

        if (data.Penetrate > iSelfDefence || data.Tenacity > iSelfAttack)
        {
            return true;
        }

        return false;
    }
    #endregion
}
