/*
 * Sets up and maintains the running scene. Awake makes sure a GameManager exists and registers
 * this component as its SceneLogic. It then initialises the active scene, places the main camera
 * over the entry point, creates the group-point, area-item and mission-effect managers, and
 * subscribes to scene-load events. Those events attach a LoadingEnd handler for names this object
 * accepts, and that handler fills the managers once loading ends. Each frame, Update spaces out
 * NPC display and the pruning of NPC objects. Dispose removes the subscriptions and resets every
 * field, while OnChangeScene only empties the managers.
 */
using Games.Item;
using Games.Mission;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.Scene;
using Games.GlobeDefine;

public class SceneLogicHelper : ComponentBase
{
	private GroupPointManager m_GroupPointsManager;
    private AreaItemManager m_AreaItemManager;
    private MissionSceneEffectManager m_MissionSceneEffectManager;
    private bool m_IsShowSceneAnim = false;
    /// <summary>
    /// Passed to DeleteNPCGameObject on each prune; Clear sets it back to 20.
    /// </summary>
    private float m_cacheTime = 20;
    /// <summary>
    /// Time.time after which the next ShowNPC call is due; its starting value 0 makes the first
    /// frame run it.
    /// </summary>
    private float m_npcShowTime;
    /// <summary>
    /// Time.time after which the next NPC prune is due, checked only on frames where ShowNPC also
    /// runs.
    /// </summary>
    private float m_npcDltTime;

    private GameObject m_Sword = null;
    private GameObject m_ShenBingHuanHua = null;
    private bool m_CanOpenHuanHua = true;
    private bool m_NowPlayHuanHua = false;
    
	public bool IsShowSceneAnim
    {
        get
        {
            return m_IsShowSceneAnim;
        }
        set
        {
            m_IsShowSceneAnim = value;
        }
    }

	public GroupPointManager GroupPointsManager
    {
        get
        {
            return m_GroupPointsManager;
        }
    }

    public AreaItemManager AreaItemManager
    {
        get
        {
            return m_AreaItemManager;
        }
    }

    public MissionSceneEffectManager MissionSceneEffectManager
    {
        get
        {
            return m_MissionSceneEffectManager;
        }
    }


    public override void Awake()
    {
        // Later lines use GameManager.gameManager directly, so when it is missing the GameManager
        // prefab is instantiated first.
        if(GameManager.gameManager == null)
        {
            ResourceManager.InstantiateResource("Prefab/Logic/GameManager", "GameManagerObject", null, new Vector3(), new Quaternion());
        }

        //在准备主界面场景之前重置背景颜色
        if (Camera.main != null)
        {
            Camera.main.backgroundColor = Color.black;
        }

        // Set before ActiveScene.Init; Destroy sets it back to null.
        GameManager.gameManager.SceneLogic = this;
        GameManager.gameManager.ActiveScene.Init();

        if (null != Camera.main)
        {
            //读取EnterScene
            Vector3 pos = GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterScenePos;
            // Height comes from the terrain under the cached entry position and is then raised 8
            // units, so terrain at y 12 puts the camera at y 20.
            pos = ActiveScene.GetTerrainPosition(pos);
            pos.y += 8;
            Camera.main.transform.position = pos;
        }

        if(GameManager.gameManager.AutoSearch != null)
        {
            GameManager.gameManager.AutoSearch.InitMapConnectPath();
        }

        m_GroupPointsManager = new GroupPointManager();
        m_AreaItemManager = new AreaItemManager();
        m_MissionSceneEffectManager = new MissionSceneEffectManager();
      
        // Network messages are processed only from this point, after the three managers exist.
        NetworkSystem.Instance.CanProcessMsg = true;

        if (Camera.main != null)
        {
            AudioListener listener = Camera.main.GetComponent<AudioListener>();
            if (listener != null)
                listener.enabled = false;

            Camera.main.fieldOfView = 60;
        }

        if (CameraLogicHelper.Instance != null)
        {
            Tab_SceneClass sceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if (sceneClass != null && sceneClass.RecoverCamera == true)
            {
                CameraLogicHelper.Instance.FastRecoverCamera(90);
            }
        }

        //有时候OnEnable在这里不一定响应，手动调下。
        if (rootObj != null)
        {
            // Calls the handler directly with this object's own name, so LoadingEnd can be
            // attached even when no SceneLoaded_Start event arrives for this object.
            HandleOnEnable(rootObj.name);
        }
        // Start is a private method here and is called explicitly from Awake.
        Start();

        // These handlers act only on names IsEqualObjName accepts, so events for other names are
        // ignored.
        CEventManager.Instance.RegisterEvent<string>(EEventType.SceneLoaded_Start, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.SceneLoaded_End, HandleOnDisable);

        CEventManager.Instance.RegisterEvent<bool>(EEventType.Set_SceneEffect_Sound, ActiveSceneEffectShow);
    }

    public void ActiveSceneEffectShow(bool show)
    {
        if(GameManager.gameManager.ActiveScene != null)
        {
            GameManager.gameManager.ActiveScene.SetSceneSoundEffect(show);
        }
    }

