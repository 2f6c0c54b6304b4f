/*
 * Drives a companion model that stays near an owning character, using a state machine (Idle,
 * Follow, XiuXian, Patrol, Attack) over a NavMeshAgent. Entering a state sets a movement mode, and
 * that mode picks the agent's destination and the animation. Update runs the state checks and then
 * the arrival test that returns to Idle. FixedUpdate handles teleporting back when too far, the
 * follow/stop switching, random chat bubbles and queued skill-name text. UpdateState and
 * FixedUpdateMove return early until Init has stored an owner. Distances are measured along
 * navmesh paths where one exists, with a straight-line fallback.
 */
using System;
using UnityEngine;
using UnityEngine.AI;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Animation_Modle;
using System.Linq;
using System.Collections.Generic;

public class Obj_StarSoul : ComponentBase
{
    public GameObject StarSoulModel;

    /// <summary>
    /// Distances in world units. StopDistance is the owner-to-model path length beyond which Idle,
    /// XiuXian and Patrol switch to Follow; it is also the upper bound of the random stop and
    /// patrol offsets.
    /// </summary>
    public float StopDistance = 4;
    /// <summary>
    /// Lower bound of the random distance behind the owner that GetStopPosition picks.
    /// </summary>
    public float MoveDistance = 2;
    /// <summary>
    /// Stopping distance while closing on an attack target; within it the chase ends at once.
    /// </summary>
    public float AttackDistance = 7;
    /// <summary>
    /// Lower bound of the patrol point's distance from the owner; the upper bound is StopDistance.
    /// </summary>
    public float PatrolDistance = 3;

    /// <summary>
    /// Time.time at which Idle was entered; UpdateIdle compares the elapsed time against
    /// m_Interval.
    /// </summary>
    float m_PassedTime = 0;
    /// <summary>
    /// Seconds of Idle before XiuXian or Patrol is picked; rerolled to 5–10 each time it expires.
    /// </summary>
    float m_Interval = 5;
    Obj_Character m_ObjChar;

    Tab_StarSoulUnitBase m_UnitBase;
    Tab_CharSoul m_CharSoul;

    /// <summary>
    /// Last target found by PlayAttack; a failed lookup keeps the previous one.
    /// </summary>
    Obj_Character m_Target;

    NavMeshAgent m_MeshAgent;
    /// <summary>
    /// Reused buffer for NavMesh.CalculatePath in GetVector3sqrMagnitude.
    /// </summary>
    NavMeshPath m_Path;

    AnimationLogic AnimLogic;
    EffectLogic EffectLogic;

    StarSoulHeadInfo HeadInfo; ////人物头顶信息条

    /// <summary>
    /// Behaviour state; each value has a Start method run by SetState and an Update method run per
    /// frame.
    /// </summary>
    enum State
    {
        Idle,
        Follow,
        XiuXian,
        Patrol,
        Attack
    }

    /// <summary>
    /// What the agent is steering to; None means the agent is stopped.
    /// </summary>
    enum MoveState
    {
        None,
        Follow,
        ReadyStop,
        Patrol,
        Attack
    }

    /// <summary>
    /// Logical animation, mapped to clip ids in SetAnimaState.
    /// </summary>
    enum AnimaState
    {
        Idle,
        Move,
        Attack,
        XiuXian
    }

    State m_State = State.Idle;
    MoveState m_MoveState = MoveState.Follow;
    Vector3 MoveTargetPos = Vector3.zero;

    bool IsDisappear = false;
    /// <summary>
    /// Read from the owner's attributes on every access, so ResetMoveSpeed must run again for the
    /// agent to pick up a change.
    /// </summary>
    float MoveSpeed { get { return m_ObjChar.BaseAttr.MoveSpeed; } }

    //冒泡
    float m_PaoPaoDuration = 0;
    /// <summary>
    /// Time.time at which the next bubble roll is made.
    /// </summary>
    float m_ShowPaoPaoTime = -1;
    /// <summary>
    /// Chance of a bubble per roll, compared against RandomHelper.Range(0, 99).
    /// </summary>
    float m_PaoPoaRate = 0;

