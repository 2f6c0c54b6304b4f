/*
 * Makes a companion model trail an Obj_OtherPlayer. Init finds the model through Tab_ShouHuBase
 * and Tab_CharModel and queues a load. OnLoadOver then parents the model, sets up the
 * NavMeshAgent, the animation and effect components, and copies the player's flying state. Each
 * Update runs only while the player exists and IsCanFlyStateChange holds: in flight UpdateFlyMove
 * steps the transform directly, then FixedUpdate advances animation and an Idle/Move state
 * machine. On the ground the agent walks to a snapshot of the player's position, and a gap beyond
 * RESET_DISTANCE teleports the follower back.
 */
using UnityEngine;
using UnityEngine.AI;
using Games.LogicObj;
using Games.Animation_Modle;
using Games.GlobeDefine;
using Shark;

public class Obj_ShouHu : ComponentBase
{
    private AnimationLogic m_AnimationLogic;

    private Obj_OtherPlayer m_PlayerObj;
    
    private int m_nShouHuId;

    private NavMeshAgent m_MeshAgent;
    private NavMeshPath m_Path;

    private enum EState
    {
        Idle,
        Move
    }
    /// <summary>
    /// Idle checks the distance to the player once per MOVE_CHECK_INTERVAL. Move lasts until the
    /// follower reaches m_TargetPos or falls too far from it. The default is Idle, so the checks
    /// begin before the model has loaded.
    /// </summary>
    private EState m_eState;

    private GameObject m_ModelObj;

    /// <summary>
    /// Snapshot of the player's position, taken by StartMove or InitPosition. It is not refreshed
    /// during a move, so the follower heads to where the player was.
    /// </summary>
    private Vector3 m_TargetPos;
    
    /// <summary>
    /// Seconds spent in Idle since the last distance check; CheckToMove resets it.
    /// </summary>
    private float m_fTimeCheckMove;
    private float MOVE_CHECK_INTERVAL = 1f;

    /// <summary>
    /// Seconds spent in Idle toward playing FlagPose; StartMove, StopMove and SetFlyState reset it.
    /// </summary>
    private float m_fTimeCheckAnim;
    private float LEISURE_CHECK_INTERVAL = 5f;

    private float STOP_RANGE = 0.2f;         //停止移动的范围
    private float CHECK_DISTANCE = 2f;       //检测到移动的距离
    private float RESET_DISTANCE = 10f;      //瞬间追赶到的距离
    
    /// <summary>
    /// Last animation id that AnimUpdate saw; a change from this value counts as the previous
    /// animation finishing. It starts at -1, so the first change reports -1, which OnAnimFinish
    /// ignores.
    /// </summary>
    private int m_nCurrentAnimId = -1;

    /// <summary>
    /// While this follower flies, returns FlySpeedUp or FlySpeed depending on the player's
    /// IsSpeedup; on the ground, BaseAttr.MoveSpeed; without a player root, 0. StartMove scales
    /// this value by distance.
    /// </summary>
    private float GetCurrentSpeed()
    {
        if(m_PlayerObj != null && m_PlayerObj.rootObj)
        {
            if(m_bIsFlying)
            {
                if(m_PlayerObj.IsSpeedup)
                    return m_PlayerObj.FlySpeedUp;
                return m_PlayerObj.FlySpeed;
            }
            return m_PlayerObj.BaseAttr.MoveSpeed;
        }
        return 0;
    }  //跟随速度

    public float m_Acc = 0.1f;                //加速系数

    /// <summary>
    /// Fixed once per StartMove; UpdateFlyMove steps with it each frame and the agent receives it
    /// as its speed.
    /// </summary>
    private float m_fSpeed;              //具体的速度

    private EffectLogic m_EffectLogic;
    private bool m_bIsFlying = false;

    public bool IsHideByTakePhoto { get; set; }

    /// <summary>
    /// Re-applies the tuning values of the field initializers and resets the animation tracker to
    /// -1.
    /// </summary>
    public override void Awake()
    {
        m_fTimeCheckMove = 0;
        MOVE_CHECK_INTERVAL = 1;
        m_fTimeCheckAnim = 0;
        LEISURE_CHECK_INTERVAL = 5;
        STOP_RANGE = 0.2F;
        CHECK_DISTANCE = 2;
        RESET_DISTANCE = 10;
        m_nCurrentAnimId = -1;
        m_Acc = 0.1f;
    }

