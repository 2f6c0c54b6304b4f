/*
 * Drives a world-boss selection panel: a left list of bosses filtered by a fixed class and a
 * chosen floor, floor buttons, and a right side with a 3D model, drops, entry count, two
 * countdowns and attribute comparisons against the player. Awake finds every widget, wires the
 * buttons, builds the list and then calls Start, which picks a floor from the player's level and
 * selects the first boss. Selecting a boss sets CurSelectId and rebuilds the right panel from the
 * Tab_WorldBoss row with that id. Each Update refreshes the model animation, the countdown labels
 * and every row's alive or dead look. Enable and disable events for the root object show or hide
 * the model and subscribe or unsubscribe the server-time refresh.
 */
using System.Collections.Generic;
using Games.Animation_Modle;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;
using System;
using System.Linq;
using ixlavo.hotfix;

/// <summary>
/// UI component for the panel; the current class, floor and selected boss id are shared state that
/// the list, right panel and per-frame refreshes all read.
/// </summary>
internal class ShenShiKuangMai : ComponentBase
{
    GameObject UnitPrefab;
    UIGrid UnitList;
    UICenterOnChild CenterOnChild;
    Transform FloorBtnList;
    UILabel EnterCountLabel;
    UILabel EnterCountDesc;
    UILabel TuTengTimeLabel;
    UILabel TuTengDesc;
    GameObject[] BgList;
    Transform ItemList;
    UILabel MonsterName;
    UILabel MonsterDesc;
    UITexture FakeObjTexture;
    UILabel[] AttrValue;
    UILabel[] AttrName;
    GameObject m_GoldItem;
    GameObject m_ParentForGoldItem;

    /// <summary>
    /// CurClassId and CurFloorId together filter Tab_WorldBoss rows by their Class field;
    /// CurSelectId is the id of the row shown on the right, -1 until a boss is chosen.
    /// </summary>
    int CurClassId = -1;
    int CurFloorId = -1;
    int CurSelectId = -1;
    /// <summary>
    /// True only until the first valid boss click, so that automatic first selection happens
    /// without the click sound.
    /// </summary>
    private bool IsFirst = true;
    FakeObject FakeObj;
    /// <summary>
    /// Time.time after which UpdateAnima may next play the boss's skill motion.
    /// </summary>
    float AnimaTime;