    //技能名称
    Queue<string> m_SkillNameQueue = new Queue<string>();
    /// <summary>
    /// Earliest Time.time at which the next queued skill name may be shown.
    /// </summary>
    float m_SkillNameTime = -1;

    /// <summary>
    /// Selects the star effect and, when above 0, an alternate display name.
    /// </summary>
    int m_StepLevel = 0;

    /// <summary>
    /// Repeats the field initializers and reads the bubble settings, so the first bubble roll
    /// happens one full bubble duration after Awake.
    /// </summary>
    public override void Awake()
    {
        StopDistance = 4;
        MoveDistance = 2;
        AttackDistance = 7;
        PatrolDistance = 3;

        m_PassedTime = 0;
        m_Interval = 5;

        m_PaoPaoDuration = 0;
        m_ShowPaoPaoTime = -1;
        m_PaoPoaRate = 0;

        m_StepLevel = 0;

        m_State = State.Idle;
        m_MoveState = MoveState.Follow;
        MoveTargetPos = Vector3.zero;

        IsDisappear = false;

        m_SkillNameQueue = new Queue<string>();
        m_SkillNameTime = -1;

        m_Path = new NavMeshPath();

        //配置
        m_PaoPoaRate = DataInstance<Tab_ClientConfig>.Instance.GetDataById(23).Param;
        m_PaoPaoDuration = DataInstance<Tab_ClientConfig>.Instance.GetDataById(24).Param;
        m_ShowPaoPaoTime = Time.time + m_PaoPaoDuration;
    }

    /// <summary>
    /// Returns the head-info prefab through ResourceManager, then drops every reference.
    /// </summary>
    public override void Dispose()
    {
        if (HeadInfo != null)
        {
            ResourceManager.UnLoadHeadInfoPrefab(HeadInfo.rootObj);
        }

        StarSoulModel = null;

        m_ObjChar = null;

        m_UnitBase = null;
        m_CharSoul = null;

        m_Target = null;

        m_MeshAgent = null;
        m_Path = null;

        AnimLogic = null;
        EffectLogic = null;

        HeadInfo = null;

        m_SkillNameQueue = null;
    }

    /// <summary>
    /// Returns without changes if the unit row or its CharSoul row is missing. If the model row is
    /// missing, the owner and rows are already stored but no animation, effect or agent is set up.
    /// The transform is placed behind the owner before the agent is fetched or added, so the agent
    /// starts from a snapped point. The agent's speed stays 0 until ResetMoveSpeed near the end.
    /// </summary>
    public void Init(GameObject go, Obj_Character obj, Tab_StarSoulUnitBase data,int nStepLevel, bool bHide)
    {
        if (data == null)
        {
            return;
        }
        Tab_CharSoul charSoul = DataInstance<Tab_CharSoul>.Instance.GetDataById(data.CharSoulId);
        if (charSoul == null)
        {
            return;
        }

        m_ObjChar = obj;
        m_UnitBase = data;
        m_CharSoul = charSoul;
        m_StepLevel = nStepLevel;

        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(charSoul.CharModelId);
        if (charModel == null)
        {
            return;
        }

        ////音效播放
        if (EffectLogic == null)
        {
            EffectLogic = CheckAndAddComp<EffectLogic>(rootObj);
        }
        EffectLogic.InitEffect(rootObj, null, charSoul.CharModelId);
        EffectLogic.StopEffect(302);
        EffectLogic.PlayEffect(302);

        if (AnimLogic == null)
        {
            AnimLogic = CheckAndAddComp<AnimationLogic>(rootObj);
        }
        AnimLogic.AnimResFilePath = charModel.AnimPath;
        AnimLogic.CharModelId = charSoul.CharModelId;
        AnimLogic.InitState(StarSoulModel);
        AnimLogic.AnimationFinished = OnAnimationEnd;

        // Starts behind the owner at a random distance between MoveDistance and StopDistance,
        // snapped by the scene.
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
            m_MeshAgent.speed = 0;
            m_MeshAgent.radius = 0;
            // The agent's height is scaled by the transform, so dividing keeps it about 2 world
            // units; for example, a scale of 0.5 gives 4.
            m_MeshAgent.height = 2 / rootTransform.localScale.x;
            m_MeshAgent.angularSpeed = 10000;
            m_MeshAgent.acceleration = 10000;
            m_MeshAgent.angularSpeed = 30000;
            // Destinations are set explicitly by SetMoveState, which FixedUpdateMove calls every
            // step while following.
            m_MeshAgent.autoRepath = false;
            m_MeshAgent.autoBraking = true;
        }