    public override void Dispose()
    {
        m_AnimationLogic = null;
        m_PlayerObj = null;
        m_MeshAgent = null;    
        m_Path = null;
        m_ModelObj = null;
        m_EffectLogic = null;
    }

    /// <summary>
    /// FixedUpdate repeats both guards. Flight stepping runs before the state machine, so
    /// UpdateMove measures the position just reached.
    /// </summary>
    public override void Update()
    {
        if(m_PlayerObj == null || !m_PlayerObj.rootObj)
            return;

        if(!m_PlayerObj.IsCanFlyStateChange)
            return;

        if(m_bIsFlying)
            UpdateFlyMove();

        FixedUpdate();
    }

    /// <summary>
    /// Called from Update every frame. AnimUpdate runs before the guards, so animation chaining
    /// goes on even while the player is missing.
    /// </summary>
    private void FixedUpdate()
    {
        AnimUpdate();
        if (m_PlayerObj == null || !m_PlayerObj.rootObj)
            return;
        if (!m_PlayerObj.IsCanFlyStateChange)
            return;

        switch (m_eState)
        {
            case EState.Idle:
                {
                    UpdateIdle();
                    break;
                }
            case EState.Move:
                {
                    UpdateMove();
                    break;
                }
        }
    }

    /// <summary>
    /// Moves straight along the 3D line to m_TargetPos at m_fSpeed per second. At the same time it
    /// yaws toward the horizontal direction at up to 180 degrees per second, and it ends the move
    /// once a step passes the target.
    /// </summary>
    private void UpdateFlyMove()
    {
        if(m_eState == EState.Move)
        {
            Vector3 destPos = m_TargetPos;
            Vector3 destDirect = destPos - rootTransform.position;
            destDirect.y = 0;
            destDirect = destDirect.normalized;

            Vector3 moveDirect = (destPos - rootTransform.position).normalized;
            Vector3 currentDirect = rootTransform.forward;
            currentDirect.y = 0;
            currentDirect = currentDirect.normalized;

            float currentSpeed = m_fSpeed * Time.deltaTime;

            Vector3 currentPos = rootTransform.position + moveDirect * currentSpeed;

            Vector3 checkDirect = destPos - currentPos;
            float cosVal = Vector3.Dot(checkDirect.normalized, moveDirect);

            // Signed yaw from world forward. Vector3.Angle has no sign, so the sign comes from x:
            // negative x is negative.
            float currentAngle = Vector3.Angle(Vector3.forward, currentDirect) * (currentDirect.x >= 0 ? 1 : -1);
            float destAngle = Vector3.Angle(Vector3.forward, destDirect) * (destDirect.x >= 0 ? 1 : -1);

            // Wrapped into (-180, 180] so the turn takes the short way: current 170 and
            // destination -170 give -340, which becomes 20.
            float remainAngle = destAngle - currentAngle;

            if(remainAngle > 180)
            {
                remainAngle = remainAngle - 360;
            }
            else if(remainAngle <= -180)
            {
                remainAngle = 360 + remainAngle;
            }

            float rotateSpeed = 180.0f;
            // Clamped so one frame never turns past the remaining angle. At deltaTime 0.02 the
            // step is 3.6 degrees, so a remaining 2 degrees is turned exactly.
            float currentAngle1 = (remainAngle >= 0 ? 1 : -1) * rotateSpeed * Time.deltaTime;

            if((remainAngle >= 0 && currentAngle1 > remainAngle) || (remainAngle < 0 && currentAngle1 < remainAngle))
            {
                currentAngle1 = remainAngle;
            }

            rootTransform.Rotate(Vector3.up, currentAngle1);
            rootTransform.position = currentPos;

            // A negative dot product means the remaining vector points back against the step
            // direction, so the step overshot. StopMove then checks the distance again at once.
            if(checkDirect.sqrMagnitude > 0 && cosVal < 0)
            {
                StopMove();
            }
        }
    }

