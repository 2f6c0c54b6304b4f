/*
 * Moves the main player automatically to a target point, walking, mounting or flying as needed.
 * BuildPath is the usual entry point. For a target in another scene it sends a scene change
 * request and caches its arguments, and Update replays them once the running scene matches. For a
 * target in the current scene it calls BuildPathInline, which chooses a movement mode, fills the
 * AutoSearchPath waypoint list and starts the StartBeginMove coroutine. Each Update then checks
 * for arrival, removes reached waypoints, re-issues moves at a fixed interval, and lands or
 * finishes, invoking the stored PathSearchDelegate. The team ship and fly bus routes reuse the
 * same waypoint list, callback fields and Stop reset.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine.AI;
using UnityEngine;

using Games.LogicObj;
using Games.Scene;
using Games.GlobeDefine;
using Shark;

//go to next point,mainplayer sel;ect next point
public class AutoSearch : ComponentBase
{
    /// <summary>
    /// Completion callback, invoked with the stored m_delParam array by OnPathSearchFinish, or by
    /// SearchMonster when a watched monster is found.
    /// </summary>
    public delegate void PathSearchDelegate(params object[] param);
    /// <summary>
    /// Arrival callback, invoked with SceneDelegateParam once the running scene equals the cached
    /// end point's scene.
    /// </summary>
    public delegate void SceneDelegate(int nParam);
    /// <summary>
    /// In ChoiceMoveMode, a land route shorter than this turns flying off. CalcSearchDistanceOnLand
    /// also returns this value when no complete land path exists, so an unreachable target is never
    /// reported as shorter than the limit. Update keeps retrying take-off only while the straight
    /// distance exceeds it.
    /// </summary>
    private const int FLY_PATHFIND_LIMIT = 40; 
    /// <summary>
    /// In ChoiceMoveMode, a land route shorter than this is walked without mounting.
    /// </summary>
    private const int MOUNT_PATHFIND_LIMIT = 10; 
    /// <summary>
    /// In BuildPath, fly shoe targets closer than this are walked instead, after a tip is shown.
    /// </summary>
    private const int SHOE_PATHFIND_LIMIT = 20; 

    private bool m_bIsAutoSearching;
    /// <summary>
    /// Current search target, read by the fly check, ChoiceMoveMode, OnLand, LeaveTempManual and
    /// the OnArriveScene setter. BuildPath replaces the reference, while Stop only calls Clean on
    /// the existing object.
    /// </summary>
    private AutoSearchPoint m_EndPointCache = new AutoSearchPoint();

    private SceneDelegate m_SceneDelegate;
    /// <summary>
    /// Snapshot of a path request's arguments, kept while a scene change or team ship boarding is
    /// pending. Because it is a struct, the property getters below return copies, so CleanUp or
    /// field writes through SceneCached or TeamShipCached change only the copy unless the copy is
    /// assigned back.
    /// </summary>
    public struct SceneChangeCached
    {
        public AutoSearchPoint endPoint;
        public bool isUseFlyPath;
        public bool IsUseMount;
        public float stopRange;
        public PathSearchDelegate pathSearchDelegate;
        public object[] delParam;
        public void CleanUp()
        {
            endPoint = null;
            isUseFlyPath = false;
            IsUseMount = false;
            stopRange = 0;
            pathSearchDelegate = null;
            delParam = null;
        }

        /// <summary>
        /// Tests only endPoint; the other fields may still hold values from an earlier request.
        /// </summary>
        public bool IsEmpty() { return (endPoint == null); }
    }
    /// <summary>
    /// Returns a copy of the cached request; Update and BuildPath read and clean m_SceneCached
    /// directly instead.
    /// </summary>
    public SceneChangeCached SceneCached { 
        get{return m_SceneCached;} 
        set{m_SceneCached = value;} 
    }
    private SceneChangeCached m_SceneCached;
    /// <summary>
    /// Filled by BuildTeamShipPath when the player is team leader and emptied by
    /// CleanTeamShipCache.
    /// </summary>
    public SceneChangeCached TeamShipCached
    {
        get { return m_TeamShipCached; }
        set { m_TeamShipCached = value; }
    }
    private SceneChangeCached m_TeamShipCached;
    /// <summary>
    /// Owns the waypoint list AutoSearchPosCache. Index 0 is the next target and the last entry is
    /// the destination; BeginFlyMove, BeginWalkMove and GotoNextPoint all depend on this order.
    /// </summary>
    private AutoSearchPath m_Path = new AutoSearchPath();
 
    /// <summary>
    /// Set only by a successful BuildPathInline or by BuildFlyBus. Stop does not clear it, so
    /// OnPathSearchFinish can still invoke it after calling Stop.
    /// </summary>
    private PathSearchDelegate m_PathSearchDelegate;
    private object[] m_delParam;
    /// <summary>
    /// BuildPath resets this to 0 along with the scene callback.
    /// </summary>
    public int SceneDelegateParam { get; set; }
    
    private float m_fStopRange;
    /// <summary>
    /// When true, the player is on the ground and in the target scene, Update retries
    /// CheckToTakeOff every m_fCheckInterval seconds while the target is farther than
    /// FLY_PATHFIND_LIMIT.
    /// </summary>
    private bool m_bIsNeedFlyCheck;//测试临时
    /// <summary>
    /// True while a take-off or landing is pending. Update skips all path stepping until OnTakeOff,
    /// OnLand or ChangeFlyStateFailed clears it.
    /// </summary>
    private bool m_bIsTakeOffOrLand;//测试临时
    /// <summary>
    /// Time.time at which FixedUpdate next calls StartTeamShip, or -1 to disable it. StartTeamShip
    /// moves it one second ahead, giving a resend every second until CleanTeamShipCache.
    /// </summary>
    private float m_fRequestTeamShip = -1; //请求组队飞艇
    /// <summary>
    /// Read by BeginWalkMove to decide whether to start the StartRide coroutine.
    /// </summary>
    private bool m_bIsUseMount;
    /// <summary>
    /// Index of the fly bus being ridden, or -1 when none, which is the value IsInBus tests.
    /// </summary>
    private int m_nFlyBusId = -1;
    /// <summary>
    /// Seconds between the periodic move re-issues in Update.
    /// </summary>
    private float m_fCheckInterval = 0.5f;

    /// <summary>
    /// Set when a cross-scene request is made from a PVE scene. Update sends the scene change once
    /// the scene type is no longer PVE, then clears the flag so the request goes out once.
    /// </summary>
    private bool m_bIsReqChangeSceneAfterCopy;
    /// <summary>
    /// Player position recorded when the last walk move was issued, used by IsNoPosChange for stuck
    /// detection.
    /// </summary>
    private Vector3 m_PositionCache;

    public bool IsInBus
    {
        get
        {
            return m_nFlyBusId != -1;
        }
    }

    private bool bTakeOffOrLand
    {
        get { return m_bIsTakeOffOrLand; }
        set { m_bIsTakeOffOrLand = value; }
    }

    /// <summary>
    /// True when the player has moved less than 1 unit by GetDistance2D since the last
    /// BeginWalkMove; for example, 0.8 counts as no change. Update then re-issues the walk move
    /// even though IsMoving may still be true.
    /// </summary>
    private bool IsNoPosChange
    {
        get
        {
            Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if (vMainPlayer == null)
            {
                return false;
            }

            if (MyUtility.GetDistance2D(vMainPlayer.Position, m_PositionCache) < 1.0f)
            {
                return true;
            }

            return false;
        }
    }

    //停止范围
    public float StopRange
    {
        get
        {
            return m_fStopRange;
        }
        // Also copies the range into m_Path.StopRangeCheck, so the path's own finish test uses the
        // same value.
        set
        {
            m_fStopRange = value;

            if (m_Path != null)
            {
                m_Path.StopRangeCheck = value;
            }
        }
    }

    //自动寻路状态
    public bool IsAutoSearching
    {
        get
        {
            return m_bIsAutoSearching;
        }
        // OnAutoSearchChange runs on every assignment, even when the value is unchanged, so the UI
        // toggle and events fire each time.
        set
        {
            m_bIsAutoSearching = value;
            OnAutoSearchChange(value);
        }
    }

    //寻路对象
    public AutoSearchPath Path
    {
        // Exposes the path object itself, so callers can change its waypoint list directly.
        get
        {
            return m_Path;
        }
    }

    //到达目标地图的回调,由lua设置
    public SceneDelegate OnArriveScene
    {
        get 
        {             
            return m_SceneDelegate;
        }
        // If the player is already in the target scene when the callback is assigned, it is
        // invoked at once and cleared, so a callback registered after arrival still fires.
        // Assigning null only clears it.
        set 
        {
            m_SceneDelegate = value;
            if (m_SceneDelegate != null && m_EndPointCache.SceneID == GameManager.gameManager.RunningScene)
            {
                m_SceneDelegate(SceneDelegateParam);
                m_SceneDelegate = null;
            }
        }
    }


    /// <summary>
    /// Re-creates the path and target objects and resets all flags, timers and the monster list to
    /// their idle values.
    /// </summary>
    public override void Awake()
    {
        m_EndPointCache = new AutoSearchPoint();
        m_Path = new AutoSearchPath();
        m_bIsAutoSearching = false;
        m_bIsAutoSearching = false;
        m_fStopRange = 0;
        m_bIsNeedFlyCheck = false;
        m_bIsTakeOffOrLand = false;
        m_fRequestTeamShip = -1;
        m_nFlyBusId = -1;
        m_bIsReqChangeSceneAfterCopy = false;
        m_fCheckInterval = 0.5f;
        m_fDelay = 0f;
        m_bIsSearchMonster = false;
        m_LstCareMonsters = new List<int>();
    }

    private float m_fDelay = 0;

    private bool m_bIsSearchMonster = false;
    private List<int> m_LstCareMonsters = new List<int>();
    /// <summary>
    /// Each early return below suspends path logic for that frame: a locked camera, paused network
    /// processing, a missing player, a held pickup or temporary manual mode. While a cross-scene
    /// request is cached, nothing past that block runs until the running scene matches.
    /// </summary>
    public override void Update()
    {
        if (null != CameraLogic.Instance && CameraLogic.Instance.m_bIsLock)
            return;

        if (!NetworkSystem.Instance.CanProcessMsg)
            return;

        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (vMainPlayer != null)
        {
            //松开手柄再继续执行逻辑
            if (vMainPlayer.UpdatePickUp())
                return;

            if (vMainPlayer.IsTempManualModel)
                return;

            if (null != m_SceneCached.endPoint) //寻路到其它地图
            {
                if (m_SceneCached.endPoint.SceneID == GameManager.gameManager.RunningScene)//--到达目标地图的处理
                {
                    // The cached arguments are replayed as a same-scene request. The cache is
                    // cleaned right after so the path is not rebuilt every frame.
                    BuildPathInline(m_SceneCached.endPoint, 
                        m_SceneCached.IsUseMount, 
                        m_SceneCached.isUseFlyPath, 
                        m_SceneCached.stopRange, 
                        m_SceneCached.pathSearchDelegate, 
                        m_SceneCached.delParam);
                    m_SceneCached.CleanUp();

                    // The setter called with null just clears the callback and does not invoke
                    // anything.
                    if (OnArriveScene != null)
                    {
                        OnArriveScene(SceneDelegateParam);
                        OnArriveScene = null;
                    }
                }
                else
                {
                    //copy场景中，先退出copy后再进行切场景
                    if (m_bIsReqChangeSceneAfterCopy 
                        && Singleton<ObjManager>.Instance.MainPlayer.GetCurrentSceneType() != GameDefine_Globe.SCENE_TYPE.PVE)
                    {
                        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene pb 
                            = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene();
                        pb.SceneId = m_SceneCached.endPoint.SceneID;
                        pb.ChangeType = m_SceneCached.endPoint.ChangeSenceType;
                        pb.ChangeBindId = m_SceneCached.endPoint.ChangeBindId;
                        pb.UseFlyShoe = m_SceneCached.endPoint.IsUseFlyShoe;
                        Singleton<ObjManager>.Instance.MainPlayer.ChangeScene(pb);
                        m_bIsReqChangeSceneAfterCopy = false;
                    }
                    return;
                }
            }
        }
        else
        {
            return;
        }      
        if (!m_bIsAutoSearching || bTakeOffOrLand)
        {
            return;
        }

        //临时飞行检测
        if (m_bIsNeedFlyCheck && m_EndPointCache.SceneID == GameManager.gameManager.RunningScene && !vMainPlayer.IsFlying)
        {
            if (MyUtility.GetDistance2D(vMainPlayer.ObjTransform.position, m_EndPointCache.Position) > AutoSearch.FLY_PATHFIND_LIMIT && m_bIsNeedFlyCheck)
            {
                m_fDelay += Time.deltaTime;

                if (m_fDelay > m_fCheckInterval)
                {
                    m_fDelay = 0;
                    CheckToTakeOff();
                }
            }
            else
            {
                m_bIsNeedFlyCheck = false;
            }
        }

        // Requests speed-up when the player is fly-moving with full wing power and no speed-up is
        // active or pending.
        if (vMainPlayer.IsFlying && vMainPlayer.IsFlyMoving && !vMainPlayer.IsSpeedup && !vMainPlayer.IsSpeedupRequest && vMainPlayer.CurWingPower >= vMainPlayer.MaxWingPower)
        {
            vMainPlayer.SetSpeedUp(true);
        }

        // On arrival while flying toward a non-fly point, the player lands first, and OnLand then
        // builds a ground path to the same target. Otherwise the search finishes here.
        if (m_Path.IsFinish(vMainPlayer.rootTransform.position))//--停止移动                  
        {
            if (vMainPlayer.IsFlying && !m_EndPointCache.IsFlyPoint)
            {
                if (vMainPlayer.IsCanLand)
                {
                    bTakeOffOrLand = true;
                    CameraLogicHelper.Instance.StopAutoPathingCamera();
                    vMainPlayer.Land(OnLand);
                }
                else
                {
                    LogModule.WarningLog("can not land.");
                }
            }
            else
            {
                OnPathSearchFinish();
            }
        }
        else if (m_Path.IsReachPoint(vMainPlayer.rootTransform.position))//--到达下个寻路点
        {
            GotoNextPoint();
        }

        //-- end
        m_fDelay += Time.deltaTime;
        if (m_fDelay != -1 && m_fDelay > m_fCheckInterval)
        {
            m_fDelay = 0;
            if (vMainPlayer.IsFlying)
            {
                if (!vMainPlayer.IsFlyMoving)
                {
                    BeginFlyMove();
                }
            }
            else
            {
                if ((!vMainPlayer.IsMoving || IsNoPosChange))
                {
                    BeginWalkMove();
                }
            }
        }

        // Monster scanning runs only on the ground, in a copy scene, and after BuildPathInline
        // received an end point with monster ids.
        if (!Singleton<ObjManager>.Instance.MainPlayer.IsFlying && m_bIsSearchMonster && GameManager.Instance.IsInCopyScene)
        {
            SearchMonster();
        }
    }

    /// <summary>
    /// Resends the team ship request once its scheduled time has passed. If StartTeamShip returns
    /// early, the time is not advanced, so the resend is attempted on every fixed step.
    /// </summary>
    void FixedUpdate()
    {
        if (m_fRequestTeamShip > 0 && m_fRequestTeamShip < Time.time)
        {
            StartTeamShip();
        }
    }

    /// <summary>
    /// Scans ids in order: -1 ends the scan, 0 matches any monster in the scene, and any other
    /// value is a role base id. The first match that is an Obj_NPC stops the search, is selected,
    /// and triggers the completion callback. Since m_LstCareMonsters is the end point's own list,
    /// Stop's Clear empties it, which ends the loop.
    /// </summary>
    private void SearchMonster()
    {
        if (m_LstCareMonsters != null && m_LstCareMonsters.Count > 0)
        {
            for (int i = 0; i < m_LstCareMonsters.Count; i++)
            {
                int roleId = m_LstCareMonsters[i];
                if (roleId == -1)
                {
                    break;
                }

                Obj_Character vChar = null;
                if (roleId == 0)
                {
                    vChar = Singleton<ObjManager>.Instance.FindMonsterInScene(true);
                }
                else
                {
                    vChar = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(roleId, true);
                }

                if (vChar != null && vChar is Obj_NPC)
                {
                    Stop();
                    Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(vChar, true);
                    if (m_PathSearchDelegate != null)
                    {
                        m_PathSearchDelegate(m_delParam);
                    }
                }
            }
        }
    }

    #region 飞行相关

    //检查并起飞
    private bool CheckToTakeOff()
    {
        // Take-off needs a usable player, no active BloodAwakenId, movement and take-off
        // permission, and a fly path generated from the current position raised to take-off
        // height. On success the take-off gate is set, the fly check and mount are turned off, and
        // OnTakeOff resumes movement.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (vMainPlayer == null || vMainPlayer.rootObj == null)
            return false;

        if (vMainPlayer.BloodAwakenId >= 0)  //血脉,铠甲开启期间无法飞行
            return false;

        if (vMainPlayer.IsCanOperate_Move() && vMainPlayer.IsCanTakeOff())
		{
            Vector3 tVec = new Vector3(vMainPlayer.ObjTransform.position.x, vMainPlayer.GetTakeOffHeight(), vMainPlayer.ObjTransform.position.z);
            if (m_Path.GenerateFlyDetailPath(tVec, m_EndPointCache))
            {
                bTakeOffOrLand = true;
                CameraLogicHelper.Instance.StopAutoPathingCamera();
                vMainPlayer.TakeOff(OnTakeOff);
                m_bIsNeedFlyCheck = false;
                m_bIsUseMount = false;
                return true;
            }
            else
            {
                LogModule.WarningLog("fly path finding failed.");
            }
        }

        return false;
    }

    /// <summary>
    /// Called when a take-off does not happen. It releases the gate and re-arms the fly check so
    /// Update retries later.
    /// </summary>
    public void ChangeFlyStateFailed()//起飞失败后
    {
        if (bTakeOffOrLand)
        {
            bTakeOffOrLand = false;
            m_bIsNeedFlyCheck = true;
        }
    }

    /// <summary>
    /// The fly path was already built in CheckToTakeOff, so only movement needs to start here.
    /// </summary>
    private void OnTakeOff()
    {
        bTakeOffOrLand = false;
        StartCoroutineManager.inst.ProcessFun(StartBeginMove());
    }

    /// <summary>
    /// Flight waypoints are discarded and a ground path to the same target is generated. If that
    /// fails, a tip is shown and the search state is left as it is.
    /// </summary>
    private void OnLand()
	{
		bTakeOffOrLand = false;
		m_Path.AutoSearchPosCache.Clear();
		if (m_Path.GenerateDetailPath(m_EndPointCache))
		{
			StartCoroutineManager.inst.ProcessFun(StartBeginMove());
		}
		else
		{
			LogModule.WarningLog("path finding failed.");
            MessageTipManager.ShowTips(11207);
		}
	}


    //手动操作飞行状态变化
    public void OnFlyStateChange()
    {
        // Rebuilds a fly path from take-off height after a manual fly state change. If that fails,
        // the player lands, and OnLand builds a ground path; if landing is not possible, the
        // search stops.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer != null)
        {
            Vector3 tVec = new Vector3(vMainPlayer.ObjTransform.position.x, vMainPlayer.GetTakeOffHeight(), vMainPlayer.ObjTransform.position.z);
            if (!m_Path.GenerateFlyDetailPath(tVec, m_EndPointCache))
            {
                if (vMainPlayer.IsCanLand)
                {
                    bTakeOffOrLand = true;
                    vMainPlayer.Land(OnLand);
                }
                else
                {
                    UnityEngine.Debug.LogWarning("cant land" + tVec);
                    Stop();
                }
            }
        }
    }
    #endregion


    //--寻路完成
    private void OnPathSearchFinish()
    {
        // When flying, the player is snapped onto the first remaining waypoint. This must happen
        // before Stop, because Stop resets the path and empties the list.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (m_Path.AutoSearchPosCache.Count > 0 && vMainPlayer.IsFlying)
        {
            vMainPlayer.rootTransform.position = m_Path.AutoSearchPosCache[0].Position;
        }

        Stop();
        if (m_PathSearchDelegate != null)
        {
            m_PathSearchDelegate(m_delParam);
        }
    }

    //角色寻路
    public bool BuildPath(AutoSearchPoint endPoint, bool isUseMount = true, bool isUseFlyPath = true, float stopRange = 0, PathSearchDelegate pathSearchDelegate = null, params object[] delParam)
    {
        // Returns true only when BuildPathInline succeeds in the current scene. Cross-scene
        // requests, fly shoe requests and blocked states return false even when a request was
        // sent. The path, scene callback, both caches and the PVE flag are reset before branching,
        // so each call replaces any earlier request.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (vMainPlayer == null)
        {
            return false;
        }

        if (vMainPlayer.IsDie())
            return false;

        if (GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
        {
            return false;
        }

        if (vMainPlayer.IsInTeamShipCanNotMove())
        {
            return false;
        }

        m_EndPointCache = endPoint;
        m_Path.ResetPath();

        m_SceneDelegate = null;
        SceneDelegateParam = 0;

        m_SceneCached.CleanUp();
        CleanTeamShipCache();

        m_bIsReqChangeSceneAfterCopy = false;

        // In both branches the arguments go into m_SceneCached, and Update replays them with
        // BuildPathInline once RunningScene equals the target scene.
        if (endPoint.SceneID != GameManager.gameManager.RunningScene)//检查是否可以传送
        {
            if (Singleton<ObjManager>.Instance.MainPlayer.GetCurrentSceneType() == GameDefine_Globe.SCENE_TYPE.PVE)//当在副本中时等出副本
            {
                m_bIsReqChangeSceneAfterCopy = true;
                m_SceneCached.endPoint = endPoint;
                m_SceneCached.isUseFlyPath = isUseFlyPath;
                m_SceneCached.IsUseMount = isUseMount;
                m_SceneCached.stopRange = stopRange;
                m_SceneCached.pathSearchDelegate = pathSearchDelegate;
                m_SceneCached.delParam = delParam;
                return false;
            }
            else
            {
                if (Singleton<ObjManager>.Instance.MainPlayer.IsCanTransmit(endPoint.SceneID))
                {
                    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene pb = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene();
                    pb.SceneId = endPoint.SceneID;
                    pb.ChangeType = endPoint.ChangeSenceType;
                    pb.ChangeBindId = endPoint.ChangeBindId;
                    pb.UseFlyShoe = endPoint.IsUseFlyShoe;
                    pb.ShoeType = endPoint.FlyShoeType;
                    pb.InstId = endPoint.InstId;
                    Singleton<ObjManager>.Instance.MainPlayer.ChangeScene(pb);
                    m_SceneCached.endPoint = endPoint;
                    m_SceneCached.isUseFlyPath = isUseFlyPath;
                    m_SceneCached.IsUseMount = isUseMount;
                    m_SceneCached.stopRange = stopRange;
                    m_SceneCached.pathSearchDelegate = pathSearchDelegate;
                    m_SceneCached.delParam = delParam;
                    return false;
                }
                else
                {
                    return false;
                }
            }
        }
        else if (endPoint.IsUseFlyShoe)  //是否打开寻路
        {
            //当寻路距离小于20m直接步行
            if (CalcSearchDistance(endPoint.Position) < SHOE_PATHFIND_LIMIT)
            {
                MessageTipManager.ShowTips(8547);
                return BuildPathInline(endPoint, isUseMount, isUseFlyPath, stopRange, pathSearchDelegate, delParam);
            }
            else
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_UseFlyShoe_Ask pb = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_UseFlyShoe_Ask();
                pb.Type = endPoint.FlyShoeType;
                pb.BindId = endPoint.ChangeBindId;
                NetworkSystem.Instance.SendMessage(pb);
            }
        }
        else
        {
            return BuildPathInline(endPoint, isUseMount, isUseFlyPath, stopRange, pathSearchDelegate, delParam);
        }
        return false;
    }

    //构建与主角色队伍飞艇寻路
    public bool BuildTeamShipPath(AutoSearchPoint endPoint, bool bNeedFollowTeamLeader, float stopRange = 0, PathSearchDelegate pathSearchDelegate = null, params object[] delParam)
    {
        // Returns true only for a member who is asked to follow the leader; in that case no path
        // is built and a follow request is sent if allowed. For a leader, the request is cached
        // with flying forced and mount off, and boarding starts. If already aboard, the cached
        // request runs at once and is cleared, which also stops the resends.
        CleanTeamShipCache();//防止寻场景时清理scenecache对该缓冲区的影响
        m_SceneCached.CleanUp();

        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (vMainPlayer == null)
        {
            return false;
        }

        if (!vMainPlayer.IsInTeam())
		{
			return false;
		}

        if (vMainPlayer.IsDie())
            return false;

        if (GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
        {
            return false;
        }

        m_EndPointCache = endPoint;
        m_Path.ResetPath();

        //暂离队伍
        if (bNeedFollowTeamLeader && !vMainPlayer.IsTeamLeader())
        {
            if (vMainPlayer.CanFollowLeader())
            {
                GameManager.gameManager.TeamManager.RequestTeamFollow();
            }
            return true;
        }

        if (vMainPlayer.IsTeamLeader())
        {
            m_TeamShipCached.endPoint = endPoint;
            m_TeamShipCached.isUseFlyPath = true;
            m_TeamShipCached.IsUseMount = false;
            m_TeamShipCached.stopRange = stopRange;
            m_TeamShipCached.pathSearchDelegate = pathSearchDelegate;
            m_TeamShipCached.delParam = delParam;
            m_fRequestTeamShip = Time.time;

            //搭乘行为
            if (vMainPlayer.IsInTeamShip())
            {
                StartTeamShip();
                BoardTeamShipFinishAutpSearch(m_TeamShipCached); 
                CleanTeamShipCache();
            }
            else
            {
                StartTeamShip(); //搭乘
            }
        }
        return false;
    }

    /// <summary>
    /// For another scene, a scene change is requested only if transmission is allowed, and the
    /// cached arguments move into m_SceneCached for Update to replay; otherwise nothing happens.
    /// For the current scene, the path is built immediately.
    /// </summary>
    public void BoardTeamShipFinishAutpSearch(SceneChangeCached vCached)
    {
        //在本场景中直接寻路
        if (vCached.endPoint.SceneID != GameManager.gameManager.RunningScene)
        {
            if (Singleton<ObjManager>.Instance.MainPlayer.IsCanTransmit(vCached.endPoint.SceneID))
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene pb = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene();
                pb.SceneId = vCached.endPoint.SceneID;
                pb.ChangeType = vCached.endPoint.ChangeSenceType;
                pb.ChangeBindId = vCached.endPoint.ChangeBindId;
                Singleton<ObjManager>.Instance.MainPlayer.ChangeScene(pb);
                m_SceneCached.endPoint = vCached.endPoint;
                m_SceneCached.isUseFlyPath = vCached.isUseFlyPath;
                m_SceneCached.IsUseMount = vCached.IsUseMount;
                m_SceneCached.stopRange = vCached.stopRange;
                m_SceneCached.pathSearchDelegate =vCached.pathSearchDelegate;
                m_SceneCached.delParam = vCached.delParam;
            }
        }
        else
        {
            BuildPathInline(vCached.endPoint, vCached.IsUseMount, vCached.isUseFlyPath, vCached.stopRange, vCached.pathSearchDelegate, vCached.delParam);
        }

    }

    /// <summary>
    /// Central same-scene builder; any other scene yields false. A flying player gets a fly path
    /// from the current position, and a grounded one goes through ChoiceMoveMode. On success the
    /// callback and stop range are stored, and then the search either finishes at once or starts
    /// StartBeginMove. On failure, Stop clears everything, including the monster flags set just
    /// below.
    /// </summary>
    public bool BuildPathInline(AutoSearchPoint endPoint, bool isUseMount, bool isUseFlyPath, float stopRange = 0, PathSearchDelegate pathSearchDelegate = null, object[] delParam = null)
    {
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        bool bResult = true;
        m_bIsUseMount = false;
		m_fDelay = -1;

		if (endPoint.LstMonsterIds.Count > 0)
		{
			m_bIsSearchMonster = true;
			m_LstCareMonsters = endPoint.LstMonsterIds;
		}

        if (GameManager.gameManager.RunningScene == endPoint.SceneID)
        {
            if (vMainPlayer.IsFlying)
            {
                bResult = m_Path.GenerateFlyDetailPath(vMainPlayer.rootTransform.position, endPoint);
            }
            else 
            {              
                bResult = ChoiceMoveMode(isUseFlyPath, isUseMount, endPoint);
            }

            if (bResult)
            {
                IsAutoSearching = true;
            }
        }
        else
        {
            bResult = false;
        }
        

        if (bResult)
        {
            m_PathSearchDelegate = pathSearchDelegate;
            m_delParam = delParam;
            StopRange = stopRange;
            // Both points have y set to 0, so only horizontal offset counts. Example: a stop range
            // of 2 and a distance of 2.3 is below 2.5, so the search finishes immediately.
            Vector3 vVector = new Vector3(vMainPlayer.Position.x, 0, vMainPlayer.Position.z);
            if (!vMainPlayer.IsFlying && MyUtility.GetDistance2D(vVector, new Vector3(endPoint.PosX, 0, endPoint.PosZ)) < m_fStopRange + 0.5f)// 到达终点
            {
                OnPathSearchFinish();
            }
            else if (vMainPlayer.IsFlying && endPoint.IsFlyPoint && Vector3.Distance(vMainPlayer.Position, endPoint.Position) < m_fStopRange + 0.5f)
            {
                m_Path.AutoSearchPosCache.Clear();
                OnPathSearchFinish();
            }
            else
            {
                Games.LogicObj.Obj_MainPlayer vCharacter = Singleton<ObjManager>.GetInstance().MainPlayer;
                if (vCharacter != null && vCharacter.rootObj)
                {
                    vCharacter.BreakWillEnterAutoCombat();
                    vCharacter.OnPlayerOptMove();

                    if (vCharacter.IsTempManualModel)
                    {
                        vCharacter.LeaveTempManualModel();
                    }

                    StartCoroutineManager.inst.ProcessFun(StartBeginMove());
                }
            }
            return true;
        }
        else
        {
            LogModule.WarningLog("path finding failed.");
            Stop();

            if (Singleton<ObjManager>.Instance.MainPlayer.IsFlying)
            {
                MessageTipManager.ShowTips(11207);
            }
            return false;
        }
    }

    /// <summary>
    /// isUseFlyPath : 移动方式是否为飞行
    /// isUseMount ： 移动方式是否为乘骑
    /// </summary>

    private bool ChoiceMoveMode(bool isUseFlyPath, bool isUseMount, AutoSearchPoint endPoint)
    {
        // Rules apply in order, each overriding earlier ones: a land route under 40 means walk, a
        // fly point means fly, an unreachable land target means fly, being unable to fly means
        // walk, and a grounded player in scene class 600 walks. Example: a reachable land route of
        // 30 to a non-fly point walks, and since 30 is at least 10 it mounts if allowed.
        bool bResult = true;

        //判断临时变量，当路点小于40米步行
        if (isUseFlyPath && CalcSearchDistanceOnLand(m_EndPointCache.Position) < FLY_PATHFIND_LIMIT)
        {
            isUseFlyPath = false;
        }

        if (m_EndPointCache.IsFlyPoint)//飞行点优先
        {
            isUseFlyPath = true;
        }

        if (!CheckCanFindPathOnLand(endPoint.Position))
        {
            isUseFlyPath = true;
        }

        if (!Singleton<ObjManager>.Instance.MainPlayer.IsCanFly())
        {
            isUseFlyPath = false;
        }

		if (!Singleton<ObjManager>.Instance.MainPlayer.IsFlying && GameManager.gameManager.PlayerDataPool.CurSceneClassId == 600)
        {
            isUseFlyPath = false;
        }

        //是否设置了飞行
        if (!isUseFlyPath)
        {
            if (isUseMount)
            {
                if (!Singleton<ObjManager>.Instance.MainPlayer.IsCanMount())
                {
                    isUseMount = false;
                }

                //当路点小于10米不骑马 
                if (CalcSearchDistanceOnLand(m_EndPointCache.Position) < MOUNT_PATHFIND_LIMIT)
                {
                    isUseMount = false;
                }

            }
        }

        //判断路点是否同一高度，使用骑马走路，否则使用飞行
        //在玩家飞翔状态不可以使用马匹
        m_bIsUseMount = isUseMount;
        m_bIsNeedFlyCheck = false;
        if (isUseFlyPath)
        {
            // If take-off fails, a ground path is used instead. The fly check is re-armed so
            // Update retries take-off later, and mounting is forced on.
            if (!CheckToTakeOff())
            {
                bResult = m_Path.GenerateDetailPath(endPoint);
                m_bIsNeedFlyCheck = true;

                m_bIsUseMount = true;

                // Tip 3422 appears only when the ground path also failed and BloodAwakenId is
                // positive.
                if (!bResult && Singleton<ObjManager>.Instance.MainPlayer.BloodAwakenId > 0)
                {
                    MessageTipManager.ShowTips(3422); //如果需要飞行但起飞失败那么可以判断应该是血脉的问题
                }
            }
        }
        else
        {
            bResult = m_Path.GenerateDetailPath(endPoint);
        }

        return bResult;
    }

	//飞行船寻路
    public void BuildFlyBus(int nBusIndex, AutoSearchPoint endPoint, PathSearchDelegate pathSearchDelegate = null, params object[] delParam)
    {
        // Bypasses BuildPath's reset. It stores the bus id and callback, fixes the stop range at 2
        // and sets the camera rotate value, which StopFlyBus restores. It then finishes at once if
        // already close; otherwise it builds the bus path from the current position and takes off
        // (OnTakeOff starts moving) or starts moving directly.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
		if (vMainPlayer == null || vMainPlayer.rootObj == null)
		{
			return;
		}

        m_fDelay = -1;

        IsAutoSearching = true;
        m_nFlyBusId = nBusIndex;
		m_PathSearchDelegate = pathSearchDelegate;
		m_delParam = delParam;
		StopRange = 2.0f;
		CameraLogic.Instance.m_RotateOutValue = 0.1f;

        m_EndPointCache = endPoint;

        Vector3 vVector = new Vector3(vMainPlayer.Position.x, 0, vMainPlayer.Position.z);
        if (!vMainPlayer.IsFlying && MyUtility.GetDistance2D(vVector, new Vector3(endPoint.PosX, 0, endPoint.PosZ)) < m_fStopRange + 0.5f)// 到达终点
        {
            OnPathSearchFinish();
            return;
        }
        else if (vMainPlayer.IsFlying && endPoint.IsFlyPoint && Vector3.Distance(vMainPlayer.Position, endPoint.Position) < m_fStopRange + 0.5f)
        {
            m_Path.AutoSearchPosCache.Clear();
            OnPathSearchFinish();
            return;
        }

        UIManager.Instance().OnChangeScene();
		m_Path.GenerateFlyBusPath(nBusIndex, vMainPlayer.Position);
        
		Singleton<ObjManager>.GetInstance().MainPlayer.BreakWillEnterAutoCombat();
		Singleton<ObjManager>.Instance.MainPlayer.OnPlayerOptMove();

		if (!vMainPlayer.IsFlying)
		{
			vMainPlayer.TakeOff(OnTakeOff);
		}
		else
		{
			StartCoroutineManager.inst.ProcessFun(StartBeginMove());
		}
    }

    /// <summary>
    /// Called from Stop and ClearData while on a bus. Clearing m_nFlyBusId makes IsInBus false.
    /// </summary>
    public void StopFlyBus()
    {
        UIManager.ShowMainUI();

		CameraLogic.Instance.m_RotateOutValue = 25f;

        m_nFlyBusId = -1;
    }

    #region 寻路计算

    /// <summary>
    /// A flying player gets the straight GetDistance2D distance, while a grounded one gets the
    /// NavMesh route length. Returns 0 if the player or this component's rootObj is missing, which
    /// BuildPath treats as a short route.
    /// </summary>
    private float CalcSearchDistance(Vector3 destPos)
    {
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer == null || rootObj == null)
        {
            return 0;
        }

        if (vMainPlayer.IsFlying)
        {
            return MyUtility.GetDistance2D(vMainPlayer.Position, destPos);
        }

        return CalcSearchDistanceOnLand(destPos);
    }
 
    /// <summary>
    /// Sums GetDistance2D over consecutive corners of a NavMesh path to the terrain-projected
    /// target; for example, segments of 3 and 4 give 7. The agent is enabled only for the query and
    /// then restored. An incomplete or empty path returns FLY_PATHFIND_LIMIT.
    /// </summary>
    private float CalcSearchDistanceOnLand(Vector3 destPos)
    {
        NavMeshPath vNav = new NavMeshPath();
        NavMeshAgent vNavMeshAgent = Singleton<ObjManager>.Instance.MainPlayer.NavAgent;

        // 寻路只管导通与否，流行、地表、岩浆不同没关系，设置避障类型为 None
        vNavMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;

        float fDis = 0;

        //--
        if ( vNavMeshAgent != null)
        {
            bool bLastEnable = vNavMeshAgent.enabled;
            if (vNavMeshAgent.enabled == false)
            {
                vNavMeshAgent.enabled = true;
                UnityEngine.Debug.LogError("nav mesdwh enable false");
            }

            vNavMeshAgent.CalculatePath(ActiveScene.GetTerrainPosition(destPos), vNav);

            //bug  如果导航点在山上，那么会报这个错误 there's no valid path to the specified point.
            if (vNav.status == NavMeshPathStatus.PathComplete && vNav.corners.Length > 0)
            {
                for (int i = 0; i < vNav.corners.Length - 1; ++i)
                {
                    fDis += MyUtility.GetDistance2D(vNav.corners[i], vNav.corners[i + 1]);
                }
                vNavMeshAgent.enabled = bLastEnable;
                return fDis;
            }
            else
            {
                vNavMeshAgent.enabled = bLastEnable;
                return FLY_PATHFIND_LIMIT;
            } 
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Runs the same NavMesh query as CalcSearchDistanceOnLand but returns only whether a complete,
    /// non-empty path exists.
    /// </summary>
    private bool CheckCanFindPathOnLand(Vector3 destPos)
    {
        NavMeshPath vNav = new NavMeshPath();
        NavMeshAgent vNavMeshAgent = Singleton<ObjManager>.Instance.MainPlayer.NavAgent;

        // 寻路只管导通与否，流行、地表、岩浆不同没关系，设置避障类型为 None
        vNavMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;

        if (vNavMeshAgent != null)
        {
            bool bLastEnable = vNavMeshAgent.enabled;
            if (vNavMeshAgent.enabled == false)
            {
                vNavMeshAgent.enabled = true;
                UnityEngine.Debug.LogError("nav mesdwh enable false");
            }

            vNavMeshAgent.CalculatePath(ActiveScene.GetTerrainPosition(destPos), vNav);
            vNavMeshAgent.enabled = bLastEnable;
            return (vNav.status == NavMeshPathStatus.PathComplete && vNav.corners.Length > 0);
        }
        else
        {
            return false;
        }
    }
    #endregion


    /// <summary>
    /// 内部函数 请不要对自身不熟悉时调用
    /// </summary>

    private void GotoNextPoint()
    {
        // Indexes element 0 directly, so at least one waypoint must remain. A flying player
        // outside a bus is snapped onto the reached waypoint before it is removed, and movement
        // then restarts toward the new head.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer.IsFlying && !IsInBus)
        {
            vMainPlayer.rootTransform.position = m_Path.AutoSearchPosCache[0].Position;
        }
        m_Path.AutoSearchPosCache.RemoveAt(0);
        StartCoroutineManager.inst.ProcessFun(StartBeginMove());
    }

    /// <summary>
    /// Waits frame by frame until the player may fly-operate or move. A flying search that was
    /// stopped while waiting ends without moving. The walk branch resets m_fDelay so Update's next
    /// re-issue waits a full interval.
    /// </summary>
    private IEnumerator StartBeginMove()
    {
        if (Singleton<ObjManager>.Instance.MainPlayer.IsFlying)
        {
            while (!Singleton<ObjManager>.Instance.MainPlayer.IsCanFlyOperate)
            {
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForEndOfFrame();

            if (!IsAutoSearching)
                yield break;

            BeginFlyMove();
        }
        else
        {
            while (!Singleton<ObjManager>.Instance.MainPlayer.IsCanOperate_Move())
            {
                yield return new WaitForEndOfFrame();
            }

            m_fDelay = 0;

            if (IsAutoSearching)
            {
                BeginWalkMove();
            }
        }
    }

    /// <summary>
    /// Waits one frame, then until mounting is possible, and asks to mount only if the search is
    /// still active.
    /// </summary>
    private IEnumerator StartRide()
    {
        yield return new WaitForEndOfFrame();
        while (!Singleton<ObjManager>.Instance.MainPlayer.CanRideMount(false))
        {
            yield return new WaitForEndOfFrame();
        }
        if (IsAutoSearching)
            Singleton<ObjManager>.Instance.MainPlayer.AskRideMount();
    }

    /// <summary>
    /// Needs a player, a selected team ship id above 0 and no combat limit. It then sends a board
    /// request with auto-accept and schedules FixedUpdate's next resend one second later.
    /// </summary>
    private bool StartTeamShip()
    {
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer == null)
        {
            return false;
        }

        if (GameManager.gameManager.PlayerDataPool.TeamShipData.SelectedId <= 0)
        {
            return false;
        }

        if (vMainPlayer.IsCombatLimit)
        {
            return false;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask pb = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask();
        pb.IsBoard = true;
        pb.IsAutoAccept = true;
        NetworkSystem.Instance.SendMessage(pb);

        m_fRequestTeamShip = Time.time + 1;

        return true;
    }

    /// <summary>
    /// Besides emptying the team ship cache, setting the time to -1 stops FixedUpdate's resends.
    /// </summary>
    public void CleanTeamShipCache()
    {
        m_TeamShipCached.CleanUp();
        m_fRequestTeamShip = -1;
    }

    /// <summary>
    /// Flies toward waypoint 0, passing the last waypoint as the final destination. On a bus the
    /// auto-pathing camera starts immediately; otherwise it starts one frame later through
    /// AutoCamera.
    /// </summary>
    private void BeginFlyMove()
    {
        if (IsCanBeginMove())
        {
            Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
            if (vMainPlayer.IsFlying && vMainPlayer.IsCanFlyOperate)
            {
                Vector3 vL = m_Path.AutoSearchPosCache[m_Path.AutoSearchPosCache.Count - 1].Position;
                Singleton<ObjManager>.GetInstance().MainPlayer.FlyToDest(m_Path.AutoSearchPosCache[0].Position, vL);

                if (IsInBus)
                {
                    CameraLogicHelper.Instance.StartAutoPathingCamera();
                }
                else
                {
                    StartCoroutineManager.inst.ProcessFun(AutoCamera());
                }
            }
        }
    }

    /// <summary>
    /// Mounting runs in its own coroutine alongside the move. The position is recorded for
    /// IsNoPosChange. Only the final waypoint uses the stop range; with 3 waypoints left the stop
    /// distance is 0, with 1 left it is m_fStopRange. The minimap cache is updated only when the
    /// move request is accepted.
    /// </summary>
    private void BeginWalkMove()
    {
        if (IsCanBeginMove())
        {
            Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
            if (vMainPlayer == null || vMainPlayer.rootObj == null)
                return;

            vMainPlayer.BreakWillEnterAutoCombat();

            if (m_bIsUseMount && !vMainPlayer.IsOnMount())
            {
                if (vMainPlayer.IsCanMount())
                {
                    StartCoroutineManager.inst.ProcessFun(StartRide());
                }
            }
            m_PositionCache = vMainPlayer.rootTransform.position;

            if (vMainPlayer.IsCanOperate_Move())
            {
                Vector3 vVec = new Vector3(m_Path.AutoSearchPosCache[0].PosX, 0, m_Path.AutoSearchPosCache[0].PosZ);
                vVec = ActiveScene.GetTerrainPosition(vVec);

                float fStop = 0f;
                if (m_Path.AutoSearchPosCache.Count == 1)
                    fStop = m_fStopRange;

                if (vMainPlayer.RequestMoveTo(vVec, fStop, true))
                {
                    Path.GenerateMiniMapLandCache(m_Path.AutoSearchPosCache[0]);
                }
                StartCoroutineManager.inst.ProcessFun(AutoCamera());
            }
        }
    }

    /// <summary>
    /// Movement can start only when a waypoint exists and it belongs to the running scene.
    /// </summary>
    private bool IsCanBeginMove()
    {
        if (m_Path.AutoSearchPosCache.Count <= 0)
        {
            return false;
        }

        if (GameManager.gameManager.RunningScene != m_Path.AutoSearchPosCache[0].SceneID)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Delays one frame and starts the camera only if the search is still active.
    /// </summary>
    private IEnumerator AutoCamera()
    {
        yield return new WaitForEndOfFrame();
        if (IsAutoSearching)
        {
            CameraLogicHelper.Instance.StartAutoPathingCamera();
        }
    }

    //--停止寻路
    public void Stop() 
    {
        //--停止移动
        Obj_MainPlayer vCharacter = Singleton<ObjManager>.Instance.MainPlayer;
        // Resets every search field and cache but keeps m_PathSearchDelegate and m_delParam, which
        // OnPathSearchFinish invokes after calling Stop. The player is then halted through fly
        // idle or a stop-move request, and a bus ride is ended.
        if (vCharacter != null && vCharacter.rootObj)
        {
            vCharacter.ClearTempManualTime();
        }

        m_SceneDelegate = null;
        m_fDelay = -1;
        StopRange = 0;
        m_Path.ResetPath();
        IsAutoSearching = false;
        m_EndPointCache.Clean();
        m_SceneCached.CleanUp();
        CleanTeamShipCache();
        CameraLogicHelper.Instance.StopAutoPathingCamera();
        m_bIsNeedFlyCheck = false;
        bTakeOffOrLand = false;
        m_bIsSearchMonster = false;
        m_LstCareMonsters.Clear();

        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer != null && vMainPlayer.rootObj)
        {
            //暂时这么修改防止施放动画被动作队列引擎修改成移动动作而无法施放技能
            if (vMainPlayer.IsFlyMoving)
            {
                Singleton<ObjManager>.Instance.MainPlayer.ResetToFlyIdle(false);
            }
            else
            {
                Singleton<ObjManager>.Instance.MainPlayer.RequestStopMove(false);
            }

        }

        if (IsInBus)
        {
            StopFlyBus();
        }
    }

    //--清理数据
    public void ClearData()
    {
        // Performs the same state reset as Stop but sends no stop or fly idle command to the
        // player.
        Obj_MainPlayer vCharacter = Singleton<ObjManager>.Instance.MainPlayer;
        if (vCharacter != null && vCharacter.rootObj)
        {
            vCharacter.ClearTempManualTime();
        }

        m_SceneDelegate = null;
        m_fDelay = -1;
        StopRange = 0;
        m_Path.ResetPath();
        IsAutoSearching = false;
        m_EndPointCache.Clean();
        m_SceneCached.CleanUp();
        CleanTeamShipCache();
        CameraLogicHelper.Instance.StopAutoPathingCamera();
        m_bIsNeedFlyCheck = false;
        bTakeOffOrLand = false;
        m_bIsSearchMonster = false;
        m_LstCareMonsters.Clear();

        if (IsInBus)
        {
            StopFlyBus();
        }
    }

    public void InitMapConnectPath()
    {
    }
    #region    UI相关

    //--寻路状态改变
    private void OnAutoSearchChange(bool bIsAutoSearching)
    {
        // Toggles the auto-path UI and fires a property change event. When searching stops, it
        // also fires the fish task path event with false and -1.
        UIManager.Instance().CloseOrOpenAutoFindWayUI(bIsAutoSearching);
        CEventManager.Instance.FireEvent(EEventType.ET_OnCharacterPropertyChange);

        if (!bIsAutoSearching)
        {
            CEventManager.Instance.FireEvent<bool, int>(EEventType.ET_CST_FISH_TASK_PATH, false, -1);
        }
    }

    //--选中NPC寻路回调
    public void OnSelectNPC(object[] vParams)
    {
        // Its signature matches PathSearchDelegate, so it can serve as the completion callback. It
        // expects delParam[0] to be a boxed int NPC base id; any other type makes the unboxing
        // cast throw.
        int nNpcID = (int)vParams[0];
        Obj_Character vObjCharacter = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(nNpcID, true);
        if (vObjCharacter != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(vObjCharacter, true);
        }
    }

    /// <summary>
    ///  true 可以使用寻路
    /// </summary>
    public bool CheckUseShoeCondition()
    {
        // Returns false when the player is flying but cannot fly-operate, or when the VIP level is
        // below 1 and the backpack holds none of item 103000093, in which case tip 8546 is shown.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer == null || vMainPlayer.rootObj == null)
            return false;

        //判断寻路限制条件
        if (vMainPlayer.IsFlying && !vMainPlayer.IsCanFlyOperate)
        {
            return false;
        }
        else if (GameManager.gameManager.PlayerDataPool.VipLvl < 1 && GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000093) <= 0)
        {
            MessageTipManager.ShowTips(8546); 
            return false;
        }

        return true;
    }
    
    //离开手动，判断是否需要飞行
    public void LeaveTempManual()
    {
        // A grounded player whose target has no land path gets the fly check re-armed, so Update
        // tries take-off again.
        Obj_MainPlayer vMainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (vMainPlayer != null && vMainPlayer.rootObj != null && !vMainPlayer.IsFlying)
        {
            if (!CheckCanFindPathOnLand(m_EndPointCache.Position))
            {
                m_bIsNeedFlyCheck = true;
            } 
        }
    }
    #endregion 
}
