/*
 * Drives a world-boss browsing window: a scrollable grid of boss rows on the left, and a
 * right-hand panel with a 3D preview model, counters, drops and pop-up panels. Awake binds every
 * widget from the root's AttributeList by fixed index and builds the grid, then calls OnEnable and
 * Start itself. Start selects the row named "899", which flows through OnBossUnitBtnClick into
 * InitRightPanel. Per-frame Update ticks respawn countdowns and replays a skill motion on the
 * preview model. Two event subscriptions, registered in OnEnable and removed in OnDisable, refresh
 * single rows by boss id when state or attention changes.
 */
using UnityEngine;

using System;


using System.Collections.Generic;

using Shark;

using Games;

using Games.Item;

using Games.LogicObj;


using Games.GlobeDefine;

using Games.FakeObject;

/// <summary>
/// Each grid row's GameObject name holds its Tab_WorldBoss id as text, and several methods parse it
/// back to find the row. CurSelectId is the one boss shown on the right, and -1 means none.
/// </summary>
public class ManMoDaoUILogic : ComponentBase{
	GameObject UnitPrefab;
	UIGrid UnitList;
	UIScrollView ScrollView;
	UICenterOnChild CenterOnChild;
	UILabel CountDesc;
	UILabel CountLabel;
	UILabel Notice;
	GameObject MonsterPanel;
	UILabel MonsterName;
	UILabel MonsterDesc;
	UILabel MonsterCount;
	GameObject BossPanel;
	GameObject DropPanel;
	Transform ItemList;
	GameObject AttentionSprite;
	GameObject BossInfoPanel;
	UITexture FakeObjTexture;
	UILabel[] AttrValue;
	GameObject KillInfoPanel;
	UILabel[] KillList;
	int CurClassId;
	int CurSelectId;
	FakeObject FakeObj;
	float AnimaTime;
	Games.Animation_Modle.AnimationLogic AnimaLogic;
	/// <summary>
	/// Boss id to the countdown label shown on that boss's row. It is filled by ResetUnit, and only
	/// the first label added for an id is kept. It is emptied only when InitUnitList rebuilds the
	/// grid.
	/// </summary>
	Dictionary<int, UILabel> m_DicCountDown;

    /// <summary>
    /// Read from the player data pool on every access, so it always reflects the current pool
    /// object.
    /// </summary>
    WorldBossData BossData
    {
        get { return GameManager.gameManager.PlayerDataPool.WorldBossData; }
    }

    /// <summary>
    /// The order matters. Widgets must be bound before the texture and grid are used. CurClassId is
    /// set to 8 after InitAttrbutes resets it to -1, so the grid lists only bosses whose Class /
    /// 100 equals 8. The custom sort must be set before InitUnitList calls Reposition.
    /// </summary>
    public override void Awake()
    {
        InitAttrbutes();
        FakeObj = new FakeObject();
        // The preview model is rendered by the FakeObjRoot camera into its target texture, and
        // this UITexture displays that texture.
        FakeObjTexture.mainTexture = (RenderTexture)GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        CurClassId = 8;
        CurSelectId = -1;
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        InitUnitList();
        CenterOnChild.Recenter();
        OnEnable();
        Start();
    }

