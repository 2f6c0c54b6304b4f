/*
 * Drives a star soul upgrade screen: a left-hand list of unit buttons, a right-hand panel that
 * switches between unlock, level-up and max-level views, a skill strip, a 3D preview through a
 * fake object rendered into a texture, and a popup for decomposing items. Awake binds every widget
 * from the root's AttributeList by index, builds the list and effects, then calls OnEnable and
 * Start itself. OnShow picks the first unit to centre, and centring runs OnCenterSelect, which
 * sets CurId and redraws the right panel and the model. Server replies come back as events (level
 * up, select, sense added, list changed) that redraw the affected parts. Everything reads live
 * state through StarSoulData and static table rows keyed by unit id.
 */
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;
using Games;
using Games.GlobeDefine;
using Games.FakeObject;
using Games.Item;
using System.Threading;
using ixlavo.hotfix;

/// <summary>
/// 星魂LevelUp逻辑
/// </summary>
public class StarSoulLevelUpLogic : ComponentBase
{
    /// <summary>
    /// Grid holding one button per listed unit. Each child is renamed to its unit id so it can be
    /// found by name and parsed back to an id.
    /// </summary>
    private UIGrid StarSoulUnitList;
    private GameObject StarSoulUnitPrefab;
    private UIScrollView ScrollView;
    private UICenterOnChild CenterOnClild;
    private UIButton DisappearMaxLevel;
    private GameObject DisappearSp;
    private UISprite Name;
    private UIGrid CombatValue;
    private UITexture FakeTexture;
    private GameObject MaxLevel;

    private GameObject LevelUpPanel;
    private UILabel CurLevel;
    private UILabel NextLevel;
    private UILabel CurAttack;
    private UILabel NextAttack;
    private UILabel MoneyLabel;
    private UILabel LevelUpDesc;

    private GameObject MaxLevelPanel;
    private UILabel Attack;

    private GameObject UnLockPanel;
    private GameObject UnLockLevel;
    private UILabel UnLockDesc;
    private GameObject UnLockItem;
    private UIItemCtrl ItemCtrl;

    private UIGrid SkillList;
    private GameObject SkillPrefab;

    private UIButton ShowBtn;
    private UIButton DecomposeBtn;
    private GameObject DecomposeRedPoint;
    private UIButton LevelUpBtn;
    private GameObject LevelUpRedPoint;
    private UIButton UnLockBtn;

    private UIItemCtrl DecomposeCtrl;
    private GameObject GetNewPanel;
    private UIModel GetNewUIModel;
    private GameObject GetEffectPrefab;
    private Transform GetEffectParent;
    private UILabel GetNewName;
    private UILabel GetNewDesc;
    private GameObject GoldItem;

    private GameObject DecomposePanel;
    private UIGrid DecomposeList;
    private UIScrollView DecomposeScrollView;
    private GameObject DecomposeItemPrefab;
    private UILabel DecomposeSense;
    private UILabel DecomposeAdd;
    private UILabel DecomposeDesc;
    private UIButton DecomposeOKBtn;
    private CItem DecItem;

    private GameObject LevelUpEffectPrefab;
    private Transform LevelUpEffectParent;

    private GameObject UnLockSkillEffectPrefab;
    private Transform UnLockSkillEffectParent;

    private GameObject StarSoulUnLockEffectPrefab;
    private Transform StarSoulUnLockEffectParent;

    private GameObject DescPanel;
    private UILabel DescTitle;
    private UILabel DescLabel;

    private GameObject AttrEffectPrefab;
    private Transform[] AttrEffectParent;

    private GameObject m_CombatEffectRoot;

    /// <summary>
    /// Group name for the combat-value effect created in Awake. OnDisable removes the effect by
    /// this same name, so both places must use the same string.
    /// </summary>
    private string EFFECT_NAME_ZhanDouli;

    /// <summary>
    /// Id of the unit shown on the right. It stays -1 until a list button is centred, and every
    /// table lookup on -1 returns early.
    /// </summary>
    private int CurId;
    private FakeObject FakeObj;
    /// <summary>
    /// Running total shown as "+N" in the decompose popup. It is reset when the popup opens and
    /// changed by each slot toggle.
    /// </summary>
    private int DecAdd;
    /// <summary>
    /// True until the first list click, so the automatic first selection plays no click sound.
    /// </summary>
    private bool IsFirst;
    /// <summary>
    /// When true, units already at max level are hidden from the list. Awake loads it from the
    /// player's preferences and OnHideBtnClick saves it back.
    /// </summary>
    private bool Disappear;

    private GameObject LevelUpEffect;
    /// <summary>
    /// Pool of unlock effects that can be attached to skill icons. It grows when a level-up unlocks
    /// more skills at once than it already holds.
    /// </summary>
    List<GameObject> UnLockSkillEffect;
    private GameObject StarSoulUnLockEffect;
    /// <summary>
    /// Two attribute effects, one under each AttrEffectParent, replayed together on a plain
    /// level-up.
    /// </summary>
    private GameObject[] AttrEffect;

    private AttributeList m_attrlist;

