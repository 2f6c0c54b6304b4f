using System.Collections.Generic;

internal class ArtifactUnitUILogic : ComponentBase
{
    private UnityEngine.GameObject DescPanel;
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
    private UnityEngine.Transform[] AttrList;
    private UIItemCtrl ItemCtrl;
    private UnityEngine.GameObject ButtonGo;
    private UnityEngine.GameObject MaxLevel;
    private UnityEngine.Transform FirstSkill;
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
    private Games.FakeObject.FakeObject FakeObj;
    private UnityEngine.GameObject GoToBtnEffect;
    private int PanelState;
    private UnityEngine.GameObject[] AttrEffect;
    private UnityEngine.GameObject DelItemEffect;
    private UnityEngine.GameObject SkillUnLockEffect;
    private UnityEngine.GameObject LevelUpEffect;
    private UnityEngine.GameObject BGLExpEffect;
    public bool IsClock = true;
    private int CurId = -1;
    private float ClickTime = -1f;
    public int CurShowId
    {
        get
        {
            return CurId;
        }
    }
    private ArtifactData ArtifactData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ArtifactData;
        }
    }
    public override void Awake()
    {
        InitAttr();
        InitButton();
        AttrEffect = new UnityEngine.GameObject[4];
        // The preview texture shows what the fake-object camera renders.
        FakeObjTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<UnityEngine.Camera>().targetTexture;
        GoToBtnEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(GoToBtnEffectPrefab, GotoCopySceneBtn.transform);
        GoToBtnEffect.SetActive(false);
        PanelState = -1;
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
        // The unlock effect starts under the first skill slot and is moved to whichever slot
        // unlocks.
        SkillUnLockEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(SkillUnLockEffectPrefab, SkillList[0]);
        SkillUnLockEffect.SetActive(false);
        BGLExpEffect = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(BGLExpEffectPrefab, BGLExpEffectRoot);
        UIManager.SetLabel(UnLockSkillDesc, StrDictionary.GetClientDictionaryString("#{11912}"));
        // The event is registered after all effects exist, because OnLevelUp uses them.
        HandleOnEnable(rootObj.name);
    }
    private void InitAttr()
    {
        AttributeList component = rootObj.GetComponent<AttributeList>();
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
        BGLExpEffectPrefab = component.m_lstGameObj[0];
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
        ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Bg/LevelUpPanel/Button/Item").gameObject);
        ItemCtrl.SetParam(false, false, true, true);
        ItemCtrl.SetQualityEffect(component.m_lstGameObj[7]);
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
        CombatEffectPrefab = component.m_lstGameObj[1];
        CombatEffectParent = rootTransform.Find("Bg/LevelUpPanel/Combat");
        AttrEffectPrefab = component.m_lstGameObj[2];
        AttrEffectParent = new UnityEngine.Transform[4];
        AttrEffectParent[0] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Level");
        AttrEffectParent[1] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr1");
        AttrEffectParent[2] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr2");
        AttrEffectParent[3] = rootTransform.Find("Bg/LevelUpPanel/AttrValuePanel/Attr3");
        DelItemEffectPrefab = component.m_lstGameObj[3];
        DelItemEffectParent = rootTransform.Find("Bg/LevelUpPanel/Button/Item");
        SkillUnLockEffectPrefab = component.m_lstGameObj[4];
        LevelUpEffectPrefab = component.m_lstGameObj[5];
        LevelUpEffectParent = rootTransform.Find("Bg/Texture");
        DescTab = rootTransform.Find("Bg/RightBtn/DescTabBtn");
        LevelUpTab = rootTransform.Find("Bg/RightBtn/LevelUpTabBtn").gameObject;
        TabList = rootTransform.Find("Bg/RightBtn").GetComponent<UIGrid>();
        LeftBtn = rootTransform.Find("Bg/Left").gameObject;
        RightBtn = rootTransform.Find("Bg/Right").gameObject;
        GotoCopySceneBtn = rootTransform.Find("Bg/DescPanel/BtnPanel/GoToCopySceneBtn").gameObject;
        AlphaTween = rootTransform.Find("Bg").GetComponent<TweenAlpha>();
        GoToBtnEffectPrefab = component.m_lstGameObj[6];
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
    private void InitButton()
    {
        AttributeList component = rootTransform.GetComponent<AttributeList>();
        EventDelegate.Add(component.m_lstUIButton[0].onClick, new EventDelegate.Callback(OnUnitLeftBtnClick));
        EventDelegate.Add(component.m_lstUIButton[1].onClick, new EventDelegate.Callback(OnUnitRightBtnClick));
        EventDelegate.Add(component.m_lstUIButton[2].onClick, new EventDelegate.Callback(OnGotoCopySceneBtnClick));
        EventDelegate.Add(component.m_lstUIButton[3].onClick, new EventDelegate.Callback(OnDescTabBtnClick));
        EventDelegate.Add(component.m_lstUIButton[4].onClick, new EventDelegate.Callback(OnLevelUpTabBtnClick));
        EventDelegate.Add(component.m_lstUIButton[5].onClick, new EventDelegate.Callback(OnLevelUpBtnClick));
        EventDelegate.Add(component.m_lstUIButton[11].onClick, new EventDelegate.Callback(OnGotoVIPBtnClick));
        EventDelegate.Add(component.m_lstUIButton[12].onClick, new EventDelegate.Callback(OnLevelUpBtnClick));
        // Buttons 6 to 10 are skill icons and share one handler that reads the skill id from the
        // object name.
        for (int i = 6; i < 11; i++)
        {
            UIEventListener.Get(component.m_lstUIButton[i].gameObject).onClick = OnSkillBtnClick;
        }
    }
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        DescPanel = null;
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
        AttributeList component = rootTransform.GetComponent<AttributeList>();
        component.m_lstUIButton[0].onClick.Clear();
        component.m_lstUIButton[1].onClick.Clear();
        component.m_lstUIButton[2].onClick.Clear();
        component.m_lstUIButton[3].onClick.Clear();
        component.m_lstUIButton[4].onClick.Clear();
        component.m_lstUIButton[5].onClick.Clear();
        component.m_lstUIButton[11].onClick.Clear();
        component.m_lstUIButton[12].onClick.Clear();
    }
    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }
    /// <summary>
    /// Events are registered only when the name matches this root object; HandleOnDisable uses the
    /// same check so registration and removal stay paired.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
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
    /// isOpen false means a fresh open: fade in and pick the tab by ownership, level-up if the unit
    /// exists, else description. Neighbour navigation passes true to keep the current tab.
    /// </summary>
    public void Init(int nId, bool isOpen)
    {
        CurId = nId;
        if (!isOpen)
        {
            PlayerTween(true);
            PanelState = 0;
            // Having a unit record means the artifact is owned, so the level-up tab opens first.
            if (ArtifactData.GetArtifactUnitById(nId) != null)
            {
                PanelState = 1;
            }
        }
        InitPanel();
        // InitPanel must run before IsClock is released.
        IsClock = false;
    }
    public void OnTweenEnd()
    {
        GoToBtnEffect.SetActive(true);
    }
    public void OnUnitLeftBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        int num = -1;
        // This walks the table in dictionary order and keeps the last key of the same class that
        // is smaller than the current id, stopping when it reaches the current one. Left therefore
        // means the largest smaller id met before the current entry. If there is none, nothing
        // happens.
        Dictionary<int, Shark.Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.Class == dataById.Class)
            {
                if (enumerator.Current.Key < dataById.Id)
                {
                    num = enumerator.Current.Key;
                }
                if (enumerator.Current.Key == dataById.Id)
                {
                    break;
                }
            }
        }
        enumerator.Dispose();
        if (num < 0)
        {
            return;
        }
        Init(num, true);
    }
    public void OnUnitRightBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        Shark.Tab_ArtifactBase ladderBeginData = ixlavo.hotfix.Utils.GetLadderBeginData();
        int num = -1;
        bool flag = false;
        Dictionary<int, Shark.Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        // Entries of the ladder-start class with an Index beyond the ladder-start artifact are
        // skipped, so Right never steps past that artifact into its class.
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
            if (enumerator.Current.Value.Class == dataById.Class)
            {
                // The first entry of the same class found after the current one is the target. If
                // the current one is last, num stays -1 and nothing happens.
                if (enumerator.Current.Key == dataById.Id)
                {
                    flag = true;
                }
                else if (flag)
                {
                    num = enumerator.Current.Key;
                    break;
                }
            }
        }
        enumerator.Dispose();
        if (num < 0)
        {
            return;
        }
        Init(num, true);
    }
    public void OnGotoCopySceneBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
        // After a request is sent, further clicks are ignored for 5 seconds (ClickTime is set
        // below), so one click sends one request.
        if (UnityEngine.Time.time < ClickTime)
        {
            return;
        }
        if (!CanGotoCopyScene(CurId))
        {
            return;
        }
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        if (dataById.LevelLimit > GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level)
        {
            MessageTipManager.ShowTips(24015, dataById.LevelLimit);
            return;
        }
        // AttributeLess opens its own warning window when stats are too low, so a true result just
        // stops the request here.
        if (AttributeLess())
        {
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene cG_RequestArtifactCopyScene = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene();
        cG_RequestArtifactCopyScene.ArtifactId = CurId;
        Shark.NetworkSystem.Instance.SendMessage(cG_RequestArtifactCopyScene);
        // The throttle starts only once the request has actually been sent; clicks rejected by the
        // checks above do not block later clicks.
        ClickTime = UnityEngine.Time.time + 5f;
    }
    public void OnDescTabBtnClick()
    {
        PanelState = 0;
        InitPanel();
    }
    public void OnLevelUpTabBtnClick()
    {
        PanelState = 1;
        InitPanel();
    }
    public void OnLevelUpBtnClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById == null)
        {
            // For an artifact that is not owned, the tip names the mission that grants it.
            Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
            if (dataById != null)
            {
                Shark.Tab_MissionDictionary dataById2 = Shark.DataInstance<Shark.Tab_MissionDictionary>.Instance.GetDataById(dataById.MissionID);
                if (dataById2 != null)
                {
                    MessageTipManager.ShowTips(11911, dataById2.MissionName);
                }
            }
        }
        else if (!ArtifactData.CanLevelUp(artifactUnitById))
        {
            MessageTipManager.ShowTips(11718);
        }
        else
        {
            // Only the request is sent; the panel refreshes when ET_ARTIFACT_LEVELUP arrives for
            // this id.
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ArtifactLevelUp_Ask cG_ArtifactLevelUp_Ask = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ArtifactLevelUp_Ask();
            cG_ArtifactLevelUp_Ask.Id = artifactUnitById.Id;
            Shark.NetworkSystem.Instance.SendMessage(cG_ArtifactLevelUp_Ask);
        }
    }
    public void OnSkillBtnClick(UnityEngine.GameObject go)
    {
        int nPassiveSkillId = -1;
        // Skill buttons carry their passive skill id as the object name, set in ShowLevelUpPanle.
        // A button still holding a non-numeric name does nothing.
        if (!int.TryParse(go.name, out nPassiveSkillId))
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        bool bIsLeft = true;
        UnityEngine.Vector3 vector = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        // The tip opens toward the screen centre: buttons right of centre are shifted 32 units
        // left, others 32 right, and all of them 32 up.
        if (vector.x > 0f)
        {
            vector.x -= 32f;
            bIsLeft = false;
        }
        else
        {
            vector.x += 32f;
        }
        vector.y += 32f;
        PopTip.Instance.ToPopNormalPassiveSkillTips(nPassiveSkillId, bIsLeft, vector, go.transform.parent.gameObject);
    }
    public void OnGotoVIPBtnClick()
    {
        // The VIP screen is opened and then asked to show page 6.
        UIManager.ShowUI(309, delegate
        {
            CEventManager.Instance.FireEvent(EEventType.ET_OPEN_UI_PANEL, 6);
        });
    }
    private void OnLevelUp(int nId)
    {
        // Level-ups of other artifacts are ignored.
        if (nId != CurId)
        {
            return;
        }
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        InitPanel();
        // This type (LevelUpType 2) refreshes its panel without the level-up effects.
        if (dataById.LevelUpType == 2)
        {
            return;
        }
        // Toggling off and then on restarts an effect that is already playing, so each level-up
        // replays it from the start.
        LevelUpEffect.SetActive(false);
        LevelUpEffect.SetActive(true);
        DelItemEffect.SetActive(false);
        DelItemEffect.SetActive(true);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById == null)
        {
            return;
        }
        UnityEngine.Transform transform = null;
        // The skill slot whose unlock level equals the new level gets the unlock effect. If
        // several match, the last one wins.
        for (int i = 0; i < dataById.LevelConditionList.Count; i++)
        {
            if (dataById.LevelConditionList[i] == artifactUnitById.Level)
            {
                transform = SkillList[i];
            }
        }
        if (transform != null)
        {
            SkillUnLockEffect.transform.parent = transform;
            SkillUnLockEffect.transform.localPosition = UnityEngine.Vector3.zero;
            SkillUnLockEffect.transform.localScale = UnityEngine.Vector3.one;
            SkillUnLockEffect.SetActive(false);
            SkillUnLockEffect.SetActive(true);
        }
        AttrEffect[0].SetActive(false);
        AttrEffect[0].SetActive(true);
        // Level-up rows are keyed as artifact id * 1000 + level, e.g. artifact 12 at level 5 reads
        // row 12005 and the previous level reads 12004. Levels must therefore stay below 1000 or
        // the key runs into the next artifact.
        Shark.Tab_ArtifactBaseLevelUp dataById2 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(CurId * 1000 + artifactUnitById.Level);
        Shark.Tab_ArtifactBaseLevelUp dataById3 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(CurId * 1000 + artifactUnitById.Level - 1);
        if (dataById3 != null && dataById2 != null)
        {
            // A slot flashes only if its value rose from the previous level. Slot j maps to
            // AttrEffect[j + 1] because AttrEffect[0] belongs to the level row.
            for (int j = 0; j < dataById2.AttrIdList.Count; j++)
            {
                // Only three attribute effects exist after the level slot, so any fourth attribute
                // in the table is ignored.
                if (j >= AttrEffect.Length - 1)
                {
                    break;
                }
                if (dataById2.AttrIdList[j] >= 0 && dataById2.AttrValueList[j] > dataById3.AttrValueList[j])
                {
                    AttrEffect[j + 1].SetActive(false);
                    AttrEffect[j + 1].SetActive(true);
                }
            }
        }
    }
    private void InitPanel()
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        UIManager.SetSprite(ArtifactName, dataById.NameSprite);
        InitFakeObj(dataById.FakeobjID);
        ResetLeftAndRightBtn();
        // Class 1 to 5 selects title 0 to 4. A class outside that range leaves every title hidden.
        SetTitleTrue(dataById.Class - 1);
        bool active = ArtifactData.CanShowRedPoint(CurId);
        TabRedPonit.SetActive(active);
        LevelUpTab.SetActive(true);
        // Only class 1 has a level-up tab. Other classes fall back from the level-up view to the
        // description view.
        if (dataById.Class != 1)
        {
            LevelUpTab.SetActive(false);
            if (PanelState == 1)
            {
                PanelState = 0;
            }
        }
        // Class 3 always shows the ladder panel, overriding any tab state.
        if (dataById.Class == 3)
        {
            LevelUpTab.SetActive(false);
            PanelState = 2;
        }
        TabList.Reposition();
        // Every effect is switched off before a rebuild so none carry over from the previously
        // shown artifact. OnLevelUp switches its own effects back on after this.
        for (int i = 0; i < AttrEffect.Length; i++)
        {
            AttrEffect[i].SetActive(false);
        }
        DelItemEffect.SetActive(false);
        LevelUpEffect.SetActive(false);
        SkillUnLockEffect.SetActive(false);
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
        DescPanel.SetActive(false);
        LevelUpPanel.SetActive(false);
        LadderPanel.SetActive(false);
        SetButtonActive(DescTab, false);
        SetButtonActive(LevelUpTab.transform, false);
    }
    private void SetButtonActive(UnityEngine.Transform trans, bool bActive)
    {
        // Tabs have an active and an inactive child, and exactly one of them is shown.
        UnityEngine.Transform transform = trans.Find("InActiveBtn");
        if (transform != null)
        {
            transform.gameObject.SetActive(!bActive);
        }
        transform = trans.Find("ActiveBtn");
        if (transform != null)
        {
            transform.gameObject.SetActive(bActive);
        }
    }
    private void ShowDescPanel()
    {
        SetButtonActive(DescTab, true);
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        DescPanel.SetActive(true);
        UIManager.SetLabel(ArtifactTitle, dataById.Title);
        UIManager.SetLabel(ArtifactSubTitle, dataById.SubTitle);
        UIManager.SetLabel(ArtifactDesc, StrDictionary.GetClientDictionaryString("#{" + dataById.DescId + "}"));
        // The VIP button is hidden here, and the BaGuaLu branch sets it again only for its own
        // case.
        BGLAddVipBtn.SetActive(false);
        // LevelUpType 2 uses the BaGuaLu layout with exp and VIP gating; every other type uses the
        // normal skill layout.
        if (dataById.LevelUpType == 2)
        {
            ShowBaGuaLuSkillDescPanel();
        }
        else
        {
            ShowNormalSkillDescPanel();
        }
        SetGetState(CurId);
        GotoCopySceneBtn.SetActive(CanGotoCopyScene(CurId));
    }
    private void ShowNormalSkillDescPanel()
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        SkillDescPanel.SetActive(true);
        SkillDescBaGuaLuPanel.SetActive(false);
        Shark.Tab_PassiveSkillBase dataById2 = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(dataById.PassiveSkillList[0]);
        if (dataById2 == null)
        {
            return;
        }
        UIManager.SetLabel(SkillName, dataById2.Name);
        UIManager.SetSprite(SkillIcon, dataById2.Icon);
        string passiveDesc = UITool.GetPassiveDesc(dataById2);
        UIManager.SetLabel(SkillDesc, passiveDesc);
        UIManager.SetLabel(ArtifactGetPath, dataById.Getpath);
    }
    private void ShowBaGuaLuSkillDescPanel()
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        SkillDescPanel.SetActive(false);
        SkillDescBaGuaLuPanel.SetActive(true);
        Shark.Tab_PassiveSkillBase dataById2 = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(dataById.PassiveSkillList[0]);
        if (dataById2 == null)
        {
            return;
        }
        UIManager.SetLabel(SkillName, dataById2.Name);
        UIManager.SetSprite(SkillIcon, dataById2.Icon);
        string passiveDesc = UITool.GetPassiveDesc(dataById2);
        UIManager.SetLabel(BGLSkillDesc, passiveDesc);
        UIManager.SetLabel(BGLArtifactGetPath, dataById.Getpath);
        int num = 0;
        long num2 = 0L;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById != null)
        {
            num = artifactUnitById.Level;
            num2 = artifactUnitById.Exp;
        }
        bool flag = ArtifactData.IsArtifactActivated(CurId);
        // Players below VIP level 4 cannot advance this artifact.
        bool flag2 = GameManager.gameManager.PlayerDataPool.VipLvl < 4;
        UIManager.SetLabel(BGLLevel, num.ToString());
        // These rows use a different key, artifact id * 10000 + level, e.g. artifact 12 at level 3
        // reads row 120003. The next level is read as Id + 1, so the rows of one artifact must be
        // consecutive.
        Shark.Tab_ArtifactBaseLevelUpSpecial dataById3 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUpSpecial>.Instance.GetDataById(CurId * 10000 + num);
        if (dataById3 == null)
        {
            return;
        }
        Shark.Tab_ArtifactBaseLevelUpSpecial dataById4 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUpSpecial>.Instance.GetDataById(dataById3.Id + 1);
        bool flag3 = dataById4 == null;
        // Fill ratio is current exp over the exp needed for this level, e.g. 250 / 1000 gives
        // 0.25.
        float num3 = num2 / (float)dataById3.Exp;
        BGLExp.Set(num3);
        // With no next row the artifact is at max level, so the bar is drawn full whatever the exp
        // is.
        if (flag3)
        {
            BGLExp.Set(1f);
        }
        // The glow follows the fill edge: minWidth + (width - minWidth) * ratio, e.g. with
        // minWidth 10, width 210 and ratio 0.25 it sits at x = 60. It uses the raw ratio, not the
        // max-level value of 1.
        BGLExpEffect.transform.localPosition = new UnityEngine.Vector3(BGLCurExp.minWidth + (BGLCurExp.width - BGLCurExp.minWidth) * num3, 0f, 0f);
        // At zero exp the glow is hidden.
        BGLExpEffect.SetActive(num3 > float.Epsilon);
        UIManager.SetLabel(BGLExpLabel, ixlavo.hotfix.Utils.GetHpString(num2) + "/" + ixlavo.hotfix.Utils.GetHpString(dataById3.Exp));
        // The exp text is shown only when there is a next level and the VIP level is high enough.
        BGLExpLabel.gameObject.SetActive(!flag3 && !flag2);
        UIManager.SetLabel(BGLCurAttrValue, dataById3.AttrValueList[0].ToString());
        BGLNextAttrValue.gameObject.SetActive(!flag3);
        if (!flag3)
        {
            // The bonus for the next level is shown as a difference, e.g. 120 now and 150 next
            // displays "+30".
            UIManager.SetLabel(BGLNextAttrValue, "+" + (dataById4.AttrValueList[0] - dataById3.AttrValueList[0]));
        }
        UIManager.SetLabel(BGLDesc, StrDictionary.GetClientDictionaryString("#{11914}"));
        // The locked notice and the VIP button appear only for an activated artifact when the VIP
        // level is too low.
        BGLUnActiveLabel.gameObject.SetActive(flag && flag2);
        BGLUnActiveDesc.gameObject.SetActive(flag && flag2);
        BGLAddVipBtn.gameObject.SetActive(flag && flag2);
        if (flag && flag2)
        {
            UIManager.SetLabel(BGLUnActiveDesc, StrDictionary.GetClientDictionaryString("#{11915}"));
        }
        GotoCopySceneBtn.SetActive(false);
    }
    private void SetGetState(int nId)
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (dataById == null)
        {
            return;
        }
        int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        string nameColor = ColorManager.ItemQualityColor[5];
        string text = null;
        if (ArtifactData.IsArtifactActivated(nId))
        {
            ArtifactGetState.gameObject.SetActive(false);
            BGLArtifactGetState.gameObject.SetActive(false);
            ArtifactActived.gameObject.SetActive(true);
            return;
        }
        ArtifactGetState.gameObject.SetActive(true);
        BGLArtifactGetState.gameObject.SetActive(dataById.LevelUpType == 2);
        ArtifactActived.gameObject.SetActive(false);
        // The predecessor is the same-class entry whose Index is one less.
        Shark.Tab_ArtifactBase lastArtifact = GetLastArtifact(nId);
        // An unactivated predecessor blocks this artifact, and the text names it.
        if (lastArtifact != null && lastArtifact.Class == dataById.Class && !ArtifactData.IsArtifactActivated(lastArtifact.Id))
        {
            text = StrDictionary.GetClientDictionaryString("#{11906}", lastArtifact.Name);
        }
        else if (dataById.Class == 1)
        {
            // An open challenge that the level allows is shown in the normal quality colour; every
            // other state keeps the red-quality colour.
            if (CanGotoCopyScene(CurId) && dataById.LevelLimit <= level)
            {
                text = StrDictionary.GetClientDictionaryString("#{11905}");
                nameColor = ColorManager.ItemQualityColor[0];
            }
            else if (lastArtifact == null)
            {
                Shark.Tab_MissionBase dataById2 = Shark.DataInstance<Shark.Tab_MissionBase>.Instance.GetDataById(dataById.MissionID);
                if (dataById2 != null)
                {
                    Shark.Tab_MissionLimit dataById3 = Shark.DataInstance<Shark.Tab_MissionLimit>.Instance.GetDataById(dataById2.LimitID);
                    if (dataById3 != null)
                    {
                        text = StrDictionary.GetClientDictionaryString("#{11910}", dataById3.LowLevel);
                    }
                }
            }
            else if (GameManager.gameManager.MissionManager.GetMissionState(lastArtifact.MissionID) == Shark.EMission_State.EMS_NOT_IN)
            {
                if (Shark.DataInstance<Shark.Tab_MissionBase>.Instance.GetDataById(lastArtifact.MissionID) != null)
                {
                    Shark.Tab_MissionDictionary dataById4 = Shark.DataInstance<Shark.Tab_MissionDictionary>.Instance.GetDataById(lastArtifact.MissionID);
                    if (dataById4 != null)
                    {
                        text = StrDictionary.GetClientDictionaryString("#{11913}", dataById4.MissionName);
                    }
                }
            }
            else
            {
                text = StrDictionary.GetClientDictionaryString("#{11907}", ixlavo.hotfix.Utils.GetLvlString(dataById.LevelLimit));
            }
        }
        else if (dataById.Class == 2)
        {
            // Class 2 depends on the unlock level of function 145.
            Shark.Tab_FunctionBase dataById5 = Shark.DataInstance<Shark.Tab_FunctionBase>.Instance.GetDataById(145);
            if (dataById5 != null)
            {
                if (dataById5.UnlockParam > level)
                {
                    text = StrDictionary.GetClientDictionaryString("#{11909}", dataById5.UnlockParam);
                }
                else
                {
                    text = StrDictionary.GetClientDictionaryString("#{11908}");
                }
            }
        }
        // BaGuaLu artifacts write their state to their own label.
        if (dataById.LevelUpType == 2)
        {
            UIManager.SetLabel(BGLArtifactGetState, ChatTool.SetTextColor(nameColor, "(" + text + ")"));
            return;
        }
        UIManager.SetLabel(ArtifactGetState, ChatTool.SetTextColor(nameColor, "(" + text + ")"));
    }
    private Shark.Tab_ArtifactBase GetLastArtifact(int nId)
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (dataById == null)
        {
            return null;
        }
        Shark.Tab_ArtifactBase result = null;
        Dictionary<int, Shark.Tab_ArtifactBase>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.Class == dataById.Class)
            {
                if (enumerator.Current.Value.Index == dataById.Index - 1)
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
        SetButtonActive(LevelUpTab.transform, true);
        LevelUpPanel.SetActive(true);
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null || dataById.Class != 1)
        {
            return;
        }
        // An artifact that is not owned previews its level 1 row.
        int num = 1;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        if (artifactUnitById != null)
        {
            num = artifactUnitById.Level;
        }
        LevelUpTitle.SetActive(artifactUnitById != null);
        UnLockTitle.SetActive(artifactUnitById == null);
        GrowUpTitle.SetActive(false);
        // Same id * 1000 + level key as OnLevelUp, e.g. 12 at level 1 gives 12001. A missing next
        // row means max level.
        int id = CurId * 1000 + num;
        Shark.Tab_ArtifactBaseLevelUp dataById2 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(id);
        if (dataById2 == null)
        {
            return;
        }
        Shark.Tab_ArtifactBaseLevelUp dataById3 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(id + 1);
        bool flag = dataById3 == null;
        UIManager.SetLabel(LevelLabel, num.ToString());
        NextLevel.gameObject.SetActive(!flag);
        if (!flag)
        {
            UIManager.SetLabel(NextLevel, (num + 1).ToString());
        }
        UnLockSkillDesc.gameObject.SetActive(false);
        LevelUpBtn.SetActive(true);
        GrowUpBtn.SetActive(false);
        LevelUpItemTitle.SetActive(true);
        GrowUpItemTitle.SetActive(false);
        // When the next level unlocks a skill, the level-up controls are swapped for the grow-up
        // ones.
        if (!flag)
        {
            for (int i = 0; i < dataById.LevelConditionList.Count; i++)
            {
                if (dataById.LevelConditionList[i] == num + 1)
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
        int num2 = 0;
        float num3 = 0f;
        // Each row is switched on first; rows with no attribute or a negative attribute id keep
        // their old text, and num2 counts only the rows that were filled.
        for (int j = 0; j < AttrList.Length; j++)
        {
            AttrList[j].gameObject.SetActive(true);
            if (j >= dataById2.AttrIdList.Count)
            {
                continue;
            }
            int num4 = dataById2.AttrIdList[j];
            if (num4 < 0)
            {
                continue;
            }
            int num5 = dataById2.AttrValueList[j];
            int num6 = 0;
            if (!flag)
            {
                // The next-level gain is a plain difference and is shown only when it is positive.
                num6 = dataById3.AttrValueList[j] - num5;
            }
            num2++;
            UnityEngine.Transform transform = AttrList[j].Find("Attr");
            if (transform != null)
            {
                UIManager.SetLabel(transform.GetComponent<UILabel>(), UITool.GetFormatAttrName(num4));
            }
            transform = AttrList[j].Find("Value");
            if (transform != null)
            {
                UIManager.SetLabel(transform.GetComponent<UILabel>(), UIManager.GetAttrValueTxt(num5, (Shark.EPropertyType)num4, 0));
            }
            transform = AttrList[j].Find("Next");
            if (transform != null)
            {
                transform.gameObject.SetActive(num6 > 0 && !flag);
                if (!flag && num6 > 0)
                {
                    UIManager.SetLabel(transform.GetComponent<UILabel>(), UIManager.GetAttrValueStringIncOrDel(num6, (Shark.EPropertyType)num4));
                }
            }
            // Combat is the sum of value * ratio, e.g. 100 attack at ratio 2.5 plus 50 defence at
            // ratio 1 gives 300, truncated to an int.
            num3 += (float)num5 * Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(num4).Ratio;
        }
        // Rows from num2 onward are hidden to match the number of attributes filled.
        for (int k = num2; k < AttrList.Length; k++)
        {
            AttrList[k].gameObject.SetActive(false);
        }
        UITool.SetCombat((int)num3, CombatValue);
        MaxLevel.SetActive(flag);
        ButtonGo.SetActive(!flag);
        if (!flag)
        {
            int itemCountByDataId = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataById2.CostItemId);
            Games.Item.CItem cItem = ItemCtrl.Item;
            // The control's existing item is reused when it has one and rebuilt from the cost id
            // and the count in the bag.
            if (cItem == null)
            {
                cItem = new Games.Item.CItem();
            }
            cItem.CleanUp();
            cItem.ItemId = dataById2.CostItemId;
            cItem.ItemCount = itemCountByDataId;
            ItemCtrl.SetNeedCount(1, true);
            ItemCtrl.ChangeItem(cItem);
            ItemCtrl.SetDefaultButtonClick();
            string text;
            // Owned count is coloured red-quality when short, e.g. "3/5".
            if (itemCountByDataId < dataById2.CostItemCount)
            {
                text = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], itemCountByDataId.ToString());
            }
            else
            {
                text = itemCountByDataId.ToString();
            }
            ItemCtrl.SetCountLabel(text + "/" + dataById2.CostItemCount);
        }
        Shark.Tab_PassiveSkillBase dataById4 = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(dataById.PassiveSkillList[0]);
        if (dataById4 != null)
        {
            FirstSkill.name = dataById4.ID.ToString();
            UnityEngine.Transform transform = FirstSkill.Find("Icon");
            if (transform != null)
            {
                UIManager.SetSprite(transform.GetComponent<UISprite>(), dataById4.Icon);
            }
            transform = FirstSkill.Find("Lock");
            if (transform != null)
            {
                // The first skill comes with the artifact, locked only until it is owned. Its
                // label reads level 1.
                transform.gameObject.SetActive(artifactUnitById == null);
                UnityEngine.Transform transform2 = transform.Find("Level");
                if (transform2 != null)
                {
                    UIManager.SetLabel(transform2.GetComponent<UILabel>(), 1.ToString() + StrDictionary.GetClientDictionaryString("#{1669144}"));
                }
            }
        }
        // Skill slots are filled up to the shorter of the slot count and the table list, then the
        // loop stops.
        for (int l = 0; l < SkillList.Length; l++)
        {
            if (l < dataById.LevelAddPassiveSkillList.Count)
            {
                int num7 = dataById.LevelAddPassiveSkillList[l];
                SkillList[l].name = num7.ToString();
                dataById4 = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(num7);
                if (dataById4 != null)
                {
                    UnityEngine.Transform transform = SkillList[l].Find("Icon");
                    if (transform != null)
                    {
                        UIManager.SetSprite(transform.GetComponent<UISprite>(), dataById4.Icon);
                    }
                    transform = SkillList[l].Find("Lock");
                    if (transform != null)
                    {
                        // A skill stays locked while the level is below its condition.
                        // LevelConditionList is read by the same index, so it must be at least as
                        // long.
                        transform.gameObject.SetActive(num < dataById.LevelConditionList[l]);
                        UnityEngine.Transform transform2 = transform.Find("Level");
                        if (transform2 != null)
                        {
                            UIManager.SetLabel(transform2.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{1672035}", dataById.LevelConditionList[l]));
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
        // The ladder panel lights the description tab, since class 3 has no level-up tab.
        SetButtonActive(DescTab.transform, true);
        LadderPanel.SetActive(true);
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return;
        }
        UIManager.SetLabel(LadderArtifactTitle, dataById.Title);
        UIManager.SetLabel(LadderArtifactDesc, StrDictionary.GetClientDictionaryString("#{" + dataById.DescId + "}"));
        BeginPanel.SetActive(false);
        EndPanel.SetActive(false);
        AttrPanel.SetActive(false);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDArtifactUnit artifactUnitById = ArtifactData.GetArtifactUnitById(CurId);
        // The ladder-start artifact shows the intro text, whether or not it is owned.
        if (ArtifactData.GetLadderBeginArtifactId() == CurId)
        {
            BeginPanel.SetActive(true);
            UIManager.SetLabel(LadderBeginTitle, StrDictionary.GetClientDictionaryString("#{71013}"));
            UIManager.SetLabel(LadderBeginDesc, ChatTool.SetTextColor("[B5C9D1FF]", StrDictionary.GetClientDictionaryString("#{71015}")));
            return;
        }
        // No unit or level 0 means unranked, so the end text is shown.
        if (artifactUnitById == null || artifactUnitById.Level <= 0)
        {
            EndPanel.SetActive(true);
            UIManager.SetLabel(LadderEndTitle, StrDictionary.GetClientDictionaryString("#{71014}"));
            UIManager.SetLabel(LadderEndDesc, ChatTool.SetTextColor("[B5C9D1FF]", StrDictionary.GetClientDictionaryString("#{71016}")));
            return;
        }
        AttrPanel.SetActive(true);
        // Ladder rows are keyed by the unit level, and ShenQiLevel then selects the level-up row,
        // e.g. artifact 12 with ShenQiLevel 7 reads 12007.
        Shark.Tab_Ladder dataById2 = Shark.DataInstance<Shark.Tab_Ladder>.Instance.GetDataById(artifactUnitById.Level);
        if (dataById2 == null)
        {
            return;
        }
        UIManager.SetLabel(LadderLevel, dataById2.Name);
        UIManager.SetLabel(LadderScore, artifactUnitById.Score.ToString());
        UIManager.SetSprite(LadderIcon, dataById2.RankIcon);
        // Rank is passed into the text only when the server set it.
        if (artifactUnitById.RankSpecified)
        {
            UIManager.SetLabel(LadderDesc, StrDictionary.GetClientDictionaryString("#{" + dataById2.DescStrId + "}", artifactUnitById.Rank));
        }
        else
        {
            UIManager.SetLabel(LadderDesc, StrDictionary.GetClientDictionaryString("#{" + dataById2.DescStrId + "}"));
        }
        Shark.Tab_ArtifactBaseLevelUp dataById3 = Shark.DataInstance<Shark.Tab_ArtifactBaseLevelUp>.Instance.GetDataById(CurId * 1000 + dataById2.ShenQiLevel);
        if (dataById3 == null)
        {
            return;
        }
        int num = 0;
        // The first three attributes are normal ones; indices 3 and 4 are the special attributes
        // below.
        for (int i = 0; i < LadderAttr.Length; i++)
        {
            if (i >= dataById3.AttrIdList.Count)
            {
                break;
            }
            int num2 = dataById3.AttrIdList[i];
            if (num2 >= 0)
            {
                LadderAttr[i].gameObject.SetActive(true);
                UIManager.SetLabel(LadderAttr[i], StrDictionary.GetClientDictionaryString("#{" + num2 + "}") + " " + UIManager.GetAttrValueStringIncOrDel(dataById3.AttrValueList[i], (Shark.EPropertyType)num2));
                num++;
            }
        }
        for (int j = num; j < LadderAttr.Length; j++)
        {
            LadderAttr[j].gameObject.SetActive(false);
        }
        num = 0;
        for (int k = 0; k < LadderSpecialAttr.Length; k++)
        {
            int num3 = k + 3;
            if (num3 >= dataById3.AttrIdList.Count)
            {
                break;
            }
            int num4 = dataById3.AttrIdList[num3];
            if (num4 >= 0)
            {
                LadderSpecialAttr[k].gameObject.SetActive(true);
                UIManager.SetLabel(LadderSpecialAttr[k], StrDictionary.GetClientDictionaryString("#{" + num4 + "}") + " " + UIManager.GetAttrValueStringIncOrDel(dataById3.AttrValueList[num3], (Shark.EPropertyType)num4));
                num++;
            }
        }
        // The special title shows only if at least one special attribute is shown.
        LadderSpecialAttrTitle.SetActive(num > 0);
        for (int l = num; l < LadderSpecialAttr.Length; l++)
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
        // The model is rebuilt only when the artifact's fake object id changes, so stepping
        // between artifacts that share one keeps it.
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
        ixlavo.hotfix.Utils.GetArtifactLeftAndRightActive(CurId, out active, out active2);
        LeftBtn.SetActive(active);
        RightBtn.SetActive(active2);
    }
    /// <summary>
    /// The challenge scene is offered only while the player holds the artifact's mission and the
    /// artifact is not yet activated.
    /// </summary>
    private bool CanGotoCopyScene(int nId)
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (dataById == null)
        {
            return false;
        }
        if (!GameManager.gameManager.MissionManager.IsHaveMission(dataById.MissionID))
        {
            return false;
        }
        return !ArtifactData.IsArtifactActivated(nId);
    }
    private bool AttributeLess()
    {
        Shark.Tab_ArtifactBase dataById = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurId);
        if (dataById == null)
        {
            return false;
        }
        Shark.Tab_AttributeLess dataById2 = Shark.DataInstance<Shark.Tab_AttributeLess>.Instance.GetDataById(dataById.AttributeLessId);
        if (dataById2 == null)
        {
            return false;
        }
        RoleAttrData attrData = GameManager.gameManager.PlayerDataPool.AttrData;
        int num = attrData.PAttack;
        int pMDefence = attrData.PMDefence;
        long combatValue = attrData.CombatValue;
        Shark.Tab_OccupationBase dataById3 = Shark.DataInstance<Shark.Tab_OccupationBase>.Instance.GetDataById(attrData.MenPai);
        if (dataById3 != null)
        {
            Shark.Tab_RoleBaseAttr dataById4 = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(dataById3.RoleBaseId);
            // Roles with AttackType 1 are checked on magic attack instead of physical attack.
            if (dataById4 != null && dataById4.AttackType == 1)
            {
                num = attrData.MAttack;
            }
        }
        // Falling short on any one of attack, defence or combat power is enough to warn.
        if (num < dataById2.Attack || pMDefence < dataById2.Defence || combatValue < dataById2.CombatPower)
        {
            UIManager.ShowUI(249, TipEnterCopySceneUILogic.OnOpenUI, Games.GlobeDefine.GameDefine_Globe.AttrLessCopySceneType.Artifact, CurId, dataById.AttributeLessId);
            return true;
        }
        return false;
    }
    private void ClosePanel()
    {
        IsClock = false;
        rootObj.SetActive(false);
    }
    public void PlayerTween(bool bShow)
    {
        if (AlphaTween == null)
        {
            return;
        }
        // IsClock stays true while a fade runs; Init clears it after the panel is built and
        // ClosePanel clears it on hide.
        IsClock = true;
        AlphaTween.Play(bShow);
        AlphaTween.ResetToBeginning();
        // Old finish callbacks are dropped so a close queued by an earlier hide cannot fire at the
        // end of a show.
        AlphaTween.onFinished.Clear();
        FakeObjTexture.gameObject.SetActive(bShow);
        GoToBtnEffect.SetActive(bShow);
        // On hide, the panel is deactivated only after the fade finishes, so the fade-out stays
        // visible; ClosePanel also releases IsClock.
        if (!bShow)
        {
            AlphaTween.onFinished.Clear();
            EventDelegate.Add(AlphaTween.onFinished, ClosePanel);
        }
    }
    private void SetTitleTrue(int nIndex)
    {
        for (int i = 0; i < TitleList.Length; i++)
        {
            TitleList[i].SetActive(i == nIndex);
        }
    }
}
