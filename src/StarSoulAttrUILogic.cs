/*
 * Drives a star-soul attribute panel. It binds widgets out of an AttributeList and fills level,
 * experience, attack, hit, attack speed, combat value and skill icons from the player's star-soul
 * data and the Tab_StarSoulLevel rows. It also shows the selected star-soul model through a
 * FakeObject rendered into a UI texture. Awake must run first, because InitBind fills every widget
 * field and creates the FakeObject that OnShow, OnHide and Update use. OnShow calls
 * UpdateStarSoulData, which snapshots OldLevel and OldExp; when the level-up event arrives,
 * ShowLevelUpEffect sets IsShowExpEffect, and Update then walks OldExp toward the live experience
 * frame by frame, opening a level-up panel when a level boundary is crossed. Left and right
 * buttons step the model through the unit table, and other buttons open a tips box, another UI or
 * a PetSoulStoneUILogic sub-panel.
 */
using Games.GlobeDefine;
using ProtoBuf;
using Shark;
using System;
using System.Linq;
using UnityEngine;

public class StarSoulAttrUILogic : ComponentBase
{
    private UISprite Name;
    private UILabel Level;
    private UILabel ExpLabel;
    private UIProgressBar ExpBar;
    private UISprite StarSoulCurExp;
    private UITexture FakeTexture;
    private UILabel ShowModelDesc;
    private GameObject PetSoulRedPoint;
    private UILabel AttackLabel;
    private UILabel NextAttackLabel;
    private UILabel HitLabel;
    private UILabel AttackSpeedLabel;
    private UILabel AttrDesc;
    private UIGrid SkillList;
    private GameObject SkillUnitPrefab;
    private UIGrid CombatValue;
    private GameObject m_LeveUpPanel;
    private UILabel m_OldLevel;
    private UILabel m_CueLevel;
    private UILabel m_OldAtk;
    private UILabel m_DeltaAtk;
    private GameObject m_TunShiBtn;
    private GameObject m_FullLevel;
    private Transform ExpEffectRoot = null;
    private GameObject ExpEffectPrefab = null;
    private TweenAlpha AlphaTween;
    private TweenAlpha CloseTween;
    private GameObject LevelUpEffectPrefab;
    private Transform LevelUpEffectParent;
    private PetSoulStoneUILogic m_Logic;
    /// <summary>
    /// Read from the player data pool on every access, so each use sees the current level and
    /// experience rather than values captured at bind time.
    /// </summary>
    private StarSoulData StarSoulData { get { return GameManager.gameManager.PlayerDataPool.StarSoulData; } }

    /// <summary>
    /// Experience units per second that the bar animation adds. ShowLevelUpEffect and the level-up
    /// step reset it to twice the current row's Exp, so one full bar takes about half a second
    /// whatever its size; for example, Exp 400 gives Speed 800.
    /// </summary>
    private float Speed = 1000.0f;

    private GameObject LeftBtn;
    private GameObject RightBtn;
    private GameObject UnLockBtn;

    private GameObject AddExpEffectPrefab;
    private Transform AddExpEffectParent;

    private GameObject ExpLevelUpEffectPrefab;
    private Transform ExpLevelUpEffectParent;

    private GameObject AttrEffectPrefab;
    private Transform AttrEffectParent;

    private GameObject m_CombatEffectRoot;
    /// <summary>
    /// Group name passed to EffectManager when Awake creates the combat-value effect, and used
    /// again in OnDisable to remove that group.
    /// </summary>
    private string EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";

    private GameObject m_TunShiRedPoint;

    /// <summary>
    /// Level row for OldLevel while the experience animation runs; when it is null,
    /// UpdateStarSoulAttr returns before doing anything.
    /// </summary>
    private Tab_StarSoulLevel StarSoulTable = 
        null;
    /// <summary>
    /// Level and experience currently drawn, which lag behind StarSoulData while the bar animates;
    /// both stay -1 until UpdateStarSoulData first finds a level row.
    /// </summary>
    private int OldLevel = -1;
    private long OldExp = -1;
    /// <summary>
    /// Set by ShowLevelUpEffect and cleared by UpdateStarSoulData; while it is true, Update
    /// advances the bar animation.
    /// </summary>
    private bool IsShowExpEffect = false;