    /// <summary>
    /// Reads the pool on every access rather than caching it, so each call sees the current player
    /// data.
    /// </summary>
    private StarSoulData StarSoulData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.StarSoulData;
        }
    }

    #region Awake
    public override void Awake()
    {
        // Stays false until the first OnShow, which uses it to run the initial selection only
        // once.
        IsAwake = false;
        GetEffectPrefab = null;
        GetEffectParent = null;
        GetNewName = null;
        GetNewDesc = null;
        EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";
        CurId = -1;
        AttrEffectParent = new Transform[2];
        FakeObj = null;
        DecAdd = 0;
        IsFirst = true;
        Disappear = false;
        UnLockSkillEffect = new List<GameObject>();
        AttrEffect = new GameObject[2];
        // InitBing must run first, because every later step here uses the widgets and prefabs it
        // binds.
        InitBing();
        // Disappear has to be loaded before Init, because Init hides max-level units based on it.
        Disappear = PlayerPreferenceData.StarSoulHideMaxLevel;
        DisappearSp.SetActive(Disappear);

        //Init特效
        LevelUpEffect = GameObject.Instantiate(LevelUpEffectPrefab, LevelUpEffectParent) as GameObject;
        LevelUpEffect.SetActive(false);
        StarSoulUnLockEffect = GameObject.Instantiate(StarSoulUnLockEffectPrefab, StarSoulUnLockEffectParent) as GameObject;
        StarSoulUnLockEffect.SetActive(false);

        //初始化
        Init();
        // Puts the list's scroll view back at its start after Init has filled and repositioned the
        // grid.
        ScrollView.ResetPosition();

        //伪摄像机渲染到UITexture
        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        // Creates the fixed decompose slots once, so ShowDecomposePanel only refills them.
        InitDecomposePanel();
        GameObject.Instantiate(GetEffectPrefab, GetEffectParent);

        // Makes one attribute effect per parent. Both arrays were sized to 2 above, so the indices
        // match.
        for (int i = 0; i < AttrEffect.Length; i++)
        {
            AttrEffect[i] = GameObject.Instantiate(AttrEffectPrefab, AttrEffectParent[i]) as GameObject;
            AttrEffect[i].SetActive(false);
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", m_CombatEffectRoot, 0, EFFECT_NAME_ZhanDouli);

        // OnEnable and Start are called here by hand to register the event handlers, the money
        // widget and the centring callback.
        OnEnable();
        Start();
    }
    #endregion

    private void Start()
    {
        // Adds a money widget set up for the star currency under the root object.
        NGUITools.AddChild(rootObj, GoldItem).GetComponent<UIMoneyOpt>().InitBtn(MONEYTYPE.BM_STARMONEY);
        // From this point, centring any list child runs OnCenterSelect. This is how clicks and
        // automatic selections reach the right panel.
        CenterOnClild.onCenter = OnCenterSelect;
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.OTHERMSG_STARSOUL_UNIT_LEVELUP, OnLevelUp);
        CEventManager.Instance.RegisterEvent(EEventType.OTHERMSG_STARSOUL_SELECT, OnSelect);
        CEventManager.Instance.RegisterEvent(EEventType.OTHERMSG_STARSOUL_ADD_SENSE, OnAddSense);
        CEventManager.Instance.RegisterEvent(EEventType.OTHERMSG_STARSOUL_LIST, UpdateRightPanel);
        CEventManager.Instance.RegisterEvent(EEventType.ChangeShaderUpdate, ChangeShader);
    }

    private int info;
    private int type;
    /// <summary>
    /// Splits the cached UI value into its last decimal digit (type) and the rest (info), with info
    /// clamped at 0. For example, the value 10052 stored by OnCenterSelect gives type 2 and info
    /// 1005. Call this before the first OnShow so OnPanelOnEnable sees the value.
    /// </summary>
    public void SetInfo()
    {
        info = UIManager.GetCacheUIInfo();
        type = info % 10;
        info = Mathf.Max(0, info / 10);
    }

    private bool IsAwake;
    /// <summary>
    /// On the first call, chooses the initial unit through OnPanelOnEnable. On every call, shows
    /// the fake object and resets its position, then runs selection again for whichever list child
    /// is currently centred.
    /// </summary>
    public void OnShow()
    {
        if(!IsAwake)
        {
            OnPanelOnEnable();
            IsAwake = true;
        }

        FakeObj.ShowFakeObj();

        // Resets the preview model's placement each time the screen opens.
        FakeObj.ResetPosition();

        //刚打开界面默认选中当前星魂
        if (CenterOnClild.centeredObject != null)
        {
            OnCenterSelect(CenterOnClild.centeredObject);
        }
    }
    
    /// <summary>
    /// Tears down in this order: unregister events, destroy the fake object, remove click handlers
    /// from the bound buttons and from every generated list and skill child, and finally drop all
    /// references.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        OnDestroy();

        // Clears click handlers on the AttributeList buttons starting at index 0.
        for (int i = 0; i < 16; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }

        //解绑定所有左边按钮事件
        for (int i = 0; i < StarSoulUnitList.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(StarSoulUnitList.transform.GetChild(i).GetComponent<UIButton>());
        }

        for (int i = 0; i < SkillList.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(SkillList.transform.GetChild(i).GetComponent<UIButton>());
        }

        StarSoulUnitList = null;
        StarSoulUnitPrefab = null;
        ScrollView = null;
        CenterOnClild = null;
        DisappearMaxLevel = null;
        DisappearSp = null;
        Name = null;
        CombatValue = null;
        FakeTexture = null;
        MaxLevel = null;

        LevelUpPanel = null;
        CurLevel = null;
        NextLevel = null;
        CurAttack = null;
        NextAttack = null;
        MoneyLabel = null;
        LevelUpDesc = null;

        MaxLevelPanel = null;
        Attack = null;

        UnLockPanel = null;
        UnLockLevel = null;
        UnLockDesc = null;
        UnLockItem = null;
        ItemCtrl = null;

        SkillList = null;
        SkillPrefab = null;

        ShowBtn = null;
        DecomposeBtn = null;
        DecomposeRedPoint = null;
        LevelUpBtn = null;
        LevelUpRedPoint = null;
        UnLockBtn = null;

        DecomposeCtrl = null;
        GetNewPanel = null;
        GetNewUIModel = null;
        GetEffectPrefab = null;
        GetEffectParent = null;
        GetNewName = null;
        GetNewDesc = null;
        GoldItem = null;

        DecomposePanel = null;
        DecomposeList = null;
        DecomposeScrollView = null;
        DecomposeItemPrefab = null;
        DecomposeSense = null;
        DecomposeAdd = null;
        DecomposeDesc = null;
        DecomposeOKBtn = null;
        DecItem = null;

        LevelUpEffectPrefab = null;
        LevelUpEffectParent = null;

        UnLockSkillEffectPrefab = null;
        UnLockSkillEffectParent = null;

        StarSoulUnLockEffectPrefab = null;
        StarSoulUnLockEffectParent = null;

        DescPanel = null;
        DescTitle = null;
        DescLabel = null;

        AttrEffectPrefab = null;
        AttrEffectParent = null;

        m_CombatEffectRoot = null;
        EFFECT_NAME_ZhanDouli = "";
        FakeObj = null;
        LevelUpEffect = null;
        UnLockSkillEffect = null;

        StarSoulUnLockEffect = null;
        AttrEffect = null;
        m_attrlist = null;
    }

    /// <summary>
    /// Forwards the per-frame tick to the preview object so it can animate.
    /// </summary>
    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.OTHERMSG_STARSOUL_UNIT_LEVELUP, OnLevelUp);
        CEventManager.Instance.UnRegisterEvent(EEventType.OTHERMSG_STARSOUL_SELECT, OnSelect);
        CEventManager.Instance.UnRegisterEvent(EEventType.OTHERMSG_STARSOUL_ADD_SENSE, OnAddSense);
        CEventManager.Instance.UnRegisterEvent(EEventType.OTHERMSG_STARSOUL_LIST, UpdateRightPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ChangeShaderUpdate, ChangeShader);

        // Also removes the combat-value effect that Awake created under this group name.
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);
    }

    /// <summary>
    /// Hides the preview without destroying it (HideFakeObj(false), while OnDestroy passes true),
    /// and switches off every effect that may still be playing.
    /// </summary>
    public void OnHide()
    {
        FakeObj.HideFakeObj(false);
        LevelUpEffect.SetActive(false);
        for (int i = 0; i < UnLockSkillEffect.Count; i++)
        {
            UnLockSkillEffect[i].SetActive(false);
        }
        for (int i = 0; i < AttrEffect.Length; i++)
        {
            AttrEffect[i].SetActive(false);
        }
    }

    /// <summary>
    /// Binds fields to AttributeList.m_lstGameObj and m_lstUIButton by fixed index, so the order in
    /// the prefab's list must match these indices exactly.
    /// </summary>
    private void InitBing()
    {

        //星魂绑定
        m_attrlist = rootTransform.GetComponent<AttributeList>() as AttributeList;
        StarSoulUnitList = m_attrlist.m_lstGameObj[0].GetComponent<UIGrid>();
        StarSoulUnitPrefab = m_attrlist.m_lstGameObj[1];
        ScrollView = m_attrlist.m_lstGameObj[2].GetComponent<UIScrollView>();
        CenterOnClild = m_attrlist.m_lstGameObj[3].GetComponent<UICenterOnChild>();

        DisappearMaxLevel = m_attrlist.m_lstGameObj[4].GetComponent<UIButton>();
        DisappearSp = m_attrlist.m_lstGameObj[5];
        Name = m_attrlist.m_lstGameObj[6].GetComponent<UISprite>();
        CombatValue = m_attrlist.m_lstGameObj[7].GetComponent<UIGrid>();
        FakeTexture = m_attrlist.m_lstGameObj[8].GetComponent<UITexture>();
        MaxLevel = m_attrlist.m_lstGameObj[9];

        LevelUpPanel = m_attrlist.m_lstGameObj[10];
        CurLevel = m_attrlist.m_lstGameObj[11].GetComponent<UILabel>();
        NextLevel = m_attrlist.m_lstGameObj[12].GetComponent<UILabel>();
        CurAttack = m_attrlist.m_lstGameObj[13].GetComponent<UILabel>();
        NextAttack = m_attrlist.m_lstGameObj[14].GetComponent<UILabel>();
        MoneyLabel = m_attrlist.m_lstGameObj[15].GetComponent<UILabel>();
        LevelUpDesc = m_attrlist.m_lstGameObj[16].GetComponent<UILabel>();

        MaxLevelPanel = m_attrlist.m_lstGameObj[17];
        Attack = m_attrlist.m_lstGameObj[18].GetComponent<UILabel>();

        UnLockPanel = m_attrlist.m_lstGameObj[19];
        UnLockLevel = m_attrlist.m_lstGameObj[20];
        UnLockDesc = m_attrlist.m_lstGameObj[21].GetComponent<UILabel>();
        UnLockItem = m_attrlist.m_lstGameObj[22];
        // CheckAndAddComp is used where the component may need to be attached. ItemCtrl shows the
        // item needed for item-type unlocks.
        ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[23]);
        (ItemCtrl.rootTransform.GetComponent<UIButton>()).onClick.Add(new EventDelegate(ItemCtrl.BtnOnClick));
        // The quality effect object is taken from the last bound index, apart from the rest of the
        // unlock group.
        ItemCtrl.SetQualityEffect(m_attrlist.m_lstGameObj[61]);

        SkillList = m_attrlist.m_lstGameObj[24].GetComponent<UIGrid>();
        SkillPrefab = m_attrlist.m_lstGameObj[25];

        ShowBtn = m_attrlist.m_lstGameObj[26].GetComponent<UIButton>();
        DecomposeBtn = m_attrlist.m_lstGameObj[27].GetComponent<UIButton>();
        DecomposeRedPoint = m_attrlist.m_lstGameObj[28];
        LevelUpBtn = m_attrlist.m_lstGameObj[29].GetComponent<UIButton>();
        LevelUpRedPoint = m_attrlist.m_lstGameObj[30];
        UnLockBtn = m_attrlist.m_lstGameObj[31].GetComponent<UIButton>();

        // Control that is passed to PopTip when the decompose button is pressed with nothing to
        // decompose.
        DecomposeCtrl = this.CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[32]);
        GetNewPanel = m_attrlist.m_lstGameObj[33];
        GetNewUIModel = this.CheckAndAddComp<UIModel>(m_attrlist.m_lstGameObj[34]);
        GetEffectPrefab = m_attrlist.m_lstGameObj[35];
        GetEffectParent = m_attrlist.m_lstGameObj[36].transform;
        GetNewName = m_attrlist.m_lstGameObj[37].GetComponent<UILabel>();
        GetNewDesc = m_attrlist.m_lstGameObj[38].GetComponent<UILabel>();
        GoldItem = m_attrlist.m_lstGameObj[39];

        DecomposePanel = m_attrlist.m_lstGameObj[40];
        DecomposeList = m_attrlist.m_lstGameObj[41].GetComponent<UIGrid>();
        DecomposeScrollView = m_attrlist.m_lstGameObj[42].GetComponent<UIScrollView>();
        DecomposeItemPrefab = m_attrlist.m_lstGameObj[43];
        DecomposeSense = m_attrlist.m_lstGameObj[44].GetComponent<UILabel>();
        DecomposeAdd = m_attrlist.m_lstGameObj[45].GetComponent<UILabel>();
        DecomposeDesc = m_attrlist.m_lstGameObj[46].GetComponent<UILabel>();
        DecomposeOKBtn = m_attrlist.m_lstGameObj[47].GetComponent<UIButton>();

        LevelUpEffectPrefab = m_attrlist.m_lstGameObj[48];
        LevelUpEffectParent = m_attrlist.m_lstGameObj[49].transform;

        UnLockSkillEffectPrefab = m_attrlist.m_lstGameObj[50];
        UnLockSkillEffectParent = m_attrlist.m_lstGameObj[51].transform;

        StarSoulUnLockEffectPrefab = m_attrlist.m_lstGameObj[52];
        StarSoulUnLockEffectParent = m_attrlist.m_lstGameObj[53].transform;

        DescPanel = m_attrlist.m_lstGameObj[54];
        DescTitle = m_attrlist.m_lstGameObj[55].GetComponent<UILabel>();
        DescLabel = m_attrlist.m_lstGameObj[56].GetComponent<UILabel>();

        AttrEffectPrefab = m_attrlist.m_lstGameObj[57];
        AttrEffectParent[0] = m_attrlist.m_lstGameObj[58].transform;
        AttrEffectParent[1] = m_attrlist.m_lstGameObj[59].transform;

        m_CombatEffectRoot = m_attrlist.m_lstGameObj[60];
        ////按钮逻辑
        for (int i = 0; i < 6; i++)
        {
            UIEventListener.Get(m_attrlist.m_lstUIButton[2 + i].gameObject).onClick = OnSkillBtnClick;
        }

        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnHideBtnClick));
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnShowDescPanelBtnClick));
        m_attrlist.m_lstUIButton[8].onClick.Add(new EventDelegate(OnShowBtnClick));
        m_attrlist.m_lstUIButton[9].onClick.Add(new EventDelegate(OnDecomposeBtnClick));
        m_attrlist.m_lstUIButton[10].onClick.Add(new EventDelegate(OnLevelUpBtnClick));
        m_attrlist.m_lstUIButton[11].onClick.Add(new EventDelegate(OnUnLockBtnClick));
        m_attrlist.m_lstUIButton[12].onClick.Add(new EventDelegate(OnCloseBtnClick));
        m_attrlist.m_lstUIButton[13].onClick.Add(new EventDelegate(OnDecomposeOKBtnClick));
        // Buttons 14 and 15 both close the description panel.
        m_attrlist.m_lstUIButton[14].onClick.Add(new EventDelegate(OnCloseDescPanelBtnClick));
        m_attrlist.m_lstUIButton[15].onClick.Add(new EventDelegate(OnCloseDescPanelBtnClick));
        m_attrlist.m_lstUIButton[16].onClick.Add(new EventDelegate(OnCloseGetNewPanelBtnClick));
        // The preview object is created here, so Update, OnShow, OnHide and OnDestroy can use it
        // from then on.
        FakeObj = new FakeObject();
        IsFirst = true;
    }

    
    private void OnDestroy()
    {
        FakeObj.HideFakeObj(true);
    }

    /// <summary>
    /// If the cached type is 2 (written by OnCenterSelect), the cached info is treated as the unit
    /// to reselect. Any other type lets GetSelectId choose.
    /// </summary>
    private void OnPanelOnEnable()
    {
        int id = -1;
        if(type == 2)
        {
            id = info;
        }
        ChoseBtn(id);
    }

    /// <summary>
    /// Turns the chosen id into a list child by name. If that child does not exist, for example
    /// after it was skipped by Init, nothing is selected.
    /// </summary>
    private void ChoseBtn(int nId = -1)
    {
        int id = GetSelectId(nId);
        Transform trans = StarSoulUnitList.transform.Find(id.ToString());
        if (trans == null)
        {
            return;
        }
        // Routes through the click handler so selection follows the same centring path as a user
        // click.
        OnStarSoulBtnClick(trans.gameObject);
    }

    /// <summary>
    /// Chooses which unit to open, by priority: needId if it survives, then the first locked unit
    /// that can be unlocked (Id2), then the first that can level up (Id1), then the first partly
    /// levelled unit (Id3), then the first unit at level 0 or below (Id4), then the previous
    /// SelectId, and finally the first listed unit. Only positive ids win each check.
    /// </summary>
    private int GetSelectId(int needId = -1)
    {
        int Id1 = -1;
        int Id2 = -1;
        int Id3 = -1;
        int Id4 = -1;
        int nOldId = -1;
        int firstId = -1;
        nOldId = StarSoulData.SelectId;

        foreach (var data in DataInstance<Tab_StarSoulUnitBase>.Instance.GetData())
        {
            // Same filter as Init: ids above 10000 count only when they have a level or can be
            // unlocked, so this never picks a unit that is missing from the list.
            if (data.Key > 10000)
            {
                if (StarSoulData.GetStarSoulLevel(data.Key) <= 0)
                {
                    if (!StarSoulData.CanStarSoulUnLock(data.Key))
                    {
                        continue;
                    }
                }
            }
            if (firstId < 0)
            {
                firstId = data.Key;
            }
            int Level = StarSoulData.GetStarSoulLevel(data.Key);
            // When max-level units are hidden, a maxed unit is never a candidate. A requested id
            // pointing at one is cleared unless it is the current SelectId. For example, needId 7
            // maxed with SelectId 3 sets needId to -1 and falls through to the others.
            if (Level >= data.Value.MaxLevel && Disappear)
            {
                if (data.Key != StarSoulData.SelectId && needId > 0)
                {
                    if (needId == data.Key)
                    {
                        needId = -1;
                    }
                }
            }
            else
            {
                // Locked here means a level below 0. A level of exactly 0 goes to the Id4 branch
                // instead.
                if (Level < 0 && Id2 < 0)
                {
                    if (StarSoulData.CanStarSoulUnLock(data.Key))
                    {
                        Id2 = data.Key;
                    }
                }
                if (Level < data.Value.MaxLevel)
                {
                    if (Level > 0)
                    {
                        if (Id3 < 0)
                        {
                            Id3 = data.Key;
                        }
                    }
                    else if (Id4 < 0)
                    {
                        Id4 = data.Key;
                    }
                }
                if (Id1 < 0)
                {
                    if (StarSoulData.CanStarSoulUnitLevelUp(data.Key))
                    {
                        Id1 = data.Key;
                    }
                }
            }
        }
        if (needId > 0)
        {
            return needId;
        }
        if (Id2 > 0)
        {
            return Id2;
        }
        if (Id1 > 0)
        {
            return Id1;
        }
        if (Id3 > 0)
        {
            return Id3;
        }
        if (Id4 > 0)
        {
            return Id4;
        }
        if (nOldId > 0)
        {
            return nOldId;
        }
        return firstId;
    }

    /// <summary>
    /// Handles a level-up result, but only for the unit on screen. A new level of 1 on any id
    /// except 1 counts as a fresh unlock and opens the "got new" panel instead of playing the
    /// level-up effects.
    /// </summary>
    private void OnLevelUp(int nId)
    {
        if (CurId != nId)
        {
            return;
        }
        int nCurLv = StarSoulData.GetStarSoulLevel(CurId);
        if (nCurLv < 0)
        {
            return;
        }
        Tab_StarSoulUnitBase oldData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (oldData == null)
        {
            return;
        }
        bool bUnLock = false;
        if(nCurLv == 1 && nId != 1)
        {
            OnUnLock(nId);
            bUnLock = true;
        }
        // Rebuilds the list, red points and right panel before any effects are attached.
        // UpdateRightPanel calls InitSkillPanel, which pulls pooled skill effects back off the
        // icons, so doing this afterwards would undo the effects.
        Init();
        UpdateRedPoint();
        UpdateRightPanel();

        if(!bUnLock)
        {
            // Turning the effect off and then on restarts it even if it is still playing from an
            // earlier level-up.
            LevelUpEffect.SetActive(false);
            LevelUpEffect.SetActive(true);
            for (int i = 0; i < AttrEffect.Length; i++)
            {
                AttrEffect[i].SetActive(false);
                AttrEffect[i].SetActive(true);
            }
        }
        
        // Uses the level from before the rebuild together with the row's MaxLevel to show the
        // max-level marker.
        MaxLevel.SetActive(nCurLv >= oldData.MaxLevel);

        if (!bUnLock)
        {
            // Plays the unlock effect on each skill whose UnLockLevel equals the new level. nCount
            // walks the pool, and extra effects are instantiated under the icon when the pool runs
            // out.
            int nCount = 0;
            for (int i = 0; i < SkillList.transform.childCount; i++)
            {
                Transform trans = SkillList.transform.GetChild(i);
                int id = -1;
                if (int.TryParse(trans.name, out id))
                {
                    Tab_StarSoulSkill skillData = DataInstance<Tab_StarSoulSkill>.Instance.GetDataById(id);
                    if (skillData.UnLockLevel == nCurLv)
                    {
                        Transform iconTrans = trans.Find("Icon");
                        if (iconTrans != null)
                        {
                            GameObject effect = null;
                            if (nCount < UnLockSkillEffect.Count)
                            {
                                effect = UnLockSkillEffect[nCount];
                                UITool.SetParent(effect.transform, iconTrans);
                            }
                            else
                            {
                                effect = GameObject.Instantiate(UnLockSkillEffectPrefab, iconTrans) as GameObject;
                                UnLockSkillEffect.Add(effect);
                            }
                            ++nCount;
                            effect.SetActive(false);
                            effect.SetActive(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs when the server confirms which unit is displayed. It shows a tip with that unit's name,
    /// unless the "got new" panel is open so the two don't overlap, then moves the Select markers
    /// and refreshes the buttons.
    /// </summary>
    private void OnSelect()
    {
        //提示开启了某个星魂
        Tab_StarSoulUnitBase data = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulData.SelectId);
        if (data != null && !GetNewPanel.activeSelf)
        {
            MessageTipManager.ShowTips(11955, data.Name);
        }
        //更新一下星魂按钮状态
        for (int i = 0; i < StarSoulUnitList.transform.childCount; i++)
        {
            Transform trans = StarSoulUnitList.transform.GetChild(i);
            int id = -1;
            if (int.TryParse(trans.name, out id))
            {
                Transform selectTrans = trans.Find("Select");
                if (selectTrans != null)
                {
                    // Only the child whose name parses to SelectId keeps its Select marker.
                    selectTrans.gameObject.SetActive(StarSoulData.SelectId == id);
                }
            }
        }

        UpdateBtn();
    }

    /// <summary>
    /// 展开说明界面
    /// </summary>
    public void OnShowDescPanelBtnClick()
    {
        ShowDescPanel();
    }

    /// <summary>
    /// 关闭说明界面
    /// </summary>
    public void OnCloseDescPanelBtnClick()
    {
        UIAnimationUtil.CommonCloseUI(DescPanel, CloseDescPanel);
    }

    private void CloseDescPanel()
    {                           
        DescPanel.SetActive(false);
    }

    /// <summary>
    /// Newly gained sense can change what is affordable, so the red points and the right panel are
    /// refreshed.
    /// </summary>
    private void OnAddSense()
    {
        UpdateRedPoint();
        UpdateRightPanel();
    }

    /// <summary>
    /// Opens the "got new" panel and marks the achievement to be skipped until
    /// OnCloseGetNewPanelBtnClick clears it. If any of the unit, soul or model rows is missing, the
    /// panel stays open without its model or text.
    /// </summary>
    private void OnUnLock(int nId)
    {
        GetNewPanel.SetActive(true);
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = true;
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nId);
        if (starSoulUnitData == null)
        {
            return;
        }
        Tab_CharSoul charSoulData = DataInstance<Tab_CharSoul>.Instance.GetDataById(starSoulUnitData.CharSoulId);
        if (charSoulData == null)
        {
            return;
        }
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(charSoulData.CharModelId);
        if (charModel == null)
        {
            return;
        }
        // The model path is the model row's ResPath under Prefab/Model/. The soul row's UIModel
        // value is passed along with it.
        string path = "Prefab/Model/" + charModel.ResPath;
        GetNewUIModel.ShowUIModel(path, charSoulData.UIModel);
        UpdateModel();
        UIManager.SetLabel(GetNewName, starSoulUnitData.Name);
        UIManager.SetLabel(GetNewDesc, StrDictionary.GetClientDictionaryString("#{" + starSoulUnitData.unlockDescStrId + "}"));
        GameManager.gameManager.SoundManager.PlaySoundEffect(22024);
    }

    public void OnCloseGetNewPanelBtnClick()
    {
        GetNewPanel.SetActive(false);
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = false;
    }

    /// <summary>
    /// 选择星魂点击事件
    /// </summary>
    public void OnStarSoulBtnClick(GameObject go)
    {
        // Skips the click sound on the very first call, which is the automatic selection made on
        // opening.
        if(!IsFirst)
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        IsFirst = false;
        // Centring fires the onCenter callback set in Start, and that callback does the actual
        // selection.
        CenterOnClild.CenterOn(go.transform);
    }

    /// <summary>
    /// 选中星魂
    /// </summary>
    public void OnCenterSelect(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }

        UIButton btn = go.GetComponent<UIButton>();
        if (btn == null)
        {
            return;
        }

        if (!btn.isEnabled)
        {
            return;
        }

        // Re-enables every list button, then disables only this one, so exactly one unit is marked
        // as current.
        ClearAllBtn();

        btn.isEnabled = false;

        CurId = id;

        UpdateRightPanel();
        UpdateModel();

        // Caches the id as id*10+2. For example, unit 1005 is stored as 10052, which SetInfo later
        // splits into type 2 and info 1005 to reopen on this unit.
        UIManager.AddCacheUIInfo(id * 10 + 2);
    }

    /// <summary>
    /// 展开模型
    /// </summary>
    public void OnShowBtnClick()
    {
        // Only asks the server to show this unit's model when the data allows it. The change
        // itself arrives later through the select event.
        if (!StarSoulData.CanChangeModel(CurId))
        {
            return;
        }
        GC_DispatchEventList.CG_ShowStarSoulModel stSendMessage = new GC_DispatchEventList.CG_ShowStarSoulModel();
        stSendMessage.m_Index = CurId;
        NetworkSystem.Instance.SendMessage(stSendMessage);
    }

    /// <summary>
    /// 打开分解界面
    /// </summary>
    public void OnDecomposeBtnClick()
    {
        // Opens the popup only when something can be decomposed. Otherwise it shows an item tip
        // for the first entry of the first table row's ItemIdList next to the button.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        //检查是否有可分解物品
        if (StarSoulData.CanDecomposeStarSoulItem())
        {
            ShowDecomposePanel();
        }
        else    //弹出任务道具TIP
        {
            Tab_StarSoulUnitBase unit = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().First().Value;
            UISprite btnUiSprite = DecomposeBtn.GetComponent<UISprite>();
            bool bLeft = true;
            // Converts the button position into UI-root space. On the right half, the tip anchor
            // moves left by half the button width and bLeft is false. On the left half it moves
            // right. It is always raised by half the height.
            UnityEngine.Vector3 itemPos = UIRoot.list[0].transform.InverseTransformPoint(btnUiSprite.transform.position);
            if (itemPos.x > 0f)
            {
                itemPos.x -= (float)btnUiSprite.width / 2f;
                bLeft = false;
            }
            else
            {
                itemPos.x += (float)btnUiSprite.width / 2f;
            }
            itemPos.y += (float)btnUiSprite.height / 2f;
            // The tip item is created once and then reused for later clicks.
            if(null == DecItem)
            {
                DecItem = new CItem();
                DecItem.ItemId =unit.ItemIdList[0];
            }
            PopTip.Instance.ToPopItemTips(DecItem, DecomposeCtrl, itemPos, bLeft);
        }
    }

    /// <summary>
    /// 分解界面，确定分解
    /// </summary>
    public void OnDecomposeOKBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        //检查是否有可分解物品
        List<long> list = new List<long>();
        for (int i = 0; i < DecomposeList.transform.childCount; i++)
        {
            UIItemCtrl ctrl = this.CheckAndAddComp<UIItemCtrl>(DecomposeList.transform.GetChild(i).gameObject);
            if(ctrl != null && ctrl.Item != null && ctrl.IsSelect && StarSoulData.CanItemDecomposeByStarSoul(ctrl.Item.ItemId))
            {
                list.Add(ctrl.Item.ItemGuid);
            }
        }
        if (list.Count <= 0)
        {
            return;
        }
        GC_DispatchEventList.CG_DecomposeStarSoulItem stSendMessage = new GC_DispatchEventList.CG_DecomposeStarSoulItem();
        stSendMessage.List.AddRange(list);
        NetworkSystem.Instance.SendMessage(stSendMessage);
        UIAnimationUtil.CommonCloseUI(DecomposePanel, CloseDecomposePanelPanel);
    }

    private void CloseDecomposePanelPanel()
    {
        DecomposePanel.SetActive(false);
    }

    /// <summary>
    /// 选中要分解的物品
    /// </summary>
    /// <param name="go"></param>
    public void OnDecomposeItemClick(GameObject go)
    {
        UIItemCtrl ctrl = this.CheckAndAddComp<UIItemCtrl>(go);
        if(ctrl == null)
        {
            return;
        }
        // Empty slots have no item, so clicks on them are ignored.
        if (ctrl.Item == null)
        {
            return;
        }
        bool bSelect = !ctrl.IsSelect;
        ctrl.SetSelect(bSelect);
        if (bSelect)
        {
            DecAdd += ctrl.Item.ItemCount * ctrl.Item.GetCommonItemTab.UseParam;
        }
        else
        {
            DecAdd -= ctrl.Item.ItemCount * ctrl.Item.GetCommonItemTab.UseParam;
        }
        DecomposeAdd.gameObject.SetActive(DecAdd > 0);
        UIManager.SetLabel(DecomposeAdd, "+" + DecAdd);
        DecomposeOKBtn.isEnabled = DecAdd > 0;
    }

    /// <summary>
    /// 关闭分解界面
    /// </summary>
    public void OnCloseBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.CommonCloseUI(DecomposePanel, CloseDecomposePanelPanel);
    }

    /// <summary>
    /// 升级按钮
    /// </summary>
    public void OnLevelUpBtnClick()
    {
        // Checked on the client before the request is sent. The result comes back through
        // OnLevelUp.
        if (!StarSoulData.CanStarSoulUnitLevelUp(CurId))
        {
            return;
        }
        GC_DispatchEventList.CG_StarSoulLevelUp stSendMessage = new GC_DispatchEventList.CG_StarSoulLevelUp();
        stSendMessage.Id = CurId;
        NetworkSystem.Instance.SendMessage(stSendMessage);
    }

    /// <summary>
    /// 解锁按钮
    /// </summary>
    public void OnUnLockBtnClick()
    {
        if (!StarSoulData.CanStarSoulUnLock(CurId))
        {
            return;
        }
        GC_DispatchEventList.CG_UnLockStarSoulUnit stSendMessage = new GC_DispatchEventList.CG_UnLockStarSoulUnit();
        stSendMessage.Id = CurId;
        NetworkSystem.Instance.SendMessage(stSendMessage);
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void OnHideBtnClick()
    {
        // Flips the hide-max-level setting, reapplies it to the list, lets GetSelectId choose a
        // visible unit, and saves the choice to preferences.
        Disappear = !Disappear;
        ResetLeftList();
        ChoseBtn();
        DisappearSp.SetActive(Disappear);
        PlayerPreferenceData.StarSoulHideMaxLevel = Disappear;
    }

    /// <summary>
    /// 重新设置左侧星魂列表
    /// </summary>
    private void ResetLeftList()
    {
        bool bChange = true;
        //根据满级隐藏重新设置星魂列表
        for (int i = 0; i < StarSoulUnitList.transform.childCount; i++)
        {
            Transform trans = StarSoulUnitList.transform.GetChild(i);
            int id = -1;
            if (int.TryParse(trans.name, out id))
            {
                Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(id);
                if (starSoulUnitData != null)
                {
                    bool bActive = (StarSoulData.GetStarSoulLevel(id) < starSoulUnitData.MaxLevel) || !Disappear;
                    trans.gameObject.SetActive(bActive);
                    if (bActive)
                    {
                        bChange = false;
                    }
                }
            }
        }
        if (bChange)
        {
            Transform trans = StarSoulUnitList.transform.Find(StarSoulData.SelectId.ToString());
            if (trans != null)
            {
                trans.gameObject.SetActive(true);
            }
        }
        StarSoulUnitList.Reposition();
    }

    /// <summary>
    /// 技能按钮
    /// </summary>
    public void OnSkillBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.name, out id))
        {
            return;
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        bool bLeft = true;
        Vector3 skillPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        if (skillPos.x > 0f)
        {
            skillPos.x -= 32f;
            bLeft = false;
        }
        else
        {
            skillPos.x += 32f;
        }
        skillPos.y += 32f;

        PopTip.Instance.ToPopStarSoulSkillTips(id, bLeft, skillPos, go);
    }



    /// <summary>
    /// 初始化左侧列表
    /// </summary>
    private void Init()
    {
        int nCount = 0;
        foreach (var data in DataInstance<Tab_StarSoulUnitBase>.Instance.GetData())
        {
            // Ids above 10000 are listed only once they have a level or can be unlocked.
            // GetSelectId applies the same rule.
            if (data.Key > 10000)
            {
                if (StarSoulData.GetStarSoulLevel(data.Key) <= 0)
                {
                    if (!StarSoulData.CanStarSoulUnLock(data.Key))
                    {
                        continue;
                    }
                }
            }
            GameObject go = null;
            if (nCount < StarSoulUnitList.transform.childCount)
            {
                go = StarSoulUnitList.transform.GetChild(nCount).gameObject;
                go.SetActive(true);
            }
            else
            {
                go = GameObject.Instantiate(StarSoulUnitPrefab, StarSoulUnitList.transform) as GameObject;
            }
            go.name = data.Key.ToString();
            UIEventListener.Get(go).onClick = this.OnStarSoulBtnClick;
            ResetUnit(go.transform, data.Value);
            ++nCount;
        }

        StarSoulUnitList.Reposition();
        // ResetUnit already hides maxed units one at a time. ResetLeftList then makes sure at
        // least one child stays visible and repositions the grid.
        if (Disappear)
        {
            ResetLeftList();
        }
    }

    /// <summary>
    /// 设置单个的内容
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="data"></param>
    private void ResetUnit(Transform trans, Tab_StarSoulUnitBase data)
    {
        Transform nameTrans = trans.Find("Name");
        if (nameTrans != null)
        {
            UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), data.Name);
        }
        nameTrans = trans.Find("Quality");
        if (nameTrans != null)
        {
            UILabel label = nameTrans.GetComponent<UILabel>();
            UIManager.SetLabel(label, ixlavo.hotfix.Utils.GetStarSoulQuality(data.Quality));
            UIManager.SetLabelColorByQuality(label, data.Quality);
        }
        int nLevel = StarSoulData.GetStarSoulLevel(data.ID);
        bool bLock = nLevel < 0;
        bool bMaxLevel = nLevel >= data.MaxLevel;
    
        nameTrans = trans.Find("Level");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(!bLock && !bMaxLevel);
            UIManager.SetLabel(nameTrans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1672060}", nLevel));
        }
        nameTrans = trans.Find("MaxLevel");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(bMaxLevel);
        }
        nameTrans = trans.Find("UnLock");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(bLock);
        }
        nameTrans = trans.Find("Select");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(StarSoulData.SelectId == data.ID);
        }
        SetUnitRedPoint(trans, data.ID);
        // Same visibility rule as ResetLeftList: maxed units are hidden only while Disappear is
        // on.
        bool bActive = !bMaxLevel || !Disappear;
        trans.gameObject.SetActive(bActive);
    }

    /// <summary>
    /// The red point shows when this unit can either level up or be unlocked.
    /// </summary>
    private void SetUnitRedPoint(Transform trans, int nId)
    {
        Transform nameTrans = trans.Find("RedPoint");
        if (nameTrans != null)
        {
            nameTrans.gameObject.SetActive(StarSoulData.CanStarSoulUnitLevelUp(nId) || StarSoulData.CanStarSoulUnLock(nId));
        }
    }

    /// <summary>
    /// 更新模型
    /// </summary>
    private void UpdateModel()
    {
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }
        if (FakeObj.FakeObjectById != null && FakeObj.FakeObjectById.Id == starSoulUnitData.FakeObjId)
        {
            FakeObj.ShowFakeObj();
            FakeObj.SetStarSoulEffect(CurId, StarSoulData.GetStarSoulFlyLevel(CurId));
        }
        else
        {
            FakeObj.InitStarSoulFakeObj(starSoulUnitData.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, CurId, StarSoulData.GetStarSoulFlyLevel(CurId));
        }
        //更新标题        
        UIManager.SetSprite(Name, starSoulUnitData.NameIcon);
        int nLevel = StarSoulData.GetStarSoulLevel(CurId);
        MaxLevel.SetActive(nLevel >= starSoulUnitData.MaxLevel);
    }

    /// <summary>
    /// 更新战力
    /// </summary>
    private void UpdateCombatValue()
    {
        if (DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId) == null)
        {
            return;
        }
        int nLevel = StarSoulData.GetStarSoulLevel(CurId);
        if (nLevel <= 0)
        {
            nLevel = 1;
        }
        Tab_StarSoulUnitLevel starSoulLevel = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(CurId * 100 + nLevel);
        if (starSoulLevel == null)
        {
            return;
        }
        UITool.SetCombat((int)(starSoulLevel.Attack* DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(48).Ratio), CombatValue);
    }

    /// <summary>
    /// 更新右侧
    /// </summary>
    private void UpdateRightPanel()
    {
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }
        int nLevel = StarSoulData.GetStarSoulLevel(CurId);
        bool bLock = nLevel <= 0;
        bool bMax = nLevel >= starSoulUnitData.MaxLevel;
        UnLockPanel.SetActive(bLock);
        MaxLevelPanel.SetActive(bMax);
        LevelUpPanel.SetActive(!bMax && !bLock);

        // Attribute effects are switched off on every redraw, so only OnLevelUp makes them play.
        for (int i = 0; i < AttrEffect.Length; i++)
        {
            AttrEffect[i].SetActive(false);
        }
        if (bLock)
        {
            InitUnLockPanel();
        }
        else if (bMax)
        {
            InitMaxLevelPanel();
        }
        else
        {
            InitLevelUpPanel();
        }
        InitSkillPanel();
        UpdateBtn();
        UpdateCombatValue();
    }

    /// <summary>
    /// 初始化升级界面
    /// </summary>
    private void InitLevelUpPanel()
    {
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }
        int nCurLevel = StarSoulData.GetStarSoulLevel(CurId);
        Tab_StarSoulUnitLevel starSoulUnitLevelData = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(CurId * 100 + nCurLevel);
        if (starSoulUnitLevelData == null)
        {
            return;
        }
        Tab_StarSoulUnitLevel starSoulUnitNextLevelData = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(CurId * 100 + nCurLevel + 1);
        if (starSoulUnitNextLevelData == null)
        {
            return;
        }
        UIManager.SetLabel(CurLevel, StrDictionary.GetClientDictionaryString("#{1672060}", nCurLevel));
        UIManager.SetLabel(NextLevel, StrDictionary.GetClientDictionaryString("#{1672060}", nCurLevel + 1));
        UIManager.SetLabel(CurAttack, starSoulUnitLevelData.Attack.ToString());
        UIManager.SetLabel(NextAttack, UIManager.GetAttrValueStringIncOrDel(starSoulUnitNextLevelData.Attack - starSoulUnitLevelData.Attack, Shark.EPropertyType.ATK));

        string strMoney = null;
        // Shows owned/cost for the row's MoneyType. The owned amount is coloured with quality
        // colour 5 when it is less than the cost.
        long nMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(starSoulUnitLevelData.MoneyType);
        if (nMoney < starSoulUnitLevelData.MoneyCost)
        {
            strMoney = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nMoney.ToString());
        }
        else
        {
            strMoney = nMoney.ToString();
        }
        UIManager.SetLabel(MoneyLabel, strMoney + "/" + starSoulUnitLevelData.MoneyCost);
        
        UIManager.SetLabel(LevelUpDesc, StrDictionary.GetClientDictionaryString("#{11803}", starSoulUnitData.UnLockAttr, starSoulUnitData.UnLockModel, starSoulUnitData.MaxLevel));
    }

    /// <summary>
    /// 初始化满级界面
    /// </summary>
    private void InitMaxLevelPanel()
    {
        if (DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId) == null)
        {
            return;
        }
        int nCurLevel = StarSoulData.GetStarSoulLevel(CurId);
        Tab_StarSoulUnitLevel starSoulUnitLevelData = DataInstance<Tab_StarSoulUnitLevel>.Instance.GetDataById(CurId * 100 + nCurLevel);
        if (starSoulUnitLevelData == null)
        {
            return;
        }
        UIManager.SetLabel(Attack, starSoulUnitLevelData.Attack.ToString());
    }

    /// <summary>
    /// 初始化解锁界面
    /// </summary>
    private void InitUnLockPanel()
    {
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }
        UnLockLevel.SetActive(starSoulUnitData.UnLockType != 2);
        UnLockItem.SetActive(starSoulUnitData.UnLockType == 2);
        if (starSoulUnitData.UnLockType == 1)
        {
            InitLevelUnLockPanel();
        }
        else if (starSoulUnitData.UnLockType == 3)
        {
            InitMissionLockPanel();
        }
        else
        {
            InitItemUnLockPanel();
        }
    }

    /// <summary>
    /// 因等级解锁界面
    /// </summary>
    private void InitLevelUnLockPanel()
    {
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }
        // For level-type unlocks, the first unlock parameter is the id of the prerequisite unit,
        // whose name goes into the text.
        Tab_StarSoulUnitBase preStarSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(starSoulUnitData.UnLockParamList[0]);
        if (preStarSoulUnitData == null)
        {
            return;
        }
        UIManager.SetLabel(UnLockDesc, StrDictionary.GetClientDictionaryString("#{11804}", (object)preStarSoulUnitData.Name));
    }

    /// <summary>
    /// 剧情解锁界面
    /// </summary>
    private void InitMissionLockPanel()
    {
        UIManager.SetLabel(UnLockDesc, StrDictionary.GetClientDictionaryString("#{11813}"));
    }

    /// <summary>
    /// 物品解锁界面
    /// </summary>
    private void InitItemUnLockPanel()
    {
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }

        CItem item = ItemCtrl.Item;
        if(item == null)
        {
            item = new CItem();
        }
        item.CleanUp();
        item.ItemId = starSoulUnitData.UnLockParamList[0];
        ItemCtrl.ChangeItem(item);

        string strCount = null;
        int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(starSoulUnitData.UnLockParamList[0]);
        if (nCount < starSoulUnitData.UnLockParamList[1])
        {
            strCount = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nCount.ToString());
        }
        else
        {
            strCount = nCount.ToString();
        }
        ItemCtrl.SetCountLabel(strCount + "/" + starSoulUnitData.UnLockParamList[1]);
    }

    /// <summary>
    /// 初始化技能界面
    /// </summary>
    private void InitSkillPanel()
    {
        for (int i = 0; i < UnLockSkillEffect.Count; i++)
        {
            UITool.SetParent(UnLockSkillEffect[i].transform, UnLockSkillEffectParent);
            UnLockSkillEffect[i].SetActive(false);
        }
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (starSoulUnitData == null)
        {
            return;
        }
        int nCurLevel = StarSoulData.GetStarSoulLevel(CurId);
        int nCount = 0;
        for (int i = 0; i < starSoulUnitData.SkillList.Count; i++)
        {
            int nSkillId = starSoulUnitData.SkillList[i];
            // Skill ids of 0 or below are skipped and take no slot. Slots are reused by index and
            // renamed to the skill id for the skill tip.
            if (nSkillId > 0)
            {
                GameObject go = null;
                if (nCount < SkillList.transform.childCount)
                {
                    go = SkillList.transform.GetChild(nCount).gameObject;
                    go.SetActive(true);
                }
                else
                {
                    go = GameObject.Instantiate(SkillPrefab, SkillList.transform) as GameObject;
                }
                go.name = nSkillId.ToString();
                ++nCount;
                Tab_StarSoulSkill skillData = DataInstance<Tab_StarSoulSkill>.Instance.GetDataById(nSkillId);
                if (skillData != null)
                {
                    Tab_PassiveSkillBase passiveSkillData = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(skillData.PassiveSkillId);
                    if (passiveSkillData == null)
                    {
                        return;
                    }
                    Transform trans = go.transform.Find("Icon");
                    if (trans != null)
                    {
                        UIManager.SetSprite(trans.GetComponent<UISprite>(), passiveSkillData.Icon);
                    }
                    trans = go.transform.Find("Lock");
                    if (trans != null)
                    {
                        // Lock and the unlock-level text show only while the skill's UnLockLevel
                        // is above the current level.
                        trans.gameObject.SetActive(skillData.UnLockLevel > nCurLevel);
                    }
                    trans = go.transform.Find("Desc");
                    if (trans != null)
                    {
                        trans.gameObject.SetActive(skillData.UnLockLevel > nCurLevel);
                        UIManager.SetLabel(trans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1672061}", skillData.UnLockLevel));
                    }
                }
            }
        }
        // Slots left over from a unit with more skills are hidden, then the grid is repositioned.
        for (int i = nCount; i < SkillList.transform.childCount; i++)
        {
            SkillList.transform.GetChild(i).gameObject.SetActive(false);
        }
        SkillList.Reposition();
    }

    /// <summary>
    /// 更新界面后按钮更新
    /// </summary>
    private void UpdateBtn()
    {
        // Locked here means a level below 0. The Show button is enabled only for a unit that is
        // not already displayed and whose model can be changed.
        bool bLock = StarSoulData.GetStarSoulLevel(CurId) < 0;
        if (DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId) == null)
        {
            return;
        }
        ShowBtn.gameObject.SetActive(!bLock);
        LevelUpBtn.gameObject.SetActive(!bLock);
        UnLockBtn.gameObject.SetActive(bLock);
        ShowBtn.isEnabled = CurId != StarSoulData.SelectId && StarSoulData.CanChangeModel(CurId);
        LevelUpBtn.isEnabled = StarSoulData.CanStarSoulUnitLevelUp(CurId);
        UnLockBtn.isEnabled = StarSoulData.CanStarSoulUnLock(CurId);
        StarSoulUnLockEffect.SetActive(StarSoulData.CanStarSoulUnLock(CurId));
        UpdateBtnRedPoint();
    }

    /// <summary>
    /// 左侧按钮全部设置为正常
    /// </summary>
    private void ClearAllBtn()
    {
        for (int i = 0; i < StarSoulUnitList.transform.childCount; i++)
        {
            Transform trans = StarSoulUnitList.transform.GetChild(i);
            SetButtonActive(trans, true);
        }
    }

    private void SetButtonActive(Transform t, bool bActive)
    {
        UIButton btn = t.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = bActive;
        }
    }

    private void InitDecomposePanel()
    {
        // Creates 29 slots once, so ShowDecomposePanel can list at most 29 items.
        for (int i = 0; i < 29; i++)
        {
            UIEventListener.Get(GameObject.Instantiate(DecomposeItemPrefab, DecomposeList.transform) as GameObject).onClick = OnDecomposeItemClick;
        }
        UIManager.SetLabel(DecomposeDesc, StrDictionary.GetClientDictionaryString("#{11810}"));
    }
    /// <summary>
    /// 展开分解界面
    /// </summary>
    private void ShowDecomposePanel()
    {
        UIAnimationUtil.AddPopUIAnimation(2, DecomposePanel);
        DecAdd = 0;
        Tab_StarSoulUnitBase starSoulUnitData = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().First().Value;
        List<CItem> lsItem = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        int nCount = 0;
        for (int i = 0; i < lsItem.Count; i++)
        {
            // Stops once every slot is filled, and any remaining backpack items are left out.
            if (nCount >= DecomposeList.transform.childCount)
            {
                break;
            }
            CItem item = lsItem[i];
            if (StarSoulData.CanItemDecomposeByStarSoul(item.ItemId))
            {
                if (item.GetCommonItemTab != null && item.ItemCount > 0)
                {
                    UIItemCtrl ctrl = this.CheckAndAddComp<UIItemCtrl>(DecomposeList.transform.GetChild(nCount).gameObject);
                    if (ctrl != null)
                    {
                        UIEventListener.Get(DecomposeList.transform.GetChild(nCount).gameObject).onClick = OnDecomposeItemClick;
                        ctrl.ChangeItem(item);
                        if (starSoulUnitData.ItemIdList.Contains(item.ItemId))
                        {
                            ctrl.SetSelect(true);
                            DecAdd += item.GetCommonItemTab.UseParam * item.ItemCount;
                        }
                        ++nCount;
                    }
                }
            }
        }
        for (int i = nCount; i < DecomposeList.transform.childCount; i++)
        {
            UIItemCtrl ctrl = this.CheckAndAddComp<UIItemCtrl>(DecomposeList.transform.GetChild(i).gameObject);
            if (ctrl != null)
            {
                ctrl.ChangeItem(null);
            }
        }
        // Shows the current star currency, and "+N" only when the preselected items give a
        // positive total.
        UIManager.SetLabel(DecomposeSense, GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)MONEYTYPE.BM_STARMONEY).ToString());
        DecomposeAdd.gameObject.SetActive(DecAdd > 0);
        UIManager.SetLabel(DecomposeAdd, "+" + DecAdd);
    }

    /// <summary>
    /// 更新红点
    /// </summary>
    private void UpdateRedPoint()
    {
        // Refreshes the red point on every list child whose name parses to an id.
        for (int i = 0; i < StarSoulUnitList.transform.childCount; i++)
        {
            Transform trans = StarSoulUnitList.transform.GetChild(i);
            int id = -1;
            if (int.TryParse(trans.name, out id))
            {
                SetUnitRedPoint(trans, id);
            }
        }
    }

    /// <summary>
    /// 更新按钮红点
    /// </summary>
    private void UpdateBtnRedPoint()
    {
        // The decompose red point does not depend on the selected unit. The level-up red point and
        // the unlock effect follow CurId.
        DecomposeRedPoint.SetActive(StarSoulData.CanDecomposeStarSoulItem());
        LevelUpRedPoint.SetActive(StarSoulData.CanStarSoulUnitLevelUp(CurId));
        StarSoulUnLockEffect.SetActive(StarSoulData.CanStarSoulUnLock(CurId));
    }

    /// <summary>
    /// 展开说明界面
    /// </summary>
    private void ShowDescPanel()
    {
        // Does nothing when no unit is selected. Otherwise it pops up the panel with the unit's
        // name and its description text.
        Tab_StarSoulUnitBase Unit = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(CurId);
        if (Unit == null)
            return;
        UIAnimationUtil.AddPopUIAnimation(2, DescPanel);
        UIManager.SetLabel(DescTitle, Unit.Name);
        UIManager.SetLabel(DescLabel, StrDictionary.GetClientDictionaryString("#{" + Unit.DescStrId +"}"));
    }

    private void ChangeShader()
    {
        // Hides the preview texture whenever a shader change is signalled.
        FakeTexture.gameObject.SetActive(false);
    }
}