        SetModelActive(!bHide);
        SetEffectActive(m_ObjChar.CanActiveEffect());
        // Stops the agent, plays idle and restarts the idle timer.
        SetState(State.Idle);
        ResetMoveSpeed();
        m_Target = null;

        // The name board is loaded on the first Init and only refreshed on later ones.
        if (HeadInfo == null)
        {
            InitNameBoard();
        }
        else
        {
            ResetNameBoard();
        }

        ////通过升星设置
        ResetStepEffect();
    }

    ////设置模型显示or隐藏
    public void SetModelActive(bool bActive)
    {
        if (bActive)
        {
            AppearModel();
        }
        else
        {
            DisappearModel();
        }
    }

    ////设置特效显示or隐藏
    public void SetEffectActive(bool bActive)
    {
        if (EffectLogic != null)
        {
            EffectLogic.SetShowEffect(bActive);
        }
    }

    /// <summary>
    /// Needs m_MeshAgent, which Init assigns before calling this.
    /// </summary>
    public void ResetMoveSpeed()
    {
        m_MeshAgent.speed = MoveSpeed;
    }

    /// <summary>
    /// ShowNameBoard activates the board whenever it is loaded, without checking the owner's
    /// name-board setting.
    /// </summary>
    public void SetStepLevel(int nLevel)
    {
        m_StepLevel = nLevel;
        ResetStepEffect();
        ShowNameBoard();
    }

    public void ResetStepEffect()
    {
        // Uses m_UnitBase, so it needs a successful Init first.
        ixlavo.hotfix.Utils.AddStarSoulEffect(rootObj, m_UnitBase.ID, m_StepLevel);
    }

    public void AppearModel()
    {
        // Also suppresses bubbles in ShowPaoPao; movement and state logic keep running while the
        // model is hidden.
        IsDisappear = false;

        if (StarSoulModel != null)
        {
            StarSoulModel.SetActive(true);
        }
    }

    public void DisappearModel()
    {
        IsDisappear = true;

        if (StarSoulModel != null)
        {
            StarSoulModel.SetActive(false);
        }
    }

    public override void Update()
    {
        // State checks run before the arrival check, and the animation advances last.
        UpdateState();
        UpdateMove();

        if (AnimLogic != null)
        {
            AnimLogic.AnimationUpdate();
        }
    }

    void FixedUpdate()
    {
        // Movement switching runs first, then the bubble timer and the skill-name queue.
        FixedUpdateMove();
        UpdateNpcPaoPao();
        UpdateDamageBoard();
    }

    /// <summary>
    /// Negative ids are ignored. If the id is not found, the previous target is reused. The model
    /// turns to face the target on the horizontal plane and plays the attack animation, and the
    /// chase starts only when that animation ends.
    /// </summary>
    public void PlayAttack(int nTargetId)
    {
        if (nTargetId < 0)
        {
            return;
        }

        Obj_Character target = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nTargetId);
        if (target != null)
        {
            m_Target = target;
        }

        if (m_Target == null)
        {
            return;
        }

        rootTransform.forward = GetDirection(rootTransform.position, m_Target.ObjTransform.position);
        SetState(State.Attack);
    }

    /// <summary>
    /// Any animation ending outside Attack returns to Idle and restarts the idle timer; for
    /// example, the XiuXian clip ends and Idle follows. When an attack animation ends, the model
    /// chases the target or goes Idle if it is already close or the target is dead.
    /// </summary>
    void OnAnimationEnd(int nId)
    {
        switch (m_State)
        {
            case State.Idle:
            case State.Follow:
            case State.XiuXian:
            case State.Patrol:
                SetState(State.Idle);
                break;
            case State.Attack:
                SetMoveState(MoveState.Attack);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// No owner means no state change at all, since the Start methods read the owner's transform.
    /// </summary>
    void SetState(State state)
    {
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
            case State.Follow:
                StartFollow();
                break;
            case State.XiuXian:
                StartXiuXian();
                break;
            case State.Attack:
                StartAttack();
                break;
            case State.Patrol:
                StartPatrol();
                break;
            default:
                break;
        }
    }

    void StartIdle()
    {
        m_PassedTime = Time.time;
        SetMoveState(MoveState.None);
        SetAnimaState(AnimaState.Idle);
    }

    /// <summary>
    /// The move animation is chosen inside SetMoveState because the mode is not None.
    /// </summary>
    void StartFollow()
    {
        SetMoveState(MoveState.Follow);
    }

    void StartXiuXian()
    {
        SetAnimaState(AnimaState.XiuXian);
        SetMoveState(MoveState.None);
    }

    void StartAttack()
    {
        SetAnimaState(AnimaState.Attack);
        SetMoveState(MoveState.None);
    }

    void StartPatrol()
    {
        SetMoveState(MoveState.Patrol);
    }

    /// <summary>
    /// Picks MoveTargetPos for the mode. The stopping distance is 0 except for Attack. If the agent
    /// is off the navmesh, it is re-enabled and the transform is snapped, and the destination is
    /// only set if that puts it on the mesh. Any mode other than None plays the move animation,
    /// while None stops the agent.
    /// </summary>
    void SetMoveState(MoveState state)
    {
        m_MoveState = state;

        float stoppingDistance = 0;
        switch (state)
        {
            case MoveState.Attack:
                {
                    //目标死亡或者距离小于攻击距离
                    if (m_Target == null || m_Target.IsDie() || Vector3.Distance(rootTransform.position, m_Target.ObjTransform.position) < AttackDistance + 0.01)
                    {
                        SetState(State.Idle);
                        return;
                    }
                    // The target position is used unsnapped, unlike the other modes.
                    MoveTargetPos = m_Target.ObjTransform.position;
                    stoppingDistance = AttackDistance;
                }
                break;
            case MoveState.Follow:
                MoveTargetPos = GetPosition(m_ObjChar.ObjTransform.position);
                break;
            case MoveState.Patrol:
                // Aims at a random point around the owner whose direction is the owner's forward
                // rotated by the offset from GetOffset.
                MoveTargetPos = GetPosition(m_ObjChar.ObjTransform.position + GetOffset(PatrolDistance, m_ObjChar.ObjTransform.forward));
                break;
            case MoveState.ReadyStop:
                // A fresh random stop point is drawn each time ReadyStop is entered.
                MoveTargetPos = GetPosition((GetStopPosition()));
                break;
            default:
                break;
        }

        // ResetPosition disables the agent, so it may need re-enabling here.
        if (!m_MeshAgent.isOnNavMesh)
        {
            m_MeshAgent.enabled = true;
            rootTransform.position = GetPosition(rootTransform.position);
        }

        if (m_MeshAgent.isOnNavMesh)
        {
            m_MeshAgent.destination = MoveTargetPos;
            m_MeshAgent.stoppingDistance = stoppingDistance;
            m_MeshAgent.isStopped = false;
        }

        if (m_MoveState != MoveState.None)
        {
            SetAnimaState(AnimaState.Move);
        }
        else
        {
            if (m_MeshAgent.isOnNavMesh)
            {
                m_MeshAgent.isStopped = true;
            }
        }
    }

    void UpdateState()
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
            case State.Follow:
                UpdateFollow();
                break;
            case State.XiuXian:
                UpdateXiuXian();
                break;
            case State.Patrol:
                UpdatePatrol();
                break;
            case State.Attack:
                UpdateAttack();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// After m_Interval seconds, rerolls the interval and enters XiuXian when
    /// RandomHelper.Range(0,2) is above 0, otherwise Patrol. Otherwise it follows once the owner is
    /// too far. For example, with StopDistance 4, a path length of 5 gives 25 &gt; 16.
    /// </summary>
    void UpdateIdle()
    {
        if (Time.time - m_PassedTime > m_Interval)
        {
            m_Interval = UnityEngine.Random.Range(5f, 10f);

            var v = RandomHelper.Instance.Range(0,2) > 0;
            SetState(v ? State.XiuXian : State.Patrol);
            return;
        }

        var pos = m_ObjChar.ObjTransform.position;
        // Compared squared because the helper returns the squared path length.
        if (GetVector3sqrMagnitude(pos, rootTransform.position) > (StopDistance * StopDistance))
        {
            SetState(State.Follow);
        }
    }

    /// <summary>
    /// Following is driven by FixedUpdateMove, and arrival is handled by UpdateMove.
    /// </summary>
    void UpdateFollow()
    {
    }

    void UpdateXiuXian()
    {
        var pos = m_ObjChar.ObjTransform.position;
        if (GetVector3sqrMagnitude(pos, rootTransform.position) > (StopDistance * StopDistance))
        {
            SetState(State.Follow);
        }
    }

    void UpdatePatrol()
    {
        var pos = m_ObjChar.ObjTransform.position;
        if (GetVector3sqrMagnitude(pos, rootTransform.position) > (StopDistance * StopDistance))
        {
            SetState(State.Follow);
        }
    }

    void UpdateAttack()
    {
        // m_Target is only cleared by Init and Dispose, so this rarely fires once a target is set.
        if (m_Target == null)
        {
            SetState(State.Idle);
        }
    }

    /// <summary>
    /// Arrival in any moving mode returns to Idle. In Follow the destination is the owner with a
    /// stopping distance of 0, so in practice arrival comes after FixedUpdateMove has switched to
    /// ReadyStop and the stop point is reached.
    /// </summary>
    void UpdateMove()
    {
        if (m_MoveState == MoveState.None)
        {
            return;
        }

        if (m_MeshAgent == null)
        {
            return;
        }

        if (Vector3.Distance(rootTransform.position, m_MeshAgent.destination) < m_MeshAgent.stoppingDistance + 0.01)
        {
            SetState(State.Idle);
        }
    }

  /// <summary>
  /// In any state, a path length over 10 (squared over 100) teleports the model behind the owner.
  /// Only in Follow does it switch modes: Follow becomes ReadyStop once within StopDistance,
  /// ReadyStop returns to Follow once beyond it, and staying in Follow re-issues the destination
  /// every step so the model tracks a moving owner.
  /// </summary>
  void FixedUpdateMove()
    {
        if (m_ObjChar == null)
        {
            return;
        }

        if (m_CharSoul == null)
        {
            return;
        }

        var pos = m_ObjChar.ObjTransform.position;

        var dis = GetVector3sqrMagnitude(pos, rootTransform.position);
        if (dis > 100)
        {
            ResetPosition();
            return;
        }

        if (m_State != State.Follow)
        {
            return;
        }

        if (m_MoveState == MoveState.ReadyStop)
        {
            if (dis > StopDistance * StopDistance)
            {
                SetMoveState(MoveState.Follow);
            }
        }
        else if (m_MoveState == MoveState.Follow)
        {
            if (dis < StopDistance * StopDistance)
            {
                SetMoveState(MoveState.ReadyStop);
            }
            else
            {
                SetMoveState(MoveState.Follow);
            }
        }
    }     

    /// <summary>
    /// Idle, move and XiuXian use fixed clip ids, while attack uses the soul row's AttackAnimaId.
    /// </summary>
    void SetAnimaState(AnimaState state)
    {
        if (AnimLogic == null)
        {
            return;
        }

        switch (state)
        {
            case AnimaState.Idle:
                AnimLogic.Play(2);
                break;
            case AnimaState.Move:
                AnimLogic.Play(3);
                break;
            case AnimaState.Attack:
                AnimLogic.Play(m_CharSoul.AttackAnimaId);
                break;
            case AnimaState.XiuXian:
                AnimLogic.Play(4);
                break;
            default:
                break;
        }
    }  

    /// <summary>
    /// The agent is disabled while the transform moves and is re-enabled afterwards, so the new
    /// spot becomes its starting point. Without an agent, the state is left unchanged.
    /// </summary>
    void ResetPosition()
    {
        if (m_MeshAgent != null && m_MeshAgent.isOnNavMesh)
        {
            m_MeshAgent.isStopped = true;
            m_MeshAgent.enabled = false;
        }

        rootTransform.position = GetPosition(GetStopPosition());
        rootTransform.forward = m_ObjChar.ObjTransform.forward;
    
        if (m_MeshAgent != null)
        {
            m_MeshAgent.enabled = true;
            SetState(State.Idle);
        }
    }

    Vector3 GetPosition(Vector3 pos)
    {
        // Used for placements and for every destination except the attack target's position.
        return GameManager.gameManager.ActiveScene.GetNavSamplePosition(pos);
    }

    /// <summary>
    /// Returns the squared length of the navmesh path, summed from `from` through each corner. For
    /// example, corners (0,0,0), (3,0,0), (3,0,4) give 0+3+4 = 7, so 49, where the straight
    /// distance would give 25. It falls back to the straight line when there is no complete path.
    /// </summary>
    float GetVector3sqrMagnitude(Vector3 from, Vector3 to)
    {
        float ret = 0;
        Vector3 old = from;
        bool success = false;
        if (NavMesh.CalculatePath(from, to, NavMesh.AllAreas, m_Path))
        {
            if (m_Path.status == NavMeshPathStatus.PathComplete)
            {
                for (int i = 0; i < m_Path.corners.Length; i++)
                {
                    ret += Vector3.Distance(old, m_Path.corners[i]);
                    old = m_Path.corners[i];
                }
                success = true;
            }
        }

        ////失败使用直线距离
        if (!success)
        {
            ret = (from - to).magnitude;
        }

        return ret * ret;
    }

    /// <summary>
    /// Flattening y keeps the facing horizontal; equal x and z give a zero vector.
    /// </summary>
    Vector3 GetDirection(Vector3 from, Vector3 to)
    {
        from.y = 0;
        to.y = 0;
        return (to - from).normalized;
    }

    /// <summary>
    /// The length is a random value between dis and StopDistance (for example 3–4). The direction
    /// is forward rotated by a Slerp between 90° and 270° yaw at a random t.
    /// </summary>
    Vector3 GetOffset(float dis, Vector3 forward)
    {
        float offset = UnityEngine.Random.Range(dis, StopDistance);
        return Quaternion.Slerp(Quaternion.Euler(0, 90, 0), Quaternion.Euler(0, 270, 0), UnityEngine.Random.Range(0, 1f)) * forward * offset;
    }

    /// <summary>
    /// For example, with a range of 2–4 and a roll of 3, the point is 3 units straight behind the
    /// owner; callers snap it.
    /// </summary>
    Vector3 GetStopPosition()
    {
        float offset = UnityEngine.Random.Range(MoveDistance, StopDistance);
        return m_ObjChar.ObjTransform.position + (-m_ObjChar.ObjTransform.forward) * offset;
    }

    
    /// <summary>
    /// Queues non-empty text; it is ignored until Init has stored the soul row.
    /// </summary>
    public void ShowDamageBoard(string strValue)
    {
        if (m_CharSoul == null)
        {
            return;
        }

        if (!string.IsNullOrEmpty(strValue))
        {
            ////冒裂天沙还击!连续裂魂攻击!
            m_SkillNameQueue.Enqueue(strValue);
        }
    }

    /// <summary>
    /// 更新技能伤害跳字
    /// </summary>
    void UpdateDamageBoard()
    {
        // Shows at most one queued name per 0.5 s, so a burst of three appears at t, t+0.5 and
        // t+1, raised by the model's DamageInfoHeight.
        if (m_SkillNameTime > Time.time)
        {
            return;
        }

        if (m_SkillNameQueue.Count <= 0)
        {
            return;
        }

        string strValue = m_SkillNameQueue.Dequeue();

        Vector3 pos = rootTransform.position;
        Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(m_CharSoul.CharModelId);
        if (charModel != null)
        {
            pos.y += charModel.DamageInfoHeight;
        }

        GameManager.gameManager.ActiveScene.DamageBoardManager.ShowDamageBoard(13, strValue, pos, true);

        m_SkillNameTime = Time.time + 0.5f;
    }

    public void UpdateNpcPaoPao()
    {
        // Polls the timer; ShowPaoPao schedules the next roll.
        if (m_ShowPaoPaoTime > Time.time)
        {
            return;
        }

        ShowPaoPao();
    }

    /// <summary>
    /// 获取头像哪一只星魂冒泡 
    /// </summary>
    public void ShowPaoPao()
    {
        if (m_ObjChar == null)
        {
            return;
        }

        // Bubbles only appear when the owner's ObjType is the star-soul type.
        if (m_ObjChar.ObjType != GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_STARSOUL)
        {
            return;
        }

        // The next roll is scheduled before the hidden and chance checks, so a failed roll still
        // waits a full interval; a duration of 10 gives 7–13 s.
        m_ShowPaoPaoTime = UnityEngine.Random.Range((m_PaoPaoDuration - 3), (m_PaoPaoDuration + 3)) + Time.time;

        if (IsDisappear)
        {
            return ;
        }

        // A rate of 30 lets rolls below 30 through.
        if (RandomHelper.Instance.Range(0, 99) >= m_PaoPoaRate)
        {
            return;
        }
        
        int nSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;

        int nLvl = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;

        // Uses rows for the current scene; if there are none, rows with a negative SceneID act as
        // the fallback.
        var v = DataInstance<Tab_StarSoulPaoPao>.Instance.GetData().Where(x=>x.Value.SceneID == nSceneId);
        if (v.Count() <= 0)
        {
            v = DataInstance<Tab_StarSoulPaoPao>.Instance.GetData().Where(x => x.Value.SceneID < 0);
        }

        List<Tab_StarSoulPaoPao> itemList = new List<Tab_StarSoulPaoPao>();

        var it = v.GetEnumerator();
        while (it.MoveNext())
        {
            // The level range is inclusive at both ends.
            if (nLvl < it.Current.Value.LvlMin)
            {
                continue;
            }
            if (nLvl > it.Current.Value.LvlMax)
            {
                continue;
            }

            itemList.Add(it.Current.Value);
        }
        it.Dispose();

        if (itemList.Count <= 0)
        {
            return;
        }

        int nIndex = RandomHelper.Instance.Range(0, itemList.Count);
        // Guards against RandomHelper returning an index outside the list.
        if (nIndex < 0 || nIndex >= itemList.Count)
        {
            return;
        }

        ShowPaoPao(itemList[nIndex].Text);
    }

    /// <summary>
    /// Loads the bubble asynchronously, only when the UI anchor exists and its PaoPaoRoot child is
    /// active, passing the text and lifetime through the task parameters.
    /// </summary>
    public void ShowPaoPao(string strText, float fLifeTime = 2)
    {
        GameObject mainUI = NewMianUIControlLogic.Instance.GetObjByAnchor(EMainUIAchorType.AnchorID_Root, 339);
        if (mainUI == null)
        {
            return;
        }

        Transform roots = mainUI.transform.Find("PaoPaoRoot");
        if (roots != null && roots.gameObject.activeSelf)
        {
            GameManager.gameManager.ABManager.AddLoadTask(
            new PrefabLoadTask().CreateOne("UI/Story/ChatBubble", OnPaoPaoLoad, rootObj, strText, fLifeTime));
        }
    }

    /// <summary>
    /// The parameters arrive in the order ShowPaoPao passed them. The bubble follows this object at
    /// PaoPaoHeight + 0.2 and is reparented under PaoPaoRoot, which is looked up again at load
    /// time.
    /// </summary>
    void OnPaoPaoLoad(GameObject instGo, object param1, object param2, object param3)
    {
        StroryChatBubble ins = CheckAndAddComp<StroryChatBubble>(instGo);
        string strText = param1 as string;
        float fLifeTime = (float)param2;

        ins.InitChatBubble(strText, Camera.main, rootTransform.gameObject, new Vector3(0, m_CharSoul.PaoPaoHeight + 0.2f, 0));
        ins.SetLifeTime(fLifeTime);

        Transform mainUI = NewMianUIControlLogic.Instance.GetObjByAnchor(EMainUIAchorType.AnchorID_Root, 339).transform;
        Transform roots = mainUI.Find("PaoPaoRoot");

        instGo.transform.parent = roots;
        instGo.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The result arrives later in OnLoadNameBoard.
    /// </summary>
    protected void InitNameBoard()
    {
        ////加载头顶信息条
        ResourceManager.LoadHeadInfoPrefab(333, rootObj, "StarSoulHeadInfo", OnLoadNameBoard);
    }

    /// <summary>
    /// The loaded board is returned rather than kept if this object is gone, a board already
    /// exists, or there is no owner. A kept board gets a BillBoard bound to this object.
    /// </summary>
    void OnLoadNameBoard(GameObject objNameBoard)
    {
        if (!rootObj)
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

        HeadInfo = CheckAndAddComp<StarSoulHeadInfo>(objNameBoard);

        ////需要添加一个billboard组件
        HeadInfo.m_BillBoard = HeadInfo.CheckAndAddComp<BillBoard>(objNameBoard);
        HeadInfo.m_BillBoard.BindObj = rootObj;
        HeadInfo.m_BillBoard.ResetBillBoardPosition();

        ResetNameBoard();
    }

    /// <summary>
    /// Shows the board only if the owner wants name boards and this object is active.
    /// </summary>
    public void ResetNameBoard()
    {
        if (m_ObjChar == null)
        {
            return;
        }

        if (m_ObjChar.IsShowNameBoard() && rootObj.activeSelf)
        {
            ShowNameBoard();
        }
        else
        {
            HideNameBoard();
        }
    }

    /// <summary>
    /// The name comes from the unit row or, above step 0, from the row with id ID*10000 + step; for
    /// example, ID 12 at step 3 gives 120003. If that row is missing, the unit name is kept. The
    /// owner's RoleName is shown alongside.
    /// </summary>
    public void ShowNameBoard()
    {
        if (HeadInfo != null)
        {
            string strNameShow = m_UnitBase.Name;
            if (m_StepLevel > 0)
            {
                Tab_StarSoulFlyBase starSoulFlyBase = DataInstance<Tab_StarSoulFlyBase>.Instance.GetDataById(m_UnitBase.ID * 10000 + m_StepLevel);
                if (starSoulFlyBase != null)
                {
                    strNameShow = starSoulFlyBase.Name;
                }
            }

            HeadInfo.InitHeadInfo(strNameShow, m_ObjChar.BaseAttr.RoleName, false);
            HeadInfo.rootObj.SetActive(true);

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

    /// <summary>
    /// Returns 0 when either the soul row or the model row is missing.
    /// </summary>
    public float GetDeltaHeight()
    {
        float fDelta = 0;
        if (m_CharSoul != null)
        {
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(m_CharSoul.CharModelId);
            if (charModel != null)
            {
                fDelta = charModel.HeadInfoHeight;
            }
        }

        return fDelta;
    }

    /// <summary>
    /// bChange holds whether the object was already active, so the appearance effect plays only on
    /// an inactive-to-active change. Activation reapplies visibility, teleports the model behind
    /// the owner and shows or hides the board per the owner's setting.
    /// </summary>
    public void SetActive(bool bActive)
    {
        bool bChange = rootObj.activeSelf;

        rootObj.SetActive(bActive);

        if (bActive)
        {
            //模型显示or隐藏
            SetModelActive(m_ObjChar.CanActiveModel());
            SetEffectActive(m_ObjChar.CanActiveEffect());

            ResetPosition();

            //出现动画
            if (!bChange)
            {
                EffectManager.Instance.CreateEffect(m_CharSoul.AppearEffectId, rootObj);
            }

            if (m_ObjChar.IsShowNameBoard())
            {
                ShowNameBoard();
            }
            else
            {
                HideNameBoard();
            }
        }
        else
        {
            HideNameBoard();
        }
    }

    /// <summary>
    /// 星灵位置修正，用在过场动画过后
    /// </summary>
    public void ResetStarSoulPos()
    {
        // Teleports the model behind the owner and returns to Idle, like the far-distance reset.
        ResetPosition();
    }

    /// <summary>
    /// Updates the billboard after movement each frame, so the board tracks the model's final
    /// position.
    /// </summary>
    public void LateUpdate()
    {
        if (HeadInfo != null && HeadInfo.m_BillBoard != null)
        {
            HeadInfo.m_BillBoard.LateUpdate();
        }
    }
}
