/*
 * Shows one artifact row from Tab_ArtifactBase in one of three views: a description view, a
 * level-up view that only class 1 gets, and a ladder view that class 3 always gets. Awake fills
 * every widget field by hierarchy path, wires the buttons, spawns the effect instances once and
 * subscribes to the artifact level-up event, which Dispose removes again. Init stores CurId and,
 * on a fresh open, picks PanelState; InitPanel then closes all views and calls ShowDescPanel,
 * ShowLevelUpPanle or ShowLadderPanel for that state. The arrow buttons move to another entry of
 * the same class and call Init with isOpen true, so the current view is kept. CurId, PanelState,
 * IsClock, ClickTime and FakeObj are the state these paths share.
 */
using System.Collections.Generic;

internal class ArtifactUnitUILogic : ComponentBase
{
    private UnityEngine.GameObject DescPanel;
    /// <summary>
    /// Five title objects indexed by artifact Class minus one; SetTitleTrue keeps only one of them
    /// visible.
    /// </summary>
    private UnityEngine.GameObject[] TitleList;
    private UISprite ArtifactName;
    private UILabel ArtifactTitle;
    private UILabel ArtifactSubTitle;
    private UILabel ArtifactDesc;
    private UILabel SkillName;
    private UISprite SkillIcon;
    private UISprite ArtifactActived;
    private UITexture FakeObjTexture;
    private UnityEngine.GameObject SkillDescPanel;
    private UILabel SkillDesc;
    private UILabel ArtifactGetPath;
    private UILabel ArtifactGetState;
    private UnityEngine.GameObject SkillDescBaGuaLuPanel;
    private UILabel BGLSkillDesc;
    private UILabel BGLDesc;
    private UILabel BGLArtifactGetPath;
    private UILabel BGLArtifactGetState;
    private UILabel BGLLevel;
    private UILabel BGLCurAttrValue;
    private UILabel BGLNextAttrValue;
    private UIProgressBar BGLExp;
    private UISprite BGLCurExp;
    private UILabel BGLExpLabel;
    private UnityEngine.GameObject BGLAddVipBtn;
    private UILabel BGLUnActiveLabel;
    private UILabel BGLUnActiveDesc;
    private UnityEngine.GameObject BGLExpEffectPrefab;
    private UnityEngine.Transform BGLExpEffectRoot;
    private UnityEngine.GameObject LevelUpPanel;
    private UIGrid CombatValue;
    private UnityEngine.GameObject m_CombatEffectRoot;
    private UILabel LevelLabel;
    private UILabel NextLevel;
    /// <summary>
    /// Three attribute rows in the level-up view, filled from AttrIdList/AttrValueList of the
    /// current level row.
    /// </summary>
    private UnityEngine.Transform[] AttrList;
    private UIItemCtrl ItemCtrl;
    private UnityEngine.GameObject ButtonGo;
    private UnityEngine.GameObject MaxLevel;
    private UnityEngine.Transform FirstSkill;
    /// <summary>
    /// Four extra skill slots, paired index by index with LevelAddPassiveSkillList and
    /// LevelConditionList of the artifact row.
    /// </summary>
    private UnityEngine.Transform[] SkillList;
    private UnityEngine.GameObject LevelUpRedPonit;
    private UnityEngine.GameObject TabRedPonit;
    private UILabel UnLockSkillDesc;
    private UnityEngine.GameObject LevelUpBtn;
    private UnityEngine.GameObject GrowUpBtn;
    private UnityEngine.GameObject LevelUpTitle;
    private UnityEngine.GameObject UnLockTitle;
    private UnityEngine.GameObject GrowUpTitle;
    private UnityEngine.GameObject LevelUpItemTitle;
    private UnityEngine.GameObject GrowUpItemTitle;
    private UnityEngine.GameObject CombatEffectPrefab;
    private UnityEngine.Transform CombatEffectParent;
    private UnityEngine.GameObject AttrEffectPrefab;
    /// <summary>
    /// Four parents: the level row first, then the three attribute rows; AttrEffect uses the same
    /// order.
    /// </summary>
    private UnityEngine.Transform[] AttrEffectParent;
    private UnityEngine.GameObject DelItemEffectPrefab;
    private UnityEngine.Transform DelItemEffectParent;
    private UnityEngine.GameObject SkillUnLockEffectPrefab;
    private UnityEngine.GameObject LevelUpEffectPrefab;
    private UnityEngine.Transform LevelUpEffectParent;
    private UnityEngine.Transform DescTab;
    private UnityEngine.GameObject LevelUpTab;
    private UIGrid TabList;
    private UnityEngine.GameObject LeftBtn;
    private UnityEngine.GameObject RightBtn;
    private UnityEngine.GameObject GotoCopySceneBtn;
    private TweenAlpha AlphaTween;
    private UnityEngine.GameObject GoToBtnEffectPrefab;
    private UnityEngine.GameObject LadderPanel;
    private UnityEngine.GameObject BeginPanel;
    private UnityEngine.GameObject EndPanel;
    private UnityEngine.GameObject AttrPanel;
    private UILabel LadderArtifactTitle;
    private UILabel LadderArtifactDesc;
    private UISprite LadderIcon;
    private UILabel LadderScore;
    private UILabel LadderLevel;
    private UILabel LadderDesc;
    private UILabel[] LadderAttr;
    private UnityEngine.GameObject LadderSpecialAttrTitle;
    private UILabel[] LadderSpecialAttr;
    private UILabel LadderBeginDesc;
    private UILabel LadderEndDesc;
    private UILabel LadderBeginTitle;
    private UILabel LadderEndTitle;
    /// <summary>
    /// Created on the first InitFakeObj call and ticked in Update; it supplies the model shown in
    /// FakeObjTexture.
    /// </summary>
    private Games.FakeObject.FakeObject FakeObj;
    private UnityEngine.GameObject GoToBtnEffect;
    /// <summary>
    /// 0 selects the description view, 1 the level-up view and 2 the ladder view; Awake sets -1,
    /// which InitPanel treats like 0.
    /// </summary>
    private int PanelState;
    /// <summary>
    /// Index 0 plays on the level row, indexes 1 to 3 on the three attribute rows.
    /// </summary>
    private UnityEngine.GameObject[] AttrEffect;
    private UnityEngine.GameObject DelItemEffect;
    private UnityEngine.GameObject SkillUnLockEffect;
    private UnityEngine.GameObject LevelUpEffect;
    private UnityEngine.GameObject BGLExpEffect;
    /// <summary>
    /// Set true while a tween starts and in InitAttr/Dispose, set false once Init finishes or
    /// ClosePanel runs.
    /// </summary>
    public bool IsClock = true;
    /// <summary>
    /// Id of the artifact row on display; -1 until Init is first called.
    /// </summary>
    private int CurId = -1;
    /// <summary>
    /// Game time before which the copy-scene button does nothing; OnGotoCopySceneBtnClick moves it
    /// five seconds ahead after each sent request.
    /// </summary>
    private float ClickTime = -1f;
    public int CurShowId
    {
        get
        {
            return CurId;
        }
    }
    /// <summary>
    /// Shortcut to the artifact data held in the shared player data pool, read on every access.
    /// </summary>
    private ArtifactData ArtifactData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ArtifactData;
        }
    }
    /// <summary>
    /// InitAttr must run first because every later step reads fields it fills, such as the prefabs
    /// and effect parents.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitButton();
        AttrEffect = new UnityEngine.GameObject[4];
        // The UI texture shows the render target of the camera on the scene's fake-object root, so
        // the model loaded by InitFakeObj appears inside the panel.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<UnityEngine.Camera>().targetTexture;
        GoToBtnEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(GoToBtnEffectPrefab, GotoCopySceneBtn.transform);
        GoToBtnEffect.SetActive(false);
        PanelState = -1;
        // This combat effect instance is not kept in a field, so nothing here hides or replays it
        // later.
        UnityEngine.Object.Instantiate<UnityEngine.GameObject>(CombatEffectPrefab, CombatEffectParent);
        for (int i = 0; i < AttrEffect.Length; i++)
        {
            AttrEffect[i] = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(AttrEffectPrefab, AttrEffectParent[i]);
            AttrEffect[i].SetActive(false);
        }
        DelItemEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(DelItemEffectPrefab, DelItemEffectParent);
        DelItemEffect.SetActive(false);
        LevelUpEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(LevelUpEffectPrefab, LevelUpEffectParent);
        LevelUpEffect.SetActive(false);
        // Starts under the first skill slot; OnLevelUp moves it to whichever slot unlocks.
        SkillUnLockEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(SkillUnLockEffectPrefab, SkillList[0]);
        SkillUnLockEffect.SetActive(false);
        // Left active here; ShowBaGuaLuSkillDescPanel moves it along the exp bar and switches it
        // on or off.
        BGLExpEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(BGLExpEffectPrefab, BGLExpEffectRoot);
        UIManager.SetLabel(UnLockSkillDesc, StrDictionary.GetClientDictionaryString("#{11912}"));
        // Passing the root's own name lets the name check in HandleOnEnable pass, so the level-up
        // event is registered as soon as the panel is built.
        HandleOnEnable(rootObj.name);
    }
    private void InitAttr()
    {
        // Prefab slots in m_lstGameObj are used by index: 0 exp-bar effect, 1 combat effect, 2
        // attribute effect, 3 item effect, 4 skill-unlock effect, 5 level-up effect, 6 go-to
        // button effect, 7 item quality effect.
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        // Every path must exist under the root; Find returns null for a missing child and the
        // following .gameObject or GetComponent call then throws, stopping Awake.
        DescPanel = rootTransform.Find("Bg/DescPanel").gameObject;
        TitleList = new UnityEngine.GameObject[5];
        TitleList[0] = rootTransform.Find("Bg/Title/1").gameObject;
        TitleList[1] = rootTransform.Find("Bg/Title/2").gameObject;
        TitleList[2] = rootTransform.Find("Bg/Title/3").gameObject;
        TitleList[3] = rootTransform.Find("Bg/Title/4").gameObject;
        TitleList[4] = rootTransform.Find("Bg/Title/5").gameObject;
        ArtifactName = rootTransform.Find("Bg/Texture/Name").GetComponent<UISprite>();
        ArtifactTitle = rootTransform.Find("Bg/DescPanel/DescPanel/ArtifactDesc/Title").GetComponent<UILabel>();
        ArtifactSubTitle = rootTransform.Find("Bg/DescPanel/DescPanel/ArtifactDesc/SubTitle").GetComponent<UILabel>();
        ArtifactDesc = rootTransform.Find("Bg/DescPanel/DescPanel/ArtifactDesc/Desc").GetComponent<UILabel>();
        SkillName = rootTransform.Find("Bg/DescPanel/DescPanel/SkillIcon/SkillName").GetComponent<UILabel>();
        SkillIcon = rootTransform.Find("Bg/DescPanel/DescPanel/SkillIcon/Icon").GetComponent<UISprite>();
        ArtifactActived = rootTransform.Find("Bg/DescPanel/DescPanel/Actived").GetComponent<UISprite>();
        FakeObjTexture = rootTransform.Find("Bg/Texture").GetComponent<UITexture>();
        SkillDescPanel = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDesc").gameObject;
        SkillDesc = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDesc/SkillDescLabel").GetComponent<UILabel>();
        ArtifactGetPath = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDesc/GetPathLabel").GetComponent<UILabel>();
        ArtifactGetState = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDesc/GetState").GetComponent<UILabel>();
        SkillDescBaGuaLuPanel = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu").gameObject;
        BGLSkillDesc = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/SkillDescLabel").GetComponent<UILabel>();
        BGLDesc = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/Desc").GetComponent<UILabel>();
        BGLArtifactGetPath = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/GetPathLabel").GetComponent<UILabel>();
        BGLArtifactGetState = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/GetState").GetComponent<UILabel>();
        BGLLevel = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/Level").GetComponent<UILabel>();
        BGLCurAttrValue = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/Attr/Cur").GetComponent<UILabel>();
        BGLNextAttrValue = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/Attr/Next").GetComponent<UILabel>();
        BGLExp = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/ExpBg").GetComponent<UIProgressBar>();
        BGLCurExp = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/ExpBg/Exp").GetComponent<UISprite>();
        BGLExpLabel = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/ExpBg/ExpLabel").GetComponent<UILabel>();
        BGLAddVipBtn = rootTransform.Find("Bg/DescPanel/BtnPanel/GoToVipBtn").gameObject;
        BGLUnActiveLabel = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/ExpBg/UnActiveLabel").GetComponent<UILabel>();
        BGLUnActiveDesc = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/UnActiveDesc").GetComponent<UILabel>();
        BGLExpEffectPrefab = attributeList.m_lstGameObj[0];
        BGLExpEffectRoot = rootTransform.Find("Bg/DescPanel/DescPanel/SkillDescBaGuaLu/AttrPanel/ExpBg/Exp/EffectRoot");
        LevelUpPanel = rootTransform.Find("Bg/LevelUpPanel").gameObject;
        CombatValue = rootTransform.Find("Bg/LevelUpPanel/Combat/CombatList").GetComponent<UIGrid>();
        m_CombatEffectRoot = rootTransform.Find("Bg/LevelUpPanel/Combat/EffectRoot").gameObject;
        LevelLabel = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Level/LevelValue").GetComponent<UILabel>();
        NextLevel = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Level/NextLevel").GetComponent<UILabel>();
        AttrList = new UnityEngine.Transform[3];
        AttrList[0] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr1");
        AttrList[1] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr2");
        AttrList[2] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr3");
        // CheckAndAddComp yields a UIItemCtrl on the cost-item object; ShowLevelUpPanle later
        // loads the cost item into it.
        ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Bg/LevelUpPanel/Button/Item").gameObject);
        ItemCtrl.SetParam(false, false, true, true);
        ItemCtrl.SetQualityEffect(attributeList.m_lstGameObj[7]);
        ButtonGo = rootTransform.Find("Bg/LevelUpPanel/Button").gameObject;
        MaxLevel = rootTransform.Find("Bg/LevelUpPanel/MaxLevel").gameObject;
        FirstSkill = rootTransform.Find("Bg/LevelUpPanel/SkillList/FirstSkill");
        SkillList = new UnityEngine.Transform[4];
        SkillList[0] = rootTransform.Find("Bg/LevelUpPanel/SkillList/Skill_01");
        SkillList[1] = rootTransform.Find("Bg/LevelUpPanel/SkillList/Skill_02");
        SkillList[2] = rootTransform.Find("Bg/LevelUpPanel/SkillList/Skill_03");
        SkillList[3] = rootTransform.Find("Bg/LevelUpPanel/SkillList/Skill_04");
        LevelUpRedPonit = rootTransform.Find("Bg/LevelUpPanel/Button/RedPoint").gameObject;
        TabRedPonit = rootTransform.Find("Bg/RightBtn/LevelUpTabBtn/RedPoint").gameObject;
        UnLockSkillDesc = rootTransform.Find("Bg/LevelUpPanel/Button/UnLockSkillDesc").GetComponent<UILabel>();
        LevelUpBtn = rootTransform.Find("Bg/LevelUpPanel/Button/LevelUpBtn").gameObject;
        GrowUpBtn = rootTransform.Find("Bg/LevelUpPanel/Button/GrowUpBtn").gameObject;
        LevelUpTitle = rootTransform.Find("Bg/LevelUpPanel/LevelUpTitle").gameObject;
        UnLockTitle = rootTransform.Find("Bg/LevelUpPanel/UnLockTitle").gameObject;
        GrowUpTitle = rootTransform.Find("Bg/LevelUpPanel/GrowUpTitle").gameObject;
        LevelUpItemTitle = rootTransform.Find("Bg/LevelUpPanel/Button/ItemTitle").gameObject;
        GrowUpItemTitle = rootTransform.Find("Bg/LevelUpPanel/Button/GrowUpItemTitle").gameObject;
        CombatEffectPrefab = attributeList.m_lstGameObj[1];
        CombatEffectParent = rootTransform.Find("Bg/LevelUpPanel/Combat");
        AttrEffectPrefab = attributeList.m_lstGameObj[2];
        AttrEffectParent = new UnityEngine.Transform[4];
        AttrEffectParent[0] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Level");
        AttrEffectParent[1] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr1");
        AttrEffectParent[2] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr2");
        AttrEffectParent[3] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr3");
        DelItemEffectPrefab = attributeList.m_lstGameObj[3];
        DelItemEffectParent = rootTransform.Find("Bg/LevelUpPanel/Button/Item");
        SkillUnLockEffectPrefab = attributeList.m_lstGameObj[4];
        LevelUpEffectPrefab = attributeList.m_lstGameObj[5];
        LevelUpEffectParent = rootTransform.Find("Bg/Texture");
        DescTab = rootTransform.Find("Bg/RightBtn/DescTabBtn");
        LevelUpTab = rootTransform.Find("Bg/RightBtn/LevelUpTabBtn").gameObject;
        TabList = rootTransform.Find("Bg/RightBtn").GetComponent<UIGrid>();
        LeftBtn = rootTransform.Find("Bg/Left").gameObject;
        RightBtn = rootTransform.Find("Bg/Right").gameObject;
        GotoCopySceneBtn = rootTransform.Find("Bg/DescPanel/BtnPanel/GoToCopySceneBtn").gameObject;
        AlphaTween = rootTransform.Find("Bg").GetComponent<TweenAlpha>();
        GoToBtnEffectPrefab = attributeList.m_lstGameObj[6];
        // Set again in PlayerTween and Dispose; Init is what clears it.
        IsClock = true;
        LadderPanel = rootTransform.Find("Bg/LadderPanel").gameObject;
        BeginPanel = rootTransform.Find("Bg/LadderPanel/DescPanel/BeginPanel").gameObject;
        EndPanel = rootTransform.Find("Bg/LadderPanel/DescPanel/EndPanel").gameObject;
        AttrPanel = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel").gameObject;
        LadderArtifactTitle = rootTransform.Find("Bg/LadderPanel/ArtifactDesc/Title").GetComponent<UILabel>();
        LadderArtifactDesc = rootTransform.Find("Bg/LadderPanel/ArtifactDesc/Desc").GetComponent<UILabel>();
        LadderIcon = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Ladder/LadderIcon").GetComponent<UISprite>();
        LadderScore = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Ladder/LadderScoreLabel/LadderScore").GetComponent<UILabel>();
        LadderLevel = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Ladder/LadderLabel").GetComponent<UILabel>();
        LadderDesc = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Ladder/LadderDesc").GetComponent<UILabel>();
        LadderAttr = new UILabel[3];
        LadderAttr[0] = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Attr/Attr1").GetComponent<UILabel>();
        LadderAttr[1] = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Attr/Attr2").GetComponent<UILabel>();
        LadderAttr[2] = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/Attr/Attr3").GetComponent<UILabel>();
        LadderSpecialAttrTitle = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/KingAttr/LadderAttr").gameObject;
        LadderSpecialAttr = new UILabel[2];
        LadderSpecialAttr[0] = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/KingAttr/Attr1").GetComponent<UILabel>();
        LadderSpecialAttr[1] = rootTransform.Find("Bg/LadderPanel/DescPanel/AttrPanel/KingAttr/Attr2").GetComponent<UILabel>();
        LadderBeginDesc = rootTransform.Find("Bg/LadderPanel/DescPanel/BeginPanel/BeginDesc").GetComponent<UILabel>();
        LadderEndDesc = rootTransform.Find("Bg/LadderPanel/DescPanel/EndPanel/EndDesc").GetComponent<UILabel>();
        LadderBeginTitle = rootTransform.Find("Bg/LadderPanel/DescPanel/BeginPanel/Title").GetComponent<UILabel>();
        LadderEndTitle = rootTransform.Find("Bg/LadderPanel/DescPanel/EndPanel/Title").GetComponent<UILabel>();
    }
    /// <summary>
    /// Buttons in m_lstUIButton are bound by index: 0 left arrow, 1 right arrow, 2 copy scene, 3
    /// description tab, 4 level-up tab, 5 and 12 both level up, 11 VIP.
    /// </summary>
    private void InitButton()
    {
        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();
        EventDelegate.Add(attributeList.m_lstUIButton[0].onClick, new EventDelegate.Callback(OnUnitLeftBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[1].onClick, new EventDelegate.Callback(OnUnitRightBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[2].onClick, new EventDelegate.Callback(OnGotoCopySceneBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[3].onClick, new EventDelegate.Callback(OnDescTabBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[4].onClick, new EventDelegate.Callback(OnLevelUpTabBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[5].onClick, new EventDelegate.Callback(OnLevelUpBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[11].onClick, new EventDelegate.Callback(OnGotoVIPBtnClick));
        EventDelegate.Add(attributeList.m_lstUIButton[12].onClick, new EventDelegate.Callback(OnLevelUpBtnClick));
        // Indexes 6 to 10 go through UIEventListener so the handler receives the clicked object,
        // whose name carries the passive skill id.
        for (int i = 6; i < 11; i++)
        {
            UIEventListener.Get(attributeList.m_lstUIButton[i].gameObject).onClick = OnSkillBtnClick;
        }
    }
    /// <summary>
    /// Unregisters the event first, while rootObj is still usable for the name check, then drops
    /// widget references and clears the click lists filled by EventDelegate.Add.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        DescPanel = null;
        // Only the array elements are nulled; the arrays themselves stay allocated.
        TitleList[0] = null;
        TitleList[1] = null;
        TitleList[2] = null;
        TitleList[3] = null;
        TitleList[4] = null;
        ArtifactName = null;
        ArtifactTitle = null;
        ArtifactSubTitle = null;
        ArtifactDesc = null;
        SkillName = null;
        SkillIcon = null;
        ArtifactActived = null;
        FakeObjTexture = null;
        SkillDescPanel = null;
        SkillDesc = null;
        ArtifactGetPath = null;
        ArtifactGetState = null;
        SkillDescBaGuaLuPanel = null;
        BGLSkillDesc = null;
        BGLDesc = null;
        BGLArtifactGetPath = null;
        BGLArtifactGetState = null;
        BGLLevel = null;
        BGLCurAttrValue = null;
        BGLNextAttrValue = null;
        BGLExp = null;
        BGLCurExp = null;
        BGLExpLabel = null;
        BGLAddVipBtn = null;
        BGLUnActiveLabel = null;
        BGLUnActiveDesc = null;
        BGLExpEffectPrefab = null;
        BGLExpEffectRoot = null;
        LevelUpPanel = null;
        CombatValue = null;
        m_CombatEffectRoot = null;
        LevelLabel = null;
        NextLevel = null;
        AttrList[0] = null;
        AttrList[1] = null;
        AttrList[2] = null;
        ItemCtrl = null;
        ButtonGo = null;
        MaxLevel = null;
        FirstSkill = null;
        SkillList[0] = null;
        SkillList[1] = null;
        SkillList[2] = null;
        SkillList[3] = null;
        LevelUpRedPonit = null;
        TabRedPonit = null;
        UnLockSkillDesc = null;
        LevelUpBtn = null;
        GrowUpBtn = null;
        LevelUpTitle = null;
        UnLockTitle = null;
        GrowUpTitle = null;
        LevelUpItemTitle = null;
        GrowUpItemTitle = null;
        CombatEffectPrefab = null;
        CombatEffectParent = null;
        AttrEffectPrefab = null;
        AttrEffectParent[0] = null;
        AttrEffectParent[1] = null;
        AttrEffectParent[2] = null;
        AttrEffectParent[3] = null;
        DelItemEffectPrefab = null;
        DelItemEffectParent = null;
        SkillUnLockEffectPrefab = null;
        LevelUpEffectPrefab = null;
        LevelUpEffectParent = null;
        DescTab = null;
        LevelUpTab = null;
        TabList = null;
        LeftBtn = null;
        RightBtn = null;
        GotoCopySceneBtn = null;
        AlphaTween = null;
        GoToBtnEffectPrefab = null;
        IsClock = true;
        LadderPanel = null;
        BeginPanel = null;
        EndPanel = null;
        AttrPanel = null;
        LadderArtifactTitle = null;
        LadderArtifactDesc = null;
        LadderIcon = null;
        LadderScore = null;
        LadderLevel = null;
        LadderDesc = null;
        LadderAttr[0] = null;
        LadderAttr[1] = null;
        LadderAttr[2] = null;
        LadderSpecialAttrTitle = null;
        LadderSpecialAttr[0] = null;
        LadderSpecialAttr[1] = null;
        LadderBeginDesc = null;
        LadderEndDesc = null;
        LadderBeginTitle = null;
        LadderEndTitle = null;
        // The same AttributeList indexes as InitButton; indexes 6 to 10 were bound through
        // UIEventListener and are not part of these lists.
        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();
        attributeList.m_lstUIButton[0].onClick.Clear();
        attributeList.m_lstUIButton[1].onClick.Clear();
        attributeList.m_lstUIButton[2].onClick.Clear();
        attributeList.m_lstUIButton[3].onClick.Clear();
        attributeList.m_lstUIButton[4].onClick.Clear();
        attributeList.m_lstUIButton[5].onClick.Clear();
        attributeList.m_lstUIButton[11].onClick.Clear();
        attributeList.m_lstUIButton[12].onClick.Clear();
    }
    public override void Update()
    {
        // FakeObj stays null until InitPanel first loads a model, so nothing is ticked before the
        // first Init.
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }
    public void HandleOnEnable(string str)
    {
        // Only the instance whose root name matches reacts, so several panels sharing this handler
        // do not register twice.
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Must stay paired with the UnRegisterEvent in HandleOnDisable, otherwise OnLevelUp keeps
        // firing for a disposed panel.
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_ARTIFACT_LEVELUP, OnLevelUp);
    }
    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_ARTIFACT_LEVELUP, OnLevelUp);
    }
    /// <summary>
    /// isOpen false means a fresh open: the show tween plays and the view defaults to description
    /// (0), or to level-up (1) when the player already owns a unit for nId. With isOpen true, as
    /// the arrow buttons pass it, PanelState keeps its value, so browsing stays on the same view;
    /// InitPanel may still override it by class.
    /// </summary>
    public void Init(int nId, bool isOpen)
    {
        CurId = nId;
        if (!isOpen)
        {
            PlayerTween(true);
            PanelState = 0;
            if (ArtifactData.GetArtifactUnitById(nId) != null)
            {
                PanelState = 1;
            }
        }
        InitPanel();
        IsClock = false;
    }
    public void OnTweenEnd()
    {
        // Shows the copy-scene button effect once the alpha tween has finished.
        GoToBtnEffect.SetActive(true);
    }
    public void OnUnitLeftBtnClick()
    {
        // The click sound plays before any check, so it is heard even when no previous entry
        // exists.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        // Walks the table in dictionary order and keeps the last same-class key below the current
        // id met before the current entry. Example: same-class keys met as 101, 102, 103 with
        // CurId 103 give prevId 102; with CurId 101 none is smaller, prevId stays -1 and nothing
        // happens.
        int prevId = -1;
        Dictionary<int, Shark.Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.Class == artifact.Class)
            {
                if (enumerator.Current.Key < artifact.Id)
                {
                    prevId = enumerator.Current.Key;
                }
                if (enumerator.Current.Key == artifact.Id)
                {
                    break;
                }
            }
        }
        enumerator.Dispose();
        if (prevId < 0)
        {
            return;
        }
        // isOpen true keeps the current PanelState while switching to the neighbour.
        Init(prevId, true);
    }
    public void OnUnitRightBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        // When a ladder-begin row exists, rows of its class whose Index lies past it are skipped,
        // so browsing right in that class stops at the ladder-begin row.
        Shark.Tab_ArtifactBase ladderBeginData = ixlavo.hotfix.Utils.GetLadderBeginData();
        int nextId = -1;
        bool passedCurrent = false;
        Dictionary<int, Shark.Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (ladderBeginData != null)
            {
                if (ladderBeginData.Class == enumerator.Current.Value.Class)
                {
                    if (enumerator.Current.Value.Index > ladderBeginData.Index)
                    {
                        continue;
                    }
                }
            }
            if (enumerator.Current.Value.Class == artifact.Class)
            {
                // The first entry of the same class found after the current one is the target. If
                // the current one is last, nextId stays -1 and nothing happens.
                if (enumerator.Current.Key == artifact.Id)
                {
                    passedCurrent = true;
                }
                else if (passedCurrent)
                {
                    nextId = enumerator.Current.Key;
                    break;
                }
            }
        }
        enumerator.Dispose();
        if (nextId < 0)
        {
            return;
        }
        Init(nextId, true);
    }
    public void OnGotoCopySceneBtnClick()
    {
        // The sound plays on every click, even while the five-second wait is running.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        // ClickTime is only moved forward after a request is actually sent, so clicks that fail a
        // check below are not throttled.
        if (UnityEngine.Time.time < ClickTime)
        {
            return;
        }
        if (!CanGotoCopyScene(CurId))
        {
            return;
        }
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        // Player level below the row's LevelLimit shows tip 24015 with the required level and
        // stops.
        if (artifact.LevelLimit > GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level)
        {
            MessageTipManager.ShowTips(24015, artifact.LevelLimit);
            return;
        }
        // AttributeLess opens its own warning window when the player's stats are too low and
        // returns true, which stops the request here.
        if (AttributeLess())
        {
            return;
        }
        // The server request carries only the artifact id; any entry happens on the server's
        // reply, which this class does not handle.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene cG_RequestArtifactCopyScene = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene();
        cG_RequestArtifactCopyScene.ArtifactId = CurId;
        Shark.NetworkSystem.Instance.SendMessage(cG_RequestArtifactCopyScene);
        ClickTime = UnityEngine.Time.time + 5f;
    }
    public void OnDescTabBtnClick()
    {
        // InitPanel may still change this, for example ladder rows always force state 2.
        PanelState = 0;
        InitPanel();
    }
    public void OnLevelUpTabBtnClick()
    {
        // For rows whose Class is not 1, InitPanel resets state 1 back to 0, so the level-up view
        // is only reached for class 1.
        PanelState = 1;
        InitPanel();
    }
    public void OnLevelUpBtnClick()
    {
        // Three outcomes: no owned unit shows tip 11911 with the name of the row's mission; an
        // owned unit that CanLevelUp rejects shows tip 11718; otherwise a level-up request is sent
        // with the unit id. The panel refreshes when ET_ARTIFACT_LEVELUP arrives for CurId.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById == null)
        {
            Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
            if (artifact != null)
            {
                Shark.Tab_MissionDictionary missionDict = Shark.DataInstance<Shark.Tab_MissionDictionary>.Instance.GetDataById(artifact.MissionID);
                if (missionDict != null)
                {
                    MessageTipManager.ShowTips(11911, missionDict.MissionName);
                }
            }
        }
        else if (!ArtifactData.CanLevelUp(artifactUnitById))
        {
            MessageTipManager.ShowTips(11718);
        }
        else
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ArtifactLevelUp_Ask cG_ArtifactLevelUp_Ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ArtifactLevelUp_Ask();
            cG_ArtifactLevelUp_Ask.Id = artifactUnitById.Id;
            Shark.NetworkSystem.Instance.SendMessage(cG_ArtifactLevelUp_Ask);
        }
    }
    public void OnSkillBtnClick(UnityEngine.GameObject go)
    {
        // The skill slots are renamed to their passive skill ids in ShowLevelUpPanle; a slot whose
        // name is not a number is ignored without sound.
        int nPassiveSkillId = -1;
        if (!int.TryParse(go.name, out nPassiveSkillId))
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        bool bIsLeft = true;
        // The slot position is converted into the first UIRoot's local space, so x is measured
        // from the root's centre.
        UnityEngine.Vector3 tipPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        // A slot on the right half (x above 0) gets its tip pulled 32 units left with bIsLeft
        // false; one on the left is pushed 32 units right. Example: x = 200 becomes 168 with
        // bIsLeft false, x = -150 becomes -118 with bIsLeft true.
        if (tipPos.x > 0f)
        {
            tipPos.x -= 32f;
            bIsLeft = false;
        }
        else
        {
            tipPos.x += 32f;
        }
        tipPos.y += 32f;
        PopTip.Instance.ToPopNormalPassiveSkillTips(nPassiveSkillId, bIsLeft, tipPos, go.transform.parent.gameObject);
    }
    public void OnGotoVIPBtnClick()
    {
        // Opens UI 309 and, in the callback given to ShowUI, fires ET_OPEN_UI_PANEL with value 6.
        UIManager.ShowUI(309, delegate
        {
            CEventManager.Instance.FireEvent(EEventType.ET_OPEN_UI_PANEL, 6);
        });
    }
    private void OnLevelUp(int nId)
    {
        // Level-up events for other artifacts are ignored, so only the shown entry is refreshed.
        if (nId != CurId)
        {
            return;
        }
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        // The panel is rebuilt before effects play so labels already show the new level;
        // LevelUpType 2 rows stop after the rebuild with no effects.
        InitPanel();
        if (artifact.LevelUpType == 2)
        {
            return;
        }
        // Each effect is switched off and on again so its animation restarts even if it was still
        // active from an earlier level-up.
        LevelUpEffect.SetActive(false);
        LevelUpEffect.SetActive(true);
        DelItemEffect.SetActive(false);
        DelItemEffect.SetActive(true);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById == null)
        {
            return;
        }
        // The slot whose unlock level equals the new level receives the unlock effect; if several
        // match, the last one wins. Example: LevelConditionList [5, 10, 15, 20] and a new level of
        // 10 select SkillList[1].
        UnityEngine.Transform unlockedSkill = null;
        for (int i = 0; i < artifact.LevelConditionList.Count; i++)
        {
            if (artifact.LevelConditionList[i] == artifactUnitById.Level)
            {
                unlockedSkill = SkillList[i];
            }
        }
        if (unlockedSkill != null)
        {
            SkillUnLockEffect.transform.parent = unlockedSkill;
            SkillUnLockEffect.transform.localPosition = UnityEngine.Vector3.zero;
            SkillUnLockEffect.transform.localScale = UnityEngine.Vector3.one;
            SkillUnLockEffect.SetActive(false);
            SkillUnLockEffect.SetActive(true);
        }
        AttrEffect[0].SetActive(false);
        AttrEffect[0].SetActive(true);
        // Level rows are keyed as artifact id times 1000 plus level. Example: CurId 3 at new level
        // 7 reads rows 3007 and 3006.
        Shark.Tab_ArtifactBaseLevelUp curLevelUp = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(CurId * 1000 + artifactUnitById.Level);
        Shark.Tab_ArtifactBaseLevelUp prevLevelUp = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(CurId * 1000 + artifactUnitById.Level - 1);
        if (prevLevelUp != null && curLevelUp != null)
        {
            // Only the first three attribute slots are compared, matching AttrEffect indexes 1 to
            // 3; a slot flashes only when its id is valid and its value rose from the previous
            // level.
            for (int j = 0; j < curLevelUp.AttrIdList.Count; j++)
            {
                if (j >= AttrEffect.Length - 1)
                {
                    break;
                }
                if (curLevelUp.AttrIdList[j] >= 0 && curLevelUp.AttrValueList[j] > prevLevelUp.AttrValueList[j])
                {
                    AttrEffect[j + 1].SetActive(false);
                    AttrEffect[j + 1].SetActive(true);
                }
            }
        }
    }
    private void InitPanel()
    {
        // With no table row the method returns early and the previously shown view stays as it
        // was.
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        UIManager.SetSprite(ArtifactName, artifact.NameSprite);
        InitFakeObj(artifact.FakeobjID);
        ResetLeftAndRightBtn();
        // Class 1 selects the first title; a class outside 1 to 5 hides all titles.
        SetTitleTrue(artifact.Class - 1);
        bool active = ArtifactData.CanShowRedPoint(CurId);
        TabRedPonit.SetActive(active);
        // The level-up tab is shown first and then hidden for every class other than 1; state 1 is
        // downgraded to 0 for those classes.
        LevelUpTab.SetActive(true);
        if (artifact.Class != 1)
        {
            LevelUpTab.SetActive(false);
            if (PanelState == 1)
            {
                PanelState = 0;
            }
        }
        // Class 3 always lands on the ladder view, whatever state was requested.
        if (artifact.Class == 3)
        {
            LevelUpTab.SetActive(false);
            PanelState = 2;
        }
        // The tab grid is repositioned after tab visibility changes so the remaining tabs close
        // the gap.
        TabList.Reposition();
        // All one-shot effects are switched off so none carries over from the previous entry or
        // view.
        for (int i = 0; i < AttrEffect.Length; i++)
        {
            AttrEffect[i].SetActive(false);
        }
        DelItemEffect.SetActive(false);
        LevelUpEffect.SetActive(false);
        SkillUnLockEffect.SetActive(false);
        // Closing all views first means exactly one view is shown per call; state 0 and the
        // initial -1 both reach the description view.
        CloseAllPanel();
        switch (PanelState)
        {
            case 1:
                ShowLevelUpPanle();
                break;
            case 2:
                ShowLadderPanel();
                break;
            default:
                ShowDescPanel();
                break;
        }
    }
    private void CloseAllPanel()
    {
        // Both tab buttons are set to their inactive look here; each Show method re-highlights its
        // own tab.
        DescPanel.SetActive(false);
        LevelUpPanel.SetActive(false);
        LadderPanel.SetActive(false);
        SetButtonActive(DescTab, false);
        SetButtonActive(LevelUpTab.transform, false);
    }
    private void SetButtonActive(UnityEngine.Transform trans, bool bActive)
    {
        // Each tab holds an InActiveBtn and an ActiveBtn child that are shown opposite to each
        // other; a missing child is skipped.
        UnityEngine.Transform btnTrans = trans.Find("InActiveBtn");
        if (btnTrans != null)
        {
            btnTrans.gameObject.SetActive(!bActive);
        }
        btnTrans = trans.Find("ActiveBtn");
        if (btnTrans != null)
        {
            btnTrans.gameObject.SetActive(bActive);
        }
    }
    private void ShowDescPanel()
    {
        // The tab is highlighted before the row lookup, so it stays highlighted even if the row is
        // missing.
        SetButtonActive(DescTab, true);
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        DescPanel.SetActive(true);
        UIManager.SetLabel(ArtifactTitle, artifact.Title);
        UIManager.SetLabel(ArtifactSubTitle, artifact.SubTitle);
        // The description text comes from the client dictionary under a key built from DescId; for
        // example DescId 123 gives the key "#{123}".
        UIManager.SetLabel(ArtifactDesc, StrDictionary.GetClientDictionaryString("#{" + artifact.DescId + "}"));
        // Hidden by default here; the BaGuaLu branch turns it back on when its conditions hold.
        BGLAddVipBtn.SetActive(false);
        // LevelUpType 2 rows use the BaGuaLu panel with level and exp; all other rows use the
        // plain skill panel.
        if (artifact.LevelUpType == 2)
        {
            ShowBaGuaLuSkillDescPanel();
        }
        else
        {
            ShowNormalSkillDescPanel();
        }
        SetGetState(CurId);
        // Runs after whichever skill panel was filled, so the copy-scene button's final visibility
        // is decided here by CanGotoCopyScene.
        GotoCopySceneBtn.SetActive(CanGotoCopyScene(CurId));
    }
    private void ShowNormalSkillDescPanel()
    {
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        // Exactly one of the two skill panels is visible; this one hides the BaGuaLu panel.
        SkillDescPanel.SetActive(true);
        SkillDescBaGuaLuPanel.SetActive(false);
        // Only the first entry of PassiveSkillList is shown; a row with an empty list would fail
        // at this index.
        Shark.Tab_PassiveSkillBase passiveSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(artifact.PassiveSkillList[0]);
        if (passiveSkill == null)
        {
            return;
        }
        UIManager.SetLabel(SkillName, passiveSkill.Name);
        UIManager.SetSprite(SkillIcon, passiveSkill.Icon);
        string passiveDesc = UITool.GetPassiveDesc(passiveSkill);
        UIManager.SetLabel(SkillDesc, passiveDesc);
        UIManager.SetLabel(ArtifactGetPath, artifact.Getpath);
    }
    private void ShowBaGuaLuSkillDescPanel()
    {
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        SkillDescPanel.SetActive(false);
        SkillDescBaGuaLuPanel.SetActive(true);
        Shark.Tab_PassiveSkillBase passiveSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(artifact.PassiveSkillList[0]);
        if (passiveSkill == null)
        {
            return;
        }
        UIManager.SetLabel(SkillName, passiveSkill.Name);
        UIManager.SetSprite(SkillIcon, passiveSkill.Icon);
        string passiveDesc = UITool.GetPassiveDesc(passiveSkill);
        UIManager.SetLabel(BGLSkillDesc, passiveDesc);
        UIManager.SetLabel(BGLArtifactGetPath, artifact.Getpath);
        // Without an owned unit the panel shows level 0 and zero exp.
        int artifactLevel = 0;
        long artifactExp = 0L;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById != null)
        {
            artifactLevel = artifactUnitById.Level;
            artifactExp = artifactUnitById.Exp;
        }
        // flag: the artifact is activated; flag2: the player's VIP level is below 4. Both together
        // switch on the inactive notes and the VIP button below.
        bool flag = ArtifactData.IsArtifactActivated(CurId);
        bool flag2 = GameManager.gameManager.PlayerDataPool.VipLvl < 4;
        UIManager.SetLabel(BGLLevel, artifactLevel.ToString());
        // BaGuaLu level rows are keyed as artifact id times 10000 plus level; the next level is
        // row Id plus 1. Example: CurId 12 at level 3 reads row 120003 and looks for 120004.
        Shark.Tab_ArtifactBaseLevelUpSpecial curLevel = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUpSpecial>.Instance.GetDataById(CurId * 10000 + artifactLevel);
        if (curLevel == null)
        {
            return;
        }
        Shark.Tab_ArtifactBaseLevelUpSpecial nextLevel = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUpSpecial>.Instance.GetDataById(curLevel.Id + 1);
        bool isMaxLevel = nextLevel == null;
        // Fill ratio is current exp over the exp this level needs. Example: 250 of 1000 gives
        // 0.25.
        float expRatio = artifactExp / (float)curLevel.Exp;
        BGLExp.Set(expRatio);
        // At the last level the bar is drawn full, while the effect position below still uses the
        // real ratio.
        if (isMaxLevel)
        {
            BGLExp.Set(1f);
        }
        // The effect sits at the fill edge: minWidth plus the stretchable width times the ratio.
        // Example: minWidth 10, width 210 and ratio 0.25 put it at x = 60; at ratio 0 it is
        // hidden.
        BGLExpEffect.transform.localPosition = new UnityEngine.Vector3(BGLCurExp.minWidth + (BGLCurExp.width - BGLCurExp.minWidth) * expRatio, 0f, 0f);
        BGLExpEffect.SetActive(expRatio > float.Epsilon);
        UIManager.SetLabel(BGLExpLabel, ixlavo.hotfix.Utils.GetHpString(artifactExp) + "/" + ixlavo.hotfix.Utils.GetHpString(curLevel.Exp));
        // The exp numbers are only shown below the last level and when VIP level is 4 or more.
        BGLExpLabel.gameObject.SetActive(!isMaxLevel && !flag2);
        UIManager.SetLabel(BGLCurAttrValue, curLevel.AttrValueList[0].ToString());
        BGLNextAttrValue.gameObject.SetActive(!isMaxLevel);
        if (!isMaxLevel)
        {
            // Shows the gain of the first attribute to the next level. Example: 500 now and 650
            // next gives "+150".
            UIManager.SetLabel(BGLNextAttrValue, "+" + (nextLevel.AttrValueList[0] - curLevel.AttrValueList[0]));
        }
        UIManager.SetLabel(BGLDesc, StrDictionary.GetClientDictionaryString("#{11914}"));
        BGLUnActiveLabel.gameObject.SetActive(flag && flag2);
        BGLUnActiveDesc.gameObject.SetActive(flag && flag2);
        BGLAddVipBtn.gameObject.SetActive(flag && flag2);
        if (flag && flag2)
        {
            UIManager.SetLabel(BGLUnActiveDesc, StrDictionary.GetClientDictionaryString("#{11915}"));
        }
        GotoCopySceneBtn.SetActive(false);
    }
    /// <summary>
    /// Writes the acquisition hint, wrapped in parentheses and coloured, into the normal or BaGuaLu
    /// state label depending on LevelUpType; an activated artifact shows only the activated sprite.
    /// </summary>
    private void SetGetState(int nId)
    {
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (artifact == null)
        {
            return;
        }
        int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        // Colour index 5 is the default; only the "can get now" case switches to index 0.
        string nameColor = ColorManager.ItemQualityColor[5];
        string getStateText = null;
        if (ArtifactData.IsArtifactActivated(nId))
        {
            ArtifactGetState.gameObject.SetActive(false);
            BGLArtifactGetState.gameObject.SetActive(false);
            ArtifactActived.gameObject.SetActive(true);
            return;
        }
        ArtifactGetState.gameObject.SetActive(true);
        BGLArtifactGetState.gameObject.SetActive(artifact.LevelUpType == 2);
        ArtifactActived.gameObject.SetActive(false);
        // The earlier same-class entry blocks this one: while it is not activated, the hint names
        // it and no other case is checked.
        Shark.Tab_ArtifactBase lastArtifact = GetLastArtifact(nId);
        if (lastArtifact != null && lastArtifact.Class == artifact.Class && !ArtifactData.IsArtifactActivated(lastArtifact.Id))
        {
            getStateText = StrDictionary.GetClientDictionaryString("#{11906}", lastArtifact.Name);
        }
        else if (artifact.Class == 1)
        {
            // For class 1 the order is: enterable now (mission held, not activated, level
            // reached), then first in class (mission level requirement), then previous entry's
            // mission not yet taken (mission name), otherwise the level requirement.
            if (CanGotoCopyScene(CurId) && artifact.LevelLimit <= level)
            {
                getStateText = StrDictionary.GetClientDictionaryString("#{11905}");
                nameColor = ColorManager.ItemQualityColor[0];
            }
            else if (lastArtifact == null)
            {
                Shark.Tab_MissionBase mission = Shark.DataInstance<Shark.Tab_MissionBase>.Instance.GetDataById(artifact.MissionID);
                if (mission != null)
                {
                    Shark.Tab_MissionLimit missionLimit = Shark.DataInstance<Shark.Tab_MissionLimit>.Instance.GetDataById(mission.LimitID);
                    if (missionLimit != null)
                    {
                        getStateText = StrDictionary.GetClientDictionaryString("#{11910}", missionLimit.LowLevel);
                    }
                }
            }
            else if (GameManager.gameManager.MissionManager.GetMissionState(lastArtifact.MissionID) == Shark.EMission_State.EMS_NOT_IN)
            {
                if (Shark.DataInstance<Shark.Tab_MissionBase>.Instance.GetDataById(lastArtifact.MissionID) != null)
                {
                    Shark.Tab_MissionDictionary missionDict = Shark.DataInstance<Shark.Tab_MissionDictionary>.Instance.GetDataById(lastArtifact.MissionID);
                    if (missionDict != null)
                    {
                        getStateText = StrDictionary.GetClientDictionaryString("#{11913}", missionDict.MissionName);
                    }
                }
            }
            else
            {
                getStateText = StrDictionary.GetClientDictionaryString("#{11907}", ixlavo.hotfix.Utils.GetLvlString(artifact.LevelLimit));
            }
        }
        else if (artifact.Class == 2)
        {
            Shark.Tab_FunctionBase functionBase = Shark.DataInstance<Shark.Tab_FunctionBase>.Instance.GetDataById(145);
            if (functionBase != null)
            {
                if (functionBase.UnlockParam > level)
                {
                    getStateText = StrDictionary.GetClientDictionaryString("#{11909}", functionBase.UnlockParam);
                }
                else
                {
                    getStateText = StrDictionary.GetClientDictionaryString("#{11908}");
                }
            }
        }
        // Other classes leave getStateText null; string concatenation treats null as empty, so the
        // label shows just "()".
        if (artifact.LevelUpType == 2)
        {
            UIManager.SetLabel(BGLArtifactGetState, ChatTool.SetTextColor(nameColor, "(" + getStateText + ")"));
            return;
        }
        UIManager.SetLabel(ArtifactGetState, ChatTool.SetTextColor(nameColor, "(" + getStateText + ")"));
    }
    /// <summary>
    /// Finds the same-class row whose Index is one below nId's; returns null for a missing row or
    /// for the first entry of its class.
    /// </summary>
    private Shark.Tab_ArtifactBase GetLastArtifact(int nId)
    {
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (artifact == null)
        {
            return null;
        }
        Shark.Tab_ArtifactBase result = null;
        Dictionary<int, Shark.Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.Class == artifact.Class)
            {
                if (enumerator.Current.Value.Index == artifact.Index - 1)
                {
                    result = enumerator.Current.Value;
                    break;
                }
            }
        }
        enumerator.Dispose();
        return result;
    }
    private void ShowLevelUpPanle()
    {
        // Tab and panel are shown before the checks, so a missing or non-class-1 row leaves the
        // panel visible with its old contents.
        SetButtonActive(LevelUpTab.transform, true);
        LevelUpPanel.SetActive(true);
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null || artifact.Class != 1)
        {
            return;
        }
        // An unowned artifact shows level-1 data under the unlock title instead of the level-up
        // title.
        int artifactLevel = 1;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById != null)
        {
            artifactLevel = artifactUnitById.Level;
        }
        LevelUpTitle.SetActive(artifactUnitById != null);
        UnLockTitle.SetActive(artifactUnitById == null);
        GrowUpTitle.SetActive(false);
        // Same key scheme as OnLevelUp: artifact id times 1000 plus level, the next level being
        // that key plus 1; a missing next row marks the maximum level.
        int id = CurId * 1000 + artifactLevel;
        Shark.Tab_ArtifactBaseLevelUp curLevelUp = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(id);
        if (curLevelUp == null)
        {
            return;
        }
        Shark.Tab_ArtifactBaseLevelUp nextLevelUp = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(id + 1);
        bool isMaxLevel = nextLevelUp == null;
        UIManager.SetLabel(LevelLabel, artifactLevel.ToString());
        NextLevel.gameObject.SetActive(!isMaxLevel);
        if (!isMaxLevel)
        {
            UIManager.SetLabel(NextLevel, (artifactLevel + 1).ToString());
        }
        UnLockSkillDesc.gameObject.SetActive(false);
        LevelUpBtn.SetActive(true);
        GrowUpBtn.SetActive(false);
        LevelUpItemTitle.SetActive(true);
        GrowUpItemTitle.SetActive(false);
        // When the next level is one of the unlock levels, the grow-up button, titles and unlock
        // note replace the plain level-up ones. Example: LevelConditionList [5, 10] at level 4
        // switches to grow-up mode because 5 matches.
        if (!isMaxLevel)
        {
            for (int i = 0; i < artifact.LevelConditionList.Count; i++)
            {
                if (artifact.LevelConditionList[i] == artifactLevel + 1)
                {
                    UnLockSkillDesc.gameObject.SetActive(true);
                    LevelUpBtn.SetActive(false);
                    GrowUpBtn.SetActive(true);
                    GrowUpTitle.SetActive(true);
                    LevelUpTitle.SetActive(false);
                    LevelUpItemTitle.SetActive(false);
                    GrowUpItemTitle.SetActive(true);
                }
            }
        }
        int shownAttrCount = 0;
        float combat = 0f;
        // Each row is switched on first; rows with no attribute or a negative attribute id keep
        // their old text, and shownAttrCount counts only the rows that were filled.
        for (int j = 0; j < AttrList.Length; j++)
        {
            AttrList[j].gameObject.SetActive(true);
            if (j >= curLevelUp.AttrIdList.Count)
            {
                continue;
            }
            int attrId = curLevelUp.AttrIdList[j];
            if (attrId < 0)
            {
                continue;
            }
            int attrValue = curLevelUp.AttrValueList[j];
            int attrIncrease = 0;
            if (!isMaxLevel)
            {
                attrIncrease = nextLevelUp.AttrValueList[j] - attrValue;
            }
            shownAttrCount++;
            UnityEngine.Transform attrTrans = AttrList[j].Find("Attr");
            if (attrTrans != null)
            {
                UIManager.SetLabel(attrTrans.GetComponent<UILabel>(), UITool.GetFormatAttrName(attrId));
            }
            attrTrans = AttrList[j].Find("Value");
            if (attrTrans != null)
            {
                UIManager.SetLabel(attrTrans.GetComponent<UILabel>(), UIManager.GetAttrValueTxt(attrValue, (Shark.EPropertyType)attrId, 0));
            }
            attrTrans = AttrList[j].Find("Next");
            if (attrTrans != null)
            {
                attrTrans.gameObject.SetActive(attrIncrease > 0 && !isMaxLevel);
                if (!isMaxLevel && attrIncrease > 0)
                {
                    UIManager.SetLabel(attrTrans.GetComponent<UILabel>(), UIManager.GetAttrValueStringIncOrDel(attrIncrease, (Shark.EPropertyType)attrId));
                }
            }
            // Combat power sums each shown attribute value times its ratio from Tab_AttrPowerBase,
            // then is truncated to int. Example: 200 at ratio 1.5 plus 100 at ratio 2 gives 500.
            combat += (float)attrValue * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(attrId).Ratio;
        }
        // Rows from shownAttrCount onward are hidden to match the number of attributes filled.
        for (int k = shownAttrCount; k < AttrList.Length; k++)
        {
            AttrList[k].gameObject.SetActive(false);
        }
        UITool.SetCombat((int)combat, CombatValue);
        MaxLevel.SetActive(isMaxLevel);
        ButtonGo.SetActive(!isMaxLevel);
        if (!isMaxLevel)
        {
            // The cost slot shows how many of the cost item the backpack holds; ItemCtrl's item is
            // reused after CleanUp, or a new one is made when it has none.
            int itemCountByDataId = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(curLevelUp.CostItemId);
            Games.Item.CItem cItem = ItemCtrl.Item;
            if (cItem == null)
            {
                cItem = new Games.Item.CItem();
            }
            cItem.CleanUp();
            cItem.ItemId = curLevelUp.CostItemId;
            cItem.ItemCount = itemCountByDataId;
            ItemCtrl.SetNeedCount(1, true);
            ItemCtrl.ChangeItem(cItem);
            ItemCtrl.SetDefaultButtonClick();
            string countText;
            // The owned count is coloured with quality colour 5 when short. Example: 3 owned of 5
            // needed shows a coloured "3" followed by "/5".
            if (itemCountByDataId < curLevelUp.CostItemCount)
            {
                countText = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], itemCountByDataId.ToString());
            }
            else
            {
                countText = itemCountByDataId.ToString();
            }
            ItemCtrl.SetCountLabel(countText + "/" + curLevelUp.CostItemCount);
        }
        Shark.Tab_PassiveSkillBase passiveSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(artifact.PassiveSkillList[0]);
        if (passiveSkill != null)
        {
            // Renaming the slot to the skill id is what lets OnSkillBtnClick parse the id from the
            // clicked object's name.
            FirstSkill.name = passiveSkill.ID.ToString();
            UnityEngine.Transform skillTrans = FirstSkill.Find("Icon");
            if (skillTrans != null)
            {
                UIManager.SetSprite(skillTrans.GetComponent<UISprite>(), passiveSkill.Icon);
            }
            skillTrans = FirstSkill.Find("Lock");
            if (skillTrans != null)
            {
                // The first skill's lock shows only while no unit is owned, labelled as unlocking
                // at level 1.
                skillTrans.gameObject.SetActive(artifactUnitById == null);
                UnityEngine.Transform levelTrans = skillTrans.Find("Level");
                if (levelTrans != null)
                {
                    UIManager.SetLabel(levelTrans.GetComponent<UILabel>(), 1.ToString() + StrDictionary.GetClientDictionaryString("#{1669144}"));
                }
            }
        }
        // Slots are filled in order until LevelAddPassiveSkillList runs out; slots past its end
        // keep their earlier name, icon and lock.
        for (int l = 0; l < SkillList.Length; l++)
        {
            if (l < artifact.LevelAddPassiveSkillList.Count)
            {
                int skillId = artifact.LevelAddPassiveSkillList[l];
                SkillList[l].name = skillId.ToString();
                passiveSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(skillId);
                if (passiveSkill != null)
                {
                    UnityEngine.Transform skillTrans = SkillList[l].Find("Icon");
                    if (skillTrans != null)
                    {
                        UIManager.SetSprite(skillTrans.GetComponent<UISprite>(), passiveSkill.Icon);
                    }
                    skillTrans = SkillList[l].Find("Lock");
                    if (skillTrans != null)
                    {
                        // A slot stays locked while the current level is below its entry in
                        // LevelConditionList at the same index.
                        skillTrans.gameObject.SetActive(artifactLevel < artifact.LevelConditionList[l]);
                        UnityEngine.Transform levelTrans = skillTrans.Find("Level");
                        if (levelTrans != null)
                        {
                            UIManager.SetLabel(levelTrans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1672035}", artifact.LevelConditionList[l]));
                        }
                    }
                }
                continue;
            }
            break;
        }
        bool active = ArtifactData.CanShowRedPoint(artifactUnitById);
        LevelUpRedPonit.SetActive(active);
    }
    private void ShowLadderPanel()
    {
        // The ladder view highlights the description tab, since class 3 hides the level-up tab.
        SetButtonActive(DescTab.transform, true);
        LadderPanel.SetActive(true);
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return;
        }
        UIManager.SetLabel(LadderArtifactTitle, artifact.Title);
        UIManager.SetLabel(LadderArtifactDesc, StrDictionary.GetClientDictionaryString("#{" + artifact.DescId + "}"));
        // One of the three sub-panels is shown: the ladder-begin entry gets the begin text, an
        // unowned or level-0 unit gets the end text, and everything else gets the rank and
        // attribute panel.
        BeginPanel.SetActive(false);
        EndPanel.SetActive(false);
        AttrPanel.SetActive(false);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (ArtifactData.GetLadderBeginArtifactId() == CurId)
        {
            BeginPanel.SetActive(true);
            UIManager.SetLabel(LadderBeginTitle, StrDictionary.GetClientDictionaryString("#{71013}"));
            UIManager.SetLabel(LadderBeginDesc, ChatTool.SetTextColor("[B5C9D1FF]", StrDictionary.GetClientDictionaryString("#{71015}")));
            return;
        }
        if (artifactUnitById == null || artifactUnitById.Level <= 0)
        {
            EndPanel.SetActive(true);
            UIManager.SetLabel(LadderEndTitle, StrDictionary.GetClientDictionaryString("#{71014}"));
            UIManager.SetLabel(LadderEndDesc, ChatTool.SetTextColor("[B5C9D1FF]", StrDictionary.GetClientDictionaryString("#{71016}")));
            return;
        }
        AttrPanel.SetActive(true);
        // For ladder rows the unit's Level is the Tab_Ladder id, giving the rank name, icon and
        // description.
        Shark.Tab_Ladder ladder = Shark.DataInstance<Shark.Tab_Ladder>.Instance.GetDataById(artifactUnitById.Level);
        if (ladder == null)
        {
            return;
        }
        UIManager.SetLabel(LadderLevel, ladder.Name);
        UIManager.SetLabel(LadderScore, artifactUnitById.Score.ToString());
        UIManager.SetSprite(LadderIcon, ladder.RankIcon);
        // The rank number is passed into the description only when the unit reports one.
        if (artifactUnitById.RankSpecified)
        {
            UIManager.SetLabel(LadderDesc, StrDictionary.GetClientDictionaryString("#{" + ladder.DescStrId + "}", artifactUnitById.Rank));
        }
        else
        {
            UIManager.SetLabel(LadderDesc, StrDictionary.GetClientDictionaryString("#{" + ladder.DescStrId + "}"));
        }
        // The attributes shown come from the level-up row at ladder.ShenQiLevel, keyed as artifact
        // id times 1000 plus that level.
        Shark.Tab_ArtifactBaseLevelUp levelUp = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(CurId * 1000 + ladder.ShenQiLevel);
        if (levelUp == null)
        {
            return;
        }
        // Attribute slots 0 to 2 fill LadderAttr, slots 3 and 4 fill LadderSpecialAttr; each group
        // hides labels from its filled count upward. Example: ids [a, b, c, d, -1] show three
        // normal labels and one special label with its title.
        int shownCount = 0;
        for (int i = 0; i < LadderAttr.Length; i++)
        {
            if (i >= levelUp.AttrIdList.Count)
            {
                break;
            }
            int attrId = levelUp.AttrIdList[i];
            if (attrId >= 0)
            {
                LadderAttr[i].gameObject.SetActive(true);
                UIManager.SetLabel(LadderAttr[i], StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + " " + UIManager.GetAttrValueStringIncOrDel(levelUp.AttrValueList[i], (Shark.EPropertyType)attrId));
                shownCount++;
            }
        }
        for (int j = shownCount; j < LadderAttr.Length; j++)
        {
            LadderAttr[j].gameObject.SetActive(false);
        }
        shownCount = 0;
        for (int k = 0; k < LadderSpecialAttr.Length; k++)
        {
            int attrIndex = k + 3;
            if (attrIndex >= levelUp.AttrIdList.Count)
            {
                break;
            }
            int attrId = levelUp.AttrIdList[attrIndex];
            if (attrId >= 0)
            {
                LadderSpecialAttr[k].gameObject.SetActive(true);
                UIManager.SetLabel(LadderSpecialAttr[k], StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + " " + UIManager.GetAttrValueStringIncOrDel(levelUp.AttrValueList[attrIndex], (Shark.EPropertyType)attrId));
                shownCount++;
            }
        }
        // The special-attribute title shows only when at least one special label was filled.
        LadderSpecialAttrTitle.SetActive(shownCount > 0);
        for (int l = shownCount; l < LadderSpecialAttr.Length; l++)
        {
            LadderSpecialAttr[l].gameObject.SetActive(false);
        }
    }
    private void InitFakeObj(int nId)
    {
        if (FakeObj == null)
        {
            FakeObj = new Games.FakeObject.FakeObject();
        }
        // The model is reloaded only when the shown id differs, so refreshing the same entry keeps
        // the loaded model.
        if (FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != nId)
        {
            FakeObj.initFakeObject(nId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.UI);
        }
    }
    private void ResetLeftAndRightBtn()
    {
        if (Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId) == null)
        {
            return;
        }
        bool active = false;
        bool active2 = false;
        // The helper decides both arrows: the first out value drives the left button, the second
        // the right one.
        ixlavo.hotfix.Utils.GetArtifactLeftAndRightActive(CurId, out active, out active2);
        LeftBtn.SetActive(active);
        RightBtn.SetActive(active2);
    }
    /// <summary>
    /// True only when the row exists, the player holds its mission and the artifact is not yet
    /// activated.
    /// </summary>
    private bool CanGotoCopyScene(int nId)
    {
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (artifact == null)
        {
            return false;
        }
        if (!GameManager.gameManager.MissionManager.IsHaveMission(artifact.MissionID))
        {
            return false;
        }
        return !ArtifactData.IsArtifactActivated(nId);
    }
    /// <summary>
    /// Returns true, after opening warning UI 249 with the artifact id and threshold row, when
    /// attack, defence or combat power is below that row; a missing row never blocks.
    /// </summary>
    private bool AttributeLess()
    {
        Shark.Tab_ArtifactBase artifact = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (artifact == null)
        {
            return false;
        }
        Shark.Tab_AttributeLess attributeLess = Shark.DataInstance<Shark.Tab_AttributeLess>.Instance.GetDataById(artifact.AttributeLessId);
        if (attributeLess == null)
        {
            return false;
        }
        RoleAttrData attrData = GameManager.gameManager.PlayerDataPool.AttrData;
        // Physical attack is compared by default; when the class's base-attribute row has
        // AttackType 1, magic attack is used instead.
        int attack = attrData.PAttack;
        int pMDefence = attrData.PMDefence;
        long combatValue = attrData.CombatValue;
        Shark.Tab_OccupationBase occupation = Shark.DataInstance<Shark.Tab_OccupationBase>.Instance.GetDataById(attrData.MenPai);
        if (occupation != null)
        {
            Shark.Tab_RoleBaseAttr roleBaseAttr = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(occupation.RoleBaseId);
            if (roleBaseAttr != null && roleBaseAttr.AttackType == 1)
            {
                attack = attrData.MAttack;
            }
        }
        if (attack < attributeLess.Attack || pMDefence < attributeLess.Defence || combatValue < attributeLess.CombatPower)
        {
            UIManager.ShowUI(249, TipEnterCopySceneUILogic.OnOpenUI, Games.GlobeDefine.GameDefine_Globe.AttrLessCopySceneType.Artifact, CurId, artifact.AttributeLessId);
            return true;
        }
        return false;
    }
    private void ClosePanel()
    {
        // Runs from the tween's onFinished after a hide tween, deactivating the whole panel root.
        IsClock = false;
        rootObj.SetActive(false);
    }
    public void PlayerTween(bool bShow)
    {
        if (AlphaTween == null)
        {
            return;
        }
        // onFinished is cleared on every call so handlers from earlier tweens do not pile up; only
        // a hide tween adds ClosePanel.
        IsClock = true;
        AlphaTween.Play(bShow);
        AlphaTween.ResetToBeginning();
        AlphaTween.onFinished.Clear();
        // The model texture and the go-to effect follow the tween direction, vanishing at once on
        // hide rather than fading.
        FakeObjTexture.gameObject.SetActive(bShow);
        GoToBtnEffect.SetActive(bShow);
        if (!bShow)
        {
            AlphaTween.onFinished.Clear();
            EventDelegate.Add(AlphaTween.onFinished, ClosePanel);
        }
    }
    private void SetTitleTrue(int nIndex)
    {
        // Shows the title whose index equals nIndex and hides the rest; an index outside 0 to 4
        // hides all five.
        for (int i = 0; i < TitleList.Length; i++)
        {
            TitleList[i].SetActive(i == nIndex);
        }
    }
}