    /// <summary>
    /// Relies on a fixed index layout in AttributeList.m_lstGameObj. Slots 0–26 are widgets, 27–34
    /// are buttons, 35 is the kill panel and 36 is the quality effect used in InitDropPanel.
    /// Reordering the list in the prefab breaks every binding here and the cleanup loop in Dispose.
    /// </summary>
    void InitAttrbutes()
    {
        m_DicCountDown = new Dictionary<int, UILabel>();
        CurClassId = -1;
        CurSelectId = -1;
        AnimaTime = 0;
        List<GameObject> lstGameObj = this.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        this.UnitPrefab = lstGameObj[0];
        this.UnitList = lstGameObj[1].GetComponent<UIGrid>();
        this.ScrollView = lstGameObj[2].GetComponent<UIScrollView>();
        this.CenterOnChild = lstGameObj[3].GetComponent<UICenterOnChild>();
        this.CountDesc = lstGameObj[4].GetComponent<UILabel>();
        this.CountLabel = lstGameObj[5].GetComponent<UILabel>();
        this.Notice = lstGameObj[6].GetComponent<UILabel>();
        this.MonsterPanel = lstGameObj[7];
        this.MonsterName = lstGameObj[8].GetComponent<UILabel>();
        this.MonsterDesc = lstGameObj[9].GetComponent<UILabel>();
        this.MonsterCount = lstGameObj[10].GetComponent<UILabel>();
        this.BossPanel = lstGameObj[11];
        this.DropPanel = lstGameObj[12];
        this.ItemList = lstGameObj[13].transform;
        this.AttentionSprite = lstGameObj[14];
        this.BossInfoPanel = lstGameObj[15];
        this.FakeObjTexture = lstGameObj[16].GetComponent<UITexture>();
        this.AttrValue = new UILabel[5]
		{
			lstGameObj[17].GetComponent<UILabel>(),
			lstGameObj[18].GetComponent<UILabel>(),
			lstGameObj[19].GetComponent<UILabel>(),
			lstGameObj[20].GetComponent<UILabel>(),
			lstGameObj[21].GetComponent<UILabel>()
		}; 
        this.KillList = new UILabel[5]
		{
			lstGameObj[22].GetComponent<UILabel>(),
			lstGameObj[23].GetComponent<UILabel>(),
			lstGameObj[24].GetComponent<UILabel>(),
			lstGameObj[25].GetComponent<UILabel>(),
			lstGameObj[26].GetComponent<UILabel>()
		};
        this.KillInfoPanel = lstGameObj[35];
        lstGameObj[27].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnHelpBtnClick)));
        lstGameObj[28].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnGotoBtnClick)));
        lstGameObj[29].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnKillInfoPanelBtnClick)));
        lstGameObj[30].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnBossInfoBtnClick)));
        // Two buttons, slots 31 and 32, both close the kill panel. Slots 33 and 34 likewise both
        // close the boss-info panel.
        lstGameObj[31].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnCloseKillInfoBtnClick)));
        lstGameObj[32].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnCloseKillInfoBtnClick)));
        lstGameObj[33].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnCloseBossInfoBtnClick)));
        lstGameObj[34].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnCloseBossInfoBtnClick)));
    }

    /// <summary>
    /// Suppresses the click sound for the first selection, which Start makes without user input.
    /// </summary>
    private bool IsFirst = true;
    void Start()
    {
        SelectMonster();
    }

    /// <summary>
    /// Called by Awake and again whenever the component is re-enabled. It re-shows the preview
    /// model and redraws the right panel for the current selection, so the view matches data that
    /// may have changed while hidden.
    /// </summary>
    void OnEnable()
    {
        if (null != FakeObj)
        {
            FakeObj.ShowFakeObj();
        }
        InitRightPanel();
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_UpdateWorldBossState, UpdateWorldBossState);
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.ET_UpdateWorldBossAttention, UpdateWorldBossAttention);
        UIManager.AddCacheUIInfo(UIInfo.ManMoDaoUI);
    }

    /// <summary>
    /// Must mirror OnEnable's registrations exactly. Otherwise the event manager keeps calling a
    /// hidden or disposed window.
    /// </summary>
    void OnDisable()
    {
        if (null != FakeObj)
        {
            FakeObj.HideFakeObj();
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_UpdateWorldBossState, UpdateWorldBossState);
        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.ET_UpdateWorldBossAttention, UpdateWorldBossAttention);
    }

    void OnDestroy()
    {
        if (null != FakeObj)
        {
            // Passes true here, unlike OnDisable. The Dispose path reaches this call after
            // OnDisable has already hidden the model once.
            FakeObj.HideFakeObj(true);
        }
    }

    /// <summary>
    /// FixedUpdate is called by hand here, so countdowns and animation advance once per Update
    /// call.
    /// </summary>
    public override void Update()
    {
        FixedUpdate();
        if (null != FakeObj)
        {
            FakeObj.Update();
        }
    }

    void FixedUpdate()
    {
        UpdateCountDownTime();
        UpdateAnima();
    }

    /// <summary>
    /// Called with the clicked row. The name is parsed as the boss id; non-numeric names, names
    /// below zero (hidden rows are named "-1") and ids absent from the table are ignored. Every
    /// row's highlight is cleared before the clicked row is marked. Only then is CurSelectId
    /// changed and the right panel rebuilt, because InitRightPanel reads CurSelectId.
    /// </summary>
    public void OnBossUnitBtnClick(GameObject go)
    {
        int nId = -1;
        if (!int.TryParse(go.name, out nId))
        {
            return;
        }
        if (nId < 0)
        {
            return;
        }
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if (null == vData)
        {
            return;
        }
        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        }
        IsFirst = false;
        ClearAllButton();
        SetButtonSelect(go.transform, true, BossData.IsBossDie(nId));
        CurSelectId = nId;
        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);
        // Delays the first skill motion by 2 seconds after a selection. UpdateAnima waits until
        // Time.time passes this value.
        AnimaTime = Time.time + 2.0f;
    }

    public void OnBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        InitBossInfoPanel();
    }

    public void OnCloseBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        // The panel is deactivated by the callback, not directly.
        UIAnimationUtil.CommonCloseUI(BossInfoPanel, CloseBossInfoPanel);
    }

    void CloseBossInfoPanel() 
    {
        BossInfoPanel.SetActive(false);
    }

    public void OnKillInfoPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        InitKillInfoPanel();
    }

    public void OnCloseKillInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        UIAnimationUtil.CommonCloseUI(KillInfoPanel, CloseKillInfoPanel);
        // The panel is also deactivated directly here, right after the close animation is
        // requested.
        KillInfoPanel.SetActive(false);
    }

    void CloseKillInfoPanel() 
    {
        KillInfoPanel.SetActive(false);
    }

    /// <summary>
    /// The level is read from AttrData.Level. Below 371 only tip 11170 is shown and the window
    /// stays open. Otherwise the go request for CurSelectId is sent and the window closes.
    /// </summary>
    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);
        // 强制关闭好友界面
        CEventManager.Instance.FireEvent(EEventType.ET_ForceCloseFriendPanel);
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 371)
        {
            MessageTipManager.ShowTips(11170);
        }
        else
        {
            BossData.RequestGotoWorldBoss(CurSelectId);
            UIManager.CloseUI(UIInfo.ManMoDaoUI);
        }
    }

    /// <summary>
    /// Sends the quit-team request before the go request, then closes the window.
    /// </summary>
    public void LeaveTeamAndGoCopyScene()
    {
        GameManager.gameManager.TeamManager.RequestQuitTeam(Singleton<ObjManager>.Instance.MainPlayer.GUID);
        BossData.RequestGotoWorldBoss(CurSelectId);
        UIManager.CloseUI(UIInfo.ManMoDaoUI);
    }

    /// <summary>
    /// Toggles attention: it sends Add = true when the selected boss is not yet attentioned, and
    /// false when it is. Nothing is redrawn here; rows and the panel refresh in
    /// UpdateWorldBossAttention when ET_UpdateWorldBossAttention fires.
    /// </summary>
    public void OnAttentionBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        bool bAdd = !BossData.IsAttentioned(CurSelectId);
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask();
        ask.BossId = CurSelectId;
        ask.Add = bAdd;
        NetworkSystem.Instance.SendMessage(ask);
    }

    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        string title = StrDictionary.GetClientDictionaryString("#{99102}");
        string content = StrDictionary.GetClientDictionaryString("#{99101}");
        HelpTipsUI.OpenWaitBox(title, content);
    }

    /// <summary>
    /// Rebuilds the grid by reusing existing children in order and instantiating the prefab only
    /// when the bosses outnumber the children. A boss gets a row when its Class / 100 equals
    /// CurClassId and the player's level is at least its LevelLimit. For example, Class 812 gives
    /// 812 / 100 = 8 under integer division, so it matches class 8.
    /// </summary>
    void InitUnitList()
    {
        m_DicCountDown.Clear();
        int nPlayerLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        int nCount = 0;
        Dictionary<int, Tab_WorldBoss>.Enumerator em = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (em.MoveNext())
        {
            if (em.Current.Value.Class / 100 == CurClassId)
            {
                if (nPlayerLevel >= em.Current.Value.LevelLimit)
                {
                    GameObject tempGo = null;
                    if (nCount < UnitList.transform.childCount)
                    {
                        tempGo = UnitList.transform.GetChild(nCount).gameObject;
                        tempGo.SetActive(true);
                    }
                    if (null == tempGo)
                    {
                        tempGo = GameObject.Instantiate(UnitPrefab) as GameObject;
                        tempGo.transform.parent = UnitList.transform;
                        tempGo.transform.localPosition = Vector3.zero;
                        tempGo.transform.localRotation = Quaternion.identity;
                        tempGo.transform.localScale = Vector3.one;
                    }
                    // Assigns rather than adds the handler, so reused rows do not collect
                    // duplicate click callbacks.
                    UIEventListener.Get(tempGo).onClick = OnBossUnitBtnClick;
                    // The row name becomes the boss id, the key that OnBossUnitBtnClick, the event
                    // handlers, ClearAllButton and OnCustomCompare parse back.
                    tempGo.name = em.Current.Key.ToString();
                    ResetUnit(tempGo.transform, em.Current.Value);
                    nCount++;
                }
            }
        }
        em.Dispose();
        // Leftover children are hidden and renamed "-1". The id lookups then never match them, and
        // the click handler rejects them as negative.
        for (int i = nCount; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            trans.gameObject.SetActive(false);
            trans.name = "-1";
        }
        // Reposition applies OnCustomCompare, which is set as the grid's sort in Awake.
        UnitList.Reposition();
    }

    /// <summary>
    /// Redraws one row from its table data. A boss counts as alive once its respawn time is earlier
    /// than the current server time. Monster-type rows show the "Special" child with a group-point
    /// name and a countdown. Other rows show "Normal" with Alive/Die name variants, an attention
    /// mark and a countdown only while dead. Monster rows are never greyed, and never passed as
    /// dead to SetButtonSelect.
    /// </summary>
    void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        if (null == vData)
        {
            return ;
        }
        UILabel tempLabel = null;
        long lTime = BossData.GetBossRespawnTime(vData.Id);
        bool bAlive = lTime < ServerTimeHelper.CurServerTime;
        bool isMonster = vData.Type == (int)EWorldBossType.Monster;
        SetButtonSelect(trans, CurSelectId == vData.Id, (!isMonster && !bAlive));
        
        Transform tempTrans = trans.Find("Special");
        if ( null != tempTrans)
        {
            tempTrans.gameObject.SetActive(isMonster);
            if (isMonster)
            {
                Transform Name = tempTrans.Find("Name");
                if (null != Name)
                {
                    // For Monster-type bosses, Param is looked up as a Tab_GroupPoint id; in the
                    // Normal branch it is a Tab_RoleBaseAttr id.
                    Tab_GroupPoint vRefreshPoint = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vData.Param);
                    if (null != vRefreshPoint)
                    {
                        UIManager.SetLabel(Name.GetComponent<UILabel>(), vRefreshPoint.Name);
                    }
                }
                Name = tempTrans.Find("CountDown");
                if (null != Name)
                {
                    tempLabel = Name.GetComponent<UILabel>();
                    if (null != tempLabel)
                    {
                        UIManager.SetLabel(tempLabel, UITool.GetLeftTimeString(lTime));
                        if (!m_DicCountDown.ContainsKey(vData.Id))
                        {
                            // Registering the label lets UpdateCountDownTime keep ticking it every
                            // frame without redrawing the whole row.
                            m_DicCountDown.Add(vData.Id, tempLabel);
                        }
                    }
                }
            }
        }
        tempTrans = trans.Find("Normal");
        if (null != tempTrans)
        {
            tempTrans.gameObject.SetActive(!isMonster);
            if (!isMonster)
            {
                Tab_RoleBaseAttr vRole = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
                if ( null == vRole)
                {
                    // A missing role returns early, so the icon section below is skipped and the
                    // icon keeps its previous sprite and gray state.
                    return ;
                }
                Transform Name = tempTrans.Find("Alive");
                if (null != Name)
                {
                    Name.gameObject.SetActive(bAlive);
                    if (bAlive)
                    {
                        Transform temp = Name.Find("Name");
                        if (null != temp)
                        {
                            tempLabel = temp.GetComponent<UILabel>();
                            // Text is the role name followed by "Lv." and the level, for example a
                            // level 60 role named X becomes "XLv.60".
                            UIManager.SetLabel(tempLabel, vRole.Name + "Lv." + vRole.Level);
                        }
                    }
                }
                Name = tempTrans.Find("Die");
                if (null != Name)
                {
                    Name.gameObject.SetActive(!bAlive);
                    if (!bAlive)
                    {
                        Transform temp = Name.Find("Name");
                        if (null != temp)
                        {
                            tempLabel = temp.GetComponent<UILabel>();
                            UIManager.SetLabel(tempLabel, vRole.Name + "Lv." + vRole.Level);
                        }
                    }
                }
                Name = tempTrans.Find("Attention");
                if (null != Name)
                {
                    Name.gameObject.SetActive(BossData.IsAttentioned(vData.Id));
                }
                Name = tempTrans.Find("CountDown");
                if (null != Name)
                {
                    Name.gameObject.SetActive(!bAlive);
                    if (!bAlive)
                    {
                        tempLabel = Name.GetComponent<UILabel>();
                        if (null != tempLabel)
                        {
                            UIManager.SetLabel(tempLabel, UITool.GetLeftTimeString(lTime));
                            if (!m_DicCountDown.ContainsKey(vData.Id))
                            {
                                m_DicCountDown.Add(vData.Id, tempLabel);
                            }
                        }
                    }
                }
            }
        }
        tempTrans = trans.Find("Icon");
        if (null != tempTrans)
        {
            GrayUISprite tempSprite = tempTrans.GetComponent<GrayUISprite>();
            UIManager.SetSprite(tempSprite, vData.Icon);
            if (isMonster || bAlive)
            {
                tempSprite.ClearGray();
            }
            else
            {
                tempSprite.SetGray();
            }
        }
    }

    /// <summary>
    /// Marks a row as selected or not. A selected row's UIButton is disabled, so clicking it again
    /// does nothing until another row is chosen. Among the unselected sprites, exactly one of
    /// UnSelect and DieButton is visible, decided by bDie. The icon alpha is 1.0 when selected and
    /// 0.7 otherwise.
    /// </summary>
    void SetButtonSelect(Transform trans, bool bSelect, bool bDie)
    {
        UIButton tempBtn = trans.GetComponent<UIButton>();
        if (null != tempBtn)
        {
            tempBtn.isEnabled = !bSelect;
        }
        Transform tempTrans =  trans.Find("Button");
        if (null != tempTrans)
        {
            Transform select = tempTrans.Find("Select");
            if (null != select)
            {
                select.gameObject.SetActive(bSelect);
            }
            select = tempTrans.Find("UnSelect");
            if (null != select)
            {
                select.gameObject.SetActive(!bSelect && !bDie);
            }
            select = tempTrans.Find("DieButton");
            if (null != select)
            {
                select.gameObject.SetActive(!bSelect && bDie);
            }
        }
        tempTrans = trans.Find("ButtonSelect");
        if (null != tempTrans)
        {
            tempTrans.gameObject.SetActive(bSelect);
        }
        tempTrans = trans.Find("Icon");
        if (null != tempTrans)
        {
            UISprite tempSprite = tempTrans.GetComponent<UISprite>();
            if (null != tempSprite)
            {
                Color vColor = tempSprite.color;
                vColor.a = bSelect ? 1.0f : 0.7f;
                tempSprite.color = vColor;
            }
        }
    }

    /// <summary>
    /// Redraws only rows whose name parses to the changed boss id. The kill panel is rebuilt only
    /// if it is currently open.
    /// </summary>
    void UpdateWorldBossState(int nBossId)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int nId = -1;
            if (int.TryParse(trans.name, out nId) && nId == nBossId)
            {
                Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
                if (null != vData)
                {
                    ResetUnit(trans, vData);
                }
            }
        }
        if (KillInfoPanel.activeSelf)
        {
            InitKillInfoPanel();
        }
    }

    void UpdateWorldBossAttention(int nBossId, bool bAdd)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int nId = -1;
            if (int.TryParse(trans.name, out nId) && nId == nBossId)
            {
                Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
                if (null != vData)
                {
                    ResetUnit(trans, vData);
                }
            }
        }
        // The right panel is refreshed only when the changed boss is the one being viewed, which
        // keeps the attention sprite in step.
        if (nBossId == CurSelectId)
        {
            InitRightPanel();
        }
        // Adding attention opens an OK box with dictionary string 11158, while removing it shows
        // tip 11169.
        if (bAdd)
        {
            MessageBoxLogic.OpenOKBox(StrDictionary.GetClientDictionaryString("#{11158}", new object[0]), null, null);
        }
        else
        {
            MessageTipManager.ShowTips(11169);
        }
    }

    /// <summary>
    /// InitModel runs first so the preview switches before the panels fill. A missing table row
    /// falls through to the world-boss panel.
    /// </summary>
    void InitRightPanel()
    {
        this.InitModel();
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if ((null != vData) && (vData.Type == (int)EWorldBossType.Monster))
        {
            InitMonsterPanel();
        }
        else
        {
            InitWorldBossPanel();
		}
        InitCountlabel();
    }

    void InitMonsterPanel()
    {
        MonsterPanel.SetActive(true);
        BossPanel.SetActive(false);
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if ( null == vData)
        {
            return ;
        }
        Tab_GroupPoint vRefreshPoint = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vData.Param);
        if ( null == vRefreshPoint)
        {
            return ;
        }
        UIManager.SetLabel(MonsterName, vRefreshPoint.Name);
        UIManager.SetLabel(MonsterDesc, StrDictionary.GetClientDictionaryString("#{99103}"));
        // The value from GetWorldBossData is shown green when above zero and red at zero or below.
        int nCount = BossData.GetWorldBossData(CurSelectId);
        UIManager.SetLabel(MonsterCount, nCount.ToString());
        UIManager.SetLabelColor(MonsterCount, (nCount > 0) ? ColorManager.ItemQualityColor[(int)EItemQuality.Green] :
            ColorManager.ItemQualityColor[(int)EItemQuality.Red]);
    }

    void InitWorldBossPanel()
    {
        MonsterPanel.SetActive(false);
        BossPanel.SetActive(true);
        InitDropPanel();
    }

    /// <summary>
    /// Rebuilds the fake object only when the boss's FakeObjID differs from the loaded one, so
    /// reselecting the same boss keeps the model. AnimaLogic is cleared on rebuild so that
    /// UpdateAnima fetches the new model's animation logic.
    /// </summary>
    void InitModel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if ( null == vData)
        {
            return ;
        }
        if ( null == FakeObj)
        {
            FakeObj = new FakeObject();
        }
        if ( null == FakeObj.FakeObjectById || FakeObj.FakeObjectById.Id != vData.FakeObjID)
        {
            FakeObj.initFakeObject(vData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans);
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// GetWorldBossTireCount returns the used count and gives the maximum through the out
    /// parameter. Monster-type bosses show remaining uses, which is max minus used, coloured with
    /// quality colour 5 at zero or below. Other bosses show the used count, coloured once it
    /// reaches the maximum. For example, max 3 and used 1 displays "2/3" for a monster and "1/3"
    /// otherwise.
    /// </summary>
    void InitCountlabel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if ( null == vData)
        {
            return ;
        }
        int nMaxCount = -1;
        int nCount = BossData.GetWorldBossTireCount(vData.Tired, out nMaxCount);
        string uiValueText = null;
        if (vData.Type == (int)EWorldBossType.Monster)
        {
            nCount = nMaxCount - nCount;
            uiValueText = nCount <= 0 ? ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nCount.ToString()) : nCount.ToString();
            UIManager.SetLabel(CountDesc, StrDictionary.GetClientDictionaryString("#{99104}"));
        }
        else
        {
            uiValueText = nCount >= nMaxCount ? ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nCount.ToString()) : nCount.ToString();
            UIManager.SetLabel(CountDesc, StrDictionary.GetClientDictionaryString("#{99105}"));
        }
        UIManager.SetLabel(CountLabel, ChatTool.SetTextColor(ColorManager.UITextColor[(int)ColorManager.EColor.Text_System_NPC], uiValueText + "/" + nMaxCount));
    }

    /// <summary>
    /// Fills each child of ItemList from vData.ShowItemIDList at the same index, so the table list
    /// is read once per slot child. Items of class EIC_MyztAll get a ShenShouItemCtrl whose preview
    /// handles clicks. All others get a CItem carrying only the item id. The click list is cleared
    /// before adding, so repeated panel refreshes never stack handlers.
    /// </summary>
    void InitDropPanel()
    {
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (null == vData)
        {
            return;
        }
        Tab_RoleBaseAttr vRole = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (null == vRole)
        {
            return;
        }
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform trans = ItemList.GetChild(i);
            int nItemId = vData.ShowItemIDList[i];
            UIItemCtrl ctrl = this.CheckAndAddComp<UIItemCtrl>(trans.gameObject, true, null);
            ctrl.SetParam(false, false, false, false);
            ctrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[36]);
            ctrl.SetDefaultButtonClick();

            ShenShouItemCtrl shenShouCtrl = null;
            UIButton btn = trans.GetComponent<UIButton>();
            if (btn == null)
            {
                continue;
            }
            EItemClass eItemClass = ItemTool.GetItemClass(nItemId);
            if (EItemClass.EIC_MyztAll == eItemClass)
            {
                shenShouCtrl = this.CheckAndAddComp<ShenShouItemCtrl>(trans.gameObject, true, null);
            }
            if (EItemClass.EIC_MyztAll == eItemClass)
            {
                shenShouCtrl.SetItem(nItemId);
                shenShouCtrl.IsEquiped(false);
                shenShouCtrl.IsShowBtn(false);
                ctrl.SetShowGetWay(false);
                btn.onClick.Clear();
                btn.onClick.Add(new EventDelegate(new EventDelegate.Callback(shenShouCtrl.PreviewBtnOnClick)));
            }
            else
            {
                // Reuses the control's existing CItem when it has one, and CleanUp resets it
                // before the new id is set.
                CItem Item = ctrl.Item;
                if (null == Item)
                {
                    Item = new CItem();
                }
                Item.CleanUp();
                Item.ItemId = vData.ShowItemIDList[i];
                ctrl.ChangeItem(Item);
                ctrl.SetShowGetWay(false);
                btn.onClick.Clear();
                btn.onClick.Add(new EventDelegate(new EventDelegate.Callback(ctrl.BtnOnClick)));
            }
        }
        // Refreshed on every panel rebuild, which is how an attention toggle becomes visible here.
        AttentionSprite.SetActive(BossData.IsAttentioned(CurSelectId));
    }

    void InitBossInfoPanel()
    {
        // The pop-up animation is added before the data check, so the panel still opens, with its
        // old values, when the boss id has no table row.
        UIAnimationUtil.AddPopUIAnimation((int)GlobeVar.PopAnimationType.BTT, BossInfoPanel);
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if ( null == vData)
        {
            return ;
        }
        UIManager.SetLabel(AttrValue[0], vData.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], vData.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], vData.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[3], vData.Hit.ToString());
        UIManager.SetLabel(AttrValue[4], vData.Dodge.ToString());
    }

    /// <summary>
    /// Shows up to KillList.Length entries, walking the list from its last element backwards. With
    /// 7 entries, indices 6, 5, 4, 3 and 2 fill slots 0–4; with 2 entries, only slots 0–1 are
    /// shown. A null list returns after the pop-up animation, leaving labels untouched.
    /// </summary>
    void InitKillInfoPanel()
    {
        UIAnimationUtil.AddPopUIAnimation((int)GlobeVar.PopAnimationType.BTT, KillInfoPanel);
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> vList = BossData.GetBossKillInfo(CurSelectId);
        if ( null == vList)
        {
            return ;
        }
        if (vList.Count <= 0)
        {
            Notice.gameObject.SetActive(true);
            UIManager.SetLabel(Notice, StrDictionary.GetClientDictionaryString("#{11172}"));
        }
        else
        {
            Notice.gameObject.SetActive(false);
        }
        int nIndex = vList.Count - 1;
        for (int i = 0; i < KillList.Length; i++)
        {
            if (nIndex < 0)
            {
                KillList[i].gameObject.SetActive(false);
            }
            else
            {
                KillList[i].gameObject.SetActive(true);
                UIManager.SetLabel(KillList[i], ChatTool.SetTextColor("[EADC96FF]",
                    StrDictionary.GetClientDictionaryString("#{11157}", vList[nIndex].KillerName)));
                Transform trans = KillList[i].transform.Find("Time");
                if (null != trans)
                {
                    UIManager.SetLabel(trans.GetComponent<UILabel>(), UITool.GetWorldBossKillTime(vList[nIndex].KillTime));
                }
                nIndex--;
            }
        }
    }

    /// <summary>
    /// Parses every child's name as an int, including hidden rows named "-1".
    /// </summary>
    void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            SetButtonSelect(trans, false, BossData.IsBossDie(int.Parse(trans.name)));
        }
    }

    /// <summary>
    /// Ticks each registered countdown whose label is active. Once a boss's respawn time has
    /// passed, the label's parent transform is handed to ResetUnit instead of updating the text.
    /// Otherwise the label shows the time left until the respawn time.
    /// </summary>
    void UpdateCountDownTime()
    {
        Dictionary<int, UILabel>.Enumerator em = m_DicCountDown.GetEnumerator();
        while (em.MoveNext())
        {
            if (em.Current.Value.gameObject.activeSelf)
            {
                long lTime = BossData.GetBossRespawnTime(em.Current.Key);
                if (lTime < ServerTimeHelper.CurServerTime)
                {
                    Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(em.Current.Key);
                    if (null != vData)
                    {
                        ResetUnit(em.Current.Value.transform.parent, vData);
                    }
                }
                else
                {
                    UIManager.SetLabel(em.Current.Value, UITool.GetLeftTimeString(lTime));
                }
            }
        }
        em.Dispose();
    }

    /// <summary>
    /// Selects the row named "899" through the normal click path. Because IsFirst is still true at
    /// this point, no sound plays for this selection.
    /// </summary>
    void SelectMonster()
    {
        GameObject tempGo = null;
        if ( null == tempGo)
        {
            tempGo = UnitList.transform.Find("899").gameObject;
        }
        OnBossUnitBtnClick(tempGo);
    }

    /// <summary>
    /// Sort comparison for the grid. Rows whose names or table entries cannot be resolved, and
    /// Monster-type rows, sort before their counterpart. Otherwise rows order by their role's
    /// Level, ascending. For example, levels 60 and 80 compare as -1, so the level-60 boss comes
    /// first; equal levels return 0.
    /// </summary>
    int OnCustomCompare(Transform a, Transform b)
    {
        int nId = -1;
        if (!int.TryParse(a.name, out nId))
        {
            return -1;
        }
        int nCompareId = -1;
        if (!int.TryParse(b.name, out nCompareId))
        {
            return -1;
        }
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nId);
        if ( null == vData)
        {
            return -1;
        }
        if (vData.Type == (int)EWorldBossType.Monster)
        {
            return -1;
        }
        Tab_WorldBoss vCompare = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nCompareId);
        if ( null == vCompare)
        {
            return -1;
        }
        if (vCompare.Type == (int)EWorldBossType.Monster)
        {
            return 1;
        }
        Tab_RoleBaseAttr vRole = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if ( null == vRole)
        {
            return -1;
        }
        Tab_RoleBaseAttr vCompareRole = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vCompare.Param);
        if ( null == vCompareRole )
        {
            return -1;
        }
        if (vRole.Level < vCompareRole.Level)
        {
            return -1;
        }
        else if (vRole.Level == vCompareRole.Level)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Once AnimaTime has passed, it caches the model's animation logic if it is not already held.
    /// It then plays the start motion of the first skill in the role's SkillIdList and schedules
    /// the next play 8 seconds later. If the logic is still unavailable, AnimaTime is not advanced,
    /// so the check repeats every frame until the model is ready.
    /// </summary>
    void UpdateAnima()
    {
        if (AnimaTime < Time.time)
        {
            if (null == AnimaLogic)
            {
				if (null != FakeObj.ObjAnim && null != FakeObj.ObjAnim.AnimLogic)
				{
					AnimaLogic = FakeObj.ObjAnim.AnimLogic;
				}
            }
            if (null != AnimaLogic)
            {
                Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
                if ( null != vData)
                {
                    Tab_RoleBaseAttr vRole = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
                    if ( null != vRole)
                    {
                        Tab_SkillEx vSkill = DataInstance<Tab_SkillEx>.Instance.GetDataById(vRole.SkillIdList[0]);
                        if ( null != vSkill)
                        {
                            AnimaLogic.Play(vSkill.SatrtMotionId);
                        }
                    }
                }
                AnimaTime = Time.time + 8.0f;
            }
        }
    }

    /// <summary>
    /// Runs OnDisable and then OnDestroy to drop the event subscriptions and release the model,
    /// then clears every reference and resets selection state. The loop removes click handlers from
    /// buttons in slots 27–34, the same slots wired in InitAttrbutes; i &lt; 35 excludes slot 35,
    /// the kill panel.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        OnDestroy();
        UnitPrefab = null;
        UnitList = null;
        ScrollView = null;
        CenterOnChild = null;
        CountDesc = null;
        CountLabel = null;
        Notice = null;
        MonsterPanel = null;
        MonsterName = null;
        MonsterDesc = null;
        MonsterCount = null;
        BossPanel = null;
        DropPanel = null;
        ItemList = null;
        AttentionSprite = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        KillInfoPanel = null;
        KillList = null;
        CurClassId = -1;
        CurSelectId = -1;
        AnimaTime = 0;
        FakeObj = null;
        AnimaLogic = null;
        IsFirst = true;
        List<GameObject> lstGameObj = this.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        for (int i = 27; i < 35; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(lstGameObj[i].GetComponent<UIButton>());
        }
    }
}
