/*
 * Drives a world boss selection panel: it lists the bosses for the current class and floor, lets
 * the player pick one, and shows that boss's model, drop items, remaining attempts, stats and kill
 * history. Each row GameObject is named with its Tab_WorldBoss id, and nearly every handler parses
 * that name back to find the boss; hidden spare rows are renamed "-1" so they never match. Awake
 * wires controls and state, then runs OnEnable and Start, and Start's SelectMonster picks a
 * default boss through the same click handler a player triggers. Update runs the countdown refresh
 * and the model animation at most every 0.1 seconds, and two world boss events rebind single rows
 * when boss state changes.
 */
using Games.FakeObject;
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI logic for the panel's root object; the fields hold references found once in InitAttribute
/// plus the selection state that every handler reads.
/// </summary>
internal class MoXiangYaPanelUILogic : ComponentBase
{
    #region Attribute
    //右侧的BOSS队列
    private GameObject UnitPrefab;
    private UIGrid UnitList;
    private UICenterOnChild CenterOnChild;
    private Transform FloorBtnList;
    private UILabel CountLabel;
    private UILabel Notice;
    private Transform ItemList;
    private GameObject AttentionSprite;
    //简介面板
    private GameObject BossInfoPanel;
    private UITexture FakeObjTexture;
    /// <summary>
    /// Five value labels of the info panel, filled by InitBossInfoPanel in the order MaxHP,
    /// PAttack, PMDefense, Hit, Dodge.
    /// </summary>
    private UILabel[] AttrValue;
    //BOSS击杀面板
    private GameObject KillInfoPanel;
    /// <summary>
    /// Five kill record labels; InitKillInfoPanel never shows more entries than this.
    /// </summary>
    private UILabel[] KillList;
    //获得金币
    private GameObject m_GoldItem;
    private GameObject m_ParentForGoldItem;
    /// <summary>
    /// CurClassId and CurFloorId pick which Tab_WorldBoss rows InitUnitList lists, matched against
    /// Class / 100 and Class % 100; CurSelectId is the chosen boss id and stays -1 until a row is
    /// clicked.
    /// </summary>
    private int CurClassId = -1;
    private int CurFloorId = -1;
    private int CurSelectId = -1;
    //自动选择
    private bool IsFirst = true;
    //模型
    private FakeObject FakeObj;
    /// <summary>
    /// Earliest time the 0.1-second tick in Update may run again; starting at -1 makes the first
    /// Update run it at once.
    /// </summary>
    private float m_FixedTime = -1f;
    //动画
    private float AnimaTime;
    /// <summary>
    /// AnimaTime is the earliest time UpdateAnima may play the next motion; AnimaLogic caches the
    /// model's animation logic and is cleared by InitModel when the model changes.
    /// </summary>
    private Games.Animation_Modle.AnimationLogic AnimaLogic;
    //数据
    private WorldBossData BossData { get { return GameManager.gameManager.PlayerDataPool.WorldBossData; } }
    //倒计时
    private Dictionary<int, UILabel> m_DicCountDown = new Dictionary<int, UILabel>();
    #endregion
    #region Interface
    /// <summary>
    /// Order matters: InitAttribute fills the fields InitButton and the rest rely on, and the
    /// custom sort is set before InitUnitList so its Reposition already uses OnCustomCompare.
    /// OnEnable runs here while CurSelectId is still -1, so only the count label gets filled; Start
    /// then picks the default boss.
    /// </summary>
    public override void Awake()
    {
        InitAttribute();
        InitButton();
        FakeObj = new FakeObject();
        // The model is drawn by the scene's fake object camera into its target texture, which this
        // UITexture displays.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        CurClassId = 4;
        CurFloorId = 1;
        CurSelectId = -1;
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        InitUnitList();
        CenterOnChild.Recenter();
        // Both handlers are removed again in Dispose; the two lists must stay in step.
        CEventManager.Instance.RegisterEvent<int>(EEventType.WorldBoss_UpdateState, UpdateWorldBossState);
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.WorldBoss_UpdateAttention, UpdateWorldBossAttention);
        OnEnable();
        Start();
    }

    /// <summary>
    /// Unregisters events, hides the model for good through OnDisable and OnDestroy, drops cached
    /// references, and clears the click lists of buttons 1 to 7, the same indices InitButton
    /// filled; index 0 is not wired in this class.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.WorldBoss_UpdateState, UpdateWorldBossState);
        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.WorldBoss_UpdateAttention, UpdateWorldBossAttention);
        OnDisable();
        OnDestroy();
        UnitList = null;
        CenterOnChild = null;
        UnitPrefab = null;
        FloorBtnList = null;
        CountLabel = null;
        Notice = null;
        ItemList = null;
        AttentionSprite = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        KillInfoPanel = null;
        KillList = null;
        m_GoldItem = null;
        m_ParentForGoldItem = null;
        AttributeList attribute = this.rootObj.GetComponent<AttributeList>();
        attribute.m_lstUIButton[1].onClick.Clear();
        attribute.m_lstUIButton[2].onClick.Clear();
        attribute.m_lstUIButton[3].onClick.Clear();
        attribute.m_lstUIButton[4].onClick.Clear();
        attribute.m_lstUIButton[5].onClick.Clear();
        attribute.m_lstUIButton[6].onClick.Clear();
        attribute.m_lstUIButton[7].onClick.Clear();
    }

    private void InitAttribute()
    {
        //右侧BOSS
        UnitList = rootTransform.Find("LeftList/Scroll View/List").GetComponent<UIGrid>();
        CenterOnChild = UnitList.transform.GetComponent<UICenterOnChild>();
        UnitPrefab = UnitList.transform.Find("UnitPrefab").gameObject;
        FloorBtnList = rootTransform.Find("FloorList");
        CountLabel = rootTransform.Find("Label").GetComponent<UILabel>();
        //击杀
        Notice = rootTransform.Find("KillInfoPanel/Anchor/Bg/Notice").GetComponent<UILabel>();
        //BOSS掉落
        ItemList = rootTransform.Find("DropPanel/Scroll View/DropList");
        AttentionSprite = rootTransform.Find("DropPanel/Attention/AttentionSprite").gameObject;
        //简介面板
        BossInfoPanel = rootTransform.Find("BossInfoPanel").gameObject;
        // The model texture, the gold item template and the drop item quality effect come from the
        // root's AttributeList by index, not by path.
        FakeObjTexture = this.rootObj.GetComponent<AttributeList>().m_lstTexture[0];
        AttrValue = new UILabel[5];
        AttrValue[0] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = rootTransform.Find("BossInfoPanel/Bg/AttrList/Attr4/Value").GetComponent<UILabel>();
        //覆灭面板
        KillInfoPanel = rootTransform.Find("KillInfoPanel").gameObject;
        KillList = new UILabel[5];
        KillList[0] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc1").GetComponent<UILabel>();
        KillList[1] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc2").GetComponent<UILabel>();
        KillList[2] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc3").GetComponent<UILabel>();
        KillList[3] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc4").GetComponent<UILabel>();
        KillList[4] = rootTransform.Find("KillInfoPanel/Anchor/Bg/InfoList/Desc5").GetComponent<UILabel>();

        //获得金币
        m_GoldItem = this.rootObj.GetComponent<AttributeList>().m_lstGameObj[0];
        m_ParentForGoldItem = rootTransform.Find("GoldItemParent").gameObject;

        //倒计时map
        m_DicCountDown = new Dictionary<int, UILabel>();
    }

    private void InitButton()
    {
        AttributeList attribute = this.rootObj.GetComponent<AttributeList>();
        EventDelegate.Add(attribute.m_lstUIButton[1].onClick, OnBossInfoBtnClick);
        EventDelegate.Add(attribute.m_lstUIButton[2].onClick, OnCloseBossInfoBtnClick);
        EventDelegate.Add(attribute.m_lstUIButton[3].onClick, OnKillInfoPanelBtnClick);
        EventDelegate.Add(attribute.m_lstUIButton[4].onClick, OnCloseKillInfoBtnClick);
        EventDelegate.Add(attribute.m_lstUIButton[5].onClick, OnGotoBtnClick);
        EventDelegate.Add(attribute.m_lstUIButton[6].onClick, OnAttentionBtnClick);
        EventDelegate.Add(attribute.m_lstUIButton[7].onClick, OnHelpBtnClick);
        // The click listener sits on each floor's UnSelect child, so OnFloorBtnClick climbs to the
        // parent whose name is the floor number. Only floors 1 and 2 are wired.
        UIEventListener.Get(FloorBtnList.Find("1/UnSelect").gameObject).onClick = OnFloorBtnClick;
        UIEventListener.Get(FloorBtnList.Find("2/UnSelect").gameObject).onClick = OnFloorBtnClick;
    }

    void Start()
    {
        // Selects a default boss while IsFirst is still true, so this selection plays no click
        // sound.
        SelectMonster();
        // Clones the gold item template under its parent, then sets the clone to show gold.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem, true);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(Shark.MONEYTYPE.MONEY_GOLD);
    }

    public void OnEnable()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
        // Replays the click on the selected row to restore its highlight, centering and right
        // panel after the panel was hidden; it does nothing while no boss is selected.
        CenterOnSelect();
        InitRightPanel();
        UIManager.AddCacheUIInfo(4);
    }

    public void OnDisable()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(false);
        }
    }

    void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Runs FixedUpdate at most once per 0.1 s, e.g. about every sixth frame at 60 frames per
    /// second, while the fake object is updated every frame.
    /// </summary>
    public override void Update()
    {
        if (Time.time > m_FixedTime)
        {
            FixedUpdate();
            m_FixedTime = Time.time + 0.1f;
        }
        //模型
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
    #endregion
    #region BtnClick

    //BOSS列表按钮
    public void OnBossUnitBtnClick(GameObject go)
    {
        // The row name holds the boss id; spare rows named "-1" stop at the negative check and
        // names that are not numbers stop at the parse.
        int cfgId = -1;
        if (!int.TryParse(go.name, out cfgId))
        {
            return;
        }
        if (cfgId < 0)
        {
            return;
        }
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(cfgId);
        if (vData == null)
        {
            return;
        }
        // IsFirst mutes the click sound for the first selection, which SelectMonster makes on its
        // own.
        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        IsFirst = false;
        // Every row is reset to unselected first, because selection is drawn per row and the
        // previous row would otherwise keep its highlight.
        ClearAllButton();
        SetButtonSelect(go.transform, true, BossData.IsBossDie(cfgId));
        // Must be set before InitRightPanel, which reads it to load the model, drops and follow
        // marker.
        CurSelectId = cfgId;
        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);
        // UpdateAnima plays the model's first skill motion two seconds after the selection.
        AnimaTime = UnityEngine.Time.time + 2f;
    }

    //楼层切换
    public void OnFloorBtnClick(GameObject go)
    {
        // The listener is on the UnSelect child, so the floor node named with its number is the
        // parent.
        go = go.transform.parent.gameObject;
        int floorId = -1;
        if (!int.TryParse(go.name, out floorId))
        {
            return;
        }
        if (floorId < 0)
        {
            return;
        }
        ClearAllFloorBtn();
        SetFloorBtnSelect(go.transform, true);
        CurFloorId = floorId;
        // Rebuilding the list drops the old rows' countdown entries, and SelectMonster then picks
        // a default boss for the new floor.
        InitUnitList();
        SelectMonster();
    }

    //简介面板
    public void OnBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        InitBossInfoPanel();
    }

    public void OnCloseBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.CommonCloseUI(BossInfoPanel, CloseBossInfoPanel);
    }

    private void CloseBossInfoPanel()
    {
        BossInfoPanel.SetActive(false);
    }

    //击杀面板
    public void OnKillInfoPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        InitKillInfoPanel();
    }

    public void OnCloseKillInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.CommonCloseUI(KillInfoPanel, CloseKillInfoPanel);
        KillInfoPanel.SetActive(false);
    }

    private void CloseKillInfoPanel()
    {
        KillInfoPanel.SetActive(false);
    }

    //前往
    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        BossData.RequestGotoWorldBoss(CurSelectId);
    }

    /// <summary>
    /// 自动挑战定时器
    /// </summary>
    private void EnterAutoCombar(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }

    //关注
    public void OnAttentionBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Sends the opposite of the current state: Add is true when the boss is not followed yet.
        // Nothing changes locally here; rows and marker are refreshed in UpdateWorldBossAttention
        // when the WorldBoss_UpdateAttention event is raised.
        bool isAttentioned = !BossData.IsAttentioned(CurSelectId);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask();
        msg.BossId = CurSelectId;
        msg.Add = isAttentioned;
        Shark.NetworkSystem.Instance.SendMessage(msg);
    }

    //帮助
    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        string title = StrDictionary.GetClientDictionaryString("#{46001}");
        string msg = StrDictionary.GetClientDictionaryString("#{46002}");
        HelpTipsUI.OpenWaitBox(title, msg, NGUIText.Alignment.Left);
    }

    #endregion
    #region RightPanel

    //初始化BOSS的选择
    private void InitUnitList()
    {
        // Rows are about to be renamed and rebound, so countdown entries keyed by old boss ids are
        // cleared; ResetUnit adds them again for bosses that are dead.
        m_DicCountDown.Clear();
        int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        int count = 0;
        foreach (KeyValuePair<int, Tab_WorldBoss> item in DataInstance<Tab_WorldBoss>.Instance.GetData())
        {
            int val = item.Value.Class;
            // Class packs class and floor as class * 100 + floor, e.g. 402 gives class 4 and floor
            // 2; a boss is listed only when both match and the player level reaches LevelLimit.
            int curClassId = val / 100;
            int curFloorId = val % 100;
            if (curClassId != CurClassId)
            {
                continue;
            }
            if (curFloorId != CurFloorId)
            {
                continue;
            }
            if (level < item.Value.LevelLimit)
            {
                continue;
            }
            GameObject go = null;
            // Existing children are reused by index, with count as the next free slot; a clone is
            // made only when all children are in use. The local transform is reset because
            // assigning a parent keeps world values.
            if (count < UnitList.transform.childCount)
            {
                go = UnitList.transform.GetChild(count).gameObject;
                go.SetActive(true);
            }
            if (go == null)
            {
                go = GameObject.Instantiate(UnitPrefab);
                go.transform.parent = UnitList.transform;
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = Quaternion.identity;
                go.transform.localScale = Vector3.one;
            }
            // This name is the lookup key every other handler parses.
            go.name = item.Key.ToString();
            ResetUnit(go.transform, item.Value);
            count++;
        }
        // Leftover rows are hidden and renamed "-1" so name lookups skip them, e.g. going from 5
        // bosses to 3 hides children 3 and 4.
        for (int i = count; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            trans.gameObject.SetActive(false);
            trans.name = "-1";
        }
        // With Custom sorting set in Awake, this orders rows through OnCustomCompare, lowest boss
        // level first.
        UnitList.Reposition();
    }

    /// <summary>
    /// Redraws one row from config and live state: the boss counts as alive once its respawn time
    /// is earlier than server time, e.g. respawn 1000 and server time 1005 means alive. Alive shows
    /// the Alive subtree and a normal icon; dead shows Die, the countdown and a gray icon. Called
    /// from InitUnitList, both event handlers and UpdateCountDownTime.
    /// </summary>
    private void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        if (vData == null)
        {
            return;
        }
        // Assigned rather than added, so rebinding a reused row never stacks click handlers.
        UIEventListener.Get(trans.gameObject).onClick = OnBossUnitBtnClick;
        Tab_RoleBaseAttr baseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (baseAttr == null)
        {
            return;
        }
        long timeRespawn = BossData.GetBossRespawnTime(vData.Id);
        bool isAlive = timeRespawn < ServerTimeHelper.CurServerTime;
        UILabel label = null;
        // The row stays highlighted if it is the current selection; its unselected look follows
        // alive or dead.
        SetButtonSelect(trans, CurSelectId == vData.Id, !isAlive);
        Transform childTrans = trans.Find("Alive");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(isAlive);
            if (isAlive)
            {
                Transform nameTrans = childTrans.Find("Name");
                if (nameTrans != null)
                {
                    label = nameTrans.GetComponent<UILabel>();
                    UIManager.SetLabel(label, baseAttr.Name + "Lv." + baseAttr.Level);
                }
            }
        }
        childTrans = trans.Find("Die");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(!isAlive);
            if (!isAlive)
            {
                Transform nameTrans = childTrans.Find("Name");
                if (nameTrans != null)
                {
                    label = nameTrans.GetComponent<UILabel>();
                    UIManager.SetLabel(label, baseAttr.Name + "Lv." + baseAttr.Level);
                }
            }
        }
        childTrans = trans.Find("ScenePoint");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(baseAttr.ScenePoint > 0);
            if (baseAttr.ScenePoint > 0)
            {
                UIManager.SetLabel(childTrans.GetComponent<UILabel>(), baseAttr.ScenePoint.ToString());
            }
        }
        childTrans = trans.Find("Floor");
        if (childTrans != null)
        {
            label = childTrans.GetComponent<UILabel>();
            // Uses CurFloorId, which matches the row because InitUnitList lists only that floor.
            UIManager.SetLabel(label, UITool.GetFloorName(CurFloorId));
        }
        childTrans = trans.Find("Attention");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(BossData.IsAttentioned(vData.Id));
        }
        childTrans = trans.Find("CountDown");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(!isAlive);
            if (!isAlive)
            {
                label = childTrans.GetComponent<UILabel>();
                if (label != null)
                {
                    UIManager.SetLabel(label, UITool.GetLeftTimeString(timeRespawn));
                }
                // Each boss id is registered once, so UpdateCountDownTime keeps ticking this label
                // until the boss respawns.
                if (!m_DicCountDown.ContainsKey(vData.Id))
                {
                    m_DicCountDown.Add(vData.Id, label);
                }
            }
        }
        childTrans = trans.Find("Icon");
        if (childTrans != null)
        {
            GrayUISprite spr = childTrans.GetComponent<GrayUISprite>();
            UIManager.SetSprite(spr, vData.Icon);
            if (isAlive)
            {
                spr.ClearGray();
            }
            else
            {
                spr.SetGray();
            }
        }
    }

    /// <summary>
    /// A selected row disables its UIButton so it can't be clicked again and shows Select and
    /// ButtonSelect; an unselected row shows UnSelect when alive or DieButton when dead. Icon alpha
    /// is 1 for the selected row and 0.7 for the rest.
    /// </summary>
    private void SetButtonSelect(Transform trans, bool bSelect, bool bDie)
    {
        UIButton btn = trans.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = !bSelect;
        }
        Transform childTrans = trans.Find("Button");
        if (childTrans != null)
        {
            Transform imgTrans = childTrans.Find("Select");
            if (imgTrans != null)
            {
                imgTrans.gameObject.SetActive(bSelect);
            }
            imgTrans = childTrans.Find("UnSelect");
            if (imgTrans != null)
            {
                imgTrans.gameObject.SetActive(!bSelect && !bDie);
            }
            imgTrans = childTrans.Find("DieButton");
            if (imgTrans != null)
            {
                imgTrans.gameObject.SetActive(!bSelect && bDie);
            }
        }
        childTrans = trans.Find("ButtonSelect");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(bSelect);
        }
        childTrans = trans.Find("Icon");
        if (childTrans != null)
        {
            UISprite spr = childTrans.GetComponent<UISprite>();
            if (spr != null)
            {
                Color col = spr.color;
                col.a = bSelect ? 1f : 0.7f;
                spr.color = col;
            }
        }
    }

    /// <summary>
    /// Rebinds only the row whose name equals the given id; a boss from another floor has no row,
    /// so its event leaves the list unchanged. An open kill panel is rebuilt from current data.
    /// </summary>
    private void UpdateWorldBossState(int nBossId)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform childTrans = UnitList.transform.GetChild(i);
            int cfgId = -1;
            if (!int.TryParse(childTrans.name, out cfgId))
            {
                continue;
            }
            if (cfgId != nBossId)
            {
                continue;
            }
            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(cfgId);
            if (vData == null)
            {
                continue;
            }
            ResetUnit(childTrans, vData);
        }
        if (KillInfoPanel.activeSelf)
        {
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// Rebinds the matching row's Attention marker, refreshes the right panel when the change
    /// concerns the selected boss, then reports the result: an OK box when added, a tip otherwise.
    /// </summary>
    private void UpdateWorldBossAttention(int nBossId, bool bAdd)
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform childTrans = UnitList.transform.GetChild(i);
            int cfgId = -1;
            if (!int.TryParse(childTrans.name, out cfgId))
            {
                continue;
            }
            if (cfgId != nBossId)
            {
                continue;
            }
            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(cfgId);
            if (vData == null)
            {
                continue;
            }
            ResetUnit(childTrans, vData);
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

    //楼层切换
    private void SetFloorBtnSelect(Transform trans, bool bSelect)
    {
        Transform childTrans = trans.Find("Select");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(bSelect);
        }
        childTrans = trans.Find("UnSelect");
        if (childTrans != null)
        {
            childTrans.gameObject.SetActive(!bSelect);
        }
    }

    private void ClearAllFloorBtn()
    {
        for (int i = 0; i < FloorBtnList.childCount; i++)
        {
            Transform trans = FloorBtnList.GetChild(i);
            SetFloorBtnSelect(trans, false);
        }
    }

    /// <summary>
    /// Model, drops and count label all read CurSelectId; with -1 the first two return at once.
    /// </summary>
    private void InitRightPanel()
    {
        InitModel();
        InitDropPanel();
        InitCountlabel();
    }

    //初始化3D模型
    private void InitModel()
    {
        Tab_WorldBoss bossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);

        if (bossData == null)
        {
            return;
        }
        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }
        // The fake object is rebuilt only when the boss's FakeObjID differs from the loaded one,
        // so reselecting the same boss keeps its model. AnimaLogic is cleared because it belonged
        // to the previous model.
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != bossData.FakeObjID)
        {
            FakeObj.initFakeObject(bossData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.Default, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.Mount);
            AnimaLogic = null;
        }
    }

    private void InitCountlabel()
    {
        // Shows attempts left as max minus used, e.g. max 3 and used 1 displays 2.
        int curCount = BossData.GetCount(EMissionDataId.EMDICI_MoXiangYa_Count);
        int count = BossData.GetMoXiangYaMaxCount();
        UIManager.SetLabel(CountLabel, StrDictionary.GetClientDictionaryString("#{46008}", count - curCount));
    }

    private void InitDropPanel()
    {
        //获取奖励信息
        Tab_WorldBoss bossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (bossData == null)
        {
            return;
        }
        Tab_RoleBaseAttr baseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(bossData.Param);
        if (baseAttr == null)
        {
            return;
        }
        // Slot i shows ShowItemIDList[i], so the config list needs at least as many entries as
        // ItemList has children. Each slot reuses its existing item object after CleanUp, creating
        // one only when the slot has none.
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform trans = ItemList.GetChild(i);
            UIItemCtrl ctrl = this.CheckAndAddComp<UIItemCtrl>(trans.gameObject);
            ctrl.SetParam(false, false, false);
            ctrl.SetQualityEffect(this.rootObj.GetComponent<AttributeList>().m_lstGameObj[1]);
            ctrl.SetDefaultButtonClick();
            Games.Item.CItem itemData = ctrl.Item;
            if (itemData == null)
            {
                itemData = new Games.Item.CItem();
            }
            itemData.CleanUp();
            itemData.ItemId = bossData.ShowItemIDList[i];
            ctrl.ChangeItem(itemData);
            ctrl.SetShowGetWay(false);
        }
        // This marker is what UpdateWorldBossAttention refreshes through InitRightPanel.
        AttentionSprite.SetActive(BossData.IsAttentioned(CurSelectId));
    }

    #endregion
    #region InfoPanel

    private void InitBossInfoPanel()
    {
        // The pop animation starts before the data check, so with no selection the panel opens
        // with its labels left as they were.
        UIAnimationUtil.AddPopUIAnimation(2, BossInfoPanel);
        Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
        {
            return;
        }
        UIManager.SetLabel(AttrValue[0], vData.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], vData.PAttack.ToString());
        UIManager.SetLabel(AttrValue[2], vData.PMDefense.ToString());
        UIManager.SetLabel(AttrValue[3], vData.Hit.ToString());
        UIManager.SetLabel(AttrValue[4], vData.Dodge.ToString());
    }

    private void InitKillInfoPanel()
    {
        UIAnimationUtil.AddPopUIAnimation(2, KillInfoPanel);
        // A null list also leaves the panel open with its previous contents.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> infoList = BossData.GetBossKillInfo(CurSelectId);
        if (infoList == null)
        {
            return;
        }
        if (infoList.Count <= 0)
        {
            Notice.gameObject.SetActive(true);
            UIManager.SetLabel(Notice, StrDictionary.GetClientDictionaryString("#{11172}"));
        }
        else
        {
            Notice.gameObject.SetActive(false);
        }
        // Entries are read from the end backwards, so the last entry fills the first label; e.g. 3
        // entries fill labels 0, 1, 2 with entries 2, 1, 0 and hide labels 3 and 4. With more than
        // five entries only the last five appear.
        int i = infoList.Count - 1;
        for (int index = 0; index < KillList.Length; index++)
        {
            if (i < 0)
            {
                KillList[index].gameObject.SetActive(false);
            }
            else
            {
                KillList[index].gameObject.SetActive(true);
                UIManager.SetLabel(KillList[index], ChatTool.SetTextColor("[EADC96FF]", StrDictionary.GetClientDictionaryString("#{11157}", infoList[i].KillerName)));
                Transform timeTrans = KillList[index].transform.Find("Time");
                if (timeTrans != null)
                {
                    UIManager.SetLabel(timeTrans.GetComponent<UILabel>(), UITool.GetWorldBossKillTime(infoList[i].KillTime));
                }
                i--;
            }
        }
    }

    /// <summary>
    /// int.Parse here, unlike TryParse elsewhere, needs every child name to be a number, which
    /// InitUnitList keeps true by naming spare rows "-1".
    /// </summary>
    private void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform trans = UnitList.transform.GetChild(i);
            SetButtonSelect(trans, false, BossData.IsBossDie(int.Parse(trans.name)));
        }
    }
    #endregion
    #region FixedUpdate

    /// <summary>
    /// Ticks every active countdown label. Once a boss's respawn time passes, its row is redrawn
    /// through the label's parent, which flips it to alive and hides the label, so later ticks skip
    /// it. ResetUnit adds entries only for dead bosses, so the dictionary isn't changed while it is
    /// enumerated.
    /// </summary>
    private void UpdateCountDownTime()
    {
        foreach (KeyValuePair<int, UILabel> item in m_DicCountDown)
        {
            if (!item.Value.gameObject.activeSelf)
            {
                continue;
            }
            long timeRespawn = BossData.GetBossRespawnTime(item.Key);
            if (timeRespawn < ServerTimeHelper.CurServerTime)
            {
                Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(item.Key);
                if (vData != null)
                {
                    ResetUnit(item.Value.transform.parent, vData);
                }
                continue;
            }
            UIManager.SetLabel(item.Value, UITool.GetLeftTimeString(timeRespawn));
        }
    }

    /// <summary>
    /// Picks the default boss: walking active rows in child order, it keeps the last one whose boss
    /// level is at most the player level and stops at the first higher one; e.g. levels 30, 50, 70
    /// with player level 60 pick the 50 row. With no match it falls back to child 0, which
    /// OnBossUnitBtnClick ignores if that row is named "-1". A row without Tab_RoleBaseAttr ends
    /// the method with nothing selected.
    /// </summary>
    private void SelectMonster()
    {
        GameObject go = null;
        int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        Transform childTrans = null;
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            childTrans = UnitList.transform.GetChild(i);
            if (!childTrans.gameObject.activeSelf)
            {
                continue;
            }
            int cfgId = -1;
            if (!int.TryParse(childTrans.name, out cfgId))
            {
                continue;
            }
            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(cfgId);
            if (vData == null)
            {
                continue;
            }
            Tab_RoleBaseAttr baseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
            if (baseAttr == null)
            {
                return;
            }
            if (baseAttr.Level > level)
            {
                break;
            }
            go = childTrans.gameObject;
        }
        if (go == null)
        {
            go = UnitList.transform.GetChild(0).gameObject;
        }
        OnBossUnitBtnClick(go);
    }

    /// <summary>
    /// Orders rows by boss level ascending: levels 40 and 60 give -1, equal levels give 0. An
    /// unparsable name or missing config also gives -1.
    /// </summary>
    private int OnCustomCompare(Transform a, Transform b)
    {
        int cfgIdA = -1;
        if (!int.TryParse(a.name, out cfgIdA))
        {
            return -1;
        }
        int cfgIdB = -1;
        if (!int.TryParse(b.name, out cfgIdB))
        {
            return -1;
        }
        Tab_WorldBoss vDataA = DataInstance<Tab_WorldBoss>.Instance.GetDataById(cfgIdA);
        if (vDataA == null)
        {
            return -1;
        }
        Tab_WorldBoss vDataB = DataInstance<Tab_WorldBoss>.Instance.GetDataById(cfgIdB);
        if (vDataB == null)
        {
            return -1;
        }
        Tab_RoleBaseAttr vRoleDataA = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vDataA.Param);
        if (vRoleDataA == null)
        {
            return -1;
        }
        Tab_RoleBaseAttr vRoleDataB = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vDataB.Param);
        if (vRoleDataB == null)
        {
            return -1;
        }
        if (vRoleDataA.Level < vRoleDataB.Level)
        {
            return -1;
        }
        if (vRoleDataA.Level == vRoleDataB.Level)
        {
            return 0;
        }
        return 1;
    }

    /// <summary>
    /// Ids at or below zero mean nothing is selected yet; if the selected boss no longer has a row,
    /// nothing happens.
    /// </summary>
    private void CenterOnSelect()
    {
        if (CurSelectId <= 0)
        {
            return;
        }
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform childTrans = UnitList.transform.GetChild(i);
            int cfgId = -1;
            if (!int.TryParse(childTrans.name, out cfgId))
            {
                continue;
            }
            if (CurSelectId == cfgId)
            {
                OnBossUnitBtnClick(childTrans.gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// Once AnimaTime has passed, plays the start motion of the boss's first skill, then waits 8
    /// seconds before repeating. The animation logic is fetched from the fake object lazily because
    /// it may still be null right after InitModel; until it is found AnimaTime isn't advanced, so
    /// the check repeats every 0.1-second tick.
    /// </summary>
    private void UpdateAnima()
    {
        if (AnimaTime >= Time.time)
        {
            return;
        }
        if (AnimaLogic == null && FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
        {
            AnimaLogic = FakeObj.ObjAnim.AnimLogic;
        }
        if (AnimaLogic != null)
        {
            Tab_WorldBoss vData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if (vData != null)
            {
                Tab_RoleBaseAttr baseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
                if (baseAttr != null)
                {
                    // Needs SkillIdList to hold at least one skill id.
                    Tab_SkillEx exAttr = DataInstance<Tab_SkillEx>.Instance.GetDataById(baseAttr.SkillIdList[0]);
                    if (exAttr != null)
                    {
                        AnimaLogic.Play(exAttr.SatrtMotionId);
                    }
                }
            }
            AnimaTime = Time.time + 8f;
        }
    }

    #endregion
}
