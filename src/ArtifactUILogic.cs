/*
 * Drives the artifact browser screen: five class buttons pick a class, a scene camera carousel
 * shows that class's artifacts, and an info panel shows the centred artifact with its left and
 * right neighbours, taken from the Tab_ArtifactBase table in its iteration order. Awake resolves
 * every widget, wires the buttons and fetches the scene camera logic through InitPanel, then calls
 * OnEnable and Start itself. The camera callbacks OnMoveStart and OnMoveEnd wrap each move in
 * isClicked, and OnMoveEnd sets CurTarget and CurSelectId, which the arrow and select buttons rely
 * on. When ArtifactData.ShowArtifactId is positive, a timed activation coroutine runs first, and
 * IsActveArtifact blocks input until ActiveEnd. The static entry points fire events that SetPanel
 * and SetLevelUpPanel turn into class switches and unit panel opens.
 */
using System.Collections;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;
using UnityEngine;
using ixlavo;

internal class ArtifactUILogic : ComponentBase
{
    #region UI
    private GameObject ArtifactPrefab;
    private GameObject Left;
    private GameObject Right;

    /// <summary>
    /// TitleList, BtnList and BtnRedPoint each hold five entries, one per class, indexed by class
    /// id minus one.
    /// </summary>
    private GameObject[] TitleList;
    private UIButton[] BtnList;
    private GameObject[] BtnRedPoint;

    private GameObject MainPanel;
    private TweenAlpha MainTween;

    private GameObject Background;
    private GameObject TmpBackground;

    private TweenAlpha InfoTween; 
    private GameObject UnitInfoPanel;
    private UILabel Title;
    private UILabel SubTitle;
    private UILabel GetPathName;
    private UISprite NameSprite;
    private GameObject CenterLadder;
    private GameObject CenterRedPoint;

    private GameObject LeftPanel;
    private UILabel LeftTitle;
    private UILabel LeftSubTitle;
    private UILabel LeftGetPathName;
    private UISprite LeftNameSprite;
    private GameObject LeftRedPoint;
    private GameObject LeftLadder;

    private GameObject RightPanel;
    private UILabel RightTitle;
    private UILabel RightSubTitle;
    private UILabel RightGetPathName;
    private UISprite RightNameSprite;
    private GameObject RightRedPoint;
    private GameObject RightLadder;


    private GameObject UnLockEffectPrefab;
    private GameObject UnLockEffect;
    private Transform UnLockEffectParent;

    /// <summary>
    /// The root object's active state tells Start whether the unit detail panel is open.
    /// </summary>
    private ArtifactUnitUILogic UnitLogic;

    private GameObject ActiveEffectPrefab;
    private GameObject ActiveEffect;
    private Transform ActiveEffectParent;
    #endregion

    #region Data
    /// <summary>
    /// This class id starts at 1, and CurClassId - 1 picks the button and title, so class 2 uses
    /// BtnList[1] and TitleList[1].
    /// </summary>
    private int CurClassId = 1;
    /// <summary>
    /// Holds the last artifact id received through SetPanel or SetLevelUpPanel that was found in
    /// the table; it stays -1 until then and is not reset afterwards.
    /// </summary>
    private int CacheId = -1;
    /// <summary>
    /// Holds the artifact id centred by the camera or opened in the unit panel; it is -1 until the
    /// first camera move ends.
    /// </summary>
    private int CurSelectId = -1;
    /// <summary>
    /// Holds the artifact whose activation sequence should play, copied from
    /// ArtifactData.ShowArtifactId in Awake; any value above 0 means play, and ActiveEnd sets it
    /// back to -1.
    /// </summary>
    private int ActiveId = -1;

