/*
 * Shows a scrollable list of world bosses for one class, filtered by player level and an optional
 * hide-low-level-boss preference. Picking a boss shows its model, drop items, attention mark and
 * tire count on the right. Each list unit is identified by its GameObject name, which holds the
 * boss id, or "-1" when the unit is unused. Selection flows through OnBossUnitBtnClick, which
 * stores CurSelectId and refreshes the right side. Boss-reset and attention events re-render
 * single units. Update runs countdowns and model animation on a 0.1 s tick.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.FakeObject;
using Games.Animation_Modle;
using Games.Item;

class WorldBossPanelUILogic : ComponentBase
{
    /// <summary>
    /// Read from the shared player data pool on every access, so each use sees whatever the data
    /// pool currently holds rather than a cached copy.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    //扩展类型，策划配表
    int CurClassId = -1;
    //当前选择的BossId
    int CurSelectId = -1;
    /// <summary>
    /// True until the first boss selection, so the automatic selection made when the panel opens
    /// plays no click sound.
    /// </summary>
    bool IsFirst = true;

    #region 属性
    //右侧列表底板prefab
    GameObject UnitPrefab;
    //右侧列表
    UIGrid UnitList;
    //右侧scrollview
    UIScrollView ScrollView;
    //右侧滑动控件
    UICenterOnChild CenterOnChild;
    //精力label
    UILabel TireLabel;
    //信息提示
    UILabel Notice;
    //底部掉落
    GameObject DropPanel;
    //底部掉落列表
    Transform ItemList;
    //底部关注状态
    GameObject AttentionSprite;
    //底部等级提示
    GameObject LevelTip;
    //boss详细属性面板
    GameObject BossInfoPanel;
    //boss模型
    UITexture FakeObjTexture;
    //boss属性列表
    UILabel[] AttrValue;
    //击杀信息面板
    GameObject KillInfoPanel;
    //击杀信息列表
    UILabel[] KillList;
    //隐藏差距大boss按钮
    GameObject HideNoDropSp;
    //显示model
    FakeObject FakeObj;
    //动作间隔
    float AnimaTime;
    //boss模型动作播放
    AnimationLogic AnimaLogic;
    //隐藏差距大boss
    bool IsHideNoDrop;
    //倒计时boss列表
    Dictionary<int, UILabel> m_DicCountDown;
    //更新时间
    float m_FixedTime = -1f;
    #endregion

    /// <summary>
    /// InitAttribute must run first because every later step uses the widgets it looks up. The boss
    /// model texture is the render target of the scene's fake-object camera, so the model drawn by
    /// that camera appears inside this panel.
    /// </summary>
    public override void Awake()
    {
        InitAttribute();
        InitButton();
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        FakeObj = new FakeObject();

        // Only table rows whose Class divided by 100 equals this value are listed; for example,
        // Class 105 gives 1 and is shown, while Class 210 gives 2 and is skipped.
        CurClassId = 1;
        CurSelectId = -1;
        IsHideNoDrop = PlayerPreferenceData.SelectHideNoDrop;
        ResetNoDrop();
        // The custom comparer must be installed before InitUnitList, because its Reposition call
        // is what applies the ordering.
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        InitUnitList();
        CenterOnChild.Recenter();

        // Both handlers must be removed with the same delegates in Dispose, or the event manager
        // keeps calling into a disposed panel.
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_ResetSingleWorldBoss, UpdateWorldBossState);
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.ET_UpdateWorldBossAttention, UpdateWorldBossAttention);

        // Lifecycle methods are invoked by hand here. CenterOnSelect in OnEnable does nothing
        // while CurSelectId is still -1, and Start then picks the default boss.
        OnEnable();
        Start();
    }

    /// <summary>
    /// Undoes Awake: unsubscribes the two events, hides and releases the fake object, drops widget
    /// references and clears the onClick lists of buttons 1 to 8 that InitButton filled.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_ResetSingleWorldBoss, UpdateWorldBossState);
        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.ET_UpdateWorldBossAttention, UpdateWorldBossAttention);

        OnDisable();
        OnDestroy();
        ScrollView = null;
        UnitList = null;
        CenterOnChild = null;
        UnitPrefab = null;
        TireLabel = null;
        Notice = null;
        DropPanel = null;
        ItemList = null;
        AttentionSprite = null;
        LevelTip = null;
        BossInfoPanel = null;
        FakeObjTexture = null;
        AttrValue = null;
        KillInfoPanel = null;
        KillList = null;
        HideNoDropSp = null;
        m_DicCountDown = null;
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        attr.m_lstUIButton[1].onClick.Clear();
        attr.m_lstUIButton[2].onClick.Clear();
        attr.m_lstUIButton[3].onClick.Clear();
        attr.m_lstUIButton[4].onClick.Clear();
        attr.m_lstUIButton[5].onClick.Clear();
        attr.m_lstUIButton[6].onClick.Clear();
        attr.m_lstUIButton[7].onClick.Clear();
        attr.m_lstUIButton[8].onClick.Clear();
    }

    /// <summary>
    /// Widget paths are fixed to the prefab hierarchy; a renamed node makes Find return null and
    /// the GetComponent call throw. Both label arrays hold exactly five entries, which
    /// InitBossInfoPanel and InitKillInfoPanel rely on.
    /// </summary>
    void InitAttribute()
    {
        ScrollView = rootTransform.Find("LeftList/Scroll View").GetComponent<UIScrollView>();
        UnitList = ScrollView.transform.Find("List").GetComponent<UIGrid>();
        CenterOnChild = UnitList.transform.GetComponent<UICenterOnChild>();
        UnitPrefab = UnitList.transform.Find("UnitPrefab").gameObject;
        TireLabel = rootTransform.Find("Tire").GetComponent<UILabel>();
        Notice = rootTransform.Find("KillInfoPanel/Anchor/Bg/Notice").GetComponent<UILabel>();
        DropPanel = rootTransform.Find("DropPanel").gameObject;
        ItemList = rootTransform.Find("DropPanel/Scroll View/DropList");
        AttentionSprite = rootTransform.Find("DropPanel/Attention/AttentionSprite").gameObject;
        LevelTip = rootTransform.Find("DropPanel/Tip").gameObject;
        BossInfoPanel = rootTransform.Find("BossInfoPanel").gameObject;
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
        HideNoDropSp = rootTransform.Find("LeftList/Disappear/Sprite").gameObject;
        m_DicCountDown = new Dictionary<int, UILabel>();
    }

    /// <summary>
    /// 注册界面基础按钮
    /// </summary>
    void InitButton()
    {
        // Button indexes 1 to 8 of the AttributeList map to these handlers; Dispose clears the
        // same indexes, so both lists have to change together.
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        EventDelegate.Add(attr.m_lstUIButton[1].onClick, OnBossInfoBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[2].onClick, OnCloseBossInfoBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[3].onClick, OnKillInfoPanelBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[4].onClick, OnCloseKillInfoBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[5].onClick, OnGotoBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[6].onClick, OnAttentionBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[7].onClick, OnHelpBtnClick);
        EventDelegate.Add(attr.m_lstUIButton[8].onClick, OnSelectNoDropBtnClick);
    }

    /// <summary>
    /// Chooses the default boss once the list has been built.
    /// </summary>
    void Start()
    {
        SelectMonster();
    }

    /// <summary>
    /// When the panel is shown again, this re-shows the model and reselects the previously chosen
    /// boss, which also refreshes the right side. It then refreshes the right side once more.
    /// </summary>
    public void OnEnable()
    {
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
        CenterOnSelect();
        InitRightPanel();
        UIManager.AddCacheUIInfo(1);
    }

    public void OnDisable()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj();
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
    /// m_FixedTime starts at -1, so the first frame runs the slow tick. After that it runs at most
    /// every 0.1 s; for example, a tick at 5.03 s sets the next one for after 5.13 s. The fake
    /// object itself is updated every frame.
    /// </summary>
    public override void Update()
    {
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

    void FixedUpdate()
    {
        UpdateCountDownTime();
        UpdateAnima();
    }

    #region 按钮事件
    /// <summary>
    /// Units are matched by name, so hidden units named "-1" and names without a table row are
    /// ignored. Otherwise the handler resets every unit's selection look, marks this one, stores
    /// the id, refreshes the right side and centers the grid on the unit.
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
        if (Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(nBossId) == null)
        {
            return;
        }
        // 第一次 调用不播声音
        if (!IsFirst)
        {
            // 播放听筒音效
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        IsFirst = false;
        ClearAllButton();
        SetButtonSelect(go.transform, true, BossData.IsBossDie(nBossId));
        CurSelectId = nBossId;
        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);
        // Delays the first model animation by two seconds; UpdateAnima waits until Time.time
        // passes AnimaTime.
        AnimaTime = Time.time + 2.0f;
    }

    /// <summary>
    /// 玩法简介按钮
    /// </summary>
    public void OnBossInfoBtnClick()
    {
        // Opening the info panel also starts its pop animation, even if the selected boss has no
        // table row.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        InitBossInfoPanel();
    }

    /// <summary>
    /// 关闭玩法简介按钮
    /// </summary>
    public void OnCloseBossInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // 面板界面渐变消失
        UIAnimationUtil.CommonCloseUI(BossInfoPanel, CloseBossInfoPanel);
    }
    //关闭玩法简介
    void CloseBossInfoPanel()
    {
        BossInfoPanel.SetActive(false);
    }

    /// <summary>
    /// 显示击杀信息按钮
    /// </summary>
    public void OnKillInfoPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        InitKillInfoPanel();
    }

    /// <summary>
    /// 关闭击杀信息按钮
    /// </summary>
    public void OnCloseKillInfoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Same closing pattern as the info panel: the close animation runs first, then the
        // callback deactivates the kill panel.
        UIAnimationUtil.CommonCloseUI(KillInfoPanel, CloseKillInfoPanel);
    }

    void CloseKillInfoPanel()
    {
        KillInfoPanel.SetActive(false);
    }

    /// <summary>
    /// 挑战按钮
    /// </summary>
    public void OnGotoBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // Sends the request for the currently selected boss and fires the open event right away,
        // without waiting for a reply.
        BossData.RequestGotoWorldBoss(CurSelectId, null);
        CEventManager.Instance.FireEvent(EEventType.ET_OpenWorldBoss);
    }

    //自动战斗
    void EnterAutoCombar(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }

    /// <summary>
    /// 关注按钮
    /// </summary>
    public void OnAttentionBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Toggles the attention state: add is true when the boss is not yet followed. The UI is
        // not changed here; it updates when ET_UpdateWorldBossAttention reaches
        // UpdateWorldBossAttention.
        bool add = !BossData.IsAttentioned(CurSelectId);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask();
        vMsg.BossId = CurSelectId;
        vMsg.Add= add;
        Shark.NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// 帮助按钮
    /// </summary>
    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Title and body text come from the client string dictionary and are shown left-aligned in
        // a help box.
        string title = StrDictionary.GetClientDictionaryString("#{11159}");
        string desc = StrDictionary.GetClientDictionaryString("#{11162}");
        HelpTipsUI.OpenWaitBox(title, desc, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Flips the hide preference and saves it, then rebuilds the list and resets the scroll
    /// position. SelectMonster then picks a boss again, since the old selection may now be hidden.
    /// </summary>
    public void OnSelectNoDropBtnClick()
    {
        IsHideNoDrop = !IsHideNoDrop;
        PlayerPreferenceData.SelectHideNoDrop = IsHideNoDrop;
        ResetNoDrop();
        InitUnitList();
        ScrollView.ResetPosition();
        SelectMonster();
    }
    #endregion


    /// <summary>
    /// 初始化右侧列表
    /// </summary>
    void InitUnitList()
    {
        // Countdown labels are cleared first because ResetUnit adds a label again for every boss
        // that is still dead in the rebuilt list.
        m_DicCountDown.Clear();
        int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        int nCount = 0;
        foreach (var item in Shark.DataInstance<Tab_WorldBoss>.Instance.GetData())
        {
            // Filters run in order: class group, then the table level limit, then the hide
            // preference. With the preference on, a player at level 250 hides a boss at level 150,
            // because the difference is 100, which meets the >= 100 test. Rows without a
            // RoleBaseAttr entry skip the hide test.
            if (item.Value.Class / 100 != CurClassId)
            {
                continue;
            }
            if (level < item.Value.LevelLimit)
            {
                continue;
            }
            var vData = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(item.Value.Param);
            if (vData != null && IsHideNoDrop && level - vData.Level >= 100)
            {
                continue;
            }
            GameObject unit = null;
            // Existing grid children are reused by position before any new ones are created.
            // UnitPrefab is itself a child of the grid, so it can be reused and renamed like any
            // other unit.
            if (nCount < UnitList.transform.childCount)
            {
                unit = UnitList.transform.GetChild(nCount).gameObject;
                unit.SetActive(true);
            }
            if (unit == null)
            {
                unit = GameObject.Instantiate(UnitPrefab) as GameObject;
                unit.transform.parent = UnitList.transform;
                unit.transform.localPosition = Vector3.zero;
                unit.transform.localRotation = Quaternion.identity;
                unit.transform.localScale = Vector3.one;
            }
            // The name carries the boss id; every click, event and sort lookup reads it back with
            // int.Parse or TryParse.
            unit.name = item.Key.ToString();
            ResetUnit(unit.transform, item.Value);
            ++nCount;
        }
        // Leftover children are hidden and named "-1", so id lookups and clicks skip them while
        // ClearAllButton can still parse the name.
        for (int i = nCount; i < UnitList.transform.childCount; ++i)
        {
            Transform unit = UnitList.transform.GetChild(i);
            unit.gameObject.SetActive(false);
            unit.name = "-1";
        }
        UnitList.Reposition();
    }

    /// <summary>
    /// Renders one unit from its table row and the boss's current respawn time. A boss counts as
    /// alive once its respawn time is earlier than the current server time. Alive and dead states
    /// toggle the matching child nodes, the countdown, and the gray icon.
    /// </summary>
    void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        if (vData == null)
        {
            return;
        }
        // The click handler is assigned, not added, so calling this again on the same unit does
        // not stack handlers.
        UIEventListener.Get(trans.gameObject).onClick = OnBossUnitBtnClick;
        int nlevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        Shark.Tab_RoleBaseAttr vBaseAttr = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (vBaseAttr == null)
        {
            return;
        }
        long relivetime = BossData.GetBossRespawnTime(vData.Id);
        bool alive = relivetime < ServerTimeHelper.CurServerTime;
        UILabel label = null;
        SetButtonSelect(trans, this.CurSelectId == vData.Id, !alive);
        var trans1 = trans.Find("Alive");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(alive);
            if (alive)
            {
                var vAliveName = trans1.Find("Name");
                if (vAliveName != null)
                {
                    label = vAliveName.GetComponent<UILabel>();
                    // The label text is the name followed by the level; for example, a level-60
                    // boss is shown as its name followed by "Lv.60".
                    UIManager.SetLabel(label, vBaseAttr.Name + "Lv." + vBaseAttr.Level);
                }
            }
        }
        trans1 = trans.Find("Die");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(!alive);
            if (!alive)
            {
                var vAliveName = trans1.Find("Name");
                if (vAliveName != null)
                {
                    label = vAliveName.GetComponent<UILabel>();
                    UIManager.SetLabel(label, vBaseAttr.Name + "Lv." + vBaseAttr.Level);
                }
            }
        }
        trans1 = trans.Find("Attention");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(BossData.IsAttentioned(vData.Id));
        }
        trans1 = trans.Find("CountDown");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(!alive);
            if (!alive)
            {
                label = trans1.GetComponent<UILabel>();
                if (label != null)
                {
                    UIManager.SetLabel(label, UITool.GetLeftTimeString(relivetime));
                }
                // Each boss id is registered only once. Later calls, including those made from
                // UpdateCountDownTime, do not add to the dictionary.
                if (!m_DicCountDown.ContainsKey(vData.Id))
                {
                    m_DicCountDown.Add(vData.Id, label);
                }
            }
        }
        // boss icon
        trans1 = trans.Find("Icon");
        if (trans1 != null)
        {
            GrayUISprite icon = trans1.GetComponent<GrayUISprite>();
            UIManager.SetSprite(icon, vData.Icon);
            if (alive)
            {
                icon.ClearGray();
            }
            else
            {
                icon.SetGray();
            }
        }
        // 差距等级太大显示危险图标
        trans1 = trans.Find("Danger");
        if (trans1 != null)
        {
            // The danger mark shows when the boss is more than 50 levels above the player; for
            // example, a level-100 player sees it for a level-151 boss but not for a level-150
            // boss.
            trans1.gameObject.SetActive(nlevel < vBaseAttr.Level - 50);
        }
        // 差距等级太大显示不掉落图标
        trans1 = trans.Find("NoDrap");
        if (trans1 != null)
        {
            // The no-drop mark shows when the player is more than 100 levels above the boss; for
            // example, a level-250 player sees it for a level-149 boss but not for a level-150
            // boss.
            trans1.gameObject.SetActive(nlevel - 100 > vBaseAttr.Level);
        }
    }

    /// <summary>
    /// Applies the selection look. The selected unit's button is disabled, so clicking it again
    /// does nothing. The Select, UnSelect and DieButton children are mutually exclusive: Select
    /// when selected, DieButton when not selected and dead, UnSelect otherwise. The icon alpha is 1
    /// when selected and 0.7 otherwise.
    /// </summary>
    void SetButtonSelect(Transform trans, bool bSelect, bool bDie)
    {
        UIButton btn = trans.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = !bSelect;
        }
        var trans1 = trans.Find("Button");
        if (trans1 != null)
        {
            var select = trans1.Find("Select");
            if (select != null)
            {
                select.gameObject.SetActive(bSelect);
            }
            select = trans1.Find("UnSelect");
            if (select != null)
            {
                select.gameObject.SetActive(!bSelect && !bDie);
            }
            select = trans1.Find("DieButton");
            if (select != null)
            {
                select.gameObject.SetActive(!bSelect & bDie);
            }
        }
        trans1 = trans.Find("ButtonSelect");
        if (trans1 != null)
        {
            trans1.gameObject.SetActive(bSelect);
        }
        trans1 = trans.Find("Icon");
        if (trans1 != null)
        {
            UISprite icon = trans1.GetComponent<UISprite>();
            if (icon != null)
            {
                Color color = icon.color;
                color.a = bSelect ? 1f : 0.7f;
                icon.color = color;
            }
        }
    }

    /// <summary>
    /// boss挂了
    /// </summary>
    /// <param name="nBossId"></param>
    void UpdateWorldBossState(int nBossId)
    {
        // Linear search by unit name; only the unit with the reset boss is re-rendered. If the
        // kill panel is open, it is rebuilt because the kill records may have changed.
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform unit = UnitList.transform.GetChild(i);
            int bossId = -1;
            if (int.TryParse(unit.name, out bossId))
            {
                if (bossId != nBossId)
                {
                    continue;
                }
                var vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(bossId);
                if (vData != null)
                {
                    ResetUnit(unit, vData);
                }
            }
        }
        if (KillInfoPanel.activeSelf)
        {
            InitKillInfoPanel();
        }
    }

    /// <summary>
    /// boss关注状态
    /// </summary>
    /// <param name="nBossId"></param>
    /// <param name="bAdd"></param>
    void UpdateWorldBossAttention(int nBossId, bool bAdd)
    {
        // Re-renders the matching unit's attention mark. If the changed boss is the selected one,
        // the right side is refreshed as well so AttentionSprite matches. Adding and removing show
        // different feedback.
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform unit = UnitList.transform.GetChild(i);
            int bossId = -1;
            if (int.TryParse(unit.name, out bossId))
            {
                if (bossId != nBossId)
                {
                    continue;
                }
                var vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(bossId);
                if (vData != null)
                {
                    ResetUnit(unit, vData);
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
    /// 初始化右侧面板
    /// </summary>
    void InitRightPanel()
    {
        // All three parts read CurSelectId. InitModel and InitDropPanel return without changes
        // when the id has no table row, and InitTirelabel then leaves the label as it was.
        InitModel();
        InitDropPanel();
        InitTirelabel();
    }

    //精力值
    void InitTirelabel()
    {
        Shark.Tab_WorldBoss vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData != null)
        {
            int nMax = 0;
            // Displays the value as "current/max". When the current count reaches the max, for
            // example 3 out of 3, the current number gets its own color inside the overall text
            // color.
            int curCount = BossData.GetWorldBossTireCount(vData.Tired, out nMax);
            string strTire = curCount.ToString();
            if (curCount >= nMax)
            {
                strTire = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], strTire);
            }
            UIManager.SetLabel(TireLabel, ChatTool.SetTextColor(ColorManager.UITextColor[1], strTire + "/" + nMax));
        }
    }

    /// <summary>
    /// 左上角模型
    /// </summary>
    void InitModel()
    {
        Shark.Tab_WorldBoss vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
        {
            return;
        }
        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }
        // The model is rebuilt only when the fake object id changes. AnimaLogic is cleared so
        // UpdateAnima fetches the animation logic of the new model.
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != vData.FakeObjID)
        {
            FakeObj.initFakeObject(vData.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans);
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// 右下角掉落物品面板
    /// </summary>
    void InitDropPanel()
    {
        Shark.Tab_WorldBoss vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (vData == null)
        {
            return;
        }
        Shark.Tab_RoleBaseAttr vBaseAttr = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        if (vBaseAttr == null)
        {
            return;
        }
        // The i-th child of the drop list shows the i-th entry of ShowItemIDList. An existing
        // CItem is reused after CleanUp, and a new one is created only when the control has none.
        for (int i = 0; i < ItemList.childCount; i++)
        {
            Transform list = ItemList.GetChild(i);
            UIItemCtrl vItemCtrl = this.CheckAndAddComp<UIItemCtrl>(list.gameObject);
            vItemCtrl.SetParam();
            vItemCtrl.SetQualityEffect(rootObj.GetComponent<AttributeList>().m_lstGameObj[0]);
            vItemCtrl.SetDefaultButtonClick();
            CItem vItem = vItemCtrl.Item;
            if (vItem == null)
            {
                vItem = new CItem();
            }
            vItem.CleanUp();
            vItem.ItemId = vData.ShowItemIDList[i];
            vItemCtrl.ChangeItem(vItem);
            vItemCtrl.SetShowGetWay(false);
        }
        AttentionSprite.SetActive(BossData.IsAttentioned(CurSelectId));
        // The level tip follows the same rule as the no-drop mark: the player must be more than
        // 100 levels above the boss.
        bool bShow = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level - vBaseAttr.Level > 100;
        LevelTip.SetActive(bShow);
    }

    /// <summary>
    /// 玩法简介
    /// </summary>
    void InitBossInfoPanel()
    {
        // The five labels are filled in order: HP, physical attack, defense, hit and dodge.
        UIAnimationUtil.AddPopUIAnimation(2, BossInfoPanel);
        Shark.Tab_WorldBoss vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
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

    /// <summary>
    /// 显示击杀信息按钮面板
    /// </summary>
    void InitKillInfoPanel()
    {
        // Rows are filled from the end of the kill list backward. With 7 records, rows 0 to 4 show
        // indexes 6 down to 2; with 2 records, rows 0 and 1 show indexes 1 and 0, and rows 2 to 4
        // are hidden. A null list returns early and leaves the rows as they were.
        UIAnimationUtil.AddPopUIAnimation(2, KillInfoPanel);
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBossKillInfo> list = BossData.GetBossKillInfo(CurSelectId);
        if (list == null)
        {
            return;
        }
        if (list.Count <= 0)
        {
            Notice.gameObject.SetActive(true);
            UIManager.SetLabel(Notice, StrDictionary.GetClientDictionaryString("#{11172}"));
        }
        else
        {
            Notice.gameObject.SetActive(false);
        }
        int idx = list.Count-1;
        for (int i = 0; i < KillList.Length; i++)
        {
            if (idx < 0)
            {
                KillList[i].gameObject.SetActive(false);
                continue;
            }
            KillList[i].gameObject.SetActive(true);
            UIManager.SetLabel(KillList[i], ChatTool.SetTextColor("[EADC96FF]", StrDictionary.GetClientDictionaryString("#{11157}", list[idx].KillerName)));
            var trans = KillList[i].transform.Find("Time");
            if (trans != null)
            {
                UIManager.SetLabel(trans.GetComponent<UILabel>(), UITool.GetWorldBossKillTime(list[idx].KillTime));
            }
            --idx;
        }
    }
    // 初始化按钮列表
    void ClearAllButton()
    {
        // Resets every unit to unselected, while keeping the dead-or-alive look. int.Parse needs
        // every child named with a number, which InitUnitList provides by naming each child with
        // an id or "-1".
        for (int i = 0; i < UnitList.transform.childCount; ++i)
        {
            Transform unit = UnitList.transform.GetChild(i);
            SetButtonSelect(unit, false, BossData.IsBossDie(int.Parse(unit.name)));
        }
    }
    //更新boss倒计时
    void UpdateCountDownTime()
    {
        // Only visible countdown labels are updated. When a respawn time passes, the label's
        // parent, which is the unit, is re-rendered as alive, and that hides the label. The
        // dictionary is not modified during this loop, because the key is already present and
        // ResetUnit adds nothing.
        var it = m_DicCountDown.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.gameObject.activeSelf)
            {
                long reliveTime = BossData.GetBossRespawnTime(it.Current.Key);
                if (reliveTime < ServerTimeHelper.CurServerTime)
                {
                    var vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(it.Current.Key);
                    if (vData != null)
                    {
                        ResetUnit(it.Current.Value.transform.parent, vData);
                    }
                }
                else
                {
                    UIManager.SetLabel(it.Current.Value, UITool.GetLeftTimeString(reliveTime));
                }
            }
        }
    }

    //自动选择Boss
    void SelectMonster()
    {
        // Walks the visible units in child order and keeps the last one whose boss level is not
        // above the player's level. It stops at the first higher boss; for example, with bosses at
        // levels 40, 60 and 80 and a level-70 player, it picks the level-60 unit. If no unit
        // qualifies, it falls back to child 0, which the click handler ignores when its name is
        // not a valid id.
        GameObject firstMonster = null;
        int playerLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        Transform lastButton = null;
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            lastButton = UnitList.transform.GetChild(i);
            if (!lastButton.gameObject.activeSelf)
            {
                continue;
            }
            int bossId = -1;
            if (int.TryParse(lastButton.name, out bossId))
            {
                var vBossData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(bossId);
                if (vBossData != null)
                {
                    Shark.Tab_RoleBaseAttr vBaseAttr = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vBossData.Param);
                    if (vBaseAttr == null)
                    {
                        return;
                    }
                    if (vBaseAttr.Level > playerLevel)
                    {
                        break;
                    }
                    firstMonster = lastButton.gameObject;
                }
            }
        }
        if (firstMonster == null)
        {
            firstMonster = UnitList.transform.GetChild(0).gameObject;
        }
        OnBossUnitBtnClick(firstMonster);
    }

    //自定义排序
    int OnCustomCompare(Transform a, Transform b)
    {
        // Sorts by the boss's RoleBaseAttr level, ascending; for example, level 50 sorts before
        // level 80 and equal levels compare as 0. A missing id, table row or attribute row returns
        // -1.
        int bossIdA = -1;
        if (!int.TryParse(a.name, out bossIdA))
        {
            return -1;
        }
        int bossIdB = -1;
        if (!int.TryParse(b.name, out bossIdB))
        {
            return -1;
        }
        var dataA = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(bossIdA);
        if (dataA == null)
        {
            return -1;
        }
        var dataB = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(bossIdB);
        if (dataB == null)
        {
            return -1;
        }
        Shark.Tab_RoleBaseAttr vBaseAttrA = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(dataA.Param);
        if (vBaseAttrA == null)
        {
            return -1;
        }
        Shark.Tab_RoleBaseAttr vBaseAttrB = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(dataB.Param);
        if (vBaseAttrB == null)
        {
            return -1;
        }
        if(vBaseAttrA.Level < vBaseAttrB.Level)
        {
            return -1;
        }
        if (vBaseAttrA.Level == vBaseAttrB.Level)
        {
            return 0;
        }
        return 1;
    }
    //选中同一个boss
    void CenterOnSelect()
    {
        // Reselects the stored boss by simulating a click, which restores the selection look, the
        // right side and the centering. It does nothing when no id above 0 is stored or the boss
        // is no longer listed.
        if (CurSelectId > 0)
        {
            for (int i = 0; i < UnitList.transform.childCount; i++)
            {
                Transform trans = UnitList.transform.GetChild(i);
                int bossId = -1;
                if (int.TryParse(trans.name, out bossId))
                {
                    if (CurSelectId == bossId)
                    {
                        OnBossUnitBtnClick(trans.gameObject);
                        return;
                    }
                }
            }
        }
    }
    //更新boss模型动作播放
    void UpdateAnima()
    {
        // The animation logic is fetched lazily because it only exists once the model has loaded.
        // Until then, AnimaTime is not advanced, so the check repeats on every 0.1 s tick. Once
        // found, the start motion of the boss's first skill plays every 8 seconds.
        if (AnimaTime >= Time.time)
        {
            return;
        }
        if (AnimaLogic == null)
        {
            if (FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
            {
                AnimaLogic = FakeObj.ObjAnim.AnimLogic;
            }
        }
        if (AnimaLogic != null)
        {
            var vData = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if (vData != null)
            {
                var vBaseAttr = Shark.DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
                if (vBaseAttr != null)
                {
                    var vSkill = Shark.DataInstance<Tab_SkillEx>.Instance.GetDataById(vBaseAttr.SkillIdList[0]);
                    if (vSkill != null)
                    {
                        AnimaLogic.Play(vSkill.SatrtMotionId);
                    }
                }
            }
            AnimaTime = Time.time + 8;
        }
    }

    //差距过大隐藏按钮显示
    void ResetNoDrop()
    {
        // The toggle sprite shows whether low-level bosses are currently hidden.
        HideNoDropSp.SetActive(IsHideNoDrop);
    }
}