    //自己添加，因为第一个切场景的时候没有OnDisable调用。
    private void Start()
    {
        // Music starts only when the running scene is not 0, the stored SystemMusic setting is 1
        // and the sound manager has BGM enabled.
        if(GameManager.gameManager.RunningScene != 0 && PlayerPreferenceData.SystemMusic == 1 && GameManager.gameManager.SoundManager.EnableBGM == true)
        {
            PlaySceneMusic();
        }
       
    } 

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.LoadingEnd, LoadingEnd);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.LoadingEnd, LoadingEnd);
    }

    private void LoadingEnd()
    {
        // Uses the managers created in Awake; after Clear they are null.
        m_GroupPointsManager.InitSceneGroupPoints();
        m_AreaItemManager.InitSceneAreaItem();
        DamageBoardManager.PreloadDamageBoard();
    }



    public void OnLog(string message, string stacktrace, LogType type)
    {
        // Maps Unity log types to LogModule levels; Assert and Exception messages match no branch
        // and are dropped.
        if (type == LogType.Error)
        {
            LogModule.ErrorLog(message);
        }
        else if (type == LogType.Warning)
        {
            LogModule.WarningLog(message);
        }
        else if (type == LogType.Log)
        {
            LogModule.DebugLog(message);
        }
    }

    //播放场景音乐
    public void PlaySceneMusic()
    {
        if (null == GameManager.gameManager.SoundManager)
        {
            return;
        }

        int nRunningScene = GameManager.gameManager.RunningScene;
        Tab_SceneClass taSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(nRunningScene);
        if (taSceneClass == null)
        {
            return;
        }

        // A negative BGMusic id means the scene has no music; a missing Tab_Sounds entry is only
        // logged.
        if (taSceneClass.BGMusic < 0)
        {
            return; 
        }

        Tab_Sounds tabSounds = DataInstance<Tab_Sounds>.Instance.GetDataById(taSceneClass.BGMusic);
        if (tabSounds == null)
        {
            LogModule.DebugLog("sound name " + taSceneClass.BGMusic.ToString() + " is null");
            return;
        }

        // Fade-out and fade-in times come from the sound entry, not the scene entry.
        GameManager.gameManager.SoundManager.PlayBGMusic(taSceneClass.BGMusic, tabSounds.FadeOutTime, tabSounds.FadeInTime);

    }

    public override void Update()
    {
        ObjManager vObjManager = ObjManager.GetInstance();

        // At Time.time 10.00 with both timers behind, ShowNPC runs and is next due after 10.05,
        // and pruning runs and is next due after 15.00.
        if (Time.time > m_npcShowTime)
        {
            //显示NPC
            vObjManager.ShowNPC();
            //刷新时间
            m_npcShowTime = Time.time + 0.05f;
            //删除之前
            if (Time.time > m_npcDltTime)
            {
                m_npcDltTime = Time.time + 5;
                ObjManager.GetInstance().DeleteNPCGameObject(m_cacheTime);
            }
        }
    }

    public void Destroy()
    {
        if (null != GameManager.gameManager)
        {
            if (null != GameManager.gameManager.ActiveScene)
            {
                // Releases the scene data and drops the back-reference; Dispose does not call this
                // method.
                GameManager.gameManager.ActiveScene.RelaseActiveSceneData();
            }
            GameManager.gameManager.SceneLogic = null;
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (paused == false)
        {
            Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;

            if (vMainPlayer != null)
            {
                // On resume, LastHeartBeatTime is set to the current time before the first-init
                // check, so this happens during first initialisation too.
                vMainPlayer.LastHeartBeatTime = Time.time;
            }
        }

        if (GlobeVar.s_FirstInitGame == true)
        {
            return;
        }

        if (paused == true)
        {
            // On pause outside first initialisation, only a debug line is written.
            LogModule.DebugLog("OnApplicationPause:NotificationMessage2Server");
        }
    }

    public void ShowGrayEffect(bool bShow)
    {

    }

    public override void Dispose()
    {
        if (rootObj != null)
        {
            // Detaches LoadingEnd through the same name check, which covers the case where
            // SceneLoaded_End never arrived.
            HandleOnDisable(rootObj.name);
        }
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SceneLoaded_Start, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.SceneLoaded_End, HandleOnDisable);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.Set_SceneEffect_Sound, ActiveSceneEffectShow);

        // Resets every field to its starting value and drops the three managers, so their getters
        // return null afterwards.
        Clear();
    }

    private void Clear()
    {
        m_IsShowSceneAnim = false;
        m_cacheTime = 20;
        m_npcShowTime = 0f;
        m_npcDltTime = 0f;

        m_Sword = null;
        m_ShenBingHuanHua = null;
        m_CanOpenHuanHua = true;
        m_NowPlayHuanHua = false;

        m_GroupPointsManager = null;
        m_AreaItemManager = null;
        m_MissionSceneEffectManager = null;
    }

    public void OnChangeScene()
    {
        
        if (m_MissionSceneEffectManager != null)
        {
            // Empties the managers but keeps them, so LoadingEnd can refill the same instances for
            // the next scene.
            m_MissionSceneEffectManager.ClearEffect();
        }

        if (m_GroupPointsManager != null)
        {
            m_GroupPointsManager.ClearSceneGroupPoint();
        }

        if (m_AreaItemManager != null)
        {
            m_AreaItemManager.ClearAreaItem();
        }  
    }
}