    /// <summary>
    /// Reads the player data pool on every access rather than keeping a copy.
    /// </summary>
    private ArtifactData ArtifactData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ArtifactData;
        }
    }
    #endregion

    #region request

    private TweenAlpha AlphaStart;
    private UIPanel BackPanel;
    #endregion

    #region Other
    private TweenAlpha AlphaTween;

    private UIWidget BgWidget;

    private TweenAlpha EndAlphaTween;

    /// <summary>
    /// Holds the carousel item from the last finished camera move; it is cleared on every class
    /// change, and the left and right arrow handlers read its CurId.
    /// </summary>
    private ArtifactMoveControl CurTarget;
    /// <summary>
    /// Together with IsDrag, this tells OnPress that a release ends a drag, so the camera can
    /// settle.
    /// </summary>
    private bool Pressed;
    private bool IsDrag;
    private bool IsCameraMoving;
    private bool IsActveArtifact;
    /// <summary>
    /// Stays true from OnMoveStart until OnMoveEnd, blocking clicks and new presses while the
    /// camera travels.
    /// </summary>
    private bool isClicked;

    private ArtifactUICameraLogic ArtifactCameraLogic;
    #endregion

    /// <summary>
    /// Order matters here. InitAttr resets every field and builds m_enum, so ActiveId, the effect
    /// instances and BackPanel have to be set after it. InitPanel must run before Start because it
    /// fetches the ArtifactCameraLogic that Start and the coroutine use.
    /// </summary>
    public override void Awake()
    {
        InitAttr();
        InitButton();
        IsActveArtifact = false;
        // Any positive activation id blocks input at once, before ShowActiveEffect runs.
        ActiveId = ArtifactData.ShowArtifactId;
        if (ActiveId > 0)
        {
            IsActveArtifact = true;
        }

        // Both effects are built after InitAttr, which sets them to null. They start hidden, and
        // only the activation coroutine shows them.
        UnLockEffect = GameObject.Instantiate(UnLockEffectPrefab, UnLockEffectParent);
        UnLockEffect.SetActive(false);

        ActiveEffect = GameObject.Instantiate(ActiveEffectPrefab, ActiveEffectParent);
        ActiveEffect.SetActive(false);
        InitPanel();
        isClicked = false;
        BackPanel = Background.GetComponent<UIPanel>();
        OnEnable();
        Start();
    }

    /// <summary>
    /// Resolves widgets by fixed paths under the root and by fixed AttributeList indexes: game
    /// object 0 is the artifact prefab, 1 the unlock effect and 2 the activation effect. A missing
    /// path throws when .gameObject or GetComponent is used on the null Find result.
    /// </summary>
    private void InitAttr()
    {
        var attrs = rootObj.GetComponent<AttributeList>();

        ArtifactPrefab = attrs.m_lstGameObj[0];
        Left = rootTransform.Find("MainPanel/Main/LeftBg/Left").gameObject;
        Right = rootTransform.Find("MainPanel/Main/RightBg/Right").gameObject;

        // The five button object names, 1 to 5, are later parsed as class ids by
        // OnArtifactBtnClick.
        TitleList = new GameObject[5];
        TitleList[0] = rootTransform.Find("MainPanel/Main/Title/1").gameObject;
        TitleList[1] = rootTransform.Find("MainPanel/Main/Title/2").gameObject;
        TitleList[2] = rootTransform.Find("MainPanel/Main/Title/3").gameObject;
        TitleList[3] = rootTransform.Find("MainPanel/Main/Title/4").gameObject;
        TitleList[4] = rootTransform.Find("MainPanel/Main/Title/5").gameObject;

        BtnList = new UIButton[5];
        BtnList[0] = rootTransform.Find("MainPanel/Main/BtnList/1").GetComponent<UIButton>();
        UIEventListener.Get(BtnList[0].gameObject).onClick = OnArtifactBtnClick;
        BtnList[1] = rootTransform.Find("MainPanel/Main/BtnList/2").GetComponent<UIButton>();
        UIEventListener.Get(BtnList[1].gameObject).onClick = OnArtifactBtnClick;
        BtnList[2] = rootTransform.Find("MainPanel/Main/BtnList/3").GetComponent<UIButton>();
        UIEventListener.Get(BtnList[2].gameObject).onClick = OnArtifactBtnClick;
        BtnList[3] = rootTransform.Find("MainPanel/Main/BtnList/4").GetComponent<UIButton>();
        UIEventListener.Get(BtnList[3].gameObject).onClick = OnArtifactBtnClick;
        BtnList[4] = rootTransform.Find("MainPanel/Main/BtnList/5").GetComponent<UIButton>();
        UIEventListener.Get(BtnList[4].gameObject).onClick = OnArtifactBtnClick;

        BtnRedPoint = new GameObject[5];
        BtnRedPoint[0] = rootTransform.Find("MainPanel/Main/BtnList/1/RedPoint").gameObject;
        BtnRedPoint[1] = rootTransform.Find("MainPanel/Main/BtnList/2/RedPoint").gameObject;
        BtnRedPoint[2] = rootTransform.Find("MainPanel/Main/BtnList/3/RedPoint").gameObject;
        BtnRedPoint[3] = rootTransform.Find("MainPanel/Main/BtnList/4/RedPoint").gameObject;
        BtnRedPoint[4] = rootTransform.Find("MainPanel/Main/BtnList/5/RedPoint").gameObject;


        MainPanel = rootTransform.Find("MainPanel").gameObject;
        MainTween = MainPanel.GetComponent<TweenAlpha>();

        Background = rootTransform.Find("Bg").gameObject;
        TmpBackground = rootTransform.Find("Bg1").gameObject;

        InfoTween = rootTransform.Find("MainPanel/Main/InfoPanel").GetComponent<TweenAlpha>();

        UnitInfoPanel = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel").gameObject;
        Title = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel/Title").GetComponent<UILabel>();
        SubTitle = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel/SubTitle").GetComponent<UILabel>();
        GetPathName = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel/GetPath").GetComponent<UILabel>();
        NameSprite = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel/Name").GetComponent<UISprite>();
        CenterLadder = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel/Ladder").gameObject;
        CenterRedPoint = rootTransform.Find("MainPanel/Main/InfoPanel/ShowPanel/RedPoint").gameObject;

        LeftPanel = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel").gameObject;
        LeftTitle = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel/Title").GetComponent<UILabel>();
        LeftSubTitle = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel/SubTitle").GetComponent<UILabel>();
        LeftGetPathName = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel/GetPath").GetComponent<UILabel>();
        LeftNameSprite = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel/Name").GetComponent<UISprite>();
        LeftRedPoint = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel/RedPoint").gameObject;
        LeftLadder = rootTransform.Find("MainPanel/Main/InfoPanel/LeftPanel/Ladder").gameObject;

        RightPanel = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel").gameObject;
        RightTitle = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel/Title").GetComponent<UILabel>();
        RightSubTitle = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel/SubTitle").GetComponent<UILabel>();
        RightGetPathName = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel/GetPath").GetComponent<UILabel>();
        RightNameSprite = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel/Name").GetComponent<UISprite>();
        RightRedPoint = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel/RedPoint").gameObject;
        RightLadder = rootTransform.Find("MainPanel/Main/InfoPanel/RightPanel/Ladder").gameObject;

        UnLockEffectPrefab = attrs.m_lstGameObj[1];
        UnLockEffectParent = rootTransform.Find("Bg");

        UnitLogic = CheckAndAddComp<ArtifactUnitUILogic>(rootTransform.Find("UnitPanel").gameObject);

        ActiveEffectPrefab = attrs.m_lstGameObj[2];
        ActiveEffectParent = MainPanel.transform;

        AlphaStart = rootTransform.Find("MainPanel/Main").GetComponent<TweenAlpha>();

        BgWidget = rootTransform.Find("Bg1").GetComponent<UISprite>();
        EndAlphaTween = rootTransform.Find("Bg/Bg1/Container").GetComponent<TweenAlpha>();

        // Resets the runtime state; Awake sets ActiveId, IsActveArtifact, the effects and
        // BackPanel again after this returns.
        CurTarget = null;
        Pressed = false;
        IsDrag = false;
        IsCameraMoving = false;
        IsActveArtifact = false;

        CurClassId = 1;
        CacheId = -1;
        CurSelectId = -1;

        isClicked = false;

        ActiveId = -1;

        ArtifactCameraLogic = null;

        UnLockEffect = null;
        ActiveEffect = null;
        BackPanel = null;
        // Creating the iterator runs none of ShowActive, so ArtifactCameraLogic can still be null
        // at this point. The body starts only when ShowActiveEffect hands m_enum to the coroutine
        // manager.
        m_enum = ShowActive();
    }

    /// <summary>
    /// Button indexes map as follows: 0 is the centre unit, 1 and 8 go to the previous artifact, 2
    /// and 9 go to the next, 3 closes the screen, 4 closes the unit panel, and 5 to 7 select the
    /// centre, left and right artifacts. Buttons 0 to 2 also get press and drag handlers, so
    /// dragging on them moves the carousel while a plain click still reaches the click handler.
    /// </summary>
    private void InitButton()
    {
        var attrs = rootObj.GetComponent<AttributeList>();
        EventDelegate.Add(attrs.m_lstUIButton[0].onClick, OnArtifactUnitBtnClick);
        UIEventListener moveButtonListener = UIEventListener.Get(attrs.m_lstUIButton[0].gameObject);
        moveButtonListener.onPress = OnPress;
        moveButtonListener.onDrag = OnDrag;
        EventDelegate.Add(attrs.m_lstUIButton[1].onClick, OnLeftBtnClick);
        UIEventListener leftButtonListener = UIEventListener.Get(attrs.m_lstUIButton[1].gameObject);
        leftButtonListener.onPress = OnPress;
        leftButtonListener.onDrag = OnDrag;
        EventDelegate.Add(attrs.m_lstUIButton[2].onClick, OnRightBtnClick);
        UIEventListener rightButtonListener = UIEventListener.Get(attrs.m_lstUIButton[2].gameObject);
        rightButtonListener.onPress = OnPress;
        rightButtonListener.onDrag = OnDrag;
        EventDelegate.Add(attrs.m_lstUIButton[3].onClick, OnCloseBtnClick);
        EventDelegate.Add(attrs.m_lstUIButton[4].onClick, OnCloseUnitPanelBtnClick);
        EventDelegate.Add(attrs.m_lstUIButton[5].onClick, OnSelectArtifactBtnClick);
        EventDelegate.Add(attrs.m_lstUIButton[6].onClick, OnLeftSelectArtifactBtnClick);
        EventDelegate.Add(attrs.m_lstUIButton[7].onClick, OnRightSelectArtifactBtnClick);
        EventDelegate.Add(attrs.m_lstUIButton[8].onClick, OnLeftBtnClick);
        EventDelegate.Add(attrs.m_lstUIButton[9].onClick, OnRightBtnClick);
    }

    /// <summary>
    /// OnDisable runs first because it unregisters events, hides both effects and stops the
    /// coroutine, and all of that needs the references that are nulled afterwards.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        // The carousel object belongs to the scene, so it is only hidden here.
        if (ArtifactCameraLogic != null)
        {
            ArtifactCameraLogic.ArtifactObj.SetActive(false);
        }
        ArtifactPrefab = null;
        Left = null;
        Right = null;
        TitleList[0] = null;
        TitleList[1] = null;
        TitleList[2] = null;
        TitleList[3] = null;
        TitleList[4] = null;
        BtnList[0] = null;
        BtnList[1] = null;
        BtnList[2] = null;
        BtnList[3] = null;
        BtnList[4] = null;
        BtnRedPoint[0] = null;
        BtnRedPoint[1] = null;
        BtnRedPoint[2] = null;
        BtnRedPoint[3] = null;
        BtnRedPoint[4] = null;
        MainPanel = null;
        MainTween = null;
        Background = null;
        TmpBackground = null;
        InfoTween = null;
        UnitInfoPanel = null;
        Title = null;
        SubTitle = null;
        GetPathName = null;
        NameSprite = null;
        CenterLadder = null;
        CenterRedPoint = null;
        LeftPanel = null;
        LeftTitle = null;
        LeftSubTitle = null;
        LeftGetPathName = null;
        LeftNameSprite = null;
        LeftRedPoint = null;
        LeftLadder = null;
        RightPanel = null;
        RightTitle = null;
        RightSubTitle = null;
        RightGetPathName = null;
        RightNameSprite = null;
        RightRedPoint = null;
        RightLadder = null;
        UnLockEffectPrefab = null;
        UnLockEffectParent = null;
        UnitLogic = null;
        ActiveEffectPrefab = null;
        ActiveEffectParent = null;
        AlphaStart = null;
        BgWidget = null;
        EndAlphaTween = null;
        m_enum = null;

        AlphaStart = null;
        BgWidget = null;
        EndAlphaTween = null;

        CurTarget = null;

        ArtifactCameraLogic = null;

        UnLockEffect = null;
        ActiveEffect = null;
        BackPanel = null;
        // Clears every onClick list on the listed buttons, which removes the EventDelegate entries
        // InitButton added; the UIEventListener press and drag handlers are left as they are.
        var attrs = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < attrs.m_lstUIButton.Count; i++)
        {
            attrs.m_lstUIButton[i].onClick.Clear();
        }
    }

    /// <summary>
    /// Awake calls this directly. With an activation pending, it plays that sequence. Otherwise, if
    /// the unit panel is closed, it jumps to the first artifact in table order that shows a red
    /// point. Example: if that artifact is in class 3, CurClassId becomes 3, the class 3 carousel
    /// is built and QuickMoveTo centres the artifact.
    /// </summary>
    void Start()
    {
        CEventManager.Instance.FireEvent(EEventType.ShowArtifactMainCamera, false);
        Background.SetActive(true);
        MainPanel.SetActive(true);
        if (ActiveId > 0)
        {
            ShowActiveEffect();
        }
        else
        {
            if (!UnitLogic.rootObj.activeSelf)
            {
                int nartifactId = -1;
                int nclassId = CurClassId;
                foreach (var kv in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
                {
                    if (GameManager.gameManager.PlayerDataPool.ArtifactData.CanShowRedPoint(kv.Key))
                    {
                        nartifactId = kv.Key;
                        nclassId = kv.Value.Class;
                        break;
                    }
                }

                // nartifactId stays -1 when no artifact shows a red point, and the screen stays on
                // the current class.
                if (nartifactId > 0)
                {
                    CurClassId = nclassId;
                    InitPanel();    
                    ArtifactCameraLogic.QuickMoveTo(nartifactId);
                }
            }
        }
        // Bg1 is hidden as the last step, after the initial panel state is set.
        CloseBackGround();
    }

    /// <summary>
    /// Registers three refresh handlers; OnDisable must unregister the same three with matching
    /// signatures.
    /// </summary>
    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.UpdateArtifactPanel, SetPanel);
        CEventManager.Instance.FireEvent(EEventType.OpenArtifactCamera, false);
        CEventManager.Instance.FireEvent(EEventType.ArtifactPanel_Enable);
        CEventManager.Instance.RegisterEvent<int>(EEventType.UpdateArtifactLevelUpPanel, SetLevelUpPanel);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateArtifactUnitInfo, UpdateUnitInfo);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UpdateArtifactPanel, SetPanel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UpdateArtifactLevelUpPanel, SetLevelUpPanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateArtifactUnitInfo, UpdateUnitInfo);
        var mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (mainPlayer != null)
        {
            // The camera event is fired again with whether the main player's BloodAwakenId is
            // positive; when there is no main player, neither event fires.
            CEventManager.Instance.FireEvent(EEventType.OpenArtifactCamera, mainPlayer.BloodAwakenId > 0);
            CEventManager.Instance.FireEvent(EEventType.ArtifactPanel_Disable);
        }
        UnLockEffect.SetActive(false);
        ActiveEffect.SetActive(false);

        // Stops the activation coroutine so it cannot touch the effects after the screen closes.
        StartCoroutineManager.inst.StopFun(m_enum);
    }

    /// <summary>
    /// Each frame, puts the Bg panel object on layer 26 and sets its sorting layer to that layer's
    /// name. It writes only when the layer differs, so any change to the layer is undone on the
    /// next frame.
    /// </summary>
    public override void Update()
    {
        if (BackPanel != null)
        {
            if (BackPanel.gameObject.layer != 26)
            {
                BackPanel.gameObject.layer = 26;
                BackPanel.sortingLayerName = LayerMask.LayerToName(26);
            }
        }
    }

    #region UIButtons
    /// <summary>
    /// The sound plays before the click guard, so a blocked click still makes a sound. The class id
    /// comes from the button's object name. A class with no table rows shows a tip for classes 3, 4
    /// and 5 and returns silently for the others; in both cases the current class stays as it was.
    /// </summary>
    public void OnArtifactBtnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22003);
        if (CanNotClick())
        {
            return;
        }
        int nClassId = -1;
        if (!int.TryParse(go.name, out nClassId))
        {
            return;
        }
        if (nClassId < 0)
        {
            return;
        }
        bool isFind = false;
        foreach (var kv in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
        {
            if (kv.Value.Class == nClassId)
            {
                isFind = true;
                break;
            }
        }
        if (!isFind)
        {
            if (nClassId == 3)
            {
                MessageTipManager.ShowTips(11901);
            }
            else if (nClassId == 4)
            {
                MessageTipManager.ShowTips(11902);
            }
            else if (nClassId == 5)
            {
                MessageTipManager.ShowTips(11903);
            }
            return;
        }

        CurClassId = nClassId;
        InitPanel();
    }

    // 滑动摄像头开始
    private void OnMoveStart(ArtifactMoveControl target)
    {
        InfoTween.PlayForward();
        // Blocks clicks and new presses until OnMoveEnd clears the flag.
        isClicked = true;
    }
    // 滑动摄像头结束
    private void OnMoveEnd(ArtifactMoveControl target)
    {
        // CurTarget is set before SelectArtifact so the arrow buttons have a current item as soon
        // as the move ends.
        CurTarget = target;
        SelectArtifact(target);
        InfoTween.PlayReverse();
        isClicked = false;
    }

    // 选择器
    private void SelectArtifact(ArtifactMoveControl target)
    {
        // Utils decides whether left and right neighbours exist. The Left and Right objects'
        // active states then decide which side panels UpdateUnitInfo fills, so they must be set
        // before it runs.
        CurSelectId = target.CurId;
        bool leftActive = false;
        bool rightActive = false;
        Utils.GetArtifactLeftAndRightActive(CurSelectId, out leftActive, out rightActive);
        Left.SetActive(leftActive);
        Right.SetActive(rightActive);
        UpdateUnitInfo();
    }

    // 数据刷新
    private void UpdateUnitInfo()
    {
        // Fills the centre panel for CurSelectId and the side panels for its neighbours. Class 3
        // rows hide the get-path label and show the ladder block instead. When the
        // UpdateArtifactUnitInfo event calls this, the side panels reuse the Left and Right states
        // from the last SelectArtifact. It returns with no change when CurSelectId is not in the
        // table, such as -1 before the first move.
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurSelectId);
        if (data == null)
        {
            return;
        }
        UIManager.SetLabel(Title, data.Title);
        UIManager.SetSprite(NameSprite, data.NameSprite);
        UIManager.SetLabel(SubTitle, data.SubTitle);
        GetPathName.gameObject.SetActive(data.Class != 3);
        UIManager.SetLabel(GetPathName, data.GetpathName);
        CenterRedPoint.SetActive(ArtifactData.CanShowRedPoint(CurSelectId));
        CenterLadder.gameObject.SetActive(data.Class == 3);
        if (data.Class == 3)
        {
            ResetLadderItem(CenterLadder.transform, CurSelectId);
        }

        //--- left ---
        bool leftActive = Left.activeSelf;
        bool rightActive = Right.activeSelf;

        LeftPanel.SetActive(leftActive);
        if (leftActive)
        {
            Shark.Tab_ArtifactBase leftData = GetLeftArtifactData(CurSelectId);
            if (leftData != null)
            {
                UIManager.SetLabel(LeftTitle, leftData.Title);
                UIManager.SetSprite(LeftNameSprite, leftData.NameSprite);
                UIManager.SetLabel(LeftSubTitle, leftData.SubTitle);
                LeftGetPathName.gameObject.SetActive(leftData.Class != 3);
                UIManager.SetLabel(LeftGetPathName, leftData.GetpathName);
                LeftRedPoint.SetActive(ArtifactData.CanShowRedPoint(leftData.Id));

                LeftLadder.gameObject.SetActive(data.Class == 3);
                if (leftData.Class == 3)
                {
                    ResetLadderItem(LeftLadder.transform, leftData.Id);
                }
            }
        }

        //--- right ---
        RightPanel.SetActive(rightActive);
        if (rightActive)
        {
            Shark.Tab_ArtifactBase rightData = GetRightArtifactData(CurSelectId);
            if (rightData != null)
            {
                UIManager.SetLabel(RightTitle, rightData.Title);
                UIManager.SetSprite(RightNameSprite, rightData.NameSprite);
                UIManager.SetLabel(RightSubTitle, rightData.SubTitle);
                RightGetPathName.gameObject.SetActive(rightData.Class != 3);
                UIManager.SetLabel(RightGetPathName, rightData.GetpathName);
                RightRedPoint.SetActive(ArtifactData.CanShowRedPoint(rightData.Id)); 
                RightLadder.gameObject.SetActive(data.Class == 3);
                if (rightData.Class == 3)
                {
                    ResetLadderItem(RightLadder.transform, rightData.Id);
                }
            }
        }
        // The class button red points are refreshed on every info refresh.
        UpdateBtnRedPoint();
    }

    /// <summary>
    /// Walks the table in iteration order and keeps the last same-class row seen before nId.
    /// Example: with class rows 101, 102 and 103 in that order, nId 102 gives 101 and nId 101 gives
    /// null. The result is also null when nId is not in the table.
    /// </summary>
    private Shark.Tab_ArtifactBase GetLeftArtifactData(int nId)
    {
        var nowData = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (nowData == null)
        {
            return null;
        }
        Shark.Tab_ArtifactBase leftData = null;
        foreach (var kv in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
        {
            if (kv.Value.Class == nowData.Class)
            {
                if (kv.Key == nId)
                {
                    break;
                }
                else
                {
                    leftData = kv.Value;
                }
            }
        }
        return leftData;
    }

    /// <summary>
    /// Returns the first same-class row after nId in iteration order. With class rows 101, 102 and
    /// 103, nId 102 gives 103 and nId 103 gives null.
    /// </summary>
    private Shark.Tab_ArtifactBase GetRightArtifactData(int nId)
    {
        var nowData = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (nowData == null)
        {
            return null;
        }
        Shark.Tab_ArtifactBase rightData = null;
        bool bFind = false;
        foreach (var kv in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
        {
            if (kv.Value.Class == nowData.Class)
            {
                if (kv.Key == nId)
                {
                    bFind = true;
                }
                else
                {
                    if (bFind)
                    {
                        rightData = kv.Value;
                        break;
                    }
                }
            }
        }
        return rightData;
    }

    // 中间的神器单位按钮
    public void OnArtifactUnitBtnClick()
    {
        // Uses the same click guard as the other buttons. OnSwitchUnit also comes through here, so
        // an event-driven open is dropped while the camera moves or the activation plays.
        if (CanNotClick())
        {
            return;
        }
        // Calling ResetToBeginning after PlayForward restarts the main panel tween from its start
        // each time the unit panel opens.
        MainTween.PlayForward();
        MainTween.ResetToBeginning();

        UnitLogic.rootObj.SetActive(true);
        // The unit panel is opened for CurSelectId, which is -1 until a camera move has ended or
        // OnSwitchUnit has set it.
        UnitLogic.Init(CurSelectId, false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22001);
    }

    // 上一个
    public void OnLeftBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22021);
        if (CanNotClick())
        {
            return;
        }
        // Reads the id from CurTarget, which OnMoveEnd sets. The loop keeps the last same-class
        // key lower than the current id seen before reaching it. Example: with rows 101, 102 and
        // 103, starting from 103 picks 102; starting from 101 leaves nId at -1, and the camera
        // does not move.
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurTarget.CurId);
        if (data == null)
        {
            return;
        }
        int nId = -1;
        foreach (var kv in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
        {
            if (kv.Value.Class == data.Class)
            {
                if (kv.Key < data.Id)
                {
                    nId = kv.Key;
                }
                if (kv.Key == data.Id)
                {
                    break;
                }
            }
        }
        if (nId < 0)
        {
            return;
        }
        ArtifactCameraLogic.CameraMoveTo(nId);
    }

    // 下一个
    public void OnRightBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22021);
        if (CanNotClick())
        {
            return;
        }
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurTarget.CurId);
        if (data == null)
        {
            return;
        }
        int nId = -1;

        // Rows in the ladder-begin row's class whose Index is past that row's Index are skipped,
        // so this button cannot step beyond the ladder-begin row. Example: with the ladder begin
        // at Index 3 in class 3, starting from that row skips every later class 3 row and nId
        // stays -1. Without ladder-begin data, it moves to the plain next same-class row.
        var nLadderBeginData = Utils.GetLadderBeginData();
        bool bFind = false;    
        foreach (var kv in Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetData())
        {
            if (nLadderBeginData != null)
            {
                if (nLadderBeginData.Class == kv.Value.Class)
                {
                    if (kv.Value.Index > nLadderBeginData.Index)
                    {
                        continue;
                    }
                }
            }
            if (kv.Value.Class == data.Class)
            {
                if (kv.Key == data.Id)
                {
                    bFind = true;
                }
                else
                {
                    if (bFind)
                    {
                        nId = kv.Key;
                        break;
                    }
                }
            }
        }
        if (nId < 0)
        {
            return;
        }
        ArtifactCameraLogic.CameraMoveTo(nId);
    }

    // 关闭界面
    public void OnCloseBtnClick()
    {
        // ShowArtifactId is reset so reopening the screen does not replay the activation.
        UIManager.CloseUI(EUIID.UI_Artifact);
        ArtifactData.ShowArtifactId = -1;
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22002);
    }

    // 关闭中间单位
    public void OnCloseUnitPanelBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22002);
        // Ignored while UnitLogic.IsClock is true; the sound plays either way.
        if (UnitLogic.IsClock)
        {
            return;
        }
        MainTween.PlayReverse();
        MainTween.ResetToBeginning();
        UnitLogic.PlayerTween(false);
        // Centres the carousel on UnitLogic.CurShowId rather than CurSelectId, using QuickMoveTo
        // instead of the CameraMoveTo that the arrows use.
        ArtifactCameraLogic.QuickMoveTo(UnitLogic.CurShowId);
    }

    public void OnSelectArtifactBtnClick()
    {
        // Acts on the centred artifact; the left and right variants below use the neighbour
        // lookups.
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(CurSelectId);
        // 中间的人替作为或者取消为作战人员
        if (data != null)
        {
            this.SelectArtifact(data);
        }
    }
    public void OnLeftSelectArtifactBtnClick()
    {
        Shark.Tab_ArtifactBase leftData = GetLeftArtifactData(CurSelectId);
        if (leftData != null)
        {
            SelectArtifact(leftData);
        }
    }
    public void OnRightSelectArtifactBtnClick()
    {
        Shark.Tab_ArtifactBase rightData = GetRightArtifactData(CurSelectId);
        if (rightData != null)
        {
            SelectArtifact(rightData);
        }
    }
    /// <summary>
    /// data must be non-null; the left and right buttons skip the call when the neighbour lookup
    /// returns null at the ends of a class.
    /// </summary>
    private void SelectArtifact(Shark.Tab_ArtifactBase data)
    {
        // Works as a toggle. An already selected artifact skips the count check and is requested
        // as a deselect, while a new selection is refused with a tip once two are selected.
        // Example: with two selected, pressing a third shows the tip, while pressing one of the
        // two sends IsSelect false.
        bool beenSelected = ArtifactData.IsSelectArtifact(data.Id);
        if (!beenSelected)
        {
            if (ArtifactData.SelectList.Count >= 2)
            {
                MessageTipManager.ShowTips(71017);
                return;
            }
        }
        // Only activated class 3 artifacts get past these checks; the others return without a
        // message.
        if (data.Class != 3)
        {
            return;
        }

        if (!ArtifactData.IsArtifactActivated(data.Id))
        {
            return;
        }

        // Only the request is sent; no local selection state changes here.
        var askMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectArtifact_Ask();
        askMsg.Id = data.Id;
        askMsg.IsSelect = !beenSelected;
        Shark.NetworkSystem.Instance.SendMessage(askMsg);
    }
    #endregion

    /// <summary>
    /// Ignored while the activation plays or a camera move is flagged. A new press during a move is
    /// dropped, but a release still goes through. Releasing after a drag calls AutoMoveCamera and
    /// clears IsDrag.
    /// </summary>
    public void OnPress(GameObject go, bool bPress)
    {
        if (IsCameraMoving)
        {
            return;
        }
        if (IsActveArtifact)
        {
            return;
        }

        if(isClicked && bPress)
        {
            return;
        }

        Pressed = bPress;
        if (!Pressed && IsDrag)
        {
            ArtifactCameraLogic.AutoMoveCamera();
            IsDrag = false;
        }
    }

    public void OnDrag(GameObject go, Vector2 delta)
    {
        // Only drags after an accepted press pass their horizontal delta to the camera. IsDrag is
        // set only when the camera logic exists, so without it a release never calls
        // AutoMoveCamera.
        if (!Pressed)
        {
            return;
        }
        if (IsCameraMoving)
        {
            return;
        }
        if (ArtifactCameraLogic != null)
        {
            ArtifactCameraLogic.SetCameraPosX(delta.x);
            IsDrag = true;
        }
    }

    // 面板刷新
    private void InitPanel()
    {
        // Switches to the class in CurClassId: updates the class buttons, then rebuilds the
        // carousel for that class.
        SetButtonUnEnable(CurClassId - 1);
        InitArtifactList(CurClassId);
    }
    // 选中神器刷新
    private void InitArtifactList(int nClassId)
    {
        // The scene camera logic is fetched once and given the move callbacks; later calls reuse
        // it. CurTarget is cleared because no item of the new class is centred yet, and Init
        // receives whether an activation is pending.
        if (ArtifactCameraLogic == null)
        {
            ArtifactCameraLogic = GameManager.gameManager.ActiveScene.ArtifactCameraLogic;
            ArtifactCameraLogic.SetDel(OnMoveStart, OnMoveEnd);
            ArtifactCameraLogic.SetObjActive();
        }
        CurTarget = null;
        SetButtonUnEnable(nClassId - 1);
        SetTitleTrue(nClassId - 1);

        ArtifactCameraLogic.Init(nClassId, ActiveId > 0);   
    }

    /// <summary>
    /// nIndex starts at zero. The current class's button is disabled with its Height child shown,
    /// and every other button is enabled; an nIndex of -1 or 5 enables all five.
    /// </summary>
    private void SetButtonUnEnable(int nIndex)
    {
        for (int i = 0; i < BtnList.Length; i++)
        {
            bool isEnable = i != nIndex;
            BtnList[i].isEnabled = isEnable;
            var height = BtnList[i].transform.Find("Height");
            if (height != null)
            {
                height.gameObject.SetActive(!isEnable);
            }
        }
    }

    /// <summary>
    /// Shows only the title at nIndex; an index out of range hides all five.
    /// </summary>
    private void SetTitleTrue(int nIndex)
    {
        for (int i = 0; i < TitleList.Length; i++)
        {
            TitleList[i].SetActive(i == nIndex);
        }
    }

    /// <summary>
    /// Handles UpdateArtifactPanel from OnOpenUI. A known id switches to its class and is cached.
    /// The panel is then rebuilt and, if any id has been cached, that unit's panel opens, so an
    /// unknown id rebuilds the current class and reopens the last cached unit.
    /// </summary>
    private void SetPanel(int nId)
    {
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (data != null)
        {
            CurClassId = data.Class;
            CacheId = nId;
        }
        InitPanel();
        if (CacheId > 0)
        {
            OnSwitchUnit(CacheId);
        }
    }

    /// <summary>
    /// Works like SetPanel but is skipped while the activation runs. For a class 1 artifact whose
    /// unit record exists, it then switches the unit panel to its level-up tab.
    /// </summary>
    private void SetLevelUpPanel(int nId)
    {
        if (IsActveArtifact)
        {
            return;
        }
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (data != null)
        {
            CurClassId = data.Class;
            CacheId = nId;
        }
        InitPanel();
        if (CacheId > 0)
        {
             OnSwitchUnit(CacheId);
            if (data != null && data.Class == 1)
             {
                 object u = ArtifactData.GetArtifactUnitById(CacheId);
                 if (u != null)
                 {
                    UnitLogic.OnLevelUpTabBtnClick();
                 }
             }
        }
    }

    // 阶跃刷新
    private void ResetLadderItem(Transform trans, int nId)
    {
        // Sets the Select, Combat, Begin and End children of a ladder block, skipping any that are
        // missing; data is the player's unit record for nId, or null. Select and Combat show only
        // when a record exists, and the arrow only when the artifact is selected. Begin shows only
        // for the ladder-begin id, and End only when there is no record and the id is not the
        // ladder begin.
        Shark.Tab_ArtifactBase dataSys = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(nId);
        if (dataSys == null)
        {
            return;
        }

        var data = ArtifactData.GetArtifactUnitById(nId);
        int nBeginId = ArtifactData.GetLadderBeginArtifactId();

        Transform findTransform = trans.Find("Select");
        if (findTransform != null)
        {
            findTransform.gameObject.SetActive(data != null);
            if (data != null)
            {
                var arrow = findTransform.Find("Arrow");
                if (arrow != null)
                {
                    arrow.gameObject.SetActive(ArtifactData.IsSelectArtifact(nId));
                }
            }
        }

        findTransform = trans.Find("Combat");
        if (findTransform != null)
        {
            findTransform.gameObject.SetActive(data != null);
            if (data != null)
            {
                // The combat value is computed from the unit's id and level and laid out in the
                // CombatList grid, which must exist whenever Combat does.
                UITool.SetCombat(ArtifactData.GetArtifactCombat(data.Id, data.Level), findTransform.Find("CombatList").GetComponent<UIGrid>());
            }
        }

        findTransform = trans.Find("Begin");
        if (findTransform != null)
        {
            findTransform.gameObject.SetActive(nBeginId == nId ? true : false);
        }

        findTransform = trans.Find("End");
        if (findTransform != null)
        {
            findTransform.gameObject.SetActive(data == null && !(nBeginId == nId));
        }
    }

    #region other

    private void OnSwitchUnit(int nId)
    {
        // CurSelectId must be set first because OnArtifactUnitBtnClick opens the unit panel for
        // it.
        CurSelectId = nId;
        OnArtifactUnitBtnClick();
    }

    private bool CanNotClick()
    {
        // isClicked covers camera moves, and IsActveArtifact covers the activation sequence.
        return isClicked || IsActveArtifact;
    }

    // Bg变为黑色背景
    private void CloseBackGround()
    {
        TmpBackground.SetActive(false);
    }
    #endregion

    #region ActiveEffect
    // 激活特效开始
    private void ShowActiveEffect()
    {
        // Switches to the activated artifact's class before starting m_enum, so the carousel holds
        // the artifact that the sequence moves to.
        Shark.Tab_ArtifactBase data = Shark.DataInstance<Shark.Tab_ArtifactBase>.Instance.GetDataById(ActiveId);
        if (data == null)
        {
            return;
        }
        IsActveArtifact = true;
        CurClassId = data.Class;
        InitPanel();
        StartCoroutineManager.inst.ProcessFun(m_enum);
    }

    private IEnumerator m_enum;

    // 激活特效流程
    private IEnumerator ShowActive()
    {
        // The timeline runs in four steps. It hides the model and moves to it in gray; 1 s later
        // it shows the unlock effect and the model with Bg1 transparent; 0.8 s later it shows the
        // activation effect and plays its sound; 0.4 s later it removes the gray. ActiveEnd
        // follows 1 s after that, about 3.2 s in all.
        AlphaStart.PlayForward();
        AlphaStart.ResetToBeginning();
        ArtifactCameraLogic.SetModelDisappear(ActiveId, true);

        ArtifactCameraLogic.ActiveMoveTo(ActiveId);
        ArtifactCameraLogic.SetGray(true);
        yield return new WaitForSeconds(1);

        UnLockEffect.SetActive(true);
        BgWidget.alpha = 0;
        ArtifactCameraLogic.SetModelActive(ActiveId);
        yield return new WaitForSeconds(0.8f);

        ActiveEffect.SetActive(true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundID.ID_22020);
        yield return new WaitForSeconds(0.4f);

        ArtifactCameraLogic.SetGray(false);
        yield return new WaitForSeconds(1);


        ActiveEnd();
    }

    /// <summary>
    /// Undoes the sequence's visual state and replays the end fade from its start. It clears
    /// ActiveId, ShowArtifactId and IsActveArtifact so input works again and the sequence does not
    /// replay.
    /// </summary>
    private void ActiveEnd()
    {
        ActiveEffect.SetActive(false);
        UnLockEffect.SetActive(false);
        BgWidget.alpha = 1;
        EndAlphaTween.ResetToBeginning();
        EndAlphaTween.PlayForward();
        AlphaStart.PlayReverse();
        AlphaStart.ResetToBeginning();
        ArtifactCameraLogic.SetModelDisappear(ActiveId, false);
        IsActveArtifact = false;
        ActiveId = -1;
        ArtifactData.ShowArtifactId = -1;
    }

    #endregion

    #region RedPoint
    /// <summary>
    /// Button i shows the red point of class i + 1; for example, BtnRedPoint[2] follows class 3.
    /// </summary>
    private void UpdateBtnRedPoint()
    {
        for (int i = 0; i < BtnRedPoint.Length; i++)
        {
            BtnRedPoint[i].SetActive(ArtifactData.CanClassShowRedPoint(i + 1));
        }
    }
    #endregion

    #region static
    public static void OnOpenUI(bool bSucc, params object[] param)
    {
        // param[0] must be a boxed int artifact id. The event reaches SetPanel only while an
        // instance is registered through OnEnable.
        CEventManager.Instance.FireEvent(EEventType.UpdateArtifactPanel, (int)param[0]);
    }

    public static void ShowLevelUpPanel(bool bSucc, params object[] param)
    {
        // Works like OnOpenUI but is routed to SetLevelUpPanel.
        CEventManager.Instance.FireEvent(EEventType.UpdateArtifactLevelUpPanel, (int)param[0]);
    }
    #endregion
}
