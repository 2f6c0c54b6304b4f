/*
 * Creates the game's managers once, hands them out through static access and drives per-frame work
 * for the network, timers, scene logic, objects, UI and camera. Awake builds the managers and
 * InitGame finishes setup after the tables are read. Update and LateUpdate then run the systems in
 * a fixed order each frame. BackToLogin and BeforeChangeScene clear shared state when the player
 * leaves the game or changes scene. Other members answer questions about the running scene, copy
 * scene cooldowns, auto-battle settings and the server version, or start scene effects loaded
 * through ABManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;

/// <summary>
/// The game manager component on the game-manager object: it creates each manager once, hands it
/// out and drives the managers from the frame loop (Update/LateUpdate called by RunHotFix).
/// </summary>
public class GameManager : ComponentBase
{
    /// <summary>
    /// Set by Awake; Instance and the static helpers below read it, so it is null until the first
    /// Awake has run.
    /// </summary>
    public static GameManager gameManager = null;

    public static GameManager Instance
    {
        get { return gameManager; }
    }

    //主界面是否显示
    public static bool IsShowMain = true;
    //配饰开放红点
    public static bool PeiShiOpRedPoint = false;
    //首次vip投资红点
    public static bool FirstVipInvestRedPoint = false;
    //最近一次弹出tip的帧
    public static int TipFrameCount = -1;

    #region 管理器
    /// <summary>
    /// Each manager is created once in Awake and never replaced. BackToLogin clears their data
    /// instead of making new ones, so references that callers keep stay valid.
    /// </summary>
    private PlayerData m_PlayerDataPool;
    public PlayerData PlayerDataPool { get { return m_PlayerDataPool; } }

    private OtherPlayerData m_OtherPlayerData;
    public OtherPlayerData OtherPlayerData { get { return m_OtherPlayerData; } }

    private SoundManager m_SoundManager;
    public SoundManager SoundManager { get { return m_SoundManager; } }

    private MissionManager m_MissionManager;
    public MissionManager MissionManager { get { return m_MissionManager; } }

    private UpAndRedPointManager m_UpAndRedPointManager;
    public UpAndRedPointManager UpAndRedPointManager { get { return m_UpAndRedPointManager; } }

    private ServerConfig m_ServerCfg;
    public ServerConfig ServerCfg { get { return m_ServerCfg; } }

    private AuctionManager m_AuctionManager;
    public AuctionManager AuctionManager { get { return m_AuctionManager; } }

    private GuildManager m_GuildManager;
    public GuildManager GuildManager { get { return m_GuildManager; } }

    private GameSettingManager m_GameSettingManager;
    public GameSettingManager GameSettingManager { get { return m_GameSettingManager; } }

    private FriendManager m_FriendManager;
    public FriendManager FriendManager { get { return m_FriendManager; } }

    private ChatManager m_ChatManager;
    public ChatManager ChatManager { get { return m_ChatManager; } }

    private EquipSetStoneManager m_EquipSetStoneManager;
    public EquipSetStoneManager EquipSetStoneManager { get { return m_EquipSetStoneManager; } }

    private TeamManager m_TeamManager;
    public TeamManager TeamManager { get { return m_TeamManager; } }

    private QuestionManager m_QuestionManager;
    public QuestionManager QuestionManagers { get { return m_QuestionManager; } }

    private FuncEventManager m_FuncEventManager;
    public FuncEventManager FuncEventManager { get { return m_FuncEventManager; } }

    private FuncPerManager m_FuncPerManager;
    public FuncPerManager FuncPerManager { get { return m_FuncPerManager; } }

    private RankManager m_RankManager;
    public RankManager RankManager { get { return m_RankManager; } }

    private GuideManager m_GuideManager;
    public GuideManager GuideManager { get { return m_GuideManager; } }

    private AnalyzeManager m_AnalyzeManager;
    public AnalyzeManager AnalyzeManager { get { return m_AnalyzeManager; } }

    private PreLoadManager m_PreLoadMgr;
    public PreLoadManager PreLoadMgr { get { return m_PreLoadMgr; } }

    private MarryManager m_MarryManager;
    public MarryManager MarryManager { get { return m_MarryManager; } }

    private MessageTipManager m_MessageTipManager;
    public MessageTipManager MessagtTipManager { get { return m_MessageTipManager; } }

    private CameraEffectManager m_CameraEffectManager;
    public CameraEffectManager CameraEffectManager { get { return m_CameraEffectManager; } }

    private ColorManager m_ColorManager;
    public ColorManager ColorManager { get { return m_ColorManager; } }

    private ActiveScene m_ActiveScene;
    public ActiveScene ActiveScene { get { return m_ActiveScene; } }

    /// <summary>
    /// Has no property; GetPowerSavingModel is the only way to reach it.
    /// </summary>
    private PowerSavingModel m_PowerSavingModel;

    //挂在GameManager物体上的逻辑组件
    private AutoSearch m_AutoSearch;
    /// <summary>
    /// Stays null if InitGame ran without a rootObj, which is why Update and BackToLogin check it
    /// first.
    /// </summary>
    public AutoSearch AutoSearch { get { return m_AutoSearch; } }

    private MissionRobot m_MissionRobot;
    public MissionRobot MissionRobot { get { return m_MissionRobot; } }

    private ProjectorManager m_ProjectorManager;
    /// <summary>
    /// Lives on its own instantiated prefab, not on this object; it stays null when that prefab
    /// fails to load.
    /// </summary>
    public ProjectorManager ProjectorManager { get { return m_ProjectorManager; } }

    //场景逻辑(由场景中的SceneLogic物体设置)
    public SceneLogicHelper SceneLogic { get; set; }

    //新手场景
    public NoviceScene m_NoviceScene = null;

    //资源管理
    public ABManagerConvert ABManager { get; set; }

    //登录信息
    public LoginData m_LoginData = new LoginData();
    /// <summary>
    /// Returns the same object as the public field m_LoginData, so a change made through either is
    /// seen by both.
    /// </summary>
    public LoginData LoginInfo { get { return m_LoginData; } }

    //物品图集
    private List<UIAtlas> m_ItemAtlasLst = new List<UIAtlas>();
    /// <summary>
    /// Filled by OnLoadAtlasRef in the order of the atlas reference prefab's list, and empty until
    /// that load finishes.
    /// </summary>
    public List<UIAtlas> ItemAtlasLst { get { return m_ItemAtlasLst; } }
    #endregion

    #region 场景与状态
    //当前场景
    public int m_RunningScene = (int)GameDefine_Globe.SCENE_DEFINE.SD_LOGIN;
    /// <summary>
    /// Starts at the login scene. CheckIsSceneCopyMap uses this id as its Tab_SceneClass key.
    /// </summary>
    public int RunningScene
    {
        get { return m_RunningScene; }
        set { m_RunningScene = value; }
    }

    public bool IsFinishReadTables { get; set; }
    public bool IsAutoCombat { get; set; }
    public bool GoToAutoCombatSwitch { get; set; }
    public bool IsLadderMatch { get; set; }
    public bool BuyLadderCountCommit { get; set; }
    public bool DiamondCompoundConfirmPanel { get; set; }
    public bool IsUpdateBatteryStateNow { get; set; }
    public bool IsSDKOnSwitchUserWhileLoading { get; set; }
    public bool IsZhuHunFirst { get; set; }
    public bool IsCopySceneEnd { get; set; }
    public long CopySceneStartTime { get; set; }
    public int SelectRoleNum { get; set; }
    public bool OnLineState { get; set; }
    public bool ShowShadowProjector { get; set; }

    public bool IsLowIOS
    {
        // systemMemorySize is given in megabytes, so this is true only on iOS devices with less
        // than 1024 MB.
        get { return EnvHelper.instance.IsUNITY_IOS() && SystemInfo.systemMemorySize < 1024; }
    }

    //服务器进入场景时给出副本id时处于副本中
    public bool IsInCopyScene
    {
        // Reads PlayerDataPool, so it must not be called before Awake has created it. A copy id of
        // zero or less means not in a copy scene.
        get { return m_PlayerDataPool.CopySceneId > 0; }
    }

    //挂机设置(按位)
    private int m_nGuaJiSetValue = 0;
    /// <summary>
    /// Empty until CheckUpdate first receives a non-empty version. After that it always holds the
    /// last version seen.
    /// </summary>
    private string m_strRemoteVersion = string.Empty;
    #endregion

    #region 设备信息
    public string MacAddr
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public string DeviceSN
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public string Idfa
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    public string GameVersion
    {
        get { return Application.version; }
    }
    #endregion

    /// <summary>
    /// ProcessInit runs Awake and HotFixStart runs it again, so each manager is made only once.
    /// </summary>
    public override void Awake()
    {
        // Set before the guard, so a repeated Awake still points Instance at this component while
        // keeping the existing managers.
        gameManager = this;
        if (m_PlayerDataPool != null)
        {
            return;
        }
        m_PlayerDataPool = new PlayerData();
        m_OtherPlayerData = new OtherPlayerData();
        m_SoundManager = new SoundManager();
        m_MissionManager = new MissionManager();
        m_UpAndRedPointManager = new UpAndRedPointManager();
        m_ServerCfg = new ServerConfig();
        m_AuctionManager = new AuctionManager();
        m_GuildManager = new GuildManager();
        m_GameSettingManager = new GameSettingManager();
        m_FriendManager = new FriendManager();
        m_ChatManager = new ChatManager();
        m_EquipSetStoneManager = new EquipSetStoneManager();
        m_TeamManager = new TeamManager();
        m_QuestionManager = new QuestionManager();
        m_FuncEventManager = new FuncEventManager();
        m_FuncPerManager = new FuncPerManager();
        m_RankManager = new RankManager();
        m_GuideManager = new GuideManager();
        m_AnalyzeManager = new AnalyzeManager();
        m_PreLoadMgr = new PreLoadManager();
        m_MarryManager = new MarryManager();
        m_MessageTipManager = new MessageTipManager();
        m_CameraEffectManager = new CameraEffectManager();
        m_ColorManager = new ColorManager();
        m_ActiveScene = new ActiveScene();
        m_PowerSavingModel = new PowerSavingModel();
        OnLineState = true;
        IsZhuHunFirst = true;
        CopySceneStartTime = 0;

        // Registered only on the first pass through Awake, so OnGuaJiSetChanged is never added
        // twice; Dispose removes it.
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.EVENT_MATTRT_RESULT_AUTO_SKILL_REFRASH, OnGuaJiSetChanged);
    }

    /// <summary>
    /// Called once the tables are read: the table driven managers and the logic components on this
    /// object are set up here.
    /// </summary>
    public void InitGame()
    {
        //逻辑组件先于设置创建: 画质设置会改阴影投影的级别
        if (rootObj != null)
        {
            m_AutoSearch = CheckAndAddComp<AutoSearch>(rootObj);
            m_MissionRobot = CheckAndAddComp<MissionRobot>(rootObj);
        }
        //阴影投影有自己的物体(相机和投影器)
        GameObject objProjector = ResourceManager.InstantiateResource("Prefab/Logic/ProjectorManager", "ProjectorManager") as GameObject;
        // InstantiateResource's result is checked because the cast gives null when the prefab is
        // missing. In that case ProjectorManager stays null.
        if (objProjector != null)
        {
            m_ProjectorManager = CheckAndAddComp<ProjectorManager>(objProjector);
        }

        // Colors, analyze logics, settings and sound all need the tables, which is why they are
        // set up here and not in Awake.
        m_ColorManager.InitColor();
        m_AnalyzeManager.InitLogics();
        m_GameSettingManager.Init();
        m_SoundManager.Init();
        // Fits the UI roots that exist now; roots created later are not adjusted unless this runs
        // again.
        setDesignContentScale();
    }

    public override void Update()
    {
        // Network and timers run first, so the scene logic, objects and UI updated below see this
        // frame's network and timer work.
        NetworkSystem.Instance.Update();
        TimerManager.Inst.Update();

        if (m_AutoSearch != null)
        {
            m_AutoSearch.ProcessUpdate();
        }
        if (m_ProjectorManager != null)
        {
            m_ProjectorManager.ProcessUpdate();
        }
        if (SceneLogic != null)
        {
            SceneLogic.ProcessUpdate();
        }
        if (m_NoviceScene != null)
        {
            m_NoviceScene.ProcessUpdate();
        }
        // Objects update before the active scene, the UI and the camera, so those see the objects'
        // positions for this frame.
        Singleton<ObjManager>.Instance.Update();
        m_ActiveScene.Update();

        UIManager vUIManager = UIManager.Instance();
        if (vUIManager != null)
        {
            vUIManager.ProcessUpdate();
        }
        if (CameraLogicHelper.Instance != null)
        {
            CameraLogicHelper.Instance.ProcessUpdate();
        }
    }

    public void LateUpdate()
    {
        // Objects, then the camera, then the projector: each step uses the final state of the one
        // before it in this frame.
        Singleton<ObjManager>.Instance.LateUpdate();
        if (CameraLogicHelper.Instance != null)
        {
            CameraLogicHelper.Instance.LateUpdate();
        }
        if (m_ProjectorManager != null)
        {
            m_ProjectorManager.LateUpdate();
        }
    }

    /// <summary>
    /// Leaves the game for the login scene: the connection is dropped, the player's data and the
    /// managers' caches are cleared, the windows are closed, and the login scene is loaded.
    /// </summary>
    public void BackToLogin()
    {
        // The connection is reset first. The object list, the players' data and the managers'
        // caches are then cleared before the UI is torn down and the login scene loads.
        NetworkSystem.Instance.Reset();
        if (m_AutoSearch != null)
        {
            m_AutoSearch.Stop();
        }
        Singleton<ObjManager>.Instance.ClearAllObj();
        m_PlayerDataPool.CleanUp();
        m_OtherPlayerData.CleanUp();
        m_ChatManager.CleanUp();
        m_TeamManager.CleanUp();
        m_MessageTipManager.CleanUp();
        m_EquipSetStoneManager.ClearData();
        // With every bit cleared, IsGuaJiOpen returns false for all setting types until the server
        // sends a new value.
        m_nGuaJiSetValue = 0;
        IsAutoCombat = false;
        IsCopySceneEnd = false;
        CopySceneStartTime = 0;
        // The windows' logic is disposed as a closed window's is (UIManager.TryDestroyUI), then the
        // windows themselves are recycled.
        foreach (ComponentBase comp in ComponetFactory.allShowComponents.Values.SelectMany(d => d.Values).Where(c => c.IsPanel).ToList())
        {
            // The panels were copied with ToList first, so the loop does not walk the factory's
            // dictionaries while RemoveComponent takes components out of them.
            ComponetFactory.Inst.RemoveComponent(comp);
        }
        UIManager.Instance().Reset();
        // Loaded last, after all state is cleared, so nothing from the old session reaches the
        // login scene.
        LoadingWindow.LoadScene(GameDefine_Globe.SCENE_DEFINE.SD_LOGIN);
    }

    /// <summary>
    /// Runs before the loading window opens for a new scene.
    /// </summary>
    public void BeforeChangeScene()
    {
        // Missions and tips react to the change first, then the scene logic if one is set, and the
        // active scene's data is released last.
        m_MissionManager.OnChangeScene();
        m_MessageTipManager.OnChangeScenClearTips();
        if (SceneLogic != null)
        {
            SceneLogic.OnChangeScene();
        }
        m_ActiveScene.RelaseActiveSceneData();
        IsCopySceneEnd = false;
    }

    //当前场景是否为副本
    public bool CheckIsSceneCopyMap()
    {
        // An id with no Tab_SceneClass row (for example the value before any scene is set) counts
        // as not a copy map.
        Tab_SceneClass vSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(RunningScene);
        if (vSceneClass == null)
        {
            return false;
        }
        return vSceneClass.Type == (int)ESceneType.SCENETYPE_COPY;
    }

    /// <summary>
    /// A copy scene is cooling down while the time stamp kept in its mission data (MMDDhhmmss) is
    /// less than CoolDownTime seconds old.
    /// </summary>
    public bool IsCopySceneCD(int nCopySceneId, bool bShowTip)
    {
        // A copy scene with no Tab_CopySceneLimit row never has a cooldown.
        Tab_CopySceneLimit vLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(nCopySceneId);
        if (vLimit == null)
        {
            return false;
        }
        // A stored stamp of 0 means no time has been recorded, so the scene is not cooling down.
        int nStamp = m_MissionManager.Missions.GetMissionDataById((EMissionDataId)vLimit.CoolDownTimeMDID);
        if (nStamp == 0)
        {
            return false;
        }
        // CurServerTime is taken as milliseconds; one millisecond is 10000 DateTime ticks.
        System.DateTime dateNow = new System.DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // The stamp is split into decimal fields, and the year comes from the current server time.
        // For example, 315143005 gives month 3, day 15, 14:30:05. Any MMDDhhmmss value fits in an
        // int, because 1231235959 is below int.MaxValue.
        System.DateTime dateStamp = new System.DateTime(dateNow.Year, nStamp / 100000000, nStamp % 100000000 / 1000000,
            nStamp % 1000000 / 10000, nStamp % 10000 / 100, nStamp % 100);
        // Duration makes the difference positive, so a stamp later than now still counts as time
        // passed.
        double fPassed = dateNow.Subtract(dateStamp).Duration().TotalSeconds;
        // For example, with CoolDownTime 600 and 200 seconds passed, this is false and the tip
        // below shows 400.
        if (fPassed >= vLimit.CoolDownTime)
        {
            return false;
        }
        if (bShowTip)
        {
            // The tip shows the whole seconds left; the fraction is dropped by the int cast.
            MessageTipManager.ShowTips(string.Format("{0}:{1}", vLimit.Name, (int)(vLimit.CoolDownTime - fPassed)));
        }
        return true;
    }

    public bool IsGuaJiOpen(EGuaJiGameSetType eType)
    {
        // The setting type is the bit index into the value last received in OnGuaJiSetChanged.
        return BitOperator.GetBitFlag(m_nGuaJiSetValue, (int)eType);
    }

    //服务器回复的挂机设置值(整型,按设置类型取位)
    private void OnGuaJiSetChanged(int nType, int nValue)
    {
        // The whole value replaces the old bits. nType is not read, so every setting changes
        // together.
        m_nGuaJiSetValue = nValue;
    }

    public PowerSavingModel GetPowerSavingModel()
    {
        return m_PowerSavingModel;
    }

    /// <summary>
    /// Fits every UI root to the screen: the side that is short against the design ratio is fitted.
    /// </summary>
    public void setDesignContentScale()
    {
        for (int i = 0; i < UIRoot.list.Count; i++)
        {
            UIRoot uiRoot = UIRoot.list[i];
            // Roots with no design height, or a screen with no height, are skipped so that neither
            // division below is by zero.
            if (uiRoot.manualHeight <= 0 || Screen.height <= 0)
            {
                continue;
            }
            // Example: a 1280x720 design gives 1.78. A 1024x768 screen (1.33) is narrower, so it
            // fits width. A 2340x1080 screen (2.17) is wider, so it fits height.
            float fDesign = uiRoot.manualWidth / (float)uiRoot.manualHeight;
            float fScreen = Screen.width / (float)Screen.height;
            uiRoot.fitWidth = fScreen < fDesign;
            // Exactly one of the two fit flags is set on each root.
            uiRoot.fitHeight = !uiRoot.fitWidth;
        }
    }

    //贴图质量 0高 1中 2低
    public void ResetRenderTexture(int nLevel)
    {
        // Unity's masterTextureLimit drops that many mip levels: 0 is full size, 1 is half and 2
        // is a quarter.
        QualitySettings.masterTextureLimit = nLevel;
    }

    /// <summary>
    /// The item atlases come from the atlas reference prefab; its AttributeList holds one atlas per
    /// IconAtlasName index.
    /// </summary>
    public void LoadAtlasRef()
    {
        // The load is asynchronous, so ItemAtlasLst stays as it was until OnLoadAtlasRef runs.
        ABManager.AddLoadTask(new PrefabLoadTask().CreateOne("UI/ItemAtlasRef", OnLoadAtlasRef, rootObj));
    }

    private void OnLoadAtlasRef(GameObject instGo, object param1, object param2, object param3)
    {
        // Cleared first, so a failed load or a prefab without an AttributeList leaves the list
        // empty rather than stale.
        m_ItemAtlasLst.Clear();
        if (instGo == null)
        {
            return;
        }
        AttributeList vList = instGo.GetComponent<AttributeList>();
        if (vList == null)
        {
            return;
        }
        for (int i = 0; i < vList.m_lstGameObj.Count; i++)
        {
            // An entry with no UIAtlas adds null rather than being skipped. This keeps each atlas
            // at the same index as in the prefab's list.
            m_ItemAtlasLst.Add(vList.m_lstGameObj[i].GetComponent<UIAtlas>());
        }
    }

    /// <summary>
    /// A server version other than the one seen before means new resources: the player is asked to
    /// go back to login so the update runs.
    /// </summary>
    public void CheckUpdate(string strRemoteVersion)
    {
        // An empty version says nothing and leaves the recorded one as it is.
        if (string.IsNullOrEmpty(strRemoteVersion))
        {
            return;
        }
        // The first version received is only recorded, because there is nothing yet to compare it
        // with.
        if (string.IsNullOrEmpty(m_strRemoteVersion))
        {
            m_strRemoteVersion = strRemoteVersion;
            return;
        }
        // For example, "1.0.5" then "1.0.5" does nothing, but a later "1.0.6" opens the box once
        // and records "1.0.6". A repeat of "1.0.6" then stays quiet.
        if (m_strRemoteVersion != strRemoteVersion)
        {
            m_strRemoteVersion = strRemoteVersion;
            // Confirming the box calls BackToLogin.
            MessageBoxLogic.OpenOKBox(StrDictionary.GetClientDictionaryString("#{11151}"), null, BackToLogin);
        }
    }

    //场景引导特效
    public void ShowSceneEffect(List<int> vEffectIds)
    {
        m_ActiveScene.ShowDymaticSceneEffect(vEffectIds);
    }

    //赤鸡 安全区特效
    public void ShowChiJiSceneEffect()
    {
        m_ActiveScene.UpdateChiJiSceneEffect();
    }

    /// <summary>
    /// The worship effect flies from the worshipping player to the king statue (MoBaiEffectItem),
    /// which shows its board when it arrives.
    /// </summary>
    public void KingMoBaiEffect(int nPlayerObjId, int nKingObjId, EKingMoBaiType eType)
    {
        Obj_Character vKing = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nKingObjId);
        Obj_Character vPlayer = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nPlayerObjId);
        // If either character is no longer in the scene, no effect is loaded.
        if (vKing == null || vPlayer == null)
        {
            return;
        }
        // The positions are copied now, so the flight path is where both stood when asked, even if
        // they move while the prefab loads.
        Vector3 vStartPos = vPlayer.Position;
        Vector3 vEndPos = vKing.Position;
        ABManager.AddLoadTask(new PrefabLoadTask().CreateOne("Prefab/Effect/MoBaiEffectItem",
            (GameObject instGo, object param1, object param2, object param3) =>
            {
                // nKingObjId is passed on so the item can find the statue again when the flight
                // ends.
                MoBaiEffectItem vItem = ComponetFactory.Inst.CheckAndCreateComponent<MoBaiEffectItem>(instGo);
                vItem.InitEffect(vStartPos, vEndPos, nKingObjId, eType);
            }, rootObj));
    }

    //已播放过的NPC声音: 没有记录(NPC声音不按是否播放过区分)
    public void ClearNPCSoundPlayedList()
    {
    }

    //界面切换音效
    public static void ChangeUIPanelSoundEffect()
    {
        // Static so it can be called from anywhere; it does nothing before a GameManager exists.
        if (gameManager != null)
        {
            gameManager.SoundManager.PlaySoundEffect(22003);
        }
    }

    //寻路失败提示: 寻路没有开始时提示
    public static void AutoFindWayFailedTip()
    {
        // The warning is logged only when an AutoSearch exists and is not searching.
        if (gameManager != null && gameManager.AutoSearch != null && !gameManager.AutoSearch.IsAutoSearching)
        {
            Debug.LogWarning("auto find way failed");
        }
    }

    public override void Dispose()
    {
        // Removes the handler that Awake registered on its first pass.
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.EVENT_MATTRT_RESULT_AUTO_SKILL_REFRASH, OnGuaJiSetChanged);
    }
}