	private WorldBossData BossData
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.WorldBossData;
		}
	}

    /// <summary>
    /// Cached animation logic of the current model; reset to null whenever a different model is
    /// loaded, so UpdateAnima fetches the new one.
    /// </summary>
    AnimationLogic AnimaLogic;

    /// <summary>
    /// Order matters: widgets must be found before buttons are wired and the model texture
    /// assigned, and class/floor must be set before InitUnitList filters rows.
    /// </summary>
    public override void Awake()
	{
        InitAttribute();
        InitButton();
        FakeObj = new FakeObject();
        // The model is rendered by the scene's fake-object camera, and its render texture is shown
        // through this UITexture.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        // Class 11, floor 1 are the starting filter; Start then moves to a floor chosen by player
        // level.
        CurClassId = 11;
        CurFloorId = 1;
        CurSelectId = -1;

        // The custom comparer must be set before the first Reposition so rows sort by boss type
        // and level.
        UnitList.sorting = UIGrid.Sorting.Custom;
        UnitList.onCustomSort = OnCustomCompare;
        InitUnitList();
        // Start is invoked directly here rather than by the engine, so the initial floor and boss
        // selection happen inside Awake.
        Start();
        // 调用显示
        HandleOnEnable(base.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SwitchObjOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_SwitchObjOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Hides and releases the model, runs the disable path to drop the server-time subscription,
    /// then removes both switch-event handlers.
    /// </summary>
    public override void Dispose()
    {
        OnDestroy();
        HandleOnDisable(base.rootObj.name);  //调用隐藏
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SwitchObjOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_SwitchObjOnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Looks up every widget by fixed child paths under the root; a missing path throws here, so
    /// the prefab hierarchy must match these names.
    /// </summary>
    private void InitAttribute()
    {
        var atrList = GetAttrList();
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

        // Only Attr2 and Attr4 get name labels, because those two rows change their caption per
        // element (see InitBossInfoPanel).
        AttrName = new UILabel[2];
        AttrName[0] = rootTransform.Find("BossInfoPanel/AttrList/Attr2").GetComponent<UILabel>();
        AttrName[1] = rootTransform.Find("BossInfoPanel/AttrList/Attr4").GetComponent<UILabel>();

        // Value slots 0–4 hold max HP, attack, penetrate, defense and tenacity, in that order.
        AttrValue = new UILabel[5];
        AttrValue[0] = rootTransform.Find("BossInfoPanel/AttrList/Attr0/Value").GetComponent<UILabel>();
        AttrValue[1] = rootTransform.Find("BossInfoPanel/AttrList/Attr1/Value").GetComponent<UILabel>();
        AttrValue[2] = rootTransform.Find("BossInfoPanel/AttrList/Attr2/Value").GetComponent<UILabel>();
        AttrValue[3] = rootTransform.Find("BossInfoPanel/AttrList/Attr3/Value").GetComponent<UILabel>();
        AttrValue[4] = rootTransform.Find("BossInfoPanel/AttrList/Attr4/Value").GetComponent<UILabel>();

        // The gold widget template comes from the component's attribute list and is instantiated
        // under GoldItemParent in Start.
        m_GoldItem = atrList.m_lstGameObj[0];
        m_ParentForGoldItem = rootTransform.Find("GoldItemParent").gameObject;

        // One frame background per floor; index is floor id minus one, so floors 1–3 map to
        // entries 0–2.
        BgList = new GameObject[3];
        BgList[0] = rootTransform.Find("Frame/XuanMing").gameObject;
        BgList[1] = rootTransform.Find("Frame/ChunYang").gameObject;
        BgList[2] = rootTransform.Find("Frame/WuJi").gameObject;
    }

    /// <summary>
    /// Button slots come from the attribute list by index; slots 1–3 are the floor difficulty
    /// buttons, 4 is go and 5 is help.
    /// </summary>
    private void InitButton()
    {
        var atrList = GetAttrList();

        UIButton btn_All = atrList.m_lstUIButton[0];

        UIButton btn_Easy = atrList.m_lstUIButton[1];
        btn_Easy.onClick.Clear();
        // Floor clicks arrive on a child of the floor button, so they go through
        // OnFloorChildBtnClick, which hands the parent object on.
        UIEventListener.Get(btn_Easy.gameObject).onClick = OnFloorChildBtnClick;

        UIButton btn_normal = atrList.m_lstUIButton[2];
        btn_normal.onClick.Clear();
        UIEventListener.Get(btn_normal.gameObject).onClick = OnFloorChildBtnClick;

        UIButton btn_Hard = atrList.m_lstUIButton[3];
        btn_Hard.onClick.Clear();
        UIEventListener.Get(btn_Hard.gameObject).onClick = OnFloorChildBtnClick;

        UIButton btn_GOTO = atrList.m_lstUIButton[4];
        btn_GOTO.onClick.Clear();
        // Clearing first keeps a repeated Awake from stacking duplicate click handlers.
        EventDelegate.Add(btn_GOTO.onClick, OnGotoBtnClick);

        UIButton btn_Help = atrList.m_lstUIButton[5];
        btn_Help.onClick.Clear();
        EventDelegate.Add(btn_Help.onClick, OnHelpBtnClick);

    }

    /// <summary>
    /// The floor id is the name of the clicked object's parent, which is what OnFloorBtnClick
    /// parses.
    /// </summary>
    public void OnFloorChildBtnClick(GameObject go)
    {
        OnFloorBtnClick(go.transform.parent.gameObject);
    }
    /// <summary>
    /// Selection must run before the gold widget is added; both rely on widgets found in
    /// InitAttribute.
    /// </summary>
    void Start()
    {
        SelectMonster();

        // Adds a copy of the gold widget template and sets it up for gold and bound gold.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_GOLD, MONEYTYPE.MONEY_BINDGOLD);
    }

    /// <summary>
    /// The event carries an object name; only events for this panel's root object are handled.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // 初始化显示
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        InitRightPanel();
        // Subscribes the countdown refresh to server-time updates while shown; HandleOnDisable
        // removes it.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateServerTime, UpdateTime);
    }

    /// <summary>
    /// Forwards to FixedUpdate, so the animation, countdown and row refreshes run once per Update
    /// call.
    /// </summary>
    public override void Update()
    {
        FixedUpdate();
    }
    
    void FixedUpdate()
    {
        UpdateAnima();
        UpdateTime();
        UpdateBossTime();
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        if (FakeObj != null)
        {
            // Hides the model without releasing it (false), unlike OnDestroy which passes true.
            FakeObj.HideFakeObj(false);
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateServerTime, UpdateTime);
    }

    void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }

    /// <summary>
    /// The row object's name is the Tab_WorldBoss id; hidden rows are named "-1", so the id &lt; 0
    /// check ignores them.
    /// </summary>
    public void OnBossUnitBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }
        if (id < 0)
        {
            return;
        }
        var tempdata = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(id);

        if (tempdata == null)
        {
            return;
        }
        // Only clicks after the first one play the click sound.
        if(!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        IsFirst = false;

        // Deselects all rows first so exactly one row shows the selected state.
        ClearAllButton();

        CurSelectId = id;
        SetButtonSelect(go.transform, true);
        InitRightPanel();
        CenterOnChild.CenterOn(go.transform);

        // Delays the first skill motion by 2 seconds after selection; UpdateAnima waits until this
        // time passes.
        AnimaTime = Time.time + 2f;
    }

    /// <summary>
    /// The floor button's name is the floor id; it must be 1–3, since it indexes BgList and the
    /// countdown list.
    /// </summary>
    public void OnFloorBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }
        if (id < 0)
        {
            return;
        }
        ClearAllFloorBtn();
        SetFloorBtnSelect(go.transform, true);

        CurFloorId = id;
        // ClearAllFloorBtn has just hidden all backgrounds, so only this floor's frame stays
        // visible.
        BgList[CurFloorId - 1].SetActive(true);
        InitUnitList();
        // Rebuilds the list for the new floor and selects its first row; this needs at least one
        // child under the grid.
        OnBossUnitBtnClick(UnitList.transform.GetChild(0).gameObject);
    }

    // 前去挑战
    public void OnGotoBtnClick()
    {
        // Asks the boss data to travel to the selected boss; CurSelectId may still be -1 if
        // nothing was selected.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        BossData.RequestGotoWorldBoss(CurSelectId, null);
    }

    // 帮助界面
    public void OnHelpBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        string title = StrDictionary.GetClientDictionaryString("#{4708}");
        string strText = StrDictionary.GetClientDictionaryString("#{4707}");
        HelpTipsUI.OpenWaitBox(title, strText, NGUIText.Alignment.Left);
    }

    void EnterAutoCombar(params object[] param)
    {
        Singleton<ObjManager>.Instance.MainPlayer.EnterAutoCombat();
    }

    /// <summary>
    /// 初始化左边的列表
    /// </summary>
    private void InitUnitList()
    {
        // child_index counts rows filled so far; existing children are reused in order and new
        // ones are cloned from UnitPrefab only when they run out.
        int child_index = 0;

        var temp = DataInstance<Tab_WorldBoss>.Instance.GetData();
        var enumerator = temp.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int monsterclass = enumerator.Current.Value.Class;
            // Class packs class and floor as class*100+floor; for example Class 1102 gives
            // 1102/100 = 11 and 1102%100 = 2, matching class 11, floor 2.
            if (monsterclass / 100 == CurClassId && monsterclass % 100 == CurFloorId)
            {
                GameObject childobj = null;
                if (child_index < UnitList.transform.childCount)
                {
                    childobj = UnitList.transform.GetChild(child_index).gameObject;
                    childobj.SetActive(true);
                }
                if (childobj == null)
                {
                    childobj = GameObject.Instantiate(UnitPrefab);
                    childobj.transform.parent = UnitList.transform;
                    childobj.transform.localPosition = Vector3.zero;
                    childobj.transform.localRotation = Quaternion.identity;
                    childobj.transform.localScale = Vector3.one;
                }
                // The row's name is set to the table key, which the click, sort and per-frame
                // refresh later parse back into an id.
                childobj.name = enumerator.Current.Key.ToString();
                UIEventListener.Get(childobj).onClick = OnBossUnitBtnClick;
                ResetUnit(childobj.transform, enumerator.Current.Value);
                child_index++;
            }
        }
        enumerator.Dispose();

        // Leftover rows from a larger previous floor are hidden and renamed "-1" so every
        // id-parsing handler skips them.
        for (int i = child_index; i < UnitList.transform.childCount; i++)
        {
            var trans = UnitList.transform.GetChild(i);
            trans.gameObject.SetActive(false);
            trans.name = "-1";
        }
        // Reposition applies OnCustomCompare to order the active rows.
        UnitList.Reposition();
    }

    /// <summary>
    /// 更新单个列表数据
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="vData"></param>
    void ResetUnit(Transform trans, Tab_WorldBoss vData)
    {
        // Fills one row: name from the model table, icon, the Other marker, scene point and danger
        // badge; each sub-node is optional except Other.
        if (vData == null)
        {
            return;
        }
        // Param is read as a Tab_RoleBaseAttr id here, but as a Tab_GroupPoint id below for
        // Point-type bosses.
        Tab_RoleBaseAttr roleData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vData.Param);
        // The row's name text is the CharModel name reached through the boss's fake-object entry;
        // it stays null if either lookup fails.
        String strIcon = null;
        Tab_FakeObject vFData = DataInstance<Tab_FakeObject>.Instance.GetDataById(vData.FakeObjID);
        if (vFData != null)
        {
            Tab_CharModel cModel = DataInstance<Tab_CharModel>.Instance.GetDataById(vFData.CharModelId);
            if (cModel != null)
            {
                strIcon = cModel.Name;
            }
        }
        
        SetButtonSelect(trans, false);
        Transform subTrans = trans.Find("Alive");
        if (subTrans != null)
        {
            Transform ntrans = subTrans.Find("Name");
            if (ntrans != null)
            {
                UIManager.SetLabel(ntrans.GetComponent<UILabel>(), strIcon);
            }
        }
        Transform dyTrans = trans.Find("Die");
        if (dyTrans != null)
        {
            Transform ntrans = dyTrans.Find("Name");
            if (ntrans != null)
            {
                UIManager.SetLabel(ntrans.GetComponent<UILabel>(), strIcon);
            }
        }

        // The Other marker is shown only for bosses whose refresh type is MaxCount; this node is
        // required, since it is dereferenced without a null check.
        if (vData.RefreshType == (int)EWorldBossRefresh.MaxCount)
        {
            trans.Find("Other").gameObject.SetActive(true);
        }
        else
        {
            trans.Find("Other").gameObject.SetActive(false);
        }

        subTrans = trans.Find("Icon");
        if (subTrans != null)
        {
            UIManager.SetSprite(subTrans.GetComponent<GrayUISprite>(), vData.Icon);
        }

        // iScene stays 0 when no data is found, which hides the ScenePoint label.
        int iScene = 0;
    
        if (vData.Type == (int)EWorldBossType.Point)
        {
            var vPt = DataInstance<Tab_GroupPoint>.Instance.GetDataById(vData.Param);
            if (vPt != null)
            {
                // For Point bosses the scene point is the fourth entry of the group point's
                // ParamList.
                iScene = vPt.ParamList[3];
            }
        }
        else if (roleData != null)
        {
            iScene = roleData.ScenePoint;
        }


        subTrans = trans.Find("ScenePoint");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(iScene > 0);
            if (iScene > 0)
            {
                UIManager.SetLabel(subTrans.GetComponent<UILabel>(), iScene.ToString());
            }
        }

        // The danger badge appears when the boss out-stats the player's matching element (see
        // IsDanger).
        subTrans = trans.Find("Danger");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(IsDanger(vData));
        }
    }

    /// <summary>
    /// 设置按钮选中显示
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="bSelect"></param>
    void SetButtonSelect(Transform trans, bool bSelect)
    {
        // A selected row's UIButton is disabled so it can't be clicked again; deselecting
        // re-enables it.
        UIButton ub = trans.GetComponent<UIButton>();
        if (ub != null)
        {
            ub.isEnabled = !bSelect;
        }
        Transform subTrans = trans.Find("Button");
        if (subTrans != null)
        {
            Transform subSubTrans = subTrans.Find("Select");
            if (subSubTrans != null)
            {
                subSubTrans.gameObject.SetActive(bSelect);
            }
            subSubTrans = subTrans.Find("UnSelect");
            if (subSubTrans != null)
            {
                subSubTrans.gameObject.SetActive(!bSelect);
            }
        }

        subTrans = trans.Find("ButtonSelect");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(bSelect);
        }
    }

    /// <summary>
    /// 设置Difficult的选中显示
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="bSelect"></param>
    void SetFloorBtnSelect(Transform trans, bool bSelect)
    {
        // Toggles the Select/UnSelect children of one floor button so exactly one of them is
        // visible.
        Transform subTrans = trans.Find("Select");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(bSelect);
        }
        subTrans = trans.Find("UnSelect");
        if (subTrans != null)
        {
            subTrans.gameObject.SetActive(!bSelect);
        }
    }

    void ClearAllFloorBtn()
    {
        for (int i = 0; i < FloorBtnList.childCount; i++)
        {
            SetFloorBtnSelect(FloorBtnList.GetChild(i), false);
        }

        // Hides all floor backgrounds; OnFloorBtnClick then shows only the chosen one.
        for (int i = 0; i < BgList.Length; i++)
        {
            BgList[i].SetActive(false);
        }
    }
    /// <summary>
    /// Rebuilds every part of the right side from CurSelectId; each sub-step returns early if the
    /// id has no table row.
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
        // Shows the same model-table name as the list row; MonsterDesc is not set here.
        var tempdata = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (tempdata == null)
        {
            return;
        }
        String labelstr = null;
        Tab_FakeObject vFData = DataInstance<Tab_FakeObject>.Instance.GetDataById(tempdata.FakeObjID);
        if (vFData != null)
        {
            Tab_CharModel cModel = DataInstance<Tab_CharModel>.Instance.GetDataById(vFData.CharModelId);
            if (cModel != null)
            {
                labelstr = cModel.Name;
            }
        }
        UIManager.SetLabel(MonsterName, labelstr);
    }

    void InitCountlabel()
    {
        // Remaining entries are max minus used; for example used 3 of 3 shows 0 in
        // ItemQualityColor[5], otherwise UITextColor[1].
        int vCount = BossData.GetCount(EMissionDataId.eShenShiKuangMaiCount);
        int vMax = BossData.GetShenShiKuangMaiMaxCount();
        string colorcount = ChatTool.SetTextColor(vCount >= vMax ? ColorManager.ItemQualityColor[5] : ColorManager.UITextColor[1], (vMax - vCount).ToString());
        UIManager.SetLabel(EnterCountLabel, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{4709}", colorcount)));
        UIManager.SetLabel(EnterCountDesc, ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{4710}")));
        // Refreshes the countdown labels right away instead of waiting for the next server-time
        // event.
        UpdateTime();
    }

    /// <summary>
    /// Called both per frame and on each server-time event; it shows two countdowns for the current
    /// floor, from entries floor-1 and floor-1+3 of the time list.
    /// </summary>
    public void UpdateTime()
    {
        long curTime = ServerTimeHelper.CurServerTime;

        string zhenChaTime = ColorManager.UITextColor[1];
        // Needs at least 6 entries (3 floors × 2 timers); with fewer, the labels are left
        // unchanged.
        if (BossData.ShenShiTuTengTimeList.Count < 6)
        {
            return;
        }
        // Once server time passes the stored time, the label shows a fixed dictionary string in
        // place of the remaining time.
        if (curTime > BossData.ShenShiTuTengTimeList[CurFloorId - 1])
        {
            zhenChaTime = ColorManager.ItemQualityColor[5];
            ChatTool.SetTextColor(zhenChaTime, StrDictionary.GetClientDictionaryString("#{4711}"));
            UIManager.SetLabel(TuTengTimeLabel, StrDictionary.GetClientDictionaryString("#{4713}", StrDictionary.GetClientDictionaryString("#{4711}")));
        }
        else
        {
            // Remaining milliseconds are the stored time minus current server time, formatted by
            // Utils.GetTimeStrByMilSec.
            UIManager.SetLabel(TuTengTimeLabel, StrDictionary.GetClientDictionaryString("#{4713}",
                ChatTool.SetTextColor(zhenChaTime, Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[CurFloorId - 1] - curTime))));
        }

        zhenChaTime = ColorManager.UITextColor[1];
        // The second timer of a floor sits three slots later; for floor 2 the indices are 1 and 4.
        if (curTime > BossData.ShenShiTuTengTimeList[CurFloorId - 1 + 3])
        {
            zhenChaTime = ColorManager.ItemQualityColor[5];
            ChatTool.SetTextColor(zhenChaTime, StrDictionary.GetClientDictionaryString("#{4711}"));
            UIManager.SetLabel(TuTengDesc, StrDictionary.GetClientDictionaryString("#{4714}", StrDictionary.GetClientDictionaryString("#{4711}")));
        }
        else
        {
            UIManager.SetLabel(TuTengDesc, StrDictionary.GetClientDictionaryString("#{4714}",
                ChatTool.SetTextColor(zhenChaTime, Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[CurFloorId - 1 + 3] - curTime))));
        }
    }

    /// <summary>
    /// Loads a new model only when the selected boss uses a different fake-object id, so
    /// re-selecting the same boss keeps the current model.
    /// </summary>
    void InitModel()
    {
        var tempdata = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);

        if (tempdata == null)
        {
            return;
        }

        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != tempdata.FakeObjID)
        {
            FakeObj.initFakeObject(tempdata.FakeObjID,
                GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EFOT_Monster, -1, -1, -1, -1, -1, -1, -1,
                EFakeObjActivityAvatarType.EFOATT_Monster);
            // Clearing the cached animation logic makes UpdateAnima pick up the new model's logic.
            AnimaLogic = null;
        }
    }

    /// <summary>
    /// 刷新掉落Item
    /// </summary>
    void InitDropPanel()
    {
        var tempdata = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (tempdata == null)
        {
            return;
        }
        // realIndex counts drop slots actually shown; it decides the scroll panel layout below.
        int realIndex = 0;
        for (int i = 0; i < ItemList.childCount; i++)
        {
            var child = ItemList.GetChild(i);
            // Slot i shows ShowItemIDList[i], so the list must have at least as many entries as
            // ItemList has children.
            int dropid = tempdata.ShowItemIDList[i];

            EItemClass itemclass = ItemTool.GetItemClass(dropid);


            UIItemCtrl UICtrl = null;
            if (itemclass != EItemClass.ItemClass_JieYuan)
            {
                // Non-JieYuan items get a UIItemCtrl with get-way hints off; JieYuan items get a
                // JieYuanItemCtrl instead, so each slot has exactly one of the two.
                UICtrl = CheckAndAddComp<UIItemCtrl>(child.gameObject);
                UICtrl.SetShowGetWay(false);
                UICtrl.m_ShowGetPath = false;
                UICtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
                UICtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(UICtrl.BtnOnClick));

            }
            JieYuanItemCtrl jyctrl = null;
            if (itemclass == EItemClass.ItemClass_JieYuan)
            {
                jyctrl = CheckAndAddComp<JieYuanItemCtrl>(child.gameObject);
            }
            
            if (jyctrl == null && UICtrl == null)
            {
                child.gameObject.SetActive(false);
                continue;
            }

            child.gameObject.SetActive(true);

            UIButton ub = child.GetComponent<UIButton>();
            if (ub == null)
            {
                child.gameObject.SetActive(false);
                continue;
            }

            // Ids of zero or below mark empty slots, which stay hidden and aren't counted.
            if (dropid <= 0)
            {
                child.gameObject.SetActive(false);
                continue;
            }
            else
            {
                child.gameObject.SetActive(true);
            }
            if (itemclass == EItemClass.ItemClass_JieYuan)
            {
                jyctrl.ChangeItem(dropid, true, false);
                ub.onClick.Clear();
                ub.onClick.Add(new EventDelegate(jyctrl.NoneBtnOnClick));

            }
            else
            {
                // Reuses the control's existing item object when present, clearing it before
                // setting the new id.
                CItem UICtrlItem = UICtrl.Item;
                if (UICtrlItem == null)
                {
                    UICtrlItem = new CItem();
                }
                UICtrlItem.CleanUp();
                UICtrlItem.ItemId = tempdata.ShowItemIDList[i];
                UICtrl.ChangeItem(UICtrlItem);
                UICtrl.SetShowGetWay(false);
                ub.onClick.Clear();
                ub.onClick.Add(new EventDelegate(UICtrl.BtnOnClick));

            }

            realIndex++;
        }
        // The scroll view is reset before its final position and clip offset are set below.
        ItemList.transform.parent.localPosition = new Vector3(262,12,0);
        ItemList.transform.parent.GetComponent<UIScrollView>().ResetPosition();

        // Exactly two shown drops use a shifted clip offset and position; any other count uses the
        // default layout.
        if (realIndex == 2)
        {
            ItemList.transform.parent.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 88);
            ItemList.transform.parent.localPosition = new Vector2(262, -71);
        }
        else
        {
            ItemList.transform.parent.gameObject.GetComponent<UIPanel>().clipOffset = new Vector2(0, 5);
            ItemList.transform.parent.localPosition = new Vector2(262, 12);
        }
        ItemList.gameObject.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// Shows the boss's stats and compares its penetrate against the player's defense and its
    /// tenacity against the player's attack for one element.
    /// </summary>
    void InitBossInfoPanel()
    {
        var tempdata = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
        if (tempdata == null)
        {
            return;
        }
        // The default caption keys 101/102 and XuanMing stats apply unless the boss's scene id is
        // 611 or 612.
        int p_name = 101;  //穿甲
        int a_name = 102;  //韧性
        var att = GameManager.gameManager.PlayerDataPool.AttrData;
        int Att = att.XuanMingAttack, Def = att.XuanMingDefence;
        // Scene 611 switches to ChunYang stats and keys 103/104; scene 612 to WuJi stats and keys
        // 105/106.
        if (tempdata.SceneID == 611)
        {
            p_name = 103;
            a_name = 104;
            Att = att.ChunYangAttack;
            Def = att.ChunYangDefence;
        }
        else if (tempdata.SceneID == 612)
        {
            p_name = 105;
            a_name = 106;
            Att = att.WuJiAttack;
            Def = att.WuJiDefence;
        }

        // Builds a dictionary key from the caption number and looks up the caption text.
        UIManager.SetLabel(AttrName[0], StrDictionary.GetClientDictionaryString("#{ " + p_name + "}"));
        UIManager.SetLabel(AttrName[1], StrDictionary.GetClientDictionaryString("#{ " + a_name + "}"));


        UIManager.SetLabel(AttrValue[0], tempdata.MaxHP.ToString());
        UIManager.SetLabel(AttrValue[1], tempdata.PAttack.ToString());
        // When the player's defense is below the boss's penetrate, the gap is appended; for
        // example penetrate 500 against defense 300 shows "500(-200)" in ItemQualityColor[5],
        // otherwise ItemQualityColor[2].
        UIManager.SetLabel(AttrValue[2], tempdata.Penetrate.ToString() + (Def < tempdata.Penetrate ? "(" + (Def - tempdata.Penetrate).ToString() + ")" : ""));
        UIManager.SetLabelColor(AttrValue[2], Def < tempdata.Penetrate ? ColorManager.ItemQualityColor[5] : ColorManager.ItemQualityColor[2]);
        UIManager.SetLabel(AttrValue[3], tempdata.PMDefense.ToString());
        // Same rule for tenacity against the player's attack: tenacity 400 against attack 450
        // shows just "400".
        UIManager.SetLabel(AttrValue[4], tempdata.Tenacity.ToString() + (Att < tempdata.Tenacity ? "(" + (Att - tempdata.Tenacity).ToString() + ")" : ""));
        UIManager.SetLabelColor(AttrValue[4], Att < tempdata.Tenacity ? ColorManager.ItemQualityColor[5] : ColorManager.ItemQualityColor[2]);
    }

    /// <summary>
    /// Deselects every child row, including hidden ones.
    /// </summary>
    void ClearAllButton()
    {
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            Transform objTransform = UnitList.transform.GetChild(i);

            SetButtonSelect(objTransform, false);
        }
    }

    /// <summary>
    /// 玩家第一次进入时,选中区域
    /// </summary>
    void SelectMonster()
    {
        // Chooses the start floor from player level: below 630 floor 1, 630–729 floor 2, 730 and
        // up floor 3.
        int num = 1;
        GameObject selectgo = null;
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 630)
        {
            num = 2;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 730)
        {
            num = 3;
        }
        // num is at least 1 here, so a floor is always selected, and that click already selects
        // the floor's first row.
        if (num > 0)
            OnFloorBtnClick(FloorBtnList.Find(num.ToString()).gameObject);

        // selectgo is still null at this point, so the first row of the list is selected again.
        if (selectgo == null)
        {
            selectgo = UnitList.transform.GetChild(0).gameObject;
        }
        OnBossUnitBtnClick(selectgo);
    }

    /// <summary>
    /// 排序方法
    /// </summary>
    /// <param name="a"></param>
    /// <param name="b"></param>
    /// <returns></returns>
    int OnCustomCompare(Transform a, Transform b)
    {
        // Sorts rows by boss type: Point first, then General, then Dungeon, then any other type by
        // role level ascending; names that don't parse or ids without table rows return -1.
        int idA = -1;
        if (!int.TryParse(a.name, out idA))
        {
            return -1;
        }
        int idB = -1;
        if (!int.TryParse(b.name, out idB))
        {
            return -1;
        }
        var tempdataA = DataInstance<Tab_WorldBoss>.Instance.GetDataById(idA);
        if (tempdataA == null)
        {
            return -1;
        }
        var tempdataB = DataInstance<Tab_WorldBoss>.Instance.GetDataById(idB);
        if (tempdataB == null)
        {
            return -1;
        }

        // Two rows of the same leading type return 0, so their order is left to the grid.
        if (tempdataA.Type == (int)EWorldBossType.Point)
        {
            return tempdataB.Type == (int)EWorldBossType.Point ? 0 : -1;
        }
        if (tempdataB.Type == (int)EWorldBossType.Point)
        {
            return 1;
        }
        if (tempdataA.Type == (int)EWorldBossType.General)
        {
            return tempdataB.Type == (int)EWorldBossType.General ? 0 : -1;
        }
        if (tempdataB.Type == (int)EWorldBossType.General)
        {
            return 1;
        }
        if (tempdataA.Type == (int)EWorldBossType.Dungeon)
        {
            return tempdataB.Type == (int)EWorldBossType.Dungeon ? 0 : -1;
        }
        if (tempdataB.Type == (int)EWorldBossType.Dungeon)
        {
            return 1;
        }
        // Only rows of types outside Point, General and Dungeon reach the level comparison.
        Tab_RoleBaseAttr roleDataA = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tempdataA.Param);
        if (roleDataA == null)
        {
            return -1;
        }
        Tab_RoleBaseAttr roleDataB = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tempdataB.Param);
        if (roleDataB == null)
        {
            return -1;
        }

        if (roleDataA.Level < roleDataB.Level)
        {
            return -1;
        }
        else if (roleDataA.Level == roleDataB.Level)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Does nothing until AnimaTime has passed; then it plays the start motion of the boss's first
    /// skill and waits 8 seconds before repeating.
    /// </summary>
    private void UpdateAnima()
    {
        if (AnimaTime >= Time.time)
        {
            return;
        }
        // The animation logic may only exist once the model has finished loading, so it is fetched
        // lazily here on each run until found.
        if (AnimaLogic == null && FakeObj != null && FakeObj.ObjAnim != null && FakeObj.ObjAnim.AnimLogic != null)
        {
            AnimaLogic = FakeObj.ObjAnim.AnimLogic;
        }
        if (AnimaLogic != null)
        {
            var tempdata = DataInstance<Tab_WorldBoss>.Instance.GetDataById(CurSelectId);
            if (tempdata != null)
            {
                Tab_RoleBaseAttr vRoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tempdata.Param);
                if (vRoleBase != null)
                {
                    // Uses the first skill in the role's skill list; the list must not be empty.
                    Tab_SkillEx skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(vRoleBase.SkillIdList[0]);
                    if (skillEx != null)
                    {
                        AnimaLogic.Play(skillEx.SatrtMotionId);
                    }
                }
            }
            // Rescheduled only when animation logic exists; otherwise the check repeats every
            // frame until the model is ready.
            AnimaTime = Time.time + 8f;
        }
    }

    /// <summary>
    /// Picks the player's element stats by floor (Class % 100): 2 for ChunYang, 3 for WuJi,
    /// anything else XuanMing, then flags danger if either boss stat is above the player's.
    /// </summary>
    private bool IsDanger(Tab_WorldBoss data)
    {
        RoleAttrData playerdata = GameManager.gameManager.PlayerDataPool.AttrData;
        int Att = playerdata.XuanMingAttack, Def = playerdata.XuanMingDefence;
        if (data.Class % 100 == 2)
        {
            Att = playerdata.ChunYangAttack;
            Def = playerdata.ChunYangDefence;
        }
        else if (data.Class % 100 == 3)
        {
            Att = playerdata.WuJiAttack;
            Def = playerdata.WuJiDefence;
        }
        if (data.Penetrate > Def || data.Tenacity > Att)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 更新“时刻”的怪物
    /// </summary>
    private void UpdateBossTime()
    {
        // Each frame updates every active row's alive or dead look; rows named "-1" or with
        // unparseable names are skipped.
        for (int i = 0; i < UnitList.transform.childCount; i++)
        {
            int id = -1;
            GameObject obj = UnitList.transform.GetChild(i).gameObject;
            if (!int.TryParse(obj.name, out id))
            {
                continue;
            }
            if (id < 0)
            {
                continue;
            }
            var tempdata = Shark.DataInstance<Tab_WorldBoss>.Instance.GetDataById(id);
            // Only Type 0 bosses track liveness; a boss counts as alive when its Param is in the
            // boss time list, and all other types always show as alive.
            if (tempdata.Type == 0)
            {
                bool isLive = false;
                for(int j = 0; j < BossData.ShenShiBossTimeList.Count; j++)
                {
                    if (tempdata.Param == BossData.ShenShiBossTimeList[j])
                    {
                        isLive = true;
                        obj.transform.Find("Button/DieButton").gameObject.SetActive(false);
                        obj.transform.Find("Die").gameObject.SetActive(false);
                        // When neither Select nor UnSelect is showing, the row was marked dead
                        // before, so UnSelect is restored.
                        if (obj.transform.Find("Button/UnSelect").gameObject.activeSelf == false && obj.transform.Find("Button/Select").gameObject.activeSelf == false)
                            obj.transform.Find("Button/UnSelect").gameObject.SetActive(true);
                        obj.transform.Find("Time").gameObject.SetActive(false);
                        break;
                    }
                }
                if (!isLive)
                {
                    // Swaps UnSelect for DieButton only on unselected rows, leaving a selected
                    // row's look as it is.
                    if (obj.transform.Find("Button/UnSelect").gameObject.activeSelf)
                    {
                        obj.transform.Find("Button/UnSelect").gameObject.SetActive(false);
                        obj.transform.Find("Button/DieButton").gameObject.SetActive(true);
                    }
                    // Only MaxCount bosses get the grayed icon, Die state and countdown; other
                    // dead bosses keep their current visuals.
                    if (tempdata.RefreshType == (int)EWorldBossRefresh.MaxCount)
                    {
                        obj.transform.Find("Icon").GetComponent<GrayUISprite>().SetGray();
                        obj.transform.Find("Time").gameObject.SetActive(true);
                        obj.transform.Find("Other").GetComponent<GrayUISprite>().SetGray();
                        obj.transform.Find("Die").gameObject.SetActive(true);
                        obj.transform.Find("Alive").gameObject.SetActive(false);
                        //倒计时刷新
						DateTime vTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
						// The countdown shows minutes and seconds to the next refresh as
						// "00:mm:ss".
						int iMinute = 0,iSecond=0;
						// Hourly refresh counts down to the end of the hour; at 20:10 into the
						// hour it shows 59−20 = 39 and 59−10 = 49, so "00:39:49".
						if (tempdata.RefreshParam == (int)EWorldBossRefreshParam.EveryHour)
						{
							iMinute = 59 - vTime.Minute;
							iSecond = 59 - vTime.Second;
						}
						else
						{
							// Otherwise the target minute depends on the current quarter: at
							// minute 20 the target is 44, giving 24 minutes; at minute 50 the
							// target is 74, giving 24; at minute 5 it is 14, giving 9.
							int iRefreshMinute = 0;
							if (vTime.Minute < 15)
							{
								iRefreshMinute = 14;	
							}
							else if (vTime.Minute >= 45)
							{
								iRefreshMinute = 59+15;	
							}
							else
							{
								iRefreshMinute = 30+14;
							}
							iMinute = iRefreshMinute - vTime.Minute;
							iSecond = 59 - vTime.Second;
						}
						// Clamps both parts at zero so the label never shows a negative value.
						if (iMinute < 0)
						{
							iMinute = 0;
						}
						if (iSecond < 0)
						{
							iSecond = 0;
						}
                        // Seconds always count from 59, so minute 20 second 10 on the quarter
                        // schedule reads "00:24:49".
                        obj.transform.Find("Time").gameObject.GetComponent<UILabel>().text = "00:" + iMinute.ToString("00") + ":" + iSecond.ToString("00");
                    }
                }
                else
                {
                    obj.transform.Find("Time").gameObject.SetActive(false);
                    obj.transform.Find("Icon").GetComponent<GrayUISprite>().ClearGray();
                    obj.transform.Find("Other").GetComponent<GrayUISprite>().ClearGray();
                    obj.transform.Find("Die").gameObject.SetActive(false);
                    obj.transform.Find("Alive").gameObject.SetActive(true);
                }
            }
            else
            {
                // Non-Type-0 bosses always show the alive state with no countdown and no gray.
                obj.transform.Find("Time").gameObject.SetActive(false);
                obj.transform.Find("Icon").GetComponent<GrayUISprite>().ClearGray();
                obj.transform.Find("Other").GetComponent<GrayUISprite>().ClearGray();
                obj.transform.Find("Die").gameObject.SetActive(false);
                obj.transform.Find("Alive").gameObject.SetActive(true);
            }
        }
    }

}