    /// <summary>
    /// The agent is disabled while flying, because flight moves the transform directly. Also snaps
    /// to the player, returns to Idle and plays the Tab_ShouHuBase effect. When OnLoadOver calls
    /// this, m_EffectLogic does not exist yet, so the effect plays only on later calls.
    /// </summary>
    public void SetFlyState(bool bIsFlying)
    {
        m_bIsFlying = bIsFlying;
        
        if(m_MeshAgent != null)
            m_MeshAgent.enabled = !m_bIsFlying;

        InitPosition();
        PlayAnim(CharacterDefine.CharacterAnimId.Idle);
        m_fTimeCheckAnim = 0;
        m_eState = EState.Idle;

        var tab = DataInstance<Tab_ShouHuBase>.Instance.GetDataById(m_nShouHuId);
        if(tab != null)
        {
            if(m_EffectLogic != null)
                m_EffectLogic.PlayEffect(tab.EffectId, null, null, null);
        }
    }

    /// <summary>
    /// The model arrives later through OnLoadOver. If the Tab_ShouHuBase or Tab_CharModel row is
    /// missing, the follower never gets a model.
    /// </summary>
    public void Init(Obj_OtherPlayer vOtherPlayer,int nShouHuId)
    {
        m_PlayerObj = vOtherPlayer;
        m_nShouHuId = nShouHuId;
        IsHideByTakePhoto = false;

        var shouHuTab = DataInstance<Tab_ShouHuBase>.Instance.GetDataById(nShouHuId);
        if (shouHuTab != null)
        {
            var modelData = DataInstance<Tab_CharModel>.Instance.GetDataById(shouHuTab.CharModelId);
            if (modelData != null)
            {
                GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + modelData.ResPath, CharModelLoadTask.EModelType.EShouHu, rootObj, OnLoadOver, modelData));
            }
        }
    }

    /// <summary>
    /// param1 carries the Tab_CharModel given to the load task; if it is null, all setup is
    /// skipped. InitNav runs before SetFlyState so the agent exists when SetFlyState toggles it.
    /// </summary>
    public void OnLoadOver(string strPath, GameObject instRes, object param1 = null, object param2 = null, object param3 = null)
    {
        Tab_CharModel pModelData = param1 as Tab_CharModel;
        if(pModelData != null)
        {
            instRes.transform.parent = rootTransform;
            m_ModelObj = instRes;

            InitNav();

            if (m_AnimationLogic == null)
            {
                m_AnimationLogic = this.CheckAndAddComp<AnimationLogic>(rootObj, true);
            }
            m_AnimationLogic.CharModelId = pModelData.Id;
            m_AnimationLogic.AnimResFilePath = pModelData.AnimPath;
            m_AnimationLogic.InitState(instRes, null, false); 
            PlayAnim(CharacterDefine.CharacterAnimId.Idle);

            m_ModelObj.transform.localScale = new UnityEngine.Vector3(pModelData.Scale, pModelData.Scale, pModelData.Scale);

            if(m_PlayerObj != null)
            {
                SetFlyState(m_PlayerObj.IsFlying);
            }

            if (m_EffectLogic == null)
            {
                // Empty child at the model's origin, created only the first time, while
                // m_EffectLogic is still null.
                GameObject newPoint = new GameObject("EffectPoint");
                newPoint.transform.parent = m_ModelObj.transform;
                newPoint.transform.localPosition = Vector3.zero;

                m_EffectLogic = this.CheckAndAddComp<EffectLogic>(m_ModelObj, true);
                if(m_EffectLogic != null)
                {
                    m_EffectLogic.InitEffect(m_ModelObj, null);
                }
            }
        }
    }

    private void InitNav()
    {
        m_eState = EState.Idle;

        InitPosition();

        if (m_MeshAgent == null)
        {
            m_MeshAgent = rootObj.GetComponent<NavMeshAgent>();
            if (m_MeshAgent == null)
            {
                m_MeshAgent = rootObj.AddComponent<NavMeshAgent>();
            }
        }

        if (m_MeshAgent != null)
        {
            // Speed 0 keeps the agent still until StartMove sets a speed; the very large
            // acceleration makes that speed apply almost at once.
            m_MeshAgent.speed = 0;
            m_MeshAgent.radius = 0.0f;
            // Divided by the root's x scale: at scale 0.5 the value set is 4.
            m_MeshAgent.height = 2 / rootTransform.localScale.x;
            m_MeshAgent.acceleration = 10000;
            m_MeshAgent.angularSpeed = 300;
            m_MeshAgent.autoRepath = false;
            m_MeshAgent.autoBraking = true;
            // Turning the agent off and on binds it to the navmesh at the position InitPosition
            // just set.
            m_MeshAgent.enabled = false;
            m_MeshAgent.enabled = true;
        }

        // Lets the first FlagPose come after 2 idle seconds instead of 5. When a player is set,
        // OnLoadOver calls SetFlyState next, which puts this back to 0.
        m_fTimeCheckAnim = 3;
    }

    /// <summary>
    /// Teleports the root to the player. The model is placed 1.8 up plus one unit along the
    /// player's right vector at the time of the call.
    /// </summary>
    private void InitPosition()
    {
        if (m_PlayerObj != null)
        {
            rootTransform.position = TargetPos();
            m_TargetPos = TargetPos();
            if(m_ModelObj)
                m_ModelObj.transform.localPosition = new Vector3(0, 1.8f, 0) + m_PlayerObj.rootTransform.right.normalized;
        }
    }

    /// <summary>
    /// World position of the loaded model, or zero before it loads.
    /// </summary>
    public Vector3 GetPos()
    {
        if (m_ModelObj)
            return m_ModelObj.transform.position;
        return Vector3.zero;
    }

    /// <summary>
    /// On the ground the player's position goes through the scene's navmesh sampling before use; in
    /// flight it is used as is.
    /// </summary>
    private Vector3 TargetPos()
    {
        if (m_PlayerObj != null)
        {
            Vector3 pos = m_PlayerObj.rootTransform.position;
            if(!m_bIsFlying)
                pos = GameManager.gameManager.ActiveScene.GetNavSamplePosition(pos);

            return pos;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// After MOVE_CHECK_INTERVAL seconds, checks the distance unless FlagPose is playing; when
    /// FlagPose ends, OnAnimFinish starts a move instead. If still idle after
    /// LEISURE_CHECK_INTERVAL seconds, plays FlagPose.
    /// </summary>
    private void UpdateIdle()
    {
        m_fTimeCheckMove += Time.deltaTime;
        if (m_fTimeCheckMove >= MOVE_CHECK_INTERVAL && GetCurrentAnimId() != (int)CharacterDefine.CharacterAnimId.FlagPose)
        {
            CheckToMove();
        }

        if (m_eState == EState.Idle)
        {
            m_fTimeCheckAnim += Time.deltaTime;
            if (m_fTimeCheckAnim >= LEISURE_CHECK_INTERVAL)
            {
                PlayAnim(CharacterDefine.CharacterAnimId.FlagPose);
                m_fTimeCheckAnim = 0;
            }
        }
    }

    /// <summary>
    /// Flying compares full 3D distance; on the ground the 2D helper is used.
    /// </summary>
    private float GetDistance(Vector3 curPos, Vector3 destPos)
    {
        if(m_bIsFlying)
        {
            return Vector3.Distance(curPos, destPos);
        }

        return MyUtility.GetDistance2D(curPos, destPos);
    }

    /// <summary>
    /// Only checks for arrival and for falling too far behind; the agent or UpdateFlyMove does the
    /// stepping. Below STOP_RANGE (0.2) it stops; above RESET_DISTANCE (10) it teleports back.
    /// </summary>
    private void UpdateMove()
    {
        float distance = GetDistance(rootTransform.position, m_TargetPos);
        if (distance < STOP_RANGE)
        {
            StopMove();
        }
        else if (distance > RESET_DISTANCE)
        {
            ResetPosition();
        }
    }

    /// <summary>
    /// Resets the timer whether or not a move starts; a move starts only when the player is at
    /// least CHECK_DISTANCE (2) away.
    /// </summary>
    private void CheckToMove()
    {
        m_fTimeCheckMove = 0;
        if (m_PlayerObj != null && GetDistance(rootTransform.position, m_PlayerObj.rootTransform.position) >= CHECK_DISTANCE)
        {
            StartMove();
        }
    }
    
    private void StartMove()
    {
        // Catch-up speed rises with the gap, by m_Acc for each unit beyond 5. Player speed 6 at
        // distance 8 gives 6 × 1.3 = 7.8; at distance 2 it gives 6 × 0.7 = 4.2.
        m_fSpeed = GetCurrentSpeed() * (1 + (GetDistance(rootTransform.position, m_PlayerObj.rootTransform.position) - 5) * m_Acc);

        if (!m_bIsFlying && m_MeshAgent != null && m_PlayerObj != null)
        {
            // An agent off the navmesh cannot take a destination; toggling it rebinds it before
            // the second check.
            if (!m_MeshAgent.isOnNavMesh)
            {
                m_MeshAgent.enabled = false;
                m_MeshAgent.enabled = true;
            }
            if (m_MeshAgent.isOnNavMesh)
            {
                // Within CHECK_DISTANCE, as when OnAnimFinish starts a move after FlagPose, the
                // agent moves at speed 1.
                m_MeshAgent.speed = GetDistance(rootTransform.position, m_PlayerObj.rootTransform.position) < CHECK_DISTANCE ? 1 : m_fSpeed;
                m_MeshAgent.destination = TargetPos();
            }
        }

        // Set for both ground and flight, because UpdateMove and UpdateFlyMove both measure
        // against it.
        m_TargetPos = TargetPos();
        m_eState = EState.Move;
        m_fTimeCheckAnim = 0;
        PlayAnim(CharacterDefine.CharacterAnimId.Idle);
    }

    /// <summary>
    /// Clears the target and checks the distance right away, so if the player kept moving, the next
    /// leg starts without waiting for the timer.
    /// </summary>
    private void StopMove()
    {
        m_eState = EState.Idle;
        m_TargetPos = Vector3.zero;
        CheckToMove();
        m_fTimeCheckAnim = 0;
    }

    /// <summary>
    /// Skipped when the id is already current, so repeated Idle requests do not restart the clip.
    /// </summary>
    private void PlayAnim(CharacterDefine.CharacterAnimId animId)
    {
        int nAnimId = (int)animId;
        if (m_AnimationLogic != null && m_AnimationLogic.CurAnimId != nAnimId)
        {
            m_AnimationLogic.Play(nAnimId);
        }
    }

    /// <summary>
    /// Once no animation load is pending, a finished clip chains into its Tab_Animation NextAnimId,
    /// or into Idle when that id is negative. Then, whenever the current id has changed, the
    /// previous id is reported as finished; this is how the end of FlagPose starts a move.
    /// </summary>
    private void AnimUpdate()
    {
        if (m_AnimationLogic != null)
        {
            if (m_AnimationLogic.Animation != null)
            {
                //重播适配
                if (!m_AnimationLogic.Animation.isPlaying && m_AnimationLogic.LoadingCount <= 0)
                {
                    Tab_Animation tabCurrentAnimation = DataInstance<Tab_Animation>.Instance.GetDataById(m_AnimationLogic.CurAnimId);
                    if (tabCurrentAnimation != null)
                    {
                        int nextAnimId = tabCurrentAnimation.NextAnimId;
                        if (nextAnimId < 0)
                            nextAnimId = (int)CharacterDefine.CharacterAnimId.Idle;
                        m_AnimationLogic.Play(nextAnimId);
                    }
                }
            }
            //当前动画播放完了
            if (m_AnimationLogic.CurAnimId != m_nCurrentAnimId)
            {
                OnAnimFinish(m_nCurrentAnimId);
                m_nCurrentAnimId = m_AnimationLogic.CurAnimId;
            }
        }
    }

    private void OnAnimFinish(int nAnimId)
    {
        CharacterDefine.CharacterAnimId animId = (CharacterDefine.CharacterAnimId)nAnimId;
        if(animId == CharacterDefine.CharacterAnimId.FlagPose)
        {
            StartMove();
        }
    }

    private int GetCurrentAnimId()
    {
        if(m_AnimationLogic != null)
        {
            return m_AnimationLogic.CurAnimId;
        }
        return -1;
    }

    /// <summary>
    /// Does nothing until InitNav has created the agent. The agent is off during the teleport and
    /// comes back on only on the ground.
    /// </summary>
    public void ResetPosition()
    {
        if (m_MeshAgent != null)
        {
            m_MeshAgent.enabled = false;
            InitPosition();
            m_MeshAgent.enabled = !m_bIsFlying;
        }
    }

    public void Reset()
    {
        ResetPosition();
        PlayAnim(CharacterDefine.CharacterAnimId.Idle);
    }
}
