/*
 * Drives a world boss selection panel: a scrolling list of boss and monster-group entries on the
 * left, and detail panels on the right for whichever entry is selected. Awake looks up every
 * widget, wires the buttons, builds the list from the Tab_WorldBoss table and registers for
 * boss-state and attention events. Clicking an entry routes through OnBossUnitBtnClick, which
 * marks the selection and rebuilds the right side through InitRightPanel. Update throttles a 0.1
 * second tick that refreshes respawn countdowns and replays the preview model's skill animation.
 * Dispose undoes the event and button registrations made in Awake and InitButton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.FakeObject;
using Games.Item;
using Games.Animation_Modle;

class BingShanMoYuPanelUILogic : ComponentBase
{
    /// <summary>
    /// Category filter compared against each table row's Class divided by 100; Awake sets it to 5,
    /// so a Class of 512 passes (512 / 100 = 5) and 499 does not.
    /// </summary>
    private int CurClassId = -1;
    /// <summary>
    /// Tab_WorldBoss id of the selected entry; -1 means nothing is selected, and the lookups keyed
    /// on it then return null and the right-side builders exit early.
    /// </summary>
    private int CurSelectId = -1;
    /// <summary>
    /// Lets the first selection, made automatically from Start, happen without the click sound.
    /// </summary>
    private bool IsFirst = true;
    /// <summary>
    /// Read from the player data pool on every access rather than cached, so it always reflects the
    /// current server-fed state.
    /// </summary>
    private WorldBossData BossData { get { return GameManager.gameManager.PlayerDataPool.WorldBossData; } }
    /// <summary>
    /// Next Time.time at which the throttled tick may run; starting at -1 makes the first Update
    /// run it at once.
    /// </summary>
    private float m_FixedTime = -1;

    private GameObject UnitPrefab;

    private UIGrid UnitList;
    private UIScrollView ScrollView;
    private UICenterOnChild CenterOnChild;

    private UILabel CountDesc;
    private UILabel CountLabel;

    private UILabel Notice;

    private GameObject MonsterPanel;
    private UILabel MonsterName;
    private UILabel MonsterDesc;
    private UILabel MonsterCount;
    private UILabel MonsterCountLabel;

    private GameObject BossPanel;
    private GameObject DropPanel;
    private Transform ItemList;
    private GameObject AttentionSprite;

    private GameObject BossInfoPanel;

    private UITexture FakeObjTexture;
    private UILabel[] AttrValue;

    private GameObject KillInfoPanel;
    private UILabel[] KillList;

    private FakeObject FakeObj;
    /// <summary>
    /// Time.time after which UpdateAnima may play the model's skill motion; set 2 seconds ahead on
    /// each selection and 8 seconds ahead after each play.
    /// </summary>
    private float AnimaTime;
    /// <summary>
    /// Cached animation logic of the current preview model; cleared in InitModel whenever the model
    /// is rebuilt so UpdateAnima fetches the new one.
    /// </summary>
    private AnimationLogic AnimaLogic;

    /// <summary>
    /// Maps a boss id to the countdown label of its list entry, so UpdateCountDownTime can refresh
    /// the remaining time without walking the list.
    /// </summary>
    private Dictionary<int, UILabel> m_DicCountDown;

    /// <summary>
    /// InitAttribute must run first because every later step uses the widget references it fills
    /// in.
    /// </summary>
    public override void Awake()
    {
        InitAttribute();
        InitButton();

        FakeObj = new FakeObject();

        // The preview model is rendered by the scene's fake-object camera, and its render target
        // is shown through this texture.
        FakeObjTexture.mainTexture = (Texture)GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        CurClassId = 5;
        CurSelectId = -1;
        
        // The custom comparer is installed before InitUnitList, whose closing Reposition call uses
        // it to order the entries.
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = this.OnCustomCompare;

        InitUnitList();
        CenterOnChild.Recenter();

        CEventManager.Instance.RegisterEvent<int>(EEventType.DataMessage_WorldBossUpdate, UpdateWorldBossState);
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.DataMessage_WorldBossAttention, UpdateWorldBossAttention);

        // OnEnable and Start are called by hand here; with CurSelectId still -1 the right-side
        // setup finds no table row and returns early, and Start then selects the first list child,
        // which fills the panels properly.
        this.OnEnable();
        this.Start();
    }

    /// <summary>
    /// Resolves all widgets by fixed child paths under the root, so renaming or moving a node in
    /// the prefab breaks the matching lookup.
    /// </summary>
    void InitAttribute()
    {
        ScrollView = rootTransform.Find("LeftList/Scroll View").GetComponent<UIScrollView>();
        UnitList = ScrollView.transform.Find("List").GetComponent<UIGrid>();
        CenterOnChild = UnitList.transform.GetComponent<UICenterOnChild>();
        UnitPrefab = UnitList.transform.Find("UnitPrefab").gameObject;

        CountDesc = rootTransform.Find("CountDesc").GetComponent<UILabel>();
        CountLabel = rootTransform.Find("CountLabel").GetComponent<UILabel>();

        Notice = rootTransform.Find("KillInfoPanel/Anchor/Bg/Notice").GetComponent<UILabel>();

        MonsterPanel = rootTransform.Find("MonsterPanel").gameObject;
        MonsterName = rootTransform.Find("MonsterPanel/Name").GetComponent<UILabel>();
        MonsterDesc = rootTransform.Find("MonsterPanel/Desc").GetComponent<UILabel>();
        MonsterCount = rootTransform.Find("MonsterPanel/Count").GetComponent<UILabel>();
        MonsterCountLabel = rootTransform.Find("MonsterPanel/Count/CountLabel").GetComponent<UILabel>();

        BossPanel = rootTransform.Find("BossPanel").gameObject;
        DropPanel = rootTransform.Find("BossPanel/DropPanel").gameObject;
        ItemList = rootTransform.Find("BossPanel/DropPanel/Scroll View/DropList");
        AttentionSprite = rootTransform.Find("BossPanel/DropPanel/Attention/AttentionSprite").gameObject;

        BossInfoPanel = rootTransform.Find("BossInfoPanel").gameObject;
        // The preview texture comes from the AttributeList component rather than a path lookup;
        // m_lstTexture must hold it at index 0.
        FakeObjTexture = rootObj.GetComponent<AttributeList>().m_lstTexture[0];
        AttrValue = new UILabel[5];
        AttrValue[0] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr4/Value").GetComponent<UILabel>();

        KillInfoPanel = rootTransform.Find("KillInfoPanel").gameObject;
        KillList = new UILabel[5];
        KillList[0] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc1").GetComponent<UILabel>();
        KillList[1] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc2").GetComponent<UILabel>();
        KillList[2] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc3").GetComponent<UILabel>();
        KillList[3] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc4").GetComponent<UILabel>();
        KillList[4] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc5").GetComponent<UILabel>();

        // Created empty here and refilled by InitUnitList and ResetUnit.
        m_DicCountDown = new Dictionary<int, UILabel>();
    }

    /// <summary>
    /// Removes the two event registrations made in Awake and hides the preview object for good
    /// before dropping the widget references.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.DataMessage_WorldBossUpdate, UpdateWorldBossState);
        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.DataMessage_WorldBossAttention, UpdateWorldBossAttention);

        OnDisable();
        OnDestroy();
        ScrollView = null;
        UnitList = null;
        CenterOnChild = null;
        UnitPrefab = null;
        CountDesc = null;
        CountLabel = null;
        Notice = null;
        MonsterPanel = null;
        MonsterName = null;
        MonsterDesc = null;
        MonsterCount = null;
        MonsterCountLabel = null;
        BossPanel = null;
        DropPanel = null;
        ItemList = null;
        AttentionSprite = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        KillInfoPanel = null;
        KillList = null;
        m_DicCountDown = null;

        // Clears the click handlers on the same button slots 1 to 7 that InitButton filled.
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        attributeList.m_lstUIButton[1].onClick.Clear();
        attributeList.m_lstUIButton[2].onClick.Clear();
        attributeList.m_lstUIButton[3].onClick.Clear();
        attributeList.m_lstUIButton[4].onClick.Clear();
        attributeList.m_lstUIButton[5].onClick.Clear();
        attributeList.m_lstUIButton[6].onClick.Clear();
        attributeList.m_lstUIButton[7].onClick.Clear();
    }

    /// <summary>
    /// Each AttributeList button slot is bound to one handler; the slot index and the prefab's
    /// button order must stay in step.
    /// </summary>
    private void InitButton()
    {
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        EventDelegate.Add(attributeList.m_lstUIButton[1].onClick, OnBossInfoBtnClick);
        EventDelegate.Add(attributeList.m_lstUIButton[2].onClick, OnCloseBossInfoBtnClick);
        EventDelegate.Add(attributeList.m_lstUIButton[3].onClick, OnKillInfoPanelBtnClick);
        EventDelegate.Add(attributeList.m_lstUIButton[4].onClick, OnCloseKillInfoBtnClick);
        EventDelegate.Add(attributeList.m_lstUIButton[5].onClick, OnGotoBtnClick);
        EventDelegate.Add(attributeList.m_lstUIButton[6].onClick, OnAttentionBtnClick);
        EventDelegate.Add(attributeList.m_lstUIButton[7].onClick, OnHelpBtnClick);
    }

    private void Start()
    {
        SelectMonster();
    }

    /// <summary>
    /// Re-centers the list on the current selection and rebuilds the right side, so the panel shows
    /// fresh data each time it is re-enabled.
    /// </summary>
    public void OnEnable()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
        CenterOnSelect();
        InitRightPanel();
        UIManager.AddCacheUIInfo(ECacheUIType.eCT_WorldBoss);
    }

    /// <summary>
    /// Hides the preview object without destroying it (false), unlike OnDestroy, which passes true.
    /// </summary>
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

    /// <summary>
    /// The heavier refresh work in FixedUpdate runs at most once every 0.1 seconds, while the
    /// preview object is updated every frame.
    /// </summary>
    public override void Update()
    {
        if (Time.time > m_FixedTime)
        {
            this.FixedUpdate();
            m_FixedTime = Time.time + 0.1f;
        }

        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    private void FixedUpdate()
    {
        UpdateCountDownTime();
        UpdateAnima();
    }

    /// <summary>
    /// Entry objects are named after their Tab_WorldBoss id, so the id is recovered by parsing the
    /// name; unused pooled entries are named "-1" and are rejected by the negative check.
    /// </summary>
    public void OnBossUnitBtnClick(GameObject go)
    {
        int nBossId = -1;
        if (!int.TryParse(go.name, out nBossId))
        {
            return;
        }

        if (nBossId < 0)
        {
            return;
        }

        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nBossId);
        if (Data == null)
        {
            return;
        }

        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        }
        IsFirst = false;

        // All entries are first reset to unselected so only the clicked one shows the selected
        // state.
        this.ClearAllButton();
        SetButtonSelect(go.transform, true, BossData.IsBossDie(nBossId));
        CurSelectId = nBossId;
        this.InitRightPanel();

        CenterOnChild.CenterOn(go.transform);
        // Delays the skill animation by 2 seconds after a selection so the model can settle first.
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
        // The panel is deactivated by CloseBossInfoPanel once the shared close animation calls
        // back.
        UIAnimationUtil.CommonCloseUI(BossInfoPanel, CloseBossInfoPanel);
    }

    private void CloseBossInfoPanel()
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
        KillInfoPanel.SetActive(false);
    }

    private void CloseKillInfoPanel()
    {
        KillInfoPanel.SetActive(false);
    }

    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);
        // Sends the selected id as it stands; with no selection it is -1.
        BossData.RequestGotoWorldBoss(CurSelectId, null);
    }

    /// <summary>
    /// Only requests the change from the server; nothing is updated locally, and the list and panel
    /// refresh when UpdateWorldBossAttention receives the matching event.
    /// </summary>
    public void OnAttentionBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        // Toggles: a boss already followed sends a removal request and any other sends an add
        // request.
        bool bAdd = !BossData.IsAttentioned(CurSelectId);

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask();
        req.BossId = CurSelectId;
        req.Add = bAdd;
        NetworkSystem.Instance.SendMessage(req);
    }

    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        string title = StrDictionary.GetClientDictionaryString("#{46101}");
        string desc = StrDictionary.GetClientDictionaryString("#{46100}");
        HelpTipsUI.OpenWaitBox(title, desc, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Reuses existing list children before creating new ones from UnitPrefab, then hides and
    /// renames any spare children to "-1" so they are ignored by id parsing.
    /// </summary>
    private void InitUnitList()
    {
        // Cleared so labels from a previous build do not stay registered; ResetUnit re-adds the
        // ones still in use.
        m_DicCountDown.Clear();
        int Level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        int nCurCount = 0;
        var enumerator = DataInstance<Tab_WorldBoss>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            GameObject go = null;
            // Keeps only rows in the current category whose level requirement the player meets;
            // for example a player of level 30 skips a row with LevelLimit 40.
            if (item.Value.Class / 100 == CurClassId)
            {
                if (Level >= item.Value.LevelLimit)
                {
                    go = null;
                    if (nCurCount < UnitList.transform.childCount)
                    {
                        go = UnitList.transform.GetChild(nCurCount).gameObject;
                        go.SetActive(true);
                    }

                    if (go == null)
                    {
                        go = GameObject.Instantiate(UnitPrefab) as GameObject;
                        go.transform.parent = UnitList.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localRotation = Quaternion.identity;
                        go.transform.localScale = Vector3.one;
                    }

                    // The name carries the boss id that click handling, sorting and event updates
                    // parse back out.
                    go.name = item.Key.ToString();

                    ResetUnit(go.transform, item.Value);

                    ++nCurCount;
                }
            }
        }
        enumerator.Dispose();

        // Children past the last filled entry are spare pool objects from an earlier build.
        for (int i = nCurCount; i < UnitList.transform.childCount; ++i)
        {
            Transform child = UnitList.transform.GetChild(i);
            child.gameObject.SetActive(false);
            child.name = "-1";
        }

        UnitList.Reposition();
    }

    /// <summary>
    /// Rebuilds one list entry from its table row. Entries of Type 2 use the Special layout with a
    /// group-point name, all others use the Normal layout with the role name, level and an alive or
    /// dead state.
    /// </summary>
    private void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        if (vData == null)
        {
            return;
        }

        UIEventListener.Get(trans.gameObject).onClick = OnBossUnitBtnClick;

        UILabel label = null;

        // A boss counts as alive once its respawn time is earlier than the current server time;
        // for example a respawn time of 1000 against a server time of 1200 means alive.
        long BossTime = BossData.GetBossRespawnTime(vData.Id);
        bool bBossLive = BossTime < ServerTimeHelper.CurServerTime;
        bool IsMonster = vData.Type == 2;
        // Only non-monster entries can show the dead button state; a monster-type entry is always
        // passed as not dead.
        SetButtonSelect(trans, CurSelectId == vData.Id, !IsMonster && !bBossLive);

        Transform trans1 = trans.Find("Special");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(IsMonster);
            if (IsMonster)
            {
                Transform trans2 = trans1.Find("Name");
                if (trans2 != null)
                {
                    Tab_GroupPoint GroupPointData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vData.Param);
                    if (GroupPointData != null)
                    {
                        UIManager.SetLabel(trans2.GetComponent<UILabel>(), GroupPointData.Name);
                    }
                }

                trans2 = trans1.Find("CountDown");
                if (trans2 != null)
                {
                    label = trans2.GetComponent<UILabel>();
                    if (label != null)
                    {
                        UIManager.SetLabel(label, UITool.GetLeftTimeString(BossTime));
                        // A label is registered only once per id, so repeated ResetUnit calls from
                        // the update handlers do not add duplicates.
                        if (!m_DicCountDown.ContainsKey(vData.Id))
                        {
                            m_DicCountDown.Add(vData.Id, label);
                        }
                    }
                }
            }
        }

        trans1 = trans.Find("Normal");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(!IsMonster);
            if (!IsMonster)
            {
                Tab_RoleBaseAttr RoleBaseAttrData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
                // Without the role row the rest of the Normal layout and the icon below are left
                // as they were.
                if (RoleBaseAttrData == null)
                {
                    return;
                }

                Transform trans2 = trans1.Find("Alive");
                if (trans2 != null)
                {
                    trans2.gameObject.SetActive(bBossLive);
                    if (bBossLive)
                    {
                        Transform trans3 = trans2.Find("Name");
                        if (trans3 != null)
                        {
                            label = trans3.GetComponent<UILabel>();
                            // The name and level are written into whichever of the Alive or Dead
                            // sub-objects is shown, each holding its own label.
                            UIManager.SetLabel(label, RoleBaseAttrData.Name + "Lv." + RoleBaseAttrData.Level);
                        }
                    }
                }

                trans2 = trans1.Find("Die");
                if (trans2 != null)
                {
                    trans2.gameObject.SetActive(!bBossLive);
                    if (!bBossLive)
                    {
                        Transform trans3 = trans2.Find("Name");
                        if (trans3 != null)
                        {
                            label = trans3.GetComponent<UILabel>();
                            UIManager.SetLabel(label, RoleBaseAttrData.Name + "Lv." + RoleBaseAttrData.Level);
                        }
                    }
                }

                trans2 = trans1.Find("Attention");
                if (trans2 != null)
                {
                    trans2.gameObject.SetActive(BossData.IsAttentioned(vData.Id));
                }

                trans2 = trans1.Find("CountDown");
                if (trans2 != null)
                {
                    // The countdown is only shown and registered while the boss is dead and
                    // waiting to respawn.
                    trans2.gameObject.SetActive(!bBossLive);
                    if (!bBossLive)
                    {
                        label = trans2.GetComponent<UILabel>();
                        if (label != null)
                        {
                            UIManager.SetLabel(label, UITool.GetLeftTimeString(BossTime));
                            if (!m_DicCountDown.ContainsKey(vData.Id))
                            {
                                m_DicCountDown.Add(vData.Id, label);
                            }
                        }
                    }
                }
            }
        }

        trans1 = trans.Find("Icon");
        if (trans1 != null)
        {
            GrayUISprite sprite = trans1.GetComponent<GrayUISprite>();
            UIManager.SetSprite(sprite, vData.Icon);
            // Monster entries and living bosses show the icon in colour; dead bosses are greyed.
            if (IsMonster || bBossLive)
            {
                sprite.ClearGray();
            }
            else
            {
                sprite.SetGray();
            }
        }
    }

    /// <summary>
    /// Applies the selected or unselected look to one entry. A selected entry disables its own
    /// button so it cannot be clicked again; an unselected one shows either the normal or the dead
    /// button depending on bDie.
    /// </summary>
    private void SetButtonSelect(Transform trans, bool bSelect, bool bDie)
    {
        UIButton SelfButton = trans.GetComponent<UIButton>();
        if (SelfButton != null)
        {
            SelfButton.isEnabled = !bSelect;
        }

        Transform Button = trans.Find("Button");
        if (Button != null)
        {
            Transform ButtonTrans = Button.Find("Select");
            if (ButtonTrans != null)
            {
                ButtonTrans.gameObject.SetActive(bSelect);
            }

            ButtonTrans = Button.Find("UnSelect");
            if (ButtonTrans != null)
            {
                ButtonTrans.gameObject.SetActive(!bSelect && !bDie);
            }

            ButtonTrans = Button.Find("DieButton");
            if (ButtonTrans != null)
            {
                ButtonTrans.gameObject.SetActive(!bSelect && bDie);
            }
        }

        Button = trans.Find("ButtonSelect");
        if (Button != null)
        {
            Button.gameObject.SetActive(bSelect);
        }

        Button = trans.Find("Icon");
        if (Button != null)
        {
            UISprite sprite = Button.GetComponent<UISprite>();
            if (sprite != null)
            {
                Color color = sprite.color;
                // The selected entry's icon is fully opaque and the others are drawn at 70% alpha.
                color.a = bSelect ? 1.0f : 0.7f;
                sprite.color = color;
            }
        }
    }
    
    /// <summary>
    /// Handles the world boss update event by rebuilding just the entry whose name matches the id,
    /// and refreshes the kill history if that panel is open.
    /// </summary>
    private void UpdateWorldBossState(int nBossId)
    {
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int nMonsterID = -1;
            if (int.TryParse(trans.name, out nMonsterID))
            {
                if (nMonsterID == nBossId)
                {
                    Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nMonsterID);
                    if (Data != null)
                    {
                        ResetUnit(trans, Data);
                    }
                }
            }
        }

        if (KillInfoPanel.activeSelf)
        {
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// Handles the attention event: refreshes the matching entry's marker, refreshes the right side
    /// when it is the selected boss, then shows a message box for an add or a short tip for a
    /// removal.
    /// </summary>
    private void UpdateWorldBossAttention(int nBossId, bool bAdd)
    {
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform trans = UnitList.transform.GetChild(i);
            int nMonsterID = -1;
            if (int.TryParse(trans.name, out nMonsterID))
            {
                if (nMonsterID == nBossId)
                {
                    Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nMonsterID);
                    if (Data != null)
                    {
                        ResetUnit(trans, Data);
                    }
                }
            }
        }

        if (nBossId == CurSelectId)
        {
            InitRightPanel();
        }

        if (bAdd)
        {
            MessageBoxLogic.OpenOKBox(StrDictionary.GetClientDictionaryString("#{11158}"));
        }
        else
        {
            MessageTipManager.ShowTips(11169);
        }
    }

    /// <summary>
    /// Entries of Type 2 get the monster panel; any other case, including no table row, falls
    /// through to the boss panel, whose builder returns early when the row is missing.
    /// </summary>
    private void InitRightPanel()
    {
        InitModel();

        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (Data != null && Data.Type == 2)
        {
            InitMonsterPanel();
        }
        else
        {
            InitWorldBossPanel();
        }
        InitCountlabel();
    }

    private void InitMonsterPanel()
    {
        MonsterPanel.SetActive(true);
        BossPanel.SetActive(false);

        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (Data == null)
        {
            return;
        }

        Tab_GroupPoint GroupPointData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(Data.Param);
        if (GroupPointData == null)
        {
            return;
        }

        UIManager.SetLabel(MonsterName, GroupPointData.Name);
        UIManager.SetLabel(MonsterDesc, StrDictionary.GetClientDictionaryString("#{46102}"));

        // Shows the count returned for the selected id, green when above zero and red at zero or
        // below.
        int nCount = BossData.GetWorldBossData(CurSelectId);
        UIManager.SetLabel(MonsterCountLabel, StrDictionary.GetClientDictionaryString("#{46108}"));
        UIManager.SetLabel(MonsterCount, nCount.ToString());
        UIManager.SetLabelColor(MonsterCount, nCount > 0 ? ColorManager.ItemQualityColor[(int)ItemQualityDefine.Green] : ColorManager.ItemQualityColor[(int)ItemQualityDefine.Red]);
    }

    private void InitWorldBossPanel()
    {
        MonsterPanel.SetActive(false);
        BossPanel.SetActive(true);
        InitDropPanel();
    }

    /// <summary>
    /// Rebuilds the preview only when the selected row needs a different fake-object id, so
    /// selecting entries that share a model does not reload it.
    /// </summary>
    private void InitModel()
    {
        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (Data == null)
        {
            return;
        }

        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }
        
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != Data.FakeObjID)
        {
            FakeObj.initFakeObject(Data.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EM_FakeObjType_WorldBossSelect);
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// The tire-count call returns the used count and writes the maximum to CountMax. Type 2 rows
    /// show what remains: with max 3 and used 1 the label reads 2/3, red once it drops to 0. Other
    /// rows show the used count, red when it reaches the maximum, as in 3/3.
    /// </summary>
    private void InitCountlabel()
    {
        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (Data == null)
        {
            return;
        }

        int CountMax = -1;
        int CurCount = BossData.GetWorldBossTireCount(Data.Tired, out CountMax);
        string strContent = null;
        if (Data.Type == 2)
        {
            CurCount = CountMax - CurCount;
            strContent = CurCount <= 0 ? ChatTool.SetTextColor(ColorManager.ItemQualityColor[(int)ItemQualityDefine.Red], CurCount.ToString()) : CurCount.ToString();
            UIManager.SetLabel(CountDesc, StrDictionary.GetClientDictionaryString("#{46103}"));
        }
        else
        {
            strContent = CurCount >= CountMax ? ChatTool.SetTextColor(ColorManager.ItemQualityColor[(int)ItemQualityDefine.Red], CurCount.ToString()) : CurCount.ToString();
            UIManager.SetLabel(CountDesc, StrDictionary.GetClientDictionaryString("#{46104}"));
        }

        UIManager.SetLabel(CountLabel, ChatTool.SetTextColor(ColorManager.UITextColor[(int)ColorTextDefine.White], strContent + "/" + CountMax));
    }

    /// <summary>
    /// Fills each child of the drop list with the item at the same index in ShowItemIDList, so the
    /// list needs at least as many entries as there are children. Mount-class items get a preview
    /// click handler; others are shown through a reused CItem and open the standard item click.
    /// </summary>
    private void InitDropPanel()
    {
        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (Data == null)
        {
            return;
        }

        Tab_RoleBaseAttr RoleBaseAttrData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(Data.Param);
        if (RoleBaseAttrData == null)
        {
            return;
        }

        for (int i = 0; i < ItemList.childCount; ++i)
        {
            Transform child = ItemList.GetChild(i);

            int nItemId = Data.ShowItemIDList[i];
            UIItemCtrl uiItem = CheckAndAddComp<UIItemCtrl>(child.gameObject);
            uiItem.SetParam(false);
            uiItem.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[0]);
            uiItem.SetDefaultButtonClick();

            ShenShouItemCtrl Tollgate1Item = null;

            UIButton Button = child.GetComponent<UIButton>();
            if (Button == null)
            {
                continue;
            }

            EItemClass ItemClass = ItemTool.GetItemClass(nItemId);
            if (ItemClass == EItemClass.EIC_Mount)
            {
                Tollgate1Item = CheckAndAddComp<ShenShouItemCtrl>(child.gameObject);
            }

            if (ItemClass == EItemClass.EIC_Mount)
            {
                Tollgate1Item.SetItem(nItemId);
                Tollgate1Item.IsEquiped(false);
                Tollgate1Item.IsShowBtn(false);
                uiItem.SetShowGetWay(false);

                // Clearing first keeps repeated rebuilds from stacking click handlers on the same
                // button.
                Button.onClick.Clear();
                Button.onClick.Add(new EventDelegate(new EventDelegate.Callback(Tollgate1Item.PreviewBtnOnClick)));
            }
            else
            {
                CItem item = uiItem.Item;
                if (item == null)
                {
                    item = new CItem();
                }
                // The existing item object is cleaned and given the new id, so an entry reused
                // from an earlier selection shows no stale data.
                item.CleanUp();
                item.ItemId = Data.ShowItemIDList[i];

                uiItem.SetParam(false);
                uiItem.ChangeItem(item);
                uiItem.SetShowGetWay(false);
                uiItem.SetDefaultButtonClick();

                Button.onClick.Clear();
                Button.onClick.Add(new EventDelegate(new EventDelegate.Callback(uiItem.BtnOnClick)));
            }
        }

        // The follow marker reflects the selected boss even when no drop items are filled in.
        AttentionSprite.SetActive(BossData.IsAttentioned(CurSelectId));
    }

    private void InitBossInfoPanel()
    {
        // The popup animation starts before the data lookup, so the panel opens even when no row
        // is found.
        UIAnimationUtil.AddPopUIAnimation(2, BossInfoPanel);

        Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (Data == null)
        {
            return;
        }

        UIManager.SetLabel(AttrValue[0], Data.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], Data.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], Data.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[3], Data.Hit.ToString());
        UIManager.SetLabel(AttrValue[4], Data.Dodge.ToString());
    }

    /// <summary>
    /// Shows up to five kill records starting from the end of the list and walking backwards. With
    /// 7 records the labels show indices 6, 5, 4, 3, 2; with 2 records only the first two labels
    /// are shown and the rest are hidden.
    /// </summary>
    private void InitKillInfoPanel()
    {
        UIAnimationUtil.AddPopUIAnimation(2, KillInfoPanel);

        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> BossKillInfos = BossData.GetBossKillInfo(CurSelectId);
        if (BossKillInfos == null)
        {
            return;
        }

        // An empty record list shows the notice text instead of kill lines.
        if (BossKillInfos.Count <= 0)
        {
            Notice.gameObject.SetActive(true);
            UIManager.SetLabel(Notice, StrDictionary.GetClientDictionaryString("#{11172}"));
        }
        else
        {
            Notice.gameObject.SetActive(false);
        }

        int nCurCount = BossKillInfos.Count - 1;
        for (int i = 0; i < KillList.Length; ++i)
        {
            if (nCurCount < 0)
            {
                KillList[i].gameObject.SetActive(false);
            }
            else
            {
                KillList[i].gameObject.SetActive(true);
                UIManager.SetLabel(KillList[i], ChatTool.SetTextColor("[EADC96FF]", StrDictionary.GetClientDictionaryString("#{11157}", BossKillInfos[nCurCount].KillerName)));

                Transform TimeTrans = KillList[i].transform.Find("Time");
                if (TimeTrans != null)
                {
                    UIManager.SetLabel(TimeTrans.GetComponent<UILabel>(), UITool.GetWorldBossKillTime(BossKillInfos[nCurCount].KillTime));
                }

                nCurCount--;
            }
        }
    }

    /// <summary>
    /// Resets every list child to unselected, using each child's dead state for the button look.
    /// </summary>
    private void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform child = UnitList.transform.GetChild(i);
            SetButtonSelect(child, false, BossData.IsBossDie(int.Parse(child.name)));
        }
    }

    /// <summary>
    /// Walks the registered countdown labels and skips hidden ones. When a respawn time has passed,
    /// the whole entry is rebuilt; the label's grandparent is the entry root, since the label sits
    /// under its Special or Normal layout object.
    /// </summary>
    private void UpdateCountDownTime()
    {
        var enumerator = m_DicCountDown.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var item = enumerator.Current;
            if (item.Value.gameObject.activeSelf)
            {
                long endTimes = BossData.GetBossRespawnTime(item.Key);
                if (endTimes < ServerTimeHelper.CurServerTime)
                {
                    Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(item.Key);
                    if (Data != null)
                    {
                        // For a normal boss this rebuild hides the countdown, so the inactive
                        // label is skipped on later ticks.
                        ResetUnit(item.Value.transform.parent.parent, Data);
                    }
                }
                else
                {
                    UIManager.SetLabel(item.Value, UITool.GetLeftTimeString(endTimes));
                }
            }
        }
        enumerator.Dispose();
    }

    /// <summary>
    /// Picks the first child of the list, so the list must hold at least one entry when Start runs.
    /// </summary>
    private void SelectMonster()
    {
        GameObject go = null;

        if (go == null)
        {
            go = UnitList.transform.GetChild(0).gameObject;
        }
        OnBossUnitBtnClick(go);
    }

    /// <summary>
    /// Sort order for the list: Type 2 entries come before all others and are ordered by id among
    /// themselves, and the remaining bosses follow, ordered by role level ascending. For example, a
    /// monster entry against a boss gives -1, and bosses of level 40 and 60 give -1, putting level
    /// 40 first. Names that do not parse or ids with no table row sort as -1.
    /// </summary>
    private int OnCustomCompare(Transform a, Transform b)
    {
        int aBossId = -1;
        if (!int.TryParse(a.name, out aBossId))
        {
            return -1;
        }

        int bBossId = -1;
        if (!int.TryParse(b.name, out bBossId))
        {
            return -1;
        }

        Tab_WorldBoss aData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(aBossId);
        if (aData == null)
        {
            return -1;
        }

        if (aData.Type == 2)
        {
            Tab_WorldBoss bMonsterData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(bBossId);
            return (bMonsterData != null && bMonsterData.Type == 2) ? aBossId.CompareTo(bBossId) : -1;
        }

        Tab_WorldBoss bData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(bBossId);
        if (bData == null)
        {
            return -1;
        }

        if (bData.Type == 2)
        {
            return 1;
        }

        Tab_RoleBaseAttr aRoleData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(aData.Param);
        if (aRoleData == null)
        {
            return -1;
        }

        Tab_RoleBaseAttr bRoleData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(bData.Param);
        if (bRoleData == null)
        {
            return -1;
        }

        if (aRoleData.Level < bRoleData.Level)
        {
            return -1;
        }
        else if (aRoleData.Level == bRoleData.Level)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Ids of zero or below are treated as no selection; otherwise the matching entry goes through
    /// the full click path again to restore its highlight and scroll position.
    /// </summary>
    private void CenterOnSelect()
    {
        if (CurSelectId > 0)
        {
            for (int i = 0; i < UnitList.transform.childCount; ++i)
            {
                Transform child = UnitList.transform.GetChild(i);
                int nMonsterID = -1;
                if (int.TryParse(child.name, out nMonsterID))
                {
                    if (CurSelectId == nMonsterID)
                    {
                        OnBossUnitBtnClick(child.gameObject);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// After the delay has passed, plays the start motion of the first skill in the selected boss's
    /// role row, then waits 8 seconds before the next play.
    /// </summary>
    private void UpdateAnima()
    {
        if (AnimaTime >= Time.time)
        {
            return;
        }

        // The animation logic may not exist yet while the model is loading, so it is looked up
        // again on each tick until found.
        if (AnimaLogic == null)
        {
            if (FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
            {
                AnimaLogic = FakeObj.ObjAnim.AnimLogic;
            }
        }

        if (AnimaLogic != null)
        {
            Tab_WorldBoss Data = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if (Data != null)
            {
                Tab_RoleBaseAttr RoleBaseAttrData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(Data.Param);
                if (RoleBaseAttrData != null)
                {
                    Tab_SkillEx DataEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(RoleBaseAttrData.SkillIdList[0]);
                    if (DataEx != null)
                    {
                        AnimaLogic.Play(DataEx.SatrtMotionId);
                    }
                }
            }
            // The next play is pushed 8 seconds ahead once the animation logic exists, even if the
            // table lookups found nothing to play.
            AnimaTime = Time.time + 8.0f;
        }
    }
}