    private GameObject ExpEffect = null;
    private GameObject LevelUpEffect = null;
    private GameObject AddExpEffect = null;
    /// <summary>
    /// Unit id of the model on display; the left and right buttons step from it.
    /// </summary>
    private int ShowModelId = -1;
    private GameObject ExpLevelUpEffect = null;
    private GameObject AttrEffect = null;

    private Games.FakeObject.FakeObject FakeObj = null;
    /// <summary>
    /// Binds the widgets, then points the UI texture at the render target of the camera on the
    /// scene's fake-object root so the model appears inside the panel. Each effect is created once
    /// from its prefab and kept inactive until an event turns it on. It ends by calling OnEnable so
    /// the event handlers are registered during setup.
    /// </summary>
    public override void Awake()
    {
        InitBind();

        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture ;
        
        UIManager.SetLabel(ShowModelDesc,ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{11801}")));
        UIManager.SetLabel(AttrDesc, StrDictionary.GetClientDictionaryString("#{11802}"));

        ExpEffect = GameObject.Instantiate(ExpEffectPrefab,ExpEffectRoot) as GameObject;
        LevelUpEffect = GameObject.Instantiate(LevelUpEffectPrefab, LevelUpEffectParent) as GameObject;
        LevelUpEffect.SetActive(false);
        AddExpEffect = GameObject.Instantiate(AddExpEffectPrefab, AddExpEffectParent) as GameObject;
        AddExpEffect.SetActive(false);
        ExpLevelUpEffect = GameObject.Instantiate(ExpLevelUpEffectPrefab, ExpLevelUpEffectParent) as GameObject;
        ExpLevelUpEffect.SetActive(false);
        AttrEffect = GameObject.Instantiate(AttrEffectPrefab, AttrEffectParent) as GameObject;
        AttrEffect.SetActive(false);
        
        // Created under the same group name that OnDisable removes, so the two calls pair up.
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", m_CombatEffectRoot, 0, EFFECT_NAME_ZhanDouli);
        OnEnable();
    }
    
    /// <summary>
    /// Registers each handler that OnDisable unregisters; the two lists must stay in step, or a
    /// handler stays bound after the panel is disposed.
    /// </summary>
    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.OnShowLevelUp, ShowLevelUpEffect);
        CEventManager.Instance.RegisterEvent(EEventType.OnGuideDataChanged, UpdateRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.OnRemindMessage, UpdateRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.OnRecoverShader, ChangeShader);
        CEventManager.Instance.RegisterEvent(EEventType.OnUpAndRedPointUpdate, UpdateTunShiRedPoint);
    }
    
    /// <summary>
    /// UpdateStarSoulData runs first so OldLevel and OldExp hold current values before any level-up
    /// event starts an animation from them. The model is chosen and shown next, and the cached UI
    /// info may then open a sub-panel.
    /// </summary>
    public void OnShow()
    {
        UpdateStarSoulData();
        UpdateFakeObj(GetShowFakeObjId());
        
        OnStarSoulAttrEnable();
        FakeObj.ResetPosition();
    }

    /// <summary>
    /// Undoes OnEnable and removes the combat-value effect group created in Awake; Dispose calls it
    /// as well.
    /// </summary>
    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.OnShowLevelUp, ShowLevelUpEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnGuideDataChanged, UpdateRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnRemindMessage, UpdateRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnRecoverShader, ChangeShader);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnUpAndRedPointUpdate, UpdateTunShiRedPoint);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);
    }

    /// <summary>
    /// Hides the model and clears LastLevel and the four toggled effects, so a pending level-up
    /// panel or effect is not replayed on the next show.
    /// </summary>
    public void OnHide()
    {
        FakeObj.HideFakeObj(false);
        CleanUpLevelInfo();
    }

    /// <summary>
    /// Tears down in a fixed order: unregister events, hide the model through OnDestroy, remove the
    /// click delegates from buttons 0 to 4, then drop every reference.
    /// </summary>
    public override void Dispose()
    {

        OnDisable();
        OnDestroy();

        for (int i = 0; i < 5; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }


        Name = null;
        Level = null;
        ExpLabel = null;
        ExpBar = null;
        StarSoulCurExp = null;
        FakeTexture = null;
        ShowModelDesc = null;
        PetSoulRedPoint = null;
        AttackLabel = null;
        NextAttackLabel = null;
        HitLabel = null;
        AttackSpeedLabel = null;
        AttrDesc = null;
        SkillList = null;
        SkillUnitPrefab = null;
        CombatValue = null;
        m_LeveUpPanel = null;
        m_OldLevel = null;
        m_CueLevel = null;
        m_OldAtk = null;
        m_DeltaAtk = null;
        m_TunShiBtn = null;
        m_FullLevel = null;
        ExpEffectRoot = null;
        ExpEffectPrefab = null;
        AlphaTween = null;
        CloseTween = null;
        LevelUpEffectPrefab = null;
        LevelUpEffectParent = null;
        m_Logic = null;
        LeftBtn = null;
        RightBtn = null;
        UnLockBtn = null;
        AddExpEffectPrefab = null;
        AddExpEffectParent = null;
        ExpLevelUpEffectPrefab = null;
        ExpLevelUpEffectParent = null;
        AttrEffectPrefab = null;
        AttrEffectParent = null;
        m_CombatEffectRoot = null;
        m_TunShiRedPoint = null;
        StarSoulTable = null;
        ExpEffect = null;
        LevelUpEffect = null;
        AddExpEffect = null;
        ExpLevelUpEffect = null;
        AttrEffect = null;
        FakeObj = null;
        m_attrlist = null;
    }

    AttributeList m_attrlist;
    /// <summary>
    /// Every widget comes from a fixed slot of the AttributeList on the root, indexed by its enum
    /// value, so the slot order in the prefab must match these indices. It also wires six buttons
    /// to their handlers and creates the FakeObject that later calls rely on.
    /// </summary>
    private void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        this.CheckAndAddComp<PetSoulStoneUILogic>(m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_13]);

        //left 
        Name = m_attrlist.m_lstSprite[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTSPRITE.T_UI_STARSOUL_ATTR_LSTSPRITE_0];
        Level = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_0];
        ExpLabel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_1];
        ExpBar = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_0].GetComponent<UIProgressBar>();
        StarSoulCurExp = m_attrlist.m_lstSprite[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTSPRITE.T_UI_STARSOUL_ATTR_LSTSPRITE_1];
        FakeTexture = m_attrlist.m_lstTexture[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTTEXTURE.T_UI_STARSOUL_ATTR_LSTTEXTURE_0];
        ShowModelDesc = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_2];
        PetSoulRedPoint = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_1];

        //right
        AttackLabel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_3];
        NextAttackLabel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_4];
        HitLabel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_5];
        AttackSpeedLabel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_6];
        AttrDesc = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_7];
        SkillList = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_2].GetComponent<UIGrid>();
        SkillUnitPrefab = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_3];
        CombatValue = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_25].GetComponent<UIGrid>();
        m_LeveUpPanel = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_4];
        m_OldLevel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_8];
        m_CueLevel = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_9];
        m_OldAtk = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_10];
        m_DeltaAtk = m_attrlist.m_lstLabel[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTLABEL.T_UI_STARSOUL_ATTR_LSTLABEL_11];
        m_TunShiBtn = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_5];
        m_FullLevel = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_6];
        ExpEffectRoot = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_7].transform;
        ExpEffectPrefab = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_8];
        AlphaTween = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_9].GetComponent<TweenAlpha>();
        CloseTween = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_10].GetComponent<TweenAlpha>();
        LevelUpEffectPrefab = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_11];
        LevelUpEffectParent = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_12].transform;
        m_Logic = this.CheckAndAddComp<PetSoulStoneUILogic>(m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_13]);
        LeftBtn = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_14];
        RightBtn = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_15];
        UnLockBtn = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_16];
        AddExpEffectPrefab = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_17];
        AddExpEffectParent = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_18].transform;
        ExpLevelUpEffectPrefab = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_19];
        ExpLevelUpEffectParent = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_20].transform;
        AttrEffectPrefab = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_21];
        AttrEffectParent = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_22].transform;
        m_CombatEffectRoot = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_23];
        m_TunShiRedPoint = m_attrlist.m_lstGameObj[(int)AttributeList.T_UI_STARSOUL_ATTR_LSTGAMEOBJ.T_UI_STARSOUL_ATTR_LSTGAMEOBJ_24];

        m_attrlist.m_lstUIButton[(int)AttributeList.T_UI_STARSOUL_ATTR_UIBUTTON.T_UI_STARSOUL_ATTR_UIBUTTON_0].onClick.Add(new EventDelegate(OnPetSoulStoneBtnClick));        
        m_attrlist.m_lstUIButton[(int)AttributeList.T_UI_STARSOUL_ATTR_UIBUTTON.T_UI_STARSOUL_ATTR_UIBUTTON_1].onClick.Add(new EventDelegate(OnLeftBtnClick));
        m_attrlist.m_lstUIButton[(int)AttributeList.T_UI_STARSOUL_ATTR_UIBUTTON.T_UI_STARSOUL_ATTR_UIBUTTON_2].onClick.Add(new EventDelegate(OnRightBtnClick));        
        m_attrlist.m_lstUIButton[(int)AttributeList.T_UI_STARSOUL_ATTR_UIBUTTON.T_UI_STARSOUL_ATTR_UIBUTTON_3].onClick.Add(new EventDelegate(OnShowTipsBtnClick));
        m_attrlist.m_lstUIButton[(int)AttributeList.T_UI_STARSOUL_ATTR_UIBUTTON.T_UI_STARSOUL_ATTR_UIBUTTON_4].onClick.Add(new EventDelegate(ShowTunSHiUI));
        m_attrlist.m_lstUIButton[(int)AttributeList.T_UI_STARSOUL_ATTR_UIBUTTON.T_UI_STARSOUL_ATTR_UIBUTTON_5].onClick.Add(new EventDelegate(OnCloseLevelUpPanelBtnClick));
        
        // The level-up panel also closes itself when the alpha tween on its second child finishes,
        // through the same handler as its close button.
        m_LeveUpPanel.transform.GetChild(1).GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(OnCloseLevelUpPanelBtnClick));
        FakeObj = new Games.FakeObject.FakeObject();
    }


    /// <summary>
    /// Runs the experience animation step before the model update; UpdateStarSoulAttr returns at
    /// once unless an animation is under way.
    /// </summary>
    public override void Update()
    {
        UpdateStarSoulAttr();
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    

    /// <summary>
    /// Called from Dispose; it passes true to HideFakeObj, while OnHide passes false.
    /// </summary>
    private void OnDestroy()
    {
        FakeObj.HideFakeObj(true);
    }

    /// <summary>
    /// Decodes the cached UI info as digits: the last digit is a type, the next three digits a
    /// level, and the part from the ten-thousands up a star count. For 50123, the type is 3, the
    /// level 12 and the star 5. Only type 1 with a star above zero opens PetSoulStoneUILogic panel
    /// 2 at that level; any other type adds 1 to the cache instead.
    /// </summary>
    void OnStarSoulAttrEnable()
    {
        int type = UIManager.GetCacheUIInfo() % 10;
        int star = UIManager.GetCacheUIInfo()/10000;
        int level = UIManager.GetCacheUIInfo()/10%1000;

        if(type == 1)
        {
            if(star > 0)
            {
                m_Logic.ShowPanel(2,level);
            }
        }
        else
        {
            UIManager.AddCacheUIInfo(1);
        }
    }
    /// <summary>
    /// Snapshot point for the animation. If the current level has a table row, it copies level and
    /// experience into OldLevel and OldExp, stops any running animation and refreshes every
    /// section. With no row, it returns and leaves all of that unchanged.
    /// </summary>
    void UpdateStarSoulData()
    {
        if(DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(StarSoulData.Level) == null)
        {
            return;
        }
        OldLevel = StarSoulData.Level;
        OldExp = StarSoulData.Exp;
        IsShowExpEffect = false;
        UIManager.SetLabel(Level, "LV." + StarSoulData.Level);
        UpdateCurExp();
        UpdateAttr();
        UpdateSkill();
        UpdateRedPoint();
        UpdateTunShiRedPoint();
    }

    

    /// <summary>
    /// Shows the red point only while the shared up-and-red-point list contains 1.
    /// </summary>
    void UpdateTunShiRedPoint()
    {
        if(GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList.Contains(1))
        {
            m_TunShiRedPoint.SetActive(true);
        }
        else
        {
            m_TunShiRedPoint.SetActive(false);
        }
    }

    /// <summary>
    /// Advances OldExp by Speed times the frame time, truncated to int, and draws the bar from it.
    /// While OldLevel is below the live level, crossing the old row's Exp opens the level-up panel,
    /// restarts the bar at 0 and jumps OldLevel straight to the live level. So several levels
    /// gained at once fill the bar only once. Without a level gain, the animation ends when OldExp
    /// reaches the live Exp: UpdateStarSoulData redraws the real values and the attribute effect
    /// replays.
    /// </summary>
    void UpdateStarSoulAttr()
    {
        if (!IsShowExpEffect)
        {
            return;
        }

        if (StarSoulTable == null)
        {
            return;
        }

        bool bLevelUp = OldLevel < StarSoulData.Level;
        // At 60 frames a second with Speed 800, each frame adds 13 (800 × 0.0167, truncated).
        OldExp += (int)(Speed * Time.deltaTime);
        // Taken before any level-up step, so on the frame of a level-up the bar is drawn at 0 over
        // the old maximum.
        int MaxExp = StarSoulTable.Exp;
        if(bLevelUp&&OldExp >= MaxExp)
        {
            ShowLevelUpPanel();
            OldExp = 0;
            OldLevel = StarSoulData.Level;
            UIManager.SetLabel(Level, "LV." + OldLevel);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22022, 1f);

            // OldLevel now equals the live level, so this clears bLevelUp and lets the end check
            // below stop the animation in this same frame.
            if (OldLevel >= StarSoulData.Level)
            {
                bLevelUp = false;
            }
            StarSoulTable = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(OldLevel);
            if (StarSoulTable != null)
            {
                Speed = StarSoulTable.Exp * 2;
            }
            // Turning the effect off and then on restarts it, even when it is still active from an
            // earlier level-up.
            ExpLevelUpEffect.SetActive(false);
            ExpLevelUpEffect.SetActive(true);
        }

        // There is no row for the new level; UpdateStarSoulData shows the live values and this
        // frame draws nothing more.
        if(StarSoulTable == null)
        {
            UpdateStarSoulData();
            return;
        }

        float valueF = (float)OldExp / (float)MaxExp;
        valueF = Mathf.Clamp01(valueF);
        ExpBar.Set(valueF);
        UIManager.SetLabel(ExpLabel, OldExp + "/" + StarSoulTable.Exp);
        // Moves the effect along the sprite from minWidth to full width; with minWidth 20, width
        // 300 and a value of 0.5, it sits at 160.
        ExpEffect.transform.localPosition = new Vector3(StarSoulCurExp.minWidth + (StarSoulCurExp.width - StarSoulCurExp.minWidth) * valueF,0f,0f);
        ExpEffect.SetActive(valueF > float.Epsilon);

        // Also reached on the level-up frame when the live Exp is 0, because OldExp was just set
        // to 0.
        if (!bLevelUp && OldExp >= StarSoulData.Exp)
        {
            UpdateStarSoulData();
            AttrEffect.SetActive(false);
            AttrEffect.SetActive(true);
        }
    }

    /// <summary>
    /// Handler for the level-up event. It starts the bar animation from the snapshot taken by
    /// UpdateStarSoulData, sets Speed from that level's row (or to 100 when there is none) and
    /// records the starting level for the panel. It then hides any open panel and replays the
    /// add-experience effect.
    /// </summary>
    void ShowLevelUpEffect()
    {
        IsShowExpEffect = true;
        StarSoulTable = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(OldLevel);
        if (StarSoulTable == null)
        {
            Speed = 100f;
        }
        else
        {
            Speed = StarSoulTable.Exp * 2;
        }
        // Kept apart from OldLevel, which the animation overwrites before ShowLevelUpPanel reads
        // this value.
        LastLevel = OldLevel;
        m_LeveUpPanel.SetActive(false);
        AddExpEffect.SetActive(false);
        AddExpEffect.SetActive(true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22023, 1f);
    }

    /// <summary>
    /// Level before the last level-up event; -1 means no panel is due.
    /// </summary>
    int LastLevel = -1;
    /// <summary>
    /// Shows the panel only for a real gain from a known level, then resets LastLevel so one event
    /// opens it at most once.
    /// </summary>
    void ShowLevelUpPanel()
    {
        if (LastLevel > 0 && LastLevel < StarSoulData.Level)
        {
            m_LeveUpPanel.SetActive(true);
            InitLevelUpPanel(LastLevel);
            CloseTween.PlayForward();
            CloseTween.ResetToBeginning();
            CloseTween.GetComponent<UIWidget>().alpha = 1;
            AlphaTween.PlayForward();
            AlphaTween.ResetToBeginning();

        }
        LastLevel = -1;
    }

    void CleanUpLevelInfo()
    {
        LastLevel = -1;
        LevelUpEffect.SetActive(false);
        AddExpEffect.SetActive(false);
        ExpLevelUpEffect.SetActive(false);
        AttrEffect.SetActive(false);
    }

    /// <summary>
    /// Fills the panel with the old level, the live level, the old row's AttackValue and the live
    /// row's AttackValue; if either row is missing, the labels keep their earlier text.
    /// </summary>
    void InitLevelUpPanel(int nLevel)
    {
        Tab_StarSoulLevel tableLast = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(nLevel);
        Tab_StarSoulLevel tableNow = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(StarSoulData.Level);
        if (tableLast == null || tableNow == null)
        {
            return;
        }
        m_OldLevel.text = nLevel.ToString();
        m_CueLevel.text = StarSoulData.Level.ToString();

        m_OldAtk.text = tableLast.AttackValue.ToString();
        m_DeltaAtk.text = tableNow.AttackValue.ToString();
    }

    /// <summary>
    /// Draws the bar straight from the live data. For example, Exp 250 of a 1000 maximum gives
    /// 0.25; experience above the maximum is clamped to a full bar, while the label still shows the
    /// raw numbers.
    /// </summary>
    void UpdateCurExp()
    {
        Tab_StarSoulLevel table = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(StarSoulData.Level);
        if (table == null)
        {
            return;
        }
        int MaxExp = table.Exp;
        long Exp = StarSoulData.Exp;
        
        float valueF = (float)Exp / (float)MaxExp;
        valueF =Mathf.Clamp01(valueF);
        ExpBar.Set(valueF);
        UIManager.SetLabel(ExpLabel, Exp + "/" + MaxExp);
        ExpEffect.transform.localPosition = new Vector3(StarSoulCurExp.minWidth + (StarSoulCurExp.width - StarSoulCurExp.minWidth) * valueF,0f,0f);
        ExpEffect.SetActive(valueF > float.Epsilon);

        table = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(StarSoulData.Level);
        if(table == null )
        {
            ExpBar.Set(1f);
            ExpEffect.transform.localPosition = new Vector3(StarSoulCurExp.width,0f,0f);
            ExpEffect.SetActive(true);
            ExpLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The three attribute labels and the combat value come from the role's attribute data, not the
    /// level table, so they are set even when the level has no row. The combat value is
    /// StarSoulAttack times the power ratio of the pet-soul property, cut to int: 1200 × 0.5 gives
    /// 600.
    /// </summary>
    void UpdateAttr()
    {
        RoleAttrData store = GameManager.gameManager.PlayerDataPool.AttrData;
        UIManager.SetLabel(AttackLabel, UIManager.GetAttrValueTxt(store.StarSoulAttack,Shark.EPropertyType.EPTPetSoulValue));
        UIManager.SetLabel(HitLabel, UIManager.GetAttrValueTxt(store.Hit,Shark.EPropertyType.EPTHit));
        UIManager.SetLabel(AttackSpeedLabel, UIManager.GetAttrValueTxt((long)store.AttackSpeed,Shark.EPropertyType.EPTAttackSpeed));
        UITool.SetCombat((int)(store.StarSoulAttack*DataInstance<Tab_AttrPowerBase>.Instance.GetDataById((int)Shark.EPropertyType.EPTPetSoulValue).Ratio),CombatValue);
        Tab_StarSoulLevel table = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(StarSoulData.Level);
        if(table == null)
        {
            return;
        }
        // Shows the attack gain to the next level, next row minus current row; with no next row,
        // the label is hidden.
        Tab_StarSoulLevel nextTable = DataInstance<Tab_StarSoulLevel>.Instance.GetDataById(StarSoulData.Level + 1);
        if(nextTable != null)
        {
            NextAttackLabel.gameObject.SetActive(true);
            UIManager.SetLabel(NextAttackLabel, UIManager.GetAttrValueStringIncOrDel(nextTable.AttackValue - table.AttackValue, Shark.EPropertyType.EPTPetSoulValue));
        }
        else
        {
            NextAttackLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Falls back to the first key of the unit table when the saved selection has no row; with an
    /// empty table, First throws InvalidOperationException.
    /// </summary>
    int GetShowFakeObjId()
    {
        int selectId = StarSoulData.SelectId;

        if(DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(selectId) == null)
        {
            selectId = DataInstance<Tab_StarSoulUnitBase>.Instance.GetData().First().Key;
        }
        return selectId;
    }

    /// <summary>
    /// Records the id even when it has no row, so later left or right steps start from it. It
    /// reuses the current fake object when that object already has the row's FakeObjId, only
    /// reshowing it and setting the effect for the unit's fly level. Otherwise it builds a new one
    /// under the scene's fake-object transform.
    /// </summary>
    void UpdateFakeObj(int nId)
    {
        ShowModelId = nId;
        Tab_StarSoulUnitBase table = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nId);
        if(table == null)
        {
            return;
        }

        UIManager.SetSprite(Name, table.NameIcon);

        if (FakeObj.FakeObjectById != null && FakeObj.FakeObjectById.Id == table.FakeObjId)
        {
            FakeObj.ShowFakeObj();
            FakeObj.SetStarSoulEffect(ShowModelId, StarSoulData.GetStarSoulFlyLevel(ShowModelId));
        }
        else
        {
            FakeObj.InitStarSoulFakeObj(table.FakeObjId, GameManager.gameManager.ActiveScene.FakeObjTrans, ShowModelId, StarSoulData.GetStarSoulFlyLevel(ShowModelId));
        }
    }

    /// <summary>
    /// Mirrors CanShowRedPoint(2) of the pet-soul-stone data; besides each refresh, it runs on
    /// guide-data and remind-message events.
    /// </summary>
    void UpdateRedPoint()
    {
        PetSoulRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.PetSoulStoneData.CanShowRedPoint(2));
    }

    /// <summary>
    /// Builds one grid cell per skill row marked IsShowOnUI, in table order. Existing children are
    /// reused by index, and new ones are made from the prefab only past the current child count.
    /// Children beyond the shown skills are left as they are. Each cell's name is set to the skill
    /// key so OnSkillBtnClick can parse it back.
    /// </summary>
    void UpdateSkill()
    {
        int nIndex = 0;
        foreach(var item in DataInstance<Tab_StarSoulSkill>.Instance.GetData())
        {
            if(item.Value.IsShowOnUI == false)
            {
                continue;
            }
            GameObject go = null;
            if(nIndex < SkillList.transform.childCount)
            {
                go = SkillList.transform.GetChild(nIndex).gameObject;
            }
            else
            {
                go = GameObject.Instantiate(SkillUnitPrefab,SkillList.transform) as GameObject;
            }
            nIndex++;
            go.name = item.Key.ToString();
            UIEventListener.Get(go).onClick = OnSkillBtnClick;

            Transform tmp = go.transform.Find("Icon");
            if(tmp != null)
            {
                Tab_PassiveSkillBase skillTable = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(item.Value.PassiveSkillId);
                if(skillTable != null)
                {
                    UIManager.SetSprite(tmp.GetComponent<UISprite>(), skillTable.Icon);
                }
            }
            tmp = go.transform.Find("Lock");
            if(tmp != null)
            {
                // The lock overlay shows while no owned star soul has reached this skill's unlock
                // level.
                tmp.gameObject.SetActive(!IsSkillActive(item.Key));
            }
        }
    }

    /// <summary>
    /// A skill counts as active when any star soul in the player's list has it in its unit's
    /// SkillList and that star soul's level is at least the skill's UnLockLevel. For example,
    /// UnLockLevel 5 needs a unit at level 5 or higher. Negative ids are never active.
    /// </summary>
    bool IsSkillActive(int nId)
    {
        if(nId < 0)
        {
            return false;
        }
        for (int i = 0; i < StarSoulData.StarSoulList.Count; ++i)
        {
            var data = StarSoulData.StarSoulList[i];
            Tab_StarSoulUnitBase table = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(data.Id);
            if(table != null)
            {
                for(int j = 0; j < table.SkillList.Count; ++j)
                {
                    if(table.SkillList[j] == nId)
                    {
                        Tab_StarSoulSkill skillTable = DataInstance<Tab_StarSoulSkill>.Instance.GetDataById(table.SkillList[j]);
                        if(skillTable != null && skillTable.UnLockLevel <= data.Level)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    public void OnCloseLevelUpPanelBtnClick()
    {
        m_LeveUpPanel.SetActive(false);
    }

    public void ShowTunSHiUI()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        UIManager.ShowUI(237);
    }

    /// <summary>
    /// Title and body text come from the client string dictionary and are shown left-aligned.
    /// </summary>
    public void OnShowTipsBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        string title = StrDictionary.GetClientDictionaryString("#{11812}");
        string desc = StrDictionary.GetClientDictionaryString("#{11811}");

        HelpTipsUI.OpenWaitBox(title, desc, NGUIText.Alignment.Left);
    }

    public void OnPetSoulStoneBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        m_Logic.ShowPanel(2, -1);
    }

    /// <summary>
    /// Reads the skill id back from the cell name; a name that is not an int gives no tip and no
    /// sound.
    /// </summary>
    public void OnSkillBtnClick(GameObject go)
    {
        int nId = -1 ;
        if( !int.TryParse(go.name,out nId))
        {
            return;
        }
        
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        bool bIsLeft = true;
        // Converts the cell position into the first UI root's local space. On the right half, the
        // tip opens leftward and moves 32 units in; on the left half, it moves 32 right. In both
        // cases it moves up 32. A cell at x = 150 gives x = 118 and bIsLeft false.
        Vector3 tipsPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        if (tipsPos.x > 0)
        {          
            tipsPos.x -= 32;
            bIsLeft = false;
        }
        else
        {
            tipsPos.x += 32;
        }
        tipsPos.y += 32;
        PopTip.Instance.ToPopStarSoulSkillTips(nId, bIsLeft, tipsPos, go);
    }

    /// <summary>
    /// Walks the unit table in its enumeration order and keeps the last key with an UnLockType
    /// other than 2 seen before ShowModelId. It returns -1 when no such key comes before it; if
    /// ShowModelId is never met, the last such key in the table is returned.
    /// </summary>
    int GetLeftModelId()
    {
        int nLeftId = -1;
        foreach(var item in DataInstance<Tab_StarSoulUnitBase>.Instance.GetData())
        {
            if(item.Key == ShowModelId)
            {
                break;
            }
            if(item.Value.UnLockType != 2)
            {
                nLeftId = item.Key;
            }
        }
        return nLeftId;
    }
    /// <summary>
    /// Does nothing when there is no earlier model, so the first model stays in place.
    /// </summary>
    public void OnLeftBtnClick()
    {
        int nLeft = GetLeftModelId();
        if(nLeft < 0)
        {
            return;
        }
        UpdateFakeObj(nLeft);
    }
  
    /// <summary>
    /// Requires the shown model to be unlocked, judged by a non-negative GetStarSoulLevel, and then
    /// returns the next key with an UnLockType other than 2 after ShowModelId. ShowModelId is only
    /// matched among those keys, so a shown model of type 2, or the last such key, yields -1.
    /// </summary>
    int GetRightModelId()
    {
        int nRightId = -1;
        if(StarSoulData.GetStarSoulLevel(ShowModelId) < 0)
        {
            //没解锁
            return nRightId;
        }
        bool bFind = false;
        foreach (var item in DataInstance<Tab_StarSoulUnitBase>.Instance.GetData())
        {
            if (item.Value.UnLockType != 2)
            {
                if(bFind)
                {
                    nRightId = item.Key;
                    break;
                }
                if(item.Key == ShowModelId)
                {
                    bFind = true;
                }
            }
        }
        return nRightId;
    }
    /// <summary>
    /// Does nothing when GetRightModelId finds no next model, leaving the current one shown.
    /// </summary>
    public void OnRightBtnClick()
    {
        int nRight = GetRightModelId();
        if (nRight < 0)
        {
            return;
        }
        UpdateFakeObj(nRight);
    }

    /// <summary>
    /// Handler for the recover-shader event registered in OnEnable; it hides the model texture.
    /// </summary>
    private void ChangeShader()
    {
        FakeTexture.gameObject.SetActive(false);
    }
}
