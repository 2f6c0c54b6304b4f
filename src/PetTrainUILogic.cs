/*
 * Runs the pet training panel: it binds widgets from an AttributeList by fixed index and shows the
 * pet's level, experience bar, four attributes with soul stone bonuses, combat power and step. The
 * player adds experience by feeding the level's training item or by paying money. Requests go out
 * through NetworkSystem and results come back as CEventManager events. ED_PET_ADD_EXP_RESULT
 * starts a per-frame animation that walks the drawn OldLevel and OldExp up to the values in
 * PlayerPetData. Update drives that animation, a queue of critical-rate sprites and an auto-add
 * loop that keeps sending requests until a step, level, item or money limit is reached. Mount
 * models are browsed through a FakeObject shown in FakeTexture, and a newly unlocked mount opens
 * its own panel once the animation ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.FakeObject;
using Games.Item;
using Games.Pet;
using Games.GlobeDefine;
using ixlavo.hotfix;

public class PetTrainUILogic : ComponentBase
{
    private UISprite PetName;
    private UISprite PetFlag;
    /// <summary>
    /// Three sprites that spell the step: a number, then either the "jie" sprite or a second digit,
    /// then an optional trailing "jie"; UpdatePetAttr fills them.
    /// </summary>
    private UISprite[] PetStep = new UISprite[3];
    private UITexture FakeTexture;
    /// <summary>
    /// Index i here, in PetNextAttrQualityList, AttrEffectParent and AttrEffect is the attribute
    /// index 0 to 3 passed to GetPetAttrValueByIndex.
    /// </summary>
    private UILabel[] PetCurAttrQualityList = new UILabel[4];
    private UILabel[] PetNextAttrQualityList = new UILabel[4];
    private Transform[] AttrEffectParent = new Transform[4];
    private GameObject AttrEffectPrefab;
    private UILabel LevelUpDesc;
    private UILabel PetLevel;
    private GameObject PetExpEffectPrefab;
    private Transform PetExpEffectRoot;
    private UISprite PetCurExp;
    private UIProgressBar ExpBar;
    private UILabel PetExpLabel;
    private UIItemCtrl PetItem;
    private UILabel ItemName;
    private GameObject PetCurAttrQuality;
    private GameObject PetNextAttrQuality;
    private UILabel CurAttrDesc;
    private GameObject MaxLevelSprite;
    private GameObject AddButton;
    private PetSoulStoneUILogic PetSoulStoneLogic;
    private GameObject PetSoulStoneRedPoint;
    private GameObject PetSkillLevelUpRedPoint;
    private GameObject RedPoint;
    /// <summary>
    /// Seconds between two critical-rate sprites appearing in UpdateCritical.
    /// </summary>
    private float Delay = 0.3f;
    private Transform CriticalList;
    private UISprite CriticalSprite;
    private Transform EffectParent;
    private GameObject QuickBtn;
    private GameObject CancleBtn;
    private UIButton AddExpBtn;
    private GameObject LeftBtn;
    private GameObject RightBtn;
    private GameObject UnLockSprite;
    private GameObject PetSkillPanel;
    private GameObject ClickEffectPrefab;
    private GameObject LevelUpEffectPrefab;
    private GameObject m_GoldItem;
    private GameObject m_ParentForGoldItem;
    private UIGrid CombatValue;
    private Transform ExpLevelUpEffectParent;
    private GameObject ExpLevelUpEffectPrefab;
    private Transform ItemDelEffectParent;
    private GameObject ItemDelEffectPrefab;
    /// <summary>
    /// Experience points per second added to the drawn bar. ShowExpEffect resets it to 1.5 times
    /// the level's Exp before any animation reads it, so a full bar takes about two thirds of a
    /// second.
    /// </summary>
    private float Speed = 700f;
    /// <summary>
    /// Minimum gap in seconds between two replays of the item-consumed effect during item-paid
    /// quick adds.
    /// </summary>
    private float ItemDelSpeed = 0.5f;
    /// <summary>
    /// Name and group of the combat power effect; Awake creates it under this group and OnDisable
    /// removes it by the same name.
    /// </summary>
    private string EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";

    private Tab_PetBase PetBaseTable = null;
    /// <summary>
    /// OldLevel and OldExp are the level and experience currently drawn. They lag behind
    /// PlayerPetData while the experience animation runs, and they stay at -1 until UpdatePetData
    /// first runs.
    /// </summary>
    private int OldLevel = -1;
    private int OldExp = -1;
    /// <summary>
    /// Set by an add-experience result and kept until the animation catches up with PlayerPetData;
    /// UpdatePetData clears it.
    /// </summary>
    private bool IsShowExpEffect = false;
    private FakeObject FakeObj = new FakeObject();
    /// <summary>
    /// Queue of critical rates from add-experience results, drained one per Delay by
    /// UpdateCritical.
    /// </summary>
    private List<int> m_showList = new List<int>();
    /// <summary>
    /// Pool of idle critical sprites under CriticalList, reused before any new sprite is cloned.
    /// </summary>
    private List<UISprite> m_disable = new List<UISprite>();
    /// <summary>
    /// Time.time before which UpdateCritical shows no further sprite.
    /// </summary>
    private float playTime = -1f;
    private GameObject PetExpEffect = null;
    /// <summary>
    /// Four click effects, replayed round-robin through CurLevelUpIndex.
    /// </summary>
    private GameObject[] ClickEffect = new GameObject[4];
    private GameObject LevelUpEffect = null;
    /// <summary>
    /// Mount id reported by ED_PET_NEW_MOUNT and not yet confirmed; -1 when none is pending.
    /// </summary>
    private int UnLockId = -1;
    /// <summary>
    /// Mount whose model is on screen; the left and right browse buttons step from it.
    /// </summary>
    private int CurShowModelId = -1;
    private GameObject[] AttrEffect = new GameObject[4];
    private GameObject ExpLevelUpEffect = null;
    private GameObject ItemDelEffect = null;
    /// <summary>
    /// Time.time after which a quick add may replay ItemDelEffect again.
    /// </summary>
    private float ItemDelEffectTime = -1f;
    private GameObject m_CombatEffectRoot;
    /// <summary>
    /// Limits for the auto-add loop. AutoStep is set for item-paid runs and AutoLevel for
    /// money-paid runs; the checks only apply when a value is above zero, and both return to -1
    /// when auto mode stops.
    /// </summary>
    private int AutoStep = -1;
    private int AutoLevel = -1;
    /// <summary>
    /// While true, AutoAddPetExp sends a quick add request every frame and the manual add button is
    /// disabled.
    /// </summary>
    private bool IsAutoAddExp = false;
    /// <summary>
    /// Slot of the click effect played last; starting at -1 makes the first play use slot 0.
    /// </summary>
    private int CurLevelUpIndex = -1;

    /// <summary>
    /// Looked up through GameManager on every access, so it reflects whatever the data pool holds
    /// at that moment.
    /// </summary>
    private PetData PlayerPetData
    {
        get { return GameManager.gameManager.PlayerDataPool.PetData; }
    }
    private PetSoulStoneData PetSoulData
    {
        get { return GameManager.gameManager.PlayerDataPool.PetSoulStoneData; }
    }


    /// <summary>
    /// Holds the widget and button lists; InitBind reads them by fixed index and Dispose needs it
    /// to unhook the eight buttons.
    /// </summary>
    AttributeList m_attrlist;
    public override void Awake()
    {
        // InitBind has to run first, because every prefab and parent used below comes from it.
        InitBind();

        PetExpEffect = GameObject.Instantiate(PetExpEffectPrefab, PetExpEffectRoot) as GameObject;
        // Four click effect instances are created up front and kept inactive until ShowExpEffect
        // plays one.
        for (int i = 0; i < ClickEffect.Length; ++i)
        {
            GameObject obj = GameObject.Instantiate(ClickEffectPrefab, EffectParent) as GameObject;
            obj.SetActive(false);
            ClickEffect[i] = obj;
        }
        LevelUpEffect = GameObject.Instantiate(LevelUpEffectPrefab, EffectParent) as GameObject;
        LevelUpEffect.SetActive(false);
        // The mount model is rendered by the FakeObjRoot camera into its target texture, which
        // this UITexture displays.
        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.
            GetComponent<Camera>().targetTexture;
        // Sprites already placed under CriticalList seed the pool that UpdateCritical draws from.
        for (int i = 0; i < CriticalList.childCount; ++i)
        {
            m_disable.Add(CriticalList.GetChild(i).GetComponent<UISprite>());
        }
        for (int i = 0; i < AttrEffect.Length; ++i)
        {
            AttrEffect[i] = GameObject.Instantiate(AttrEffectPrefab, AttrEffectParent[i]) as GameObject;
            AttrEffect[i].SetActive(false);
        }
        ExpLevelUpEffect = GameObject.Instantiate(ExpLevelUpEffectPrefab, ExpLevelUpEffectParent) as GameObject;
        ExpLevelUpEffect.SetActive(false);
        // The combat power effect is created under m_CombatEffectRoot with EFFECT_NAME_ZhanDouli
        // as its group, so OnDisable can remove it by that group.
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_CombatEffectRoot, 0, EFFECT_NAME_ZhanDouli, -1);
        ItemDelEffect = GameObject.Instantiate(ItemDelEffectPrefab, ItemDelEffectParent) as GameObject;
        ItemDelEffect.SetActive(false);

        // OnEnable and Start are called directly here, so event handlers and the gold item are set
        // up as part of Awake.
        OnEnable();
        Start();
    }


    public override void Dispose()
    {
        // Eight buttons, matching the eight onClick hooks added in InitBind; this runs before
        // m_attrlist is set to null further down.
        for (int i = 0; i < 8; i++)
        {
            Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }
        // OnDisable unregisters the events and removes the combat effect group by name, so it has
        // to run before EFFECT_NAME_ZhanDouli is overwritten below.
        OnDisable();
        PetName = null;
        PetFlag = null;
        PetStep = null;
        FakeTexture = null;
        PetCurAttrQualityList = null;
        PetNextAttrQualityList = null;
        AttrEffectParent = null;
        AttrEffectPrefab = null;
        LevelUpDesc = null;
        PetLevel = null;
        PetExpEffectPrefab = null;
        PetExpEffectRoot = null;
        PetCurExp = null;
        ExpBar = null;
        PetExpLabel = null;
        PetItem = null;
        ItemName = null;
        PetCurAttrQuality = null;
        PetNextAttrQuality = null;
        CurAttrDesc = null;
        MaxLevelSprite = null;
        AddButton = null;
        PetSoulStoneLogic = null;
        PetSoulStoneRedPoint = null;
        PetSkillLevelUpRedPoint = null;
        RedPoint = null;
        CriticalList = null;
        CriticalSprite = null;
        EffectParent = null;
        QuickBtn = null;
        CancleBtn = null;
        AddExpBtn = null;
        LeftBtn = null;
        RightBtn = null;
        UnLockSprite = null;
        PetSkillPanel = null;
        ClickEffectPrefab = null;
        LevelUpEffectPrefab = null;
        m_GoldItem = null;
        m_ParentForGoldItem = null;
        CombatValue = null;
        ExpLevelUpEffectParent = null;
        ExpLevelUpEffectPrefab = null;
        ItemDelEffectParent = null;
        ItemDelEffectPrefab = null;
        EFFECT_NAME_ZhanDouli = " ";
        PetBaseTable = null;
        IsShowExpEffect = false;
        FakeObj = null;
        m_showList = null;
        m_disable = null;
        PetExpEffect = null;
        ClickEffect = null;
        LevelUpEffect = null;
        AttrEffect = null;
        ExpLevelUpEffect = null;
        ItemDelEffect = null;
        m_CombatEffectRoot = null;
        m_attrlist = null;

    }
   

    void Start()
    {
        // Adds a copy of the gold item under its parent, then sets its money display to silver
        // only; the other three slots are MONEY_INVALID.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_SILVER, MONEYTYPE.MONEY_INVALID,
            MONEYTYPE.MONEY_INVALID, MONEYTYPE.MONEY_INVALID);
    }

    void OnEnable()
    {        
        // Each registration here has a matching UnRegisterEvent in OnDisable with the same event
        // type, generic arguments and handler; change them in pairs so no handler stays attached.
        CEventManager.Instance.RegisterEvent(EEventType.ED_UPDATE_PET_ATTR, OnUpdatePetData);
        CEventManager.Instance.RegisterEvent<List<int>, bool, int>(EEventType.ED_PET_ADD_EXP_RESULT, ShowExpEffect);
        CEventManager.Instance.RegisterEvent(EEventType.ED_UPDATE_BACKPACK, UpdatePetItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ED_PET_NEW_MOUNT, OnGetNewMount);
        CEventManager.Instance.RegisterEvent(EEventType.ED_ENTER_SCENE, UpdatePetData);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ED_PETSKILL_LEVELUP, OnSkillLevelUp);
        CEventManager.Instance.RegisterEvent(EEventType.ED_TYPETRAIN_ON_PETSKILL_CLICK, OnPetSkillBtnClick);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ED_TYPETRAIN_ON_PETSTONE_CLICK, ShowPetStonePanel);
        CEventManager.Instance.RegisterEvent(EEventType.ED_CHANGE_SHADER, ChangeShader);
    }

    public void OnShow()
    {
        // Redraws from PlayerPetData, shows the last active mount, then applies any cached request
        // to open the soul stone or skill panel.
        UpdatePetData();
        UpdateModel(GetNeedShowModelId());
        OnPetTrainEnable();
        FakeObj.ResetPosition();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ED_UPDATE_PET_ATTR, OnUpdatePetData);
        CEventManager.Instance.UnRegisterEvent<List<int>, bool, int>(EEventType.ED_PET_ADD_EXP_RESULT, ShowExpEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ED_UPDATE_BACKPACK, UpdatePetItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ED_PET_NEW_MOUNT, OnGetNewMount);
        CEventManager.Instance.UnRegisterEvent(EEventType.ED_ENTER_SCENE, UpdatePetData);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ED_PETSKILL_LEVELUP, OnSkillLevelUp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ED_TYPETRAIN_ON_PETSKILL_CLICK, OnPetSkillBtnClick);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ED_TYPETRAIN_ON_PETSTONE_CLICK, ShowPetStonePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ED_CHANGE_SHADER, ChangeShader);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);
    }

    public void OnHide()
    {
        FakeObj.HideFakeObj();
        for (int i = 0; i < ClickEffect.Length; ++i)
        {
            ClickEffect[i].SetActive(false);
        }
        CurLevelUpIndex = -1;
        LevelUpEffect.SetActive(false);
        // The pool is rebuilt from every CriticalList child and each child is hidden, so sprites
        // still mid-tween are also returned to it.
        m_disable.Clear();
        for (int i = 0; i < CriticalList.childCount; ++i)
        {
            var child = CriticalList.GetChild(i);
            child.gameObject.SetActive(false);
            m_disable.Add(child.GetComponent<UISprite>());
        }
        for (int i = 0; i < AttrEffect.Length; ++i)
        {
            AttrEffect[i].SetActive(false);
        }
        m_showList.Clear();
        // Stops auto mode and clears its step and level limits.
        AutoAddExp(false);
        ExpLevelUpEffect.SetActive(false);
        ItemDelEffect.SetActive(false);
    }


    void InitBind()
    {
        // Every binding below depends on the fixed order of the AttributeList entries on the
        // prefab; reordering that list shifts all of them.
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        // Entries 33 and 46 get their own logic components; entry 46 is also kept as PetSkillPanel
        // for the pop animation.
        PetSoulStoneLogic = this.CheckAndAddComp<PetSoulStoneUILogic>(m_attrlist.m_lstGameObj[33]);
        this.CheckAndAddComp<PetSkillUILogic>(m_attrlist.m_lstGameObj[46]);
        PetName = m_attrlist.m_lstGameObj[0].GetComponent<UISprite>(); ;
        PetFlag = m_attrlist.m_lstGameObj[1].GetComponent<UISprite>(); ;
        PetStep[0] = m_attrlist.m_lstGameObj[2].GetComponent<UISprite>(); ;
        PetStep[1] = m_attrlist.m_lstGameObj[3].GetComponent<UISprite>(); ;
        PetStep[2] = m_attrlist.m_lstGameObj[4].GetComponent<UISprite>(); ;
        FakeTexture = m_attrlist.m_lstGameObj[5].GetComponent<UITexture>(); ;
        PetCurAttrQualityList[0] = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>(); ;
        PetCurAttrQualityList[1] = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>(); ;
        PetCurAttrQualityList[2] = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>(); ;
        PetCurAttrQualityList[3] = m_attrlist.m_lstGameObj[9].GetComponent<UILabel>(); ;
        PetNextAttrQualityList[0] = m_attrlist.m_lstGameObj[10].GetComponent<UILabel>(); ;
        PetNextAttrQualityList[1] = m_attrlist.m_lstGameObj[11].GetComponent<UILabel>(); ;
        PetNextAttrQualityList[2] = m_attrlist.m_lstGameObj[12].GetComponent<UILabel>(); ;
        PetNextAttrQualityList[3] = m_attrlist.m_lstGameObj[13].GetComponent<UILabel>(); ;
        AttrEffectParent[0] = m_attrlist.m_lstGameObj[14].transform; ;
        AttrEffectParent[1] = m_attrlist.m_lstGameObj[15].transform; ;
        AttrEffectParent[2] = m_attrlist.m_lstGameObj[16].transform; ;
        AttrEffectParent[3] = m_attrlist.m_lstGameObj[17].transform; ;
        AttrEffectPrefab = m_attrlist.m_lstGameObj[18]; ;
        LevelUpDesc = m_attrlist.m_lstGameObj[19].GetComponent<UILabel>(); ;
        PetLevel = m_attrlist.m_lstGameObj[20].GetComponent<UILabel>(); ;
        PetExpEffectPrefab = m_attrlist.m_lstGameObj[21]; ;
        PetExpEffectRoot = m_attrlist.m_lstGameObj[22].transform; ;
        PetCurExp = m_attrlist.m_lstGameObj[23].GetComponent<UISprite>(); ;
        ExpBar = m_attrlist.m_lstGameObj[24].GetComponent<UIProgressBar>(); ;
        PetExpLabel = m_attrlist.m_lstGameObj[25].GetComponent<UILabel>(); ;
        PetItem = this.CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[26]);
        // A click on the item slot calls the slot's own BtnOnClick, the same call CanAddExp makes
        // when no item is left.
        PetItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(PetItem.BtnOnClick));
        ItemName = m_attrlist.m_lstGameObj[27].GetComponent<UILabel>(); ;
        PetCurAttrQuality = m_attrlist.m_lstGameObj[28]; ;
        PetNextAttrQuality = m_attrlist.m_lstGameObj[29]; ;
        CurAttrDesc = m_attrlist.m_lstGameObj[30].GetComponent<UILabel>(); ;
        MaxLevelSprite = m_attrlist.m_lstGameObj[31]; ;
        AddButton = m_attrlist.m_lstGameObj[32]; ;
        PetSoulStoneRedPoint = m_attrlist.m_lstGameObj[34]; ;
        PetSkillLevelUpRedPoint = m_attrlist.m_lstGameObj[35]; ;
        RedPoint = m_attrlist.m_lstGameObj[36]; ;
        CriticalList = m_attrlist.m_lstGameObj[37].transform; ;
        CriticalSprite = m_attrlist.m_lstGameObj[38].GetComponent<UISprite>(); ;
        EffectParent = m_attrlist.m_lstGameObj[39].transform; ;
        QuickBtn = m_attrlist.m_lstGameObj[40]; ;
        CancleBtn = m_attrlist.m_lstGameObj[41]; ;
        AddExpBtn = m_attrlist.m_lstGameObj[42].GetComponent<UIButton>(); ;
        LeftBtn = m_attrlist.m_lstGameObj[43]; ;
        RightBtn = m_attrlist.m_lstGameObj[44]; ;
        UnLockSprite = m_attrlist.m_lstGameObj[45]; ;
        PetSkillPanel = m_attrlist.m_lstGameObj[46]; ;
        ClickEffectPrefab = m_attrlist.m_lstGameObj[47]; ;
        LevelUpEffectPrefab = m_attrlist.m_lstGameObj[48]; ;
        m_GoldItem = m_attrlist.m_lstGameObj[49]; ;
        m_ParentForGoldItem = m_attrlist.m_lstGameObj[50]; ;
        CombatValue = m_attrlist.m_lstGameObj[51].GetComponent<UIGrid>(); ;
        ExpLevelUpEffectParent = m_attrlist.m_lstGameObj[52].transform; ;
        ExpLevelUpEffectPrefab = m_attrlist.m_lstGameObj[53]; ;
        ItemDelEffectParent = m_attrlist.m_lstGameObj[54].transform; ;
        ItemDelEffectPrefab = m_attrlist.m_lstGameObj[55]; ;
        m_CombatEffectRoot = m_attrlist.m_lstGameObj[56]; ;


        // Eight button hooks; Dispose removes exactly these eight.
        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnPetSkillBtnClick));
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnPetSoulStoneBtnClick));
        m_attrlist.m_lstUIButton[2].onClick.Add(new EventDelegate(OnLeftBtnClick));
        m_attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(OnRightBtnClick));
        m_attrlist.m_lstUIButton[4].onClick.Add(new EventDelegate(OnShowTipsBtnClick));
        m_attrlist.m_lstUIButton[5].onClick.Add(new EventDelegate(OnQuickAddExpBtnClick));
        m_attrlist.m_lstUIButton[6].onClick.Add(new EventDelegate(OnAddExpBtnClick));
        m_attrlist.m_lstUIButton[7].onClick.Add(new EventDelegate(OnCancleAutoBtnClick));

    }
    public override void Update()
    {
        // Order each frame: advance the experience animation, pop the next critical sprite, then
        // possibly send an auto-add request.
        UpdateExpEffect();
        UpdateCritical();
        AutoAddPetExp();
        if (null != FakeObj)
        {
            FakeObj.Update();
        }
    }

    void OnDestroy()
    {
        FakeObj.HideFakeObj(true);
    }

    public void OnShowTipsBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        string title = StrDictionary.GetClientDictionaryString("#{2553}");
        string content = StrDictionary.GetClientDictionaryString("#{2552}");
        HelpTipsUI.OpenWaitBox(title, content);
    }

    public void OnAddExpBtnClick()
    {
        // A click during the animation skips to the final state: the level-up effect plays if the
        // drawn level was behind, then UpdatePetData snaps OldLevel and OldExp to PlayerPetData.
        if (IsShowExpEffect)
        {
            if (OldLevel < PlayerPetData.Level)
            {
                ShowLevelUpEffect();
            }
            UpdatePetData();
        }
        if (!CanAddExp(false))
        {
            return;
        }
        Shark.GC_DispatchEventList.CG_PetAddExp_Ask msg = new Shark.GC_DispatchEventList.CG_PetAddExp_Ask();
        NetworkSystem.Instance.SendMessage(msg);
        // A manual add ends any auto-add run.
        AutoAddExp(false);
    }

    public void OnQuickAddExpBtnClick()
    {
        // Row of the real current level; it supplies the item id and the step used as the auto-add
        // limit.
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level);
        if (record == null)
        {
            return;
        }
        if (!CanAddExp(true))
        {
            return;
        }
        if (IsShowExpEffect)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
            if (OldLevel < PlayerPetData.Level)
            {
                ShowLevelUpEffect();
            }
            UpdatePetData();
        }
        int itemCount = GameManager.gameManager.PlayerDataPool.BackPack.
            GetItemCountByDataId(record.ItemID);
        // When Notic is set and the backpack holds none of the item, a confirmation box opens with
        // QuickAddExp as its OK callback and nothing is sent yet.
        if (PlayerPetData.Notic && itemCount <= 0)
        {
            string boxText = StrDictionary.GetClientDictionaryString("#{2464}");
            string okText = StrDictionary.GetClientDictionaryString("#{2465}");
            string noText = StrDictionary.GetClientDictionaryString("#{2471}");
            MessageBoxLogic.OpenOptionOkCancelBox(okText, boxText, QuickAddExp, null, noText);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // Passing !Notic leaves Notic unchanged, because QuickAddExp stores the negation of its
        // argument.
        QuickAddExp(!PlayerPetData.Notic);
        // With items in hand, auto mode is bounded by the current step: AutoAddPetExp stops once
        // the level's row has a higher Step.
        if (itemCount > 0)
        {
            AutoStep = record.Step;
            AutoAddExp(true);
        }
    }

    public void OnCancleAutoBtnClick()
    {
        AutoAddExp(false);
    }

    void QuickAddExp(object param)
    {
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level);
        if (record == null)
        {
            return;
        }
        int itemCount = GameManager.gameManager.PlayerDataPool.BackPack.
            GetItemCountByDataId(record.ItemID);
        // Notic becomes the negation of param; for example Notic true gives param false and Notic
        // stays true.
        bool notic = (bool)param;
        PlayerPetData.Notic = !notic;
        // Without items, money pays, and auto mode is bounded by the current level; AutoLevel 5,
        // for example, runs until Level reaches 6.
        if (itemCount <= 0)
        {
            AutoLevel = PlayerPetData.Level;
            AutoAddExp(true);
        }
        // The request is flagged as an auto add, and as money-paid exactly when no item is held.
        Shark.GC_DispatchEventList.CG_PetAddExp_Ask msg = new Shark.GC_DispatchEventList.CG_PetAddExp_Ask();
        msg.IsAutoAddExp = true;
        msg.IsUseMoney = itemCount <= 0;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnPetSoulStoneBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        PetSoulStoneLogic.ShowPanel(1, -1);
    }

    void ShowPetStonePanel(int nId)
    {
        // Handler for ED_TYPETRAIN_ON_PETSTONE_CLICK and for the cached-UI path; it forwards a
        // stone id, while the button handler passes -1.
        PetSoulStoneLogic.ShowPanel(1, nId);
    }
    public void OnPetSkillBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.AddPopUIAnimation(1, PetSkillPanel);
    }

    bool CanAddExp(bool bQuick)
    {
        // The data, the item slot and the level row must all exist. With a positive item count the
        // answer is true regardless of money.
        if (null == PlayerPetData)
        {
            return false;
        }
        if (null == PetItem)
        {
            return false;
        }
        if (null == PetItem.Item)
        {
            return false;
        }
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level);
        if (record == null)
        {
            return false;
        }
        int moneyCost = ShopHelper.GetItemMoneyCost(record.ItemID, record.MoneyType);
        // Without items, a normal add calls the slot's click handler and refuses. A quick add
        // refuses and opens UI 281 only when the money of the row's MoneyType is below the item's
        // price.
        if (PetItem.Item.ItemCount <= 0)
        {
            if (!bQuick)
            {
                PetItem.BtnOnClick();
                return false;
            }
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(record.MoneyType) < moneyCost)
            {
                UIManager.ShowUI(281);
                return false;
            }
        }
        return true;
    }

    void OnPetTrainEnable()
    {
        // The cache value packs three decimal fields: the last digit is the type, the next three
        // digits are an id, and the digits from ten-thousands up select the button. For example,
        // 10231 gives type 1, id 23 and button 1, which opens the soul stone panel for id 23.
        int cacheType = UIManager.GetCacheUIInfo() % 10;
        int btnType = UIManager.GetCacheUIInfo() / 10000;
        int nId = (UIManager.GetCacheUIInfo() / 10) % 1000;
        if (1 == cacheType)
        {
            if (1 == btnType)
            {
                ShowPetStonePanel(nId > 0 ? nId : -1);
                return;
            }
            else if (2 == btnType)
            {
                OnPetSkillBtnClick();
                return;
            }
        }
        else
        {
            // When the cached type is not 1, type 1 is recorded in the cache instead.
            UIManager.AddCacheUIInfo(1);
        }
    }

    public void OnLeftBtnClick()
    {
        // A negative id means there is no neighbouring mount in that direction.
        int nId = GetLeftId();
        if (nId < 0)
        {
            return;
        }
        UpdateModel(nId);
    }
    public void OnRightBtnClick()
    {
        int nId = GetRightId();
        if (nId < 0)
        {
            return;
        }
        UpdateModel(nId);
    }
    /// <summary>
    /// 得到左边可显示模型
    /// </summary>
    /// <returns></returns>
    int GetLeftId()
    {
        // Walks the mount table in enumeration order, skipping UnLockType 2 entries, and keeps the
        // last key seen before CurShowModelId. It returns -1 when the current mount is the first
        // eligible one, and the last eligible key when CurShowModelId is not in the table.
        int nId = -1;
        foreach (KeyValuePair<int, Tab_PetMount> item in DataInstance<Tab_PetMount>.Instance.GetData())
        {
            if (item.Value.UnLockType == 2)
            {
                continue;
            }
            if (item.Key == CurShowModelId)
            {
                break;
            }
            nId = item.Key;
        }
        return nId;
    }

    /// <summary>
    /// 得到右边可显示模型
    /// </summary>
    /// <returns></returns>
    int GetRightId()
    {
        int nId = -1;
        // Moving right is only allowed from an active mount, so browsing can reach at most one
        // locked mount past the unlocked ones.
        if (!PlayerPetData.IsActiveMount(CurShowModelId))
        {
            return nId;
        }
        // bGotCurId is set at the current key, and the next eligible key after it is returned; the
        // result is -1 when the current mount is last.
        bool bGotCurId = false;
        foreach (KeyValuePair<int, Tab_PetMount> item in DataInstance<Tab_PetMount>.Instance.GetData())
        {
            if (item.Value.UnLockType == 2)
            {
                continue;
            }
            if (bGotCurId)
            {
                nId = item.Key;
                break;
            }
            if (item.Key == CurShowModelId)
            {
                bGotCurId = true;
            }
        }
        return nId;
    }

    /// <summary>
    /// Handler for ED_PET_ADD_EXP_RESULT; it starts or extends the animation from the drawn
    /// OldLevel.
    /// </summary>
    void ShowExpEffect(List<int> criticalList, bool isQuick, int nMoneyCost)
    {
        if (nMoneyCost > 0)
        {
            MessageTipManager.ShowTips(2466, nMoneyCost);
        }
        // Uses the row of the drawn level, not the new one, so the bar first fills toward that
        // level's Exp.
        PetBaseTable = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel);
        if (null == PetBaseTable)
        {
            return;
        }
        IsShowExpEffect = true;
        // For example, an Exp of 1000 gives a Speed of 1500 per second, about 24 points in a 16 ms
        // frame.
        Speed = PetBaseTable.Exp * 1.5f;
        // Rates are appended, so rapid results queue up behind sprites still waiting to show.
        m_showList.AddRange(criticalList);
        // A normal add replays the item effect every time, an item-paid quick add replays it at
        // most once per ItemDelSpeed, and a money-paid quick add shows none.
        if (!isQuick)
        {
            // Turning the object off and on restarts an effect that is already active, because
            // Unity runs its OnEnable handlers again.
            ItemDelEffect.SetActive(false);
            ItemDelEffect.SetActive(true);
        }
        else if (nMoneyCost <= 0)
        {
            if (ItemDelEffectTime < Time.time)
            {          
                ItemDelEffect.SetActive(false);
                ItemDelEffect.SetActive(true);
                ItemDelEffectTime = Time.time + ItemDelSpeed;
            }
        }
        // On a normal add that did not raise the level, the next of the four click effects plays;
        // CurLevelUpIndex runs -1, 0, 1, 2, 3, 0.
        if (!isQuick && (OldLevel >= PlayerPetData.Level))
        {
            CurLevelUpIndex++;
            if (CurLevelUpIndex >= ClickEffect.Length)
            {
                CurLevelUpIndex = 0;
            }
            ClickEffect[CurLevelUpIndex].SetActive(false);
            ClickEffect[CurLevelUpIndex].SetActive(true);
        }
    }
    void UpdateExpEffect()
    {
        if (!IsShowExpEffect)
        {
            return;
        }
        if (null == PetBaseTable)
        {
            return;
        }
        // The sound is requested on every frame the animation runs.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22023);
        bool IsUpLevel = OldLevel < PlayerPetData.Level;
        // At least one point per frame, so a very small deltaTime still makes progress;
        // Convert.ToInt32 rounds to the nearest integer.
        OldExp += Mathf.Max(1, Convert.ToInt32(Speed * Time.deltaTime));
        int nMaxExp = PetBaseTable.Exp;
        // The bar wraps only while the real level is above the drawn one: OldExp resets to 0,
        // OldLevel rises by one, and the level-up, attribute and experience effects play for that
        // step.
        if (IsUpLevel && OldExp >= nMaxExp)
        {
            OldExp = 0;
            OldLevel++;
            ShowLevelUpEffect();
            UpdatePetAttr();
            UpdatePetCurExp();
            if (OldLevel >= PlayerPetData.Level)
            {
                IsUpLevel = false;
            }
            // The row now follows the new drawn level, while nMaxExp keeps the previous level's
            // Exp for the rest of this frame.
            PetBaseTable = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel);
            if (null != PetBaseTable)
            {
                Speed = PetBaseTable.Exp * 1.5f;
            }
            ExpLevelUpEffect.SetActive(false);
            ExpLevelUpEffect.SetActive(true);
            // Attribute effects play for indexes whose value rose between the previous and the new
            // drawn level.
            Tab_PetBase lastLevelRecord = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel - 1);
            if (null != lastLevelRecord)
            {
                for (int i = 0; i < 4; ++i)
                {
                    int nLastLevelValue = PlayerPetData.GetPetAttrValueByIndex(i, lastLevelRecord);
                    if (PlayerPetData.GetPetAttrValueByIndex(i, PetBaseTable) - nLastLevelValue > 0)
                    {
                        AttrEffect[i].SetActive(false);
                        AttrEffect[i].SetActive(true);
                    }
                }
            }
        }
        // When no row exists for the drawn level, the display snaps to the real data and the
        // animation ends.
        if (null == PetBaseTable)
        {
            UpdatePetData();
            return;
        }
        float value = (float)OldExp / nMaxExp;
        value = Mathf.Clamp01(value);
        ExpBar.Set(value, true);
        UIManager.SetLabel(PetExpLabel, OldExp.ToString() + "/" + PetBaseTable.Exp);
        // The effect's x is minWidth + (width - minWidth) * fill; with minWidth 20, width 220 and
        // a fill of 0.5 it sits at 120.
        PetExpEffect.transform.localPosition = new Vector3(PetCurExp.minWidth + (PetCurExp.width - PetCurExp.minWidth) * value, 0f, 0f);
        PetExpEffect.SetActive(value > float.Epsilon);
        // Once the drawn level matches and OldExp reaches the real Exp, UpdatePetData ends the
        // animation and any pending new mount panel opens.
        if (!IsUpLevel && OldExp >= PlayerPetData.Exp)
        {
            UpdatePetData();
            ShowGetNewMountPanel();
        }
    }

    void OnSkillLevelUp(int nId)
    {
        UpdateRedPoint();
    }
    void OnUpdatePetData()
    {
        // Handler for ED_UPDATE_PET_ATTR. When the real level is above the drawn one, it plays the
        // experience level-up effect and the effects of attributes that rise between the two
        // levels, then snaps the display.
        int CurLevel = PlayerPetData.Level;
        if (CurLevel > OldLevel)
        {
            ExpLevelUpEffect.SetActive(false);
            ExpLevelUpEffect.SetActive(true);
            Tab_PetBase curLevelRecord = DataInstance<Tab_PetBase>.Instance.GetDataById(CurLevel);
            Tab_PetBase lastLevelRecord = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel);
            if (null != curLevelRecord && null != lastLevelRecord)
            {
                for (int i = 0; i < 4; ++i)
                {
                    int nLastLevelValue = PlayerPetData.GetPetAttrValueByIndex(i, lastLevelRecord);
                    if (PlayerPetData.GetPetAttrValueByIndex(i, curLevelRecord) - nLastLevelValue > 0)
                    {
                        AttrEffect[i].SetActive(false);
                        AttrEffect[i].SetActive(true);
                    }
                }
            }
        }
        UpdatePetData();
    }


    void UpdatePetData()
    {
        if (null == PlayerPetData)
        {
            return;
        }
        // Resets the drawn level and experience to PlayerPetData and ends any running animation
        // before redrawing attributes, bar and item.
        OldLevel = PlayerPetData.Level;
        OldExp = PlayerPetData.Exp;
        IsShowExpEffect = false;
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level);
        if (record == null)
        {
            return;
        }
        UpdatePetAttr();
        UpdatePetCurExp();
        UpdatePetItem();
        // Reapplies the current auto state to refresh the buttons; AutoStep and AutoLevel are kept
        // while auto mode is on.
        AutoAddExp(IsAutoAddExp);
    }

    void UpdatePetItem()
    {
        if (null == PlayerPetData)
            return;
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level);
        if (record == null)
        {
            return;
        }
        int itemId = record.ItemID;
        int itemCount = GameManager.gameManager.PlayerDataPool.BackPack.
            GetItemCountByDataId(itemId);
        // The slot's existing CItem is cleared and reused; a new one is created only when the slot
        // has none.
        CItem item = PetItem.Item;
        if (item == null)
        {
            item = new CItem();
        }
        item.CleanUp();
        item.ItemId = itemId;
        item.ItemCount = itemCount;
        PetItem.ChangeItem(item);
        string sCount = "";
        // A zero count is drawn in the UINeedGoldColor colour; the label reads count "/1" because
        // each add consumes one item.
        if (itemCount <= 0)
        {
            sCount = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], "0");
        }
        else
        {
            sCount = itemCount.ToString();
        }
        PetItem.SetCountLabel(sCount + "/1");
        PetItem.SetNeedCount(1, true);
        UIManager.SetLabel(ItemName, PetItem.Item.GetName());
        UpdateLevelUpDesc();

        UpdateRedPoint();
    }

    void UpdateRedPoint()
    {
        // Refreshes three red points: level up, soul stone and skill level up.
        RedPoint.SetActive(PlayerPetData.CanShowLevelUpRedPoint());
        PetSoulStoneRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetSoulStoneData.
            CanShowRedPoint(1));
        PetSkillLevelUpRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetData.CanShowSkillLevelUpRedPoint());
    }

    void UpdatePetCurExp()
    {
        // The bar uses OldExp against the Exp of the drawn level's row, not the real level.
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel);
        if (record == null)
        {
            return;
        }
        int nMaxExp = record.Exp;
        int nCurExp = OldExp;
        float value = (float)nCurExp / nMaxExp;
        value = Mathf.Clamp01(value);
        ExpBar.Set(value, true);
        UIManager.SetLabel(PetExpLabel, nCurExp.ToString() + "/" + nMaxExp.ToString());
        PetExpEffect.transform.localPosition = new Vector3(PetCurExp.minWidth +
            (PetCurExp.width - PetCurExp.minWidth) * value, 0f, 0f);
        PetExpEffect.SetActive(value > float.Epsilon);
        UIManager.SetLabel(PetLevel, "LV." + record.Level);
        UpdateLevelUpDesc();
        // No row for the next level means the pet is at max level: the bar is full, the effect
        // sits at the right edge and the label is hidden.
        record = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel + 1);
        if (null == record)
        {
            ExpBar.Set(1f, true);
            PetExpEffect.transform.localPosition = new Vector3(PetCurExp.width, 0f, 0f);
            PetExpEffect.SetActive(true);
            PetExpLabel.gameObject.SetActive(false);
        }
    }

    void UpdatePetAttr()
    {
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel);
        if (record == null)
        {
            return;
        }
        string desc = StrDictionary.GetClientDictionaryString("#{2462}");
        float attr = 0;
        // Each attribute is its table value plus the soul stone bonus. Combat power sums each
        // value times the Ratio of that attribute's Tab_AttrPowerBase row.
        for (int i = 0; i < PetCurAttrQualityList.Length; ++i)
        {
            int value = PlayerPetData.GetPetAttrValueByIndex(i, record) + GetPetSoulStoneData(i);
            UIManager.SetLabel(PetCurAttrQualityList[i], value.ToString());
            attr += value * DataInstance<Tab_AttrPowerBase>.Instance.
                GetDataById(PlayerPetData.GetPetAttrId(i)).Ratio;
        }
        UITool.SetCombat((int)attr, CombatValue, "cp_");
        Tab_PetBase nextLevelRecord = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel + 1);
        if (null != nextLevelRecord)
        {
            for (int i = 0; i < 4; ++i)
            {
                // The "+n" label shows only for attributes that grow at the next level; the others
                // are hidden.
                int value = PlayerPetData.GetPetAttrValueByIndex(i, nextLevelRecord)
                    - PlayerPetData.GetPetAttrValueByIndex(i, record);
                PetNextAttrQualityList[i].gameObject.SetActive(value > 0);
                if (value > 0)
                {
                    UIManager.SetLabel(PetNextAttrQualityList[i], "+" + value);
                }
            }
            // The description switches when the next level starts a new step.
            if (nextLevelRecord.Step > record.Step)
            {
                desc = StrDictionary.GetClientDictionaryString("#{2463}");
            }
        }
        else
        {
            PetNextAttrQuality.SetActive(false);
            MaxLevelSprite.SetActive(true);
            AddButton.SetActive(false);
        }
        UIManager.SetLabel(CurAttrDesc, desc);
        // showStep is true for steps 0 to 9 and for exactly 10. Step 7 draws "7", "jie" with the
        // third sprite hidden and a flag height of 82; step 13 draws "10", "3", "jie" with a
        // height of 107.
        bool showStep = (record.Step / 10 == 0 || record.Step == 10);
        for (int i = 0; i < PetStep.Length; ++i)
        {
            // The height is reset to 82 on each pass, so it ends at 107 only when the third sprite
            // is shown.
            PetFlag.height = 82;
            if (i == 0)
            {
                UIManager.SetSprite(PetStep[i], (showStep ? record.Step : 10).ToString());
            }
            else if (i == 1)
            {
                UIManager.SetSprite(PetStep[i], showStep ? "jie" : (record.Step % 10).ToString());
            }
            else if (showStep)
            {
                PetStep[i].gameObject.SetActive(false);
            }
            else
            {
                UIManager.SetSprite(PetStep[i], "jie");
                PetStep[i].gameObject.SetActive(true);
                PetFlag.height = 107;
            }
        }
    }

    int GetPetSoulStoneData(int nIndex)
    {
        // A negative attribute id gives no bonus.
        int nAttrId = PlayerPetData.GetPetAttrId(nIndex);
        if (nAttrId < 0)
        {
            return 0;
        }
        int nValue = 0;
        for (int i = 0; i < PetSoulData.PetSoulStoneList.Count; ++i)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSoulStoneUnit data = PetSoulData.PetSoulStoneList[i];
            Tab_PetSoulStone record = DataInstance<Tab_PetSoulStone>.Instance.GetDataById(data.Id);
            if (null != record)
            {
                // AttrIDList[j] pairs with AttrList[j], and the per-level value is multiplied by
                // the stone's level; a level 3 stone with value 5 adds 15. An id repeated within
                // one stone adds once per match.
                for (int j = 0; j < record.AttrIDList.Count; ++j)
                {
                    if (record.AttrIDList[j] == nAttrId)
                    {
                        nValue += record.AttrList[j] * data.Level;
                    }
                }
            }
        }
        return nValue;
    }

    void UpdateLevelUpDesc()
    {
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(OldLevel);
        if (record == null)
        {
            return;
        }
        // Scans the rows after the drawn level until one has a higher step, and the label shows
        // how many levels remain; drawn level 7 at step 1 with level 10 at step 2 gives 3.
        int nLevel = -1;
        int nLastStep = record.Step;
        for (int i = OldLevel + 1; i < int.MaxValue; ++i)
        {
            Tab_PetBase recordNext = DataInstance<Tab_PetBase>.Instance.GetDataById(i);
            // The first missing row ends the scan, so level ids are read as consecutive.
            if (null == recordNext)
            {
                break;
            }
            if (recordNext.Step > nLastStep)
            {
                nLevel = i;
                break;
            }
        }
        // When no higher step appears before the table ends, the label is hidden.
        if (nLevel <= 0)
        {
            LevelUpDesc.gameObject.SetActive(false);
            return;
        }
        LevelUpDesc.gameObject.SetActive(true);
        UIManager.SetLabel(LevelUpDesc, StrDictionary.GetClientDictionaryString("#{2461}", (nLevel - OldLevel)));
    }

    int GetNeedShowModelId()
    {
        // Returns the last active mount in table enumeration order, or -1 when none is active.
        int nId = -1;
        foreach (KeyValuePair<int, Tab_PetMount> item in DataInstance<Tab_PetMount>.Instance.GetData())
        {
            if (PlayerPetData.IsActiveMount(item.Key))
            {
                nId = item.Key;
            }
        }
        return nId;
    }
    void UpdateModel(int nId)
    {
        // CurShowModelId changes even when the row is missing; in that case nothing else is
        // updated.
        CurShowModelId = nId;
        Tab_PetMount record = DataInstance<Tab_PetMount>.Instance.GetDataById(nId);
        if (null == record)
        {
            return;
        }
        // The fake object is rebuilt only when no object exists yet or its id differs from the
        // row's FakeObjID; otherwise the existing one is just shown again.
        if (null == FakeObj.FakeObjectById || FakeObj.FakeObjectById.Id != record.FakeObjID)
        {
            FakeObj.initFakeObject(record.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
                GameDefine_Globe.EFakeObjType.EFOT_Default, -1, -1, -1, -1, -1, -1, -1,
                EFakeObjActivityAvatarType.EFOAAT_Normal);
        }
        else
        {
            FakeObj.ShowFakeObj();
        }
        UIManager.SetSprite(PetName, record.NameSprite);
        UnLockSprite.SetActive(!PlayerPetData.IsActiveMount(CurShowModelId));
        // Each arrow shows only when its neighbour id is above zero.
        LeftBtn.SetActive(GetLeftId() > 0);
        RightBtn.SetActive(GetRightId() > 0);
    }

    void OnGetNewMount(int nMountId)
    {
        // Only records the id; the panel waits until the experience animation finishes and
        // UpdateExpEffect calls ShowGetNewMountPanel.
        UnLockId = nMountId;
    }

    void ShowGetNewMountPanel()
    {
        if (UnLockId < 0)
        {
            return;
        }
        // The id is copied to a local so the callback uses this mount even if UnLockId changes
        // before the UI opens.
        int nMountId = UnLockId;
        UIManager.OnOpenUIDelegate deleShowPanel = (bRet, param) =>
        {
            // The opened panel receives the mount id and OnGetNewPetUIClose as its close callback.
            CEventManager.Instance.FireEvent(EEventType.ED_ON_MOUNT_UPADTE, nMountId,
                new GetNewPetMountUILogic.VoidDel(OnGetNewPetUIClose));
        };
        UIManager.ShowUI(335, deleShowPanel);
        // The model switches to the last active mount in the table.
        UpdateModel(GetNeedShowModelId());
    }
    public void OnGetNewPetUIClose()
    {
        // Sends the pending mount id as the selected mount index, then clears the pending id and
        // resets IsSkipThisAchievement.
        Shark.GC_DispatchEventList.CG_PetSetSelMountIdx_Ask msg = new Shark.GC_DispatchEventList.CG_PetSetSelMountIdx_Ask();
        msg.Index = UnLockId;
        NetworkSystem.Instance.SendMessage(msg);
        UnLockId = -1;
        GameManager.gameManager.PlayerDataPool.HonorData.IsSkipThisAchievement = false;
    }

    void UpdateCritical()
    {
        // Shows at most one sprite per call, and only after playTime has passed.
        if (m_showList.Count <= 0)
        {
            return;
        }
        if (playTime > Time.time)
        {
            return;
        }
        UISprite spr = null;
        // A pooled sprite is used first; otherwise CriticalSprite is cloned under CriticalList and
        // named by the child count after the clone is added.
        if (m_disable.Count > 0)
        {
            spr = m_disable[0];
            m_disable.RemoveAt(0);
        }
        else
        {
            spr = GameObject.Instantiate(CriticalSprite.gameObject, CriticalList).GetComponent<UISprite>();
            spr.name = CriticalList.childCount.ToString();
        }
        spr.gameObject.SetActive(true);
        UIPlayTween tween = spr.GetComponent<UIPlayTween>();
        if (null != tween)
        {
            tween.Play(true);
        }
        int nRate = m_showList[0];
        // The sprite name comes from the rate; a rate of 2 selects "2Rate".
        UIManager.SetSprite(spr, string.Format("{0}Rate", nRate));
        playTime = Time.time + Delay;
        m_showList.RemoveAt(0);
    }

    public void OnPlayTweenFinish(UISprite sprite)
    {
        // Returns a finished sprite to the pool and hides it.
        m_disable.Add(sprite);
        sprite.gameObject.SetActive(false);
    }
    void ShowLevelUpEffect()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22022);
        // The sound always plays, but the general effect is skipped when the pending mount unlocks
        // by level (UnLockType 1) at exactly OldLevel. OldLevel is already raised when this is
        // called from UpdateExpEffect, and still holds the pre-animation value when called from
        // the button handlers.
        if (UnLockId >= 0)
        {
            Tab_PetMount record = DataInstance<Tab_PetMount>.Instance.GetDataById(UnLockId);
            if (null != record)
            {
                if ((record.UnLockType == 1) &&
                    record.UnLockParam == OldLevel)
                {
                    return;
                }
            }
        }
        LevelUpEffect.SetActive(false);
        LevelUpEffect.SetActive(true);
    }
    void AutoAddPetExp()
    {
        // Called each frame from Update; while auto mode is on, the checks below run in order.
        if (!IsAutoAddExp)
        {
            return;
        }
        Tab_PetBase record = DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level);
        if (record == null)
        {
            return;
        }
        // At max level it returns without leaving auto mode.
        if (DataInstance<Tab_PetBase>.Instance.GetDataById(PlayerPetData.Level + 1) == null)
        {
            return;
        }
        // An item-paid run stops once the level's step passes the starting step.
        if ((AutoStep > 0) && (record.Step > AutoStep))
        {
            AutoAddExp(false);
            return;
        }
        // A money-paid run stops once the level passes the starting level.
        if ((AutoLevel > 0) && (PlayerPetData.Level > AutoLevel))
        {
            AutoAddExp(false);
            return;
        }
        int itemCount = GameManager.gameManager.PlayerDataPool.BackPack.
            GetItemCountByDataId(record.ItemID);
        // An item-paid run also stops when the item runs out.
        if (itemCount <= 0 && AutoStep > 0)
        {
            AutoAddExp(false);
            return;
        }
        // A money-paid run stops when the money of the row's MoneyType is below the item's price.
        if (AutoLevel > 0)
        {
            int moneyCount = (int)GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(record.MoneyType);
            int moneyCost = ShopHelper.GetItemMoneyCost(record.ItemID, record.MoneyType);
            if (moneyCount < moneyCost)
            {
                AutoAddExp(false);
                return;
            }
        }
        // Sends another quick add request and leaves Notic unchanged.
        QuickAddExp(!PlayerPetData.Notic);
    }

    void ChangeShader()
    {
        // Handler for ED_CHANGE_SHADER; it hides the mount texture.
        FakeTexture.gameObject.SetActive(false);
    }

    void AutoAddExp(bool bActive)
    {
        // Turning auto mode off clears both limits; turning it on keeps whichever limit the caller
        // set beforehand.
        IsAutoAddExp = bActive;
        if (!bActive)
        {
            AutoStep = -1;
            AutoLevel = -1;
        }
        // While auto mode runs, the manual and quick add buttons are disabled or hidden and the
        // cancel button is shown.
        AddExpBtn.isEnabled = !IsAutoAddExp;
        QuickBtn.SetActive(!IsAutoAddExp);
        CancleBtn.SetActive(IsAutoAddExp);
    }

}
