/*
 * Drives a companion model that trails an Obj_OtherPlayer at an offset beside and behind it. Each
 * Update runs a three-state machine (Idle, Move, XiuXian), then the attack timer and the
 * animation, then the distance check and the skill-name board queue. On the ground it moves
 * through a NavMeshAgent toward a stop point recomputed every frame; while flying the agent is
 * disabled and the transform is stepped directly. Init must run before the per-frame methods,
 * which rely on the owner, the table row and the components it sets up. The name board loads
 * asynchronously and is attached in a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Games.Animation_Modle;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;
using Games;
using UnityEngine.AI;

public class Obj_XingHun : ComponentBase
{
    /// <summary>
    /// Behaviour states; AnimaState below selects the clip that SetAnimaState plays.
    /// </summary>
    private enum State
    {
        Idle,
        Move,
        XiuXian
    }

    private enum AnimaState
    {
        Idle,
        Move,
        XiuXian
    }
    #region 控件

    //控制相对于角色的侧向位置
    public float StopPosX = 1;
    //控制相对于角色的后部位置
    public float StopPosZ = -1;
    //角色与星魂的最大间距
    public float MoveDistance = 4;

    /// <summary>
    /// Seconds that Idle lasts before switching to XiuXian; it starts at 5 and is redrawn between 5
    /// and 10 each time it expires.
    /// </summary>
    private float m_Interval = 5;

    //模型实例
    public GameObject XingHunModel;
    //时间点
    private float m_PassedTime;
    //玩家节点
    private Obj_OtherPlayer m_ObjChar;
    //星魂配置
    private Tab_CharXingHun m_CharXingHun;
    //寻径组件
    private NavMeshAgent m_MeshAgent;

    /// <summary>
    /// Reused buffer for NavMesh.CalculatePath in GetVector3sqrMagnitude.
    /// </summary>
    private NavMeshPath m_Path;

    private AnimationLogic AnimLogic;

    private EffectLogic EffectLogic;
    // 名称板
    private StarSoulHeadInfo HeadInfo;

    private State m_State;

    private bool IsAttack;

    /// <summary>
    /// Time.time at which UpdateAttack ends the hidden phase; -1 when no attack is pending.
    /// </summary>
    private float AttackEndTime = -1;

    /// <summary>
    /// Current stop point, recomputed from the owner's transform on each Move frame.
    /// </summary>
    private Vector3 m_TargetPos;

    private bool m_IsFlying;

    /// <summary>
    /// Strings waiting for a damage board, shown one at a time.
    /// </summary>
    private Queue<string> m_SkillNameQueue = new Queue<string>();

    /// <summary>
    /// Earliest Time.time at which the next queued string may be shown.
    /// </summary>
    private float m_SkillNameTime = -1;

    /// <summary>
    /// Ground speed copies the owner's move speed; unlike FlySpeed it has no null guard, so it
    /// needs an owner.
    /// </summary>
    private float MoveSpeed
    {
        get
        {
            return m_ObjChar.BaseAttr.MoveSpeed;
        }
    }

    /// <summary>
    /// Uses the owner's boosted fly speed while IsSpeedup is set, and 0 when there is no owner.
    /// </summary>
    private float FlySpeed
    {
        get
        {
            if (m_ObjChar != null)
            {
                if (m_ObjChar.IsSpeedup)
                {
                    return m_ObjChar.FlySpeedUp;
                }

                return m_ObjChar.FlySpeed;
            }
            return 0.0f;
        }
    }

    #endregion

    #region 基本

    /// <summary>
    /// Resets the tunables and timers, which overwrites any values given to the public fields
    /// before Awake runs, and allocates the path buffer.
    /// </summary>
    public override void Awake()
    {
        StopPosX = 1f;
        StopPosZ = -1f;
        MoveDistance = 4f;
        m_PassedTime = 0f;
        m_Interval = 5f;
        m_State = State.Idle;
        IsAttack = false;
        AttackEndTime = -1;
        m_SkillNameQueue = new Queue<string>();
        m_SkillNameTime = -1;
        m_IsFlying = false;
        m_Path = new NavMeshPath();
    }

    /// <summary>
    /// Releases the loaded name board prefab and drops references; with m_CharXingHun cleared,
    /// ShowDamageBoard then returns early.
    /// </summary>
    public override void Dispose()
    {
        if (HeadInfo != null)
        {
            ResourceManager.UnLoadHeadInfoPrefab(HeadInfo.rootObj);
        }

        XingHunModel = null;
        m_ObjChar = null;
        m_CharXingHun = null;
        m_MeshAgent = null;
        m_Path = null;
        AnimLogic = null;
        EffectLogic = null;
        HeadInfo = null;
        m_SkillNameQueue = null;
    }

    public void Init(GameObject go, Obj_OtherPlayer obj, Tab_CharXingHun data, bool bHide)
    {
        // Returns before storing anything when data is null; a missing model row returns only
        // after the owner and data are already stored.
        if (data == null)
        {
            return;
        }

        m_ObjChar = obj;
        m_CharXingHun = data;

        Tab_CharModel charInfo = DataInstance<Tab_CharModel>.Instance.GetDataById(data.CharModelId);
        if (charInfo == null)
        {
            return;
        }

        if (EffectLogic == null)
        {
            EffectLogic = CheckAndAddComp<EffectLogic>(rootObj, true, null);
        }

        EffectLogic.InitEffect(rootObj, null, data.CharModelId);
        // Effect 302 is stopped here; SetFlyState below plays it again only on the ground.
        EffectLogic.StopEffect(302, true, false);

        if (AnimLogic == null)
        {
            AnimLogic = CheckAndAddComp<AnimationLogic>(rootObj, true, null);
        }

        AnimLogic.AnimResFilePath = charInfo.AnimPath;
        AnimLogic.CharModelId = data.CharModelId;
        AnimLogic.InitState(XingHunModel, null, false);
        // Every finished clip is routed to OnAnimationEnd, which drives the state changes.
        AnimLogic.AnimationFinished = OnAnimationEnd;

        // Starts at the nav-sampled stop point, facing the owner's direction.
        rootTransform.position = GetPosition(GetStopPosition());
        rootTransform.forward = m_ObjChar.ObjTransform.forward;

        if (m_MeshAgent == null)
        {
            m_MeshAgent = rootObj.GetComponent<NavMeshAgent>();
            if (m_MeshAgent == null)
            {
                m_MeshAgent = rootObj.AddComponent<NavMeshAgent>();
            }
        }

        if (null != m_MeshAgent)
        {
            m_MeshAgent.enabled = true;
            // Speed stays 0 until ResetMoveSpeed below, and angularSpeed ends at 30000, the later
            // of its two assignments. Height is 2 divided by the x scale, e.g. 4 at scale 0.5.
            m_MeshAgent.speed = 0;
            m_MeshAgent.radius = 0;
            m_MeshAgent.height = 2 / rootTransform.localScale.x;
            m_MeshAgent.angularSpeed = 10000;
            m_MeshAgent.acceleration = 10000;
            m_MeshAgent.angularSpeed = 30000;
            m_MeshAgent.autoRepath = false;
            m_MeshAgent.autoBraking = true;
        }

        SetEffectActive(m_ObjChar.CanActiveEffect());

        // SetFlyState then decides whether the agent stays enabled, resets the position and
        // re-enters Idle.
        SetState(State.Idle);

        SetFlyState(m_ObjChar.IsFlying);
        ResetMoveSpeed();

        //character name
        if (string.IsNullOrEmpty(charInfo.Name))
        {
            HideNameBoard();
        }
        else
        {
            // The board is loaded only on the first Init; later calls just refresh its visibility.
            if (HeadInfo == null)
            {
                InitNameBoard();
            }
            else
            {
                ResetNameBoard();
            }
        }
    }

    public void SetEffectActive(bool bActive)
    {
        if (EffectLogic != null)
        {
            EffectLogic.SetShowEffect(bActive);
        }
    }

    public void ResetMoveSpeed()
    {
        m_MeshAgent.speed = MoveSpeed;
    }

    public void AttackStart(int nType)
    {
        IsAttack = true;

        if (XingHunModel != null)
        {
            XingHunModel.SetActive(false);
        }

        // The hidden time extends but never shortens: an attack at t = 10 with type 1 ends at 12,
        // and an attack of another type at 10.5 moves the end to max(12, 12.3) = 12.3.
        if (nType == 1)
        {
            AttackEndTime = Mathf.Max(AttackEndTime, Time.time + 2f);
        }
        else
        {
            AttackEndTime = Mathf.Max(AttackEndTime, Time.time + 1.8f);
        }

        EffectLogic.PlayEffect(m_CharXingHun.DisappearEffectId, null, null, null);
    }

    /// <summary>
    /// Called by UpdateAttack once Time.time passes AttackEndTime; it shows the model again and
    /// clears the timer.
    /// </summary>
    public void AttacktEnd()
    {
        IsAttack = false;

        if (XingHunModel != null)
        {
            XingHunModel.SetActive(true);
        }

        AttackEndTime = -1;
        EffectLogic.PlayEffect(m_CharXingHun.AppearEffectId, null, null, null);

    }

    public void SetFlyState(bool isFlying)
    {
        m_IsFlying = isFlying;

        if (m_MeshAgent != null)
        {
            // While flying, the agent is disabled and UpdateFlyMove moves the transform directly.
            m_MeshAgent.enabled = !m_IsFlying;
        }

        // Snaps to the stop point of the new mode, which is nav-sampled only on the ground.
        ResetPosition();

        EffectLogic.PlayEffect(m_CharXingHun.AppearEffectId, null, null, null);
        EffectLogic.StopEffect(302, true, false);
        if (!isFlying)
        {
            EffectLogic.PlayEffect(302, null, null, null);
        }

        ResetOffsetY();
    }

    public void ResetOffsetY()
    {
        if (m_CharXingHun == null)
        {
            return;
        }

        // Model height: a mounted owner uses the mount's offset, plus FlyAddHeight when flying;
        // otherwise flying uses FlyOffsetY and walking uses ModelOffsetY. A missing mount row
        // keeps ModelOffsetY even in flight.
        float offsetY = m_CharXingHun.ModelOffsetY;

        if (m_ObjChar.IsOnMount())
        {
            Tab_CharMount charMount = DataInstance<Tab_CharMount>.Instance.GetDataById(m_ObjChar.MountID);

            if (charMount != null)
            {
                offsetY = charMount.SoulStarOffsetY;
                if (m_ObjChar.IsFlying)
                {
                    offsetY += charMount.FlyAddHeight;
                }
            }
        }
        else if (m_ObjChar.IsFlying)
        {
            offsetY = m_CharXingHun.FlyOffsetY;
        }

        XingHunModel.transform.localPosition = new Vector3(0, offsetY, 0);
    }

    #endregion

    #region 帧循环

    /// <summary>
    /// Per-frame order: state logic, attack timer, animation, then the distance check and the
    /// damage board queue.
    /// </summary>
    public override void Update()
    {
        UpdateState();
        UpdateAttack();
        if (AnimLogic != null)
        {
            AnimLogic.AnimationUpdate();
        }
        FixedUpdate();
    }

    private void FixedUpdate()
    {
        FixedUpdateDistance();
        UpdateDamageBoard();
    }

    public void PlayAttack(int nType)
    {
        AttackStart(nType);
    }

    #endregion

    #region 动作

    private void OnAnimationEnd(int nId)
    {
        // Any finished clip, in any state, returns to Idle and restarts the idle timer; XiuXian
        // leaves this way unless the owner moves away first.
        switch (m_State)
        {
            case State.Idle:
            case State.Move:
            case State.XiuXian:
                SetState(State.Idle);
                break;
        }
    }

    private void SetState(State state)
    {
        // Without an owner, the state is left unchanged.
        if (m_ObjChar == null)
        {
            return;
        }

        m_State = state;

        switch (m_State)
        {
            case State.Idle:
                StartIdle();
                break;
            case State.Move:
                StartMove();
                break;
            case State.XiuXian:
                StartXiuXian();
                break;
            default:
                break;
        }
    }

    private void StartIdle()
    {
        m_PassedTime = Time.time;
        SetAnimaState(AnimaState.Idle);
    }

    private void StartMove()
    {
        m_TargetPos = GetStopPosition();

        // Ground only: if the agent has left the mesh, it is re-enabled and the root is snapped
        // onto the mesh before a destination is set. Flying moves are handled by UpdateFlyMove.
        if (!m_IsFlying)
        {
            if (!m_MeshAgent.isOnNavMesh)
            {
                m_MeshAgent.enabled = true;
                rootTransform.position = GetPosition(rootTransform.position);
            }


            m_MeshAgent.destination = m_TargetPos;
            m_MeshAgent.stoppingDistance = 0;
            m_MeshAgent.isStopped = false;
        }
    }

    private void StartXiuXian()
    {
        SetAnimaState(AnimaState.XiuXian);
    }

    private void UpdateState()
    {
        if (m_ObjChar == null)
        {
            return;
        }

        switch (m_State)
        {
            case State.Idle:
                UpdateIdle();
                break;
            case State.Move:
                UpdateMove();
                break;
            case State.XiuXian:
                UpdateXiuXian();
                break;
            default:
                break;
        }
    }

    private void UpdateIdle()
    {
        // After m_Interval seconds in Idle, switch to XiuXian and draw the next interval.
        if (Time.time - m_PassedTime > m_Interval)
        {
            m_Interval = UnityEngine.Random.Range(5f, 10f);
            SetState(State.XiuXian);

            return;
        }

        Vector3 playerPos = m_ObjChar.ObjTransform.position;

        // The helper returns a squared length, so it is compared with MoveDistance squared, 16 by
        // default.
        if (GetVector3sqrMagnitude(playerPos, rootTransform.position) > MoveDistance * MoveDistance)
        {
            SetState(State.Move);
        }
    }

    private void UpdateXiuXian()
    {
        Vector3 playerPos = m_ObjChar.ObjTransform.position;

        if (GetVector3sqrMagnitude(playerPos, rootTransform.position) > MoveDistance * MoveDistance)
        {
            SetState(State.Move);
        }
    }

    private void UpdateAttack()
    {
        if (!IsAttack)
        {
            return;
        }

        if (Time.time > AttackEndTime)
        {
            AttacktEnd();
        }
    }

    private void UpdateMove()
    {
        if (m_State != State.Move)
        {
            return;
        }

        // The target is recomputed each frame so the soul follows a moving owner; coming within
        // 0.01 of it returns to Idle.
        m_TargetPos = GetStopPosition();

        if (m_IsFlying)
        {
            UpdateFlyMove();
        }
        else
        {
            UpdateMoving();
        }

        if (Vector3.Distance(rootTransform.position, m_TargetPos) < 0.01)
        {
            SetState(State.Idle);
        }
    }

    private void UpdateFlyMove()
    {
        // Takes a straight-line step toward the target at FlySpeed per second, height included,
        // while the yaw turns only in the horizontal plane.
        Vector3 target = new Vector3(m_TargetPos.x, m_TargetPos.y, m_TargetPos.z);
        Vector3 TargetDirection = target - rootTransform.position;
        TargetDirection.y = 0;
        TargetDirection = TargetDirection.normalized;

        Vector3 MeDirection = (target - rootTransform.position).normalized;
        Vector3 MeForward = rootTransform.forward;
        MeForward.y = 0;
        MeForward = MeForward.normalized;

        // 计算下一帧移动
        float MoveDis = FlySpeed * Time.deltaTime;
        Vector3 NextPosition = rootTransform.position + MeDirection * MoveDis;

        Vector3 TargetDir = target - NextPosition;
        float dot = Vector3.Dot(TargetDir.normalized, MeDirection);

        // 角度计算
        float MeRotation = Vector3.Angle(Vector3.forward, MeForward) * (MeForward.x >= 0 ? 1 : -1);
        float TargetRotation = Vector3.Angle(Vector3.forward, TargetDirection) * (TargetDirection.x >= 0 ? 1 : -1);
        float Angle = TargetRotation - MeRotation;

        if (Angle > 180)
        {
            Angle = Angle - 360;
        }
        else if (Angle <= -180)
        {
            Angle = 360 + Angle;
        }

        // Turns at most 4800 degrees per second, clamped so the turn never passes the target
        // angle.
        float RotationSpeed = 4800f;
        float RotationAngle = ((Angle >= 0 ? 1 : -1) * RotationSpeed * Time.deltaTime);

        if (Angle >= 0 && RotationAngle > Angle || Angle < 0 && RotationAngle < Angle)
        {
            RotationAngle = Angle;
        }

        // 旋转
        rootTransform.Rotate(Vector3.up, RotationAngle);

        rootTransform.position = NextPosition;
        // If the step overshot, the remaining vector points back (dot < 0) and the position snaps
        // to the target: 0.3 away with a 0.5 step lands exactly on it.
        if (TargetDir.sqrMagnitude > 0 && dot < 0)
        {
            rootTransform.position = target;
        }
    }

    private void UpdateMoving()
    {
        // Re-seats the agent if it left the mesh, then retargets it to the latest stop point.
        if (!m_MeshAgent.isOnNavMesh)
        {
            m_MeshAgent.enabled = true;
            rootTransform.position = GetPosition(rootTransform.position);
        }
        m_MeshAgent.destination = m_TargetPos;
    }

    private void FixedUpdateDistance()
    {
        if (m_ObjChar == null)
        {
            return;
        }

        if (m_CharXingHun == null)
        {
            return;
        }

        Vector3 playerPos = m_ObjChar.ObjTransform.position;

        // Teleports back through ResetPosition once the squared measure exceeds 100, that is, a
        // path or flight distance over 10.
        if (GetVector3sqrMagnitude(playerPos, rootTransform.position) > 100)
        {
            ResetPosition();
        }
    }

    private void SetAnimaState(AnimaState state)
    {
        if (AnimLogic == null)
        {
            return;
        }

        switch (state)
        {
            case AnimaState.Idle:
                AnimLogic.Play(0);
                break;
            case AnimaState.Move:
                AnimLogic.Play(3);
                break;
            case AnimaState.XiuXian:
                AnimLogic.Play(4);
                break;
            default:
                break;
        }
    }

    private void ResetPosition()
    {
        // The agent is stopped and disabled before the transform is written directly, then
        // re-enabled only on the ground.
        if (m_MeshAgent != null)
        {
            if (m_MeshAgent.isOnNavMesh)
            {
                m_MeshAgent.isStopped = true;
            }

            m_MeshAgent.enabled = false;
        }

        m_TargetPos = GetStopPosition();
        rootTransform.position = m_TargetPos;
        rootTransform.forward = m_ObjChar.ObjTransform.forward;

        if (!m_IsFlying && m_MeshAgent != null)
        {
            m_MeshAgent.enabled = true;
        }
        SetState(State.Idle);
    }

    #endregion


    #region 工具

    private Vector3 GetPosition(Vector3 pos)
    {
        return GameManager.gameManager.ActiveScene.GetNavSamplePosition(pos);
    }


    private float GetVector3sqrMagnitude(Vector3 from, Vector3 to)
    {
        float distance = 0;
        Vector3 pre_pos = from;

        // Flying uses the squared straight-line distance.
        if (m_IsFlying)
        {
            return (from - to).sqrMagnitude;
        }

        bool bCal = false;
        // On a complete path, the lengths from the start through each corner are summed and the
        // total is squared to match the flying case, e.g. segments 3 and 4 return 49.
        if (NavMesh.CalculatePath(from, to, -1, m_Path) && m_Path.status == NavMeshPathStatus.PathComplete)
        {
            for (int i = 0; i < m_Path.corners.Length; i++)
            {
                distance += Vector3.Distance(pre_pos, m_Path.corners[i]);
                pre_pos = m_Path.corners[i];
            }
            bCal = true;
        }
        if (!bCal)
        {
            distance = (from - to).sqrMagnitude;
        }

        return distance * distance;
    }

    private Vector3 GetDirection(Vector3 from, Vector3 to)
    {
        // Horizontal unit direction; heights are dropped before normalising.
        from.y = 0;
        to.y = 0;
        return (to - from).normalized;
    }

    private Vector3 GetStopPosition()
    {
        // Owner-local offset: the defaults (1, 0, -1) give one unit to the owner's right and one
        // behind. The point is nav-sampled on the ground and left unsampled in flight.
        Vector3 playerPos = m_ObjChar.ObjTransform.TransformPoint(new Vector3(StopPosX, 0f, StopPosZ));
        if (!m_IsFlying)
        {
            playerPos = GetPosition(playerPos);
        }
        return playerPos;
    }

    #endregion

    #region 弹板

    public void ShowDamageBoard(string strValue)
    {
        // Ignored until Init has stored a config; empty strings are never queued.
        if (m_CharXingHun == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(strValue))
        {
            m_SkillNameQueue.Enqueue(strValue);
        }
    }

    private void UpdateDamageBoard()
    {
        // Shows at most one queued string per 0.5 seconds, raised by the model's DamageInfoHeight
        // when its row exists.
        if (m_SkillNameTime > Time.time)
        {
            return;
        }
        if (m_SkillNameQueue.Count <= 0)
        {
            return;
        }

        string strValue = m_SkillNameQueue.Dequeue();

        Vector3 showPos = rootTransform.position;

        var charInfo = DataInstance<Tab_CharModel>.Instance.GetDataById(m_CharXingHun.CharModelId);
        if (charInfo != null)
        {
            showPos.y += charInfo.DamageInfoHeight;
        }

        GameManager.gameManager.ActiveScene.DamageBoardManager.ShowDamageBoard(13, strValue, showPos, true);

        m_SkillNameTime = Time.time + 0.5f;
    }

    #endregion

    #region 名称板

    protected void InitNameBoard()
    {
        // Loads asynchronously; OnLoadNameBoard attaches the board when it arrives.
        ResourceManager.LoadHeadInfoPrefab(333, rootObj, "XingHunHeadInfo", OnLoadNameBoard);
    }

    private void OnLoadNameBoard(GameObject objNameBoard)
    {
        // The loaded prefab is unloaded instead of attached when this object compares equal to
        // null, when a board is already attached from an earlier load, or when there is no owner.
        if (this.Equals(null))
        {
            ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
            return;
        }

        if (HeadInfo != null)
        {
            ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
            return;
        }

        if (m_ObjChar == null)
        {
            ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
            return;
        }

        // Binds a billboard to the root so the board follows it, then applies the owner's
        // visibility setting.
        HeadInfo = CheckAndAddComp<StarSoulHeadInfo>(objNameBoard, true, null);
        HeadInfo.m_BillBoard = HeadInfo.CheckAndAddComp<BillBoard>(objNameBoard, true, null);
        HeadInfo.m_BillBoard.BindObj = rootObj;
        HeadInfo.m_BillBoard.ResetBillBoardPosition();

        ResetNameBoard();
    }

    public void ResetNameBoard()
    {
        if (m_ObjChar == null)
        {
            return;
        }

        // Shown only when the owner shows name boards and the root is active.
        if (m_ObjChar.IsShowNameBoard() && rootObj.activeSelf)
        {
            ShowNameBoard();
        }
        else
        {
            HideNameBoard();
        }
    }

    public void ShowNameBoard()
    {
        if (HeadInfo != null)
        {
            HeadInfo.rootObj.SetActive(true);
            // Shows the soul's configured name alongside the owner's role name.
            HeadInfo.InitHeadInfo(m_CharXingHun.Name, m_ObjChar.BaseAttr.RoleName, true);
            if (HeadInfo.m_BillBoard != null)
            {
                HeadInfo.m_BillBoard.ResetBillBoardPosition();
            }
        }
    }

    public void HideNameBoard()
    {
        if (HeadInfo != null)
        {
            HeadInfo.rootObj.SetActive(false);
        }
    }

    #endregion

    /// <summary>
    /// Head-info height from the model row; 0 when no config or row is found.
    /// </summary>
    public float GetDeltaHeight()
    {
        float height = 0f;
        if (m_CharXingHun != null)
        {
            var charInfo = DataInstance<Tab_CharModel>.Instance.GetDataById(m_CharXingHun.CharModelId);
            if (charInfo != null)
            {
                height = charInfo.HeadInfoHeight;
            }
        }
        return height;
    }

    public void SetActive(bool bActive)
    {
        // The board is hidden first; on activation the soul snaps next to the owner, refreshes its
        // effects and shows the board again if the owner allows it.
        rootObj.SetActive(bActive);
        HideNameBoard();
        if (bActive)
        {
            ResetPosition();
            SetEffectActive(m_ObjChar.CanActiveEffect());
            if (m_ObjChar.IsShowNameBoard())
            {
                ShowNameBoard();
            }
        }
    }

    public void ResetXingHunPos()
    {
        ResetPosition();
    }

    public void LateUpdate()
    {
        if (HeadInfo != null && HeadInfo.m_BillBoard != null)
        {
            HeadInfo.m_BillBoard.LateUpdate();
        }
    }
}
