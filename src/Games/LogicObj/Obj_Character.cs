/*
 * Client-side scene character. Init turns the server's create data into a terrain-snapped
 * position, attributes, animation and effect components and a navigation agent, and resumes a move
 * or a corpse state if the data asks for one. Update drives per-frame work in a fixed order:
 * delayed callbacks, the skill core, knockback motion, dash, then the star soul. Visibility
 * combines the requested model and effect flags with the stealth level, and SetVisible pushes the
 * result to the model, effects and star soul together. Binding keeps child server ids in slots
 * where -1 marks a free slot, so the other children keep their indexes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Shark;
using Games.GlobeDefine;
using Games.Animation_Modle;
using Games.Events;

namespace Games.LogicObj
{
    /// <summary>
    /// A character in the scene: its base attributes and state as the server sends them, movement
    /// toward a target (the navigation agent walks, the character checks arrival each frame), the
    /// animation state, the effects, the head board and the objects bound to it.
    /// </summary>
    public class Obj_Character : Obj
    {
        #region 属性
        /// <summary>
        /// Backing field for BaseAttr. The getter creates a BaseAttr when this is null, so BaseAttr
        /// never returns null, and after Awake clears it the first access builds a fresh one.
        /// </summary>
        protected BaseAttr m_BaseAttr = null;
        public virtual BaseAttr BaseAttr
        {
            get
            {
                if (null == m_BaseAttr)
                {
                    m_BaseAttr = new BaseAttr();
                }
                return m_BaseAttr;
            }
            set { m_BaseAttr = value; }
        }

        /// <summary>
        /// Any value above 0 makes IsVisibleChar false, which hides the model, the effects, the
        /// star soul and the name board; OptStealthLevChange reapplies all of them.
        /// </summary>
        protected int m_StealthLev = 0;
        public virtual int StealthLev
        {
            get { return m_StealthLev; }
            set { m_StealthLev = value; }
        }

        /// <summary>
        /// -1 means no star soul. InitStarSoulModel writes this before its table checks, so the id
        /// stays set even when a lookup fails.
        /// </summary>
        protected int m_ShowStarSoulId = -1;
        public virtual int ShowStarSoulId
        {
            get { return m_ShowStarSoulId; }
            set { m_ShowStarSoulId = value; }
        }

        public int StarSoulStepLevel { get; set; }

        //显示用的模型(变身等可以改变)
        public virtual int ShowModelID
        {
            get { return ModelID; }
        }

        //动画所用模型
        public int AnimationCharModelId { get; set; }

        //头顶信息高度
        public float DeltaHeight { get; set; }

        public ECombatState CombatState { get; set; }

        //选中循环时是否已经选过
        public bool HasSelected { get; set; }

        //到主角的距离
        public float DisToPlayer { get; set; }

        public bool IsEnemyUser { get; set; }

        /// <summary>
        /// One of the conditions of IsCombatLimit; no method shown here sets it except Awake.
        /// </summary>
        protected bool m_IsStun = false;
        public bool IsStun
        {
            get { return m_IsStun; }
            set { m_IsStun = value; }
        }

        //移动时不转向
        public bool IsMoveToNoFaceTo { get; set; }

        //轻功状态
        public bool IsLightState { get; set; }

        //击飞中
        protected bool m_bIsJiFei = false;
        /// <summary>
        /// Read-only outside this class: PlayJiFeiImpact sets it and EndJiFei clears it.
        /// </summary>
        public bool IsJiFei
        {
            get { return m_bIsJiFei; }
        }

        public bool ModelInViewPort { get; set; }

        //出生完成时间(服务器时间)
        protected long m_BornEndTime = 0;

        /// <summary>
        /// Requested visibility as last passed to SetVisible; the shown state also needs StealthLev
        /// to be 0 or below, so these flags alone do not decide it.
        /// </summary>
        protected bool m_bVisibleModel = true;
        protected bool m_bVisibleEffect = true;

        public int m_ChiJiRankId = 0;
        public bool m_IsChiJiRuMo = false;

        protected Obj_StarSoul m_StarSoulObj = null;
        public Obj_StarSoul StarSoulObj
        {
            get { return m_StarSoulObj; }
        }

        public Obj_Wing Wing { get; set; }

        /// <summary>
        /// Created in Awake with this character as owner and dropped in Dispose. Update,
        /// animation-finish callbacks, death and IsCombatLimit all reach it, so each one checks for
        /// null first.
        /// </summary>
        protected SkillCore m_SkillCore = null;
        public SkillCore SkillCore
        {
            get { return m_SkillCore; }
        }

        //当前要使用的技能 -1 没有
        public int CurUseSkillId { get; set; }

        protected AnimationLogic m_AnimLogic = null;
        public AnimationLogic AnimLogic
        {
            get { return m_AnimLogic; }
            set { m_AnimLogic = value; }
        }

        /// <summary>
        /// Last requested animation state, which SetObjAnimState compares against to skip repeats.
        /// It starts as OBJANIM_INVALID, so the first request for any real state is never skipped.
        /// </summary>
        protected GameDefine_Globe.OBJ_ANIMSTATE m_CurObjAnimState = GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_INVALID;
        public GameDefine_Globe.OBJ_ANIMSTATE CurObjAnimState
        {
            get { return m_CurObjAnimState; }
        }

        //休闲动作开始时间和时长
        protected float m_RecStartTime = 0;
        protected float m_RecDuration = 0;

        //头顶信息
        protected GameObject m_HeadInfoBoard = null;
        /// <summary>
        /// Name label on the head board; UpdateNameBoardInfo and SetNameBoardColor write to it only
        /// when it is set. The board itself goes back to ResourceManager in Dispose instead of
        /// being destroyed.
        /// </summary>
        protected UILabel m_NameBoard = null;

        /// <summary>
        /// True when dead, stunned, or using a skill that cannot break auto-repeat. For example, a
        /// stunned character is limited whatever its skill state, and a character with no skill
        /// core is limited only by death or stun.
        /// </summary>
        public bool IsCombatLimit
        {
            get { return IsDie() || m_IsStun || (null != m_SkillCore && m_SkillCore.IsUsingSkill && !m_SkillCore.CanBreakAutoRepeatSkill); }
        }
        #endregion

        #region 移动
        /// <summary>
        /// Taken from the root object, or added to it, by InitNavAgent; MoveTo creates it on
        /// demand. OnBind disables it while the character is parented to another.
        /// </summary>
        protected NavMeshAgent m_NavAgent = null;
        public NavMeshAgent NavAgent
        {
            get { return m_NavAgent; }
        }

        /// <summary>
        /// Last MoveTo destination; UpdateTargetMove measures the remaining distance to it in the
        /// XZ plane only.
        /// </summary>
        private Vector3 m_VecTargetPos = Vector3.zero;
        public Vector3 VecTargetPos
        {
            get { return m_VecTargetPos; }
        }

        /// <summary>
        /// Arrival radius from the last MoveTo; it is also copied to the agent's stoppingDistance.
        /// </summary>
        private float m_fStopRange = 0;
        public float StopRange
        {
            get { return m_fStopRange; }
        }

        /// <summary>
        /// Drives the run and idle switch: MoveTo sets it and plays run once, and StopMove clears
        /// it and plays idle only if it was set.
        /// </summary>
        private bool m_bIsMoving = false;
        public bool IsMoving
        {
            get { return m_bIsMoving; }
            set { m_bIsMoving = value; }
        }

        //移动目标(跟随),位置变化时重新寻路
        private GameObject m_MoveTarget = null;
        /// <summary>
        /// Cached transform of MoveTarget; the MoveTarget setter keeps the two in step, including
        /// clearing both on null.
        /// </summary>
        protected Transform m_moveTargetTrans = null;
        public GameObject MoveTarget
        {
            get { return m_MoveTarget; }
            set
            {
                m_MoveTarget = value;
                m_moveTargetTrans = (null != value) ? value.transform : null;
            }
        }

        //移动结束时派发的事件, EventID -1 没有
        protected GameEvent m_MoveOverEvent = new GameEvent((GameDefine_Globe.EVENT_DEFINE)(-1));

        //击飞运动
        public class JiFeiMotion
        {
            /// <summary>
            /// UpdateJiFei interpolates the position from From to To over Duration, starting at
            /// StartTime, which already includes the delay. Going turns false when the motion ends.
            /// </summary>
            public Vector3 From;
            public Vector3 To;
            public float Speed;
            public float Duration;
            public float StartTime;
            public bool Going;
        }
        /// <summary>
        /// Null until the first knockback. After the end it is kept with Going false, so EndJiFei
        /// called again snaps back to the same To point.
        /// </summary>
        private JiFeiMotion m_AcceleratedMotion = null;
        public JiFeiMotion AcceleratedMotion
        {
            get { return m_AcceleratedMotion; }
        }

        //冲刺
        private Obj_Character m_DashTarget = null;
        /// <summary>
        /// Dash state: a non-null dash target means a dash is running. The end time is an absolute
        /// Time.time value, and the stop range is the gap left from the target.
        /// </summary>
        private float m_fDashEndTime = 0;
        private float m_fDashStopRange = 0;
        #endregion

        #region 绑定
        /// <summary>
        /// Server id of the parent this character is bound to; -1 means none.
        /// </summary>
        protected int m_BindParent = -1;
        public int BindParent
        {
            get { return m_BindParent; }
            set { m_BindParent = value; }
        }

        /// <summary>
        /// Kind of the current binding; OnUnBindOpt resets it to EOBT_None.
        /// </summary>
        protected EObjBindType m_BindType = EObjBindType.EOBT_None;
        public EObjBindType BindType
        {
            get { return m_BindType; }
            set { m_BindType = value; }
        }

        /// <summary>
        /// Server ids of bound children by slot. Removing a child writes -1 instead of shrinking
        /// the list, so the others keep their indexes. For example, [5,7,9] after removing 7
        /// becomes [5,-1,9], and the next child added takes slot 1.
        /// </summary>
        protected List<int> m_BindChildren = new List<int>();
        public List<int> BindChildren
        {
            get { return m_BindChildren; }
        }

        /// <summary>
        /// Set by OnBindOpt and OnBind, cleared by OnUnBindOpt; ClearBind reads it to decide
        /// whether this character unbinds itself too.
        /// </summary>
        protected bool m_bIsInBind = false;
        public bool IsInBind
        {
            get { return m_bIsInBind; }
        }
        #endregion

        /// <summary>
        /// Callback with the absolute Time.time at which it is due.
        /// </summary>
        private class DelayAction
        {
            public float Time;
            public System.Action Action;
        }
        /// <summary>
        /// Pending callbacks run by UpdateDelayActions; cleared in Awake and Dispose, so nothing
        /// scheduled carries over into the next Init or runs after disposal.
        /// </summary>
        private List<DelayAction> m_DelayActions = new List<DelayAction>();

        /// <summary>
        /// Resets every field to its default before Init runs. MoveTarget is cleared through its
        /// setter so the cached transform is cleared too, and a new SkillCore is made last, bound
        /// to this character.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            m_BaseAttr = null;
            m_StealthLev = 0;
            m_ShowStarSoulId = -1;
            StarSoulStepLevel = 0;
            AnimationCharModelId = -1;
            CombatState = ECombatState.ECS_None;
            HasSelected = false;
            IsEnemyUser = false;
            m_IsStun = false;
            IsMoveToNoFaceTo = false;
            IsLightState = false;
            m_bIsJiFei = false;
            ModelInViewPort = true;
            m_BornEndTime = 0;
            m_bVisibleModel = true;
            m_bVisibleEffect = true;
            m_StarSoulObj = null;
            Wing = null;
            CurUseSkillId = -1;
            m_AnimLogic = null;
            m_CurObjAnimState = GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_INVALID;
            m_NavAgent = null;
            m_bIsMoving = false;
            m_fStopRange = 0;
            MoveTarget = null;
            m_AcceleratedMotion = null;
            m_DashTarget = null;
            m_BindParent = -1;
            m_BindType = EObjBindType.EOBT_None;
            m_BindChildren = new List<int>();
            m_bIsInBind = false;
            m_HeadInfoBoard = null;
            m_NameBoard = null;
            m_DelayActions.Clear();
            m_SkillCore = new SkillCore(this);
        }

        /// <summary>
        /// Returns the head board to ResourceManager and drops the component references, so methods
        /// that null-check them do nothing afterwards.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (null != m_HeadInfoBoard)
            {
                ResourceManager.UnLoadHeadInfoPrefab(m_HeadInfoBoard);
                m_HeadInfoBoard = null;
            }
            m_NameBoard = null;
            m_NavAgent = null;
            MoveTarget = null;
            m_AnimLogic = null;
            m_SkillCore = null;
            m_StarSoulObj = null;
            Wing = null;
            m_DelayActions.Clear();
        }

        /// <summary>
        /// Places the character from the server's create data: position on the terrain, facing,
        /// attributes, model, effects and navigation agent.
        /// </summary>
        public virtual bool Init(Obj_Init_Data initData)
        {
            // Falls back to the root transform when no object transform was assigned yet.
            if (null == m_ObjTransform)
            {
                m_ObjTransform = rootTransform;
            }
            // Only X and Z come from the server; the height comes from the terrain under that
            // point.
            m_ObjTransform.position = Scene.ActiveScene.GetTerrainPosition(new Vector3(initData.m_fX, 0, initData.m_fZ));
            // Converts the server's direction value into a client rotation.
            m_ObjTransform.localRotation = ixlavo.hotfix.Utils.DirServerToClient(initData.m_fDir);
            ServerID = initData.m_ServerID;
            ModelID = initData.m_CharModelID;
            BaseAttr.RoleBaseID = initData.m_RoleBaseID;
            BaseAttr.RoleName = initData.m_StrName;
            BaseAttr.Level = initData.m_nLevel;
            BaseAttr.Die = initData.m_IsDie;
            BaseAttr.Force = initData.m_Force;
            BaseAttr.MoveSpeed = initData.m_MoveSpeed;
            StealthLev = initData.m_StealthLev;
            CombatState = initData.CombatState;
            m_BornEndTime = initData.m_fBornEndTime;
            m_BindParent = initData.m_BindParent;
            m_BindType = initData.m_BindType;
            // The list is cleared first so children from an earlier Init do not remain next to the
            // new ones.
            m_BindChildren.Clear();
            m_BindChildren.AddRange(initData.m_BindChildren);

            // The AnimationLogic component is added only once, but the finish callback is assigned
            // on every Init.
            if (null == m_AnimLogic)
            {
                m_AnimLogic = CheckAndAddComp<AnimationLogic>(rootObj, true);
            }
            m_AnimLogic.AnimationFinished = OnAnimationFinish;
            // Effects are set up before the navigation agent, and the agent before a resumed move,
            // so MoveTo finds the agent ready.
            ObjEffectLogic = CheckAndAddComp<EffectLogic>(rootObj, true);
            InitEffect();
            InitNavAgent();
            // A character already walking when it is created resumes toward the target the server
            // sent, snapped to the terrain.
            if (initData.m_bIsMoving)
            {
                MoveTo(Scene.ActiveScene.GetTerrainPosition(new Vector3(initData.m_TargetMovePos.x, 0, initData.m_TargetMovePos.z)));
            }
            // A character that is dead on creation goes through OnCorpse, which forces the die
            // animation without breaking a skill or touching the name board.
            if (BaseAttr.Die)
            {
                OnCorpse();
            }
            return true;
        }

        /// <summary>
        /// Delayed callbacks run first, so an effect or damage text due this frame fires before the
        /// skill, knockback and dash updates move the character.
        /// </summary>
        public override void Update()
        {
            UpdateDelayActions();
            if (null != m_SkillCore)
            {
                m_SkillCore.Update();
            }
            UpdateJiFei();
            UpdateDash();
            if (null != m_StarSoulObj)
            {
                m_StarSoulObj.ProcessUpdate();
            }
        }

        /// <summary>
        /// The star soul gets its late update only while its root object exists.
        /// </summary>
        public override void LateUpdate()
        {
            base.LateUpdate();
            if (null != m_StarSoulObj && null != m_StarSoulObj.rootObj)
            {
                m_StarSoulObj.LateUpdate();
            }
        }

        private void UpdateDelayActions()
        {
            // Walks backwards so RemoveAt does not skip entries. Each entry is removed before it
            // runs, so a callback that schedules another one appends beyond the current index and
            // the new one waits at least a frame; PlayFlashLightEffect's stop call works this way.
            for (int i = m_DelayActions.Count - 1; i >= 0; --i)
            {
                if (Time.time >= m_DelayActions[i].Time)
                {
                    DelayAction vAction = m_DelayActions[i];
                    m_DelayActions.RemoveAt(i);
                    vAction.Action();
                }
            }
        }

        /// <summary>
        /// A delay of 0 or less runs the action at once, inside the caller. For example,
        /// PlayEffectDelay(id, 0) plays the effect immediately instead of on the next Update.
        /// </summary>
        private void AddDelayAction(float fDelay, System.Action vAction)
        {
            if (fDelay <= 0)
            {
                vAction();
                return;
            }
            m_DelayActions.Add(new DelayAction { Time = Time.time + fDelay, Action = vAction });
        }

        #region 移动
        /// <summary>
        /// Reuses an agent already on the root object, or adds one; nothing happens without a root
        /// object. Speed comes from BaseAttr.MoveSpeed, the radius is 0, and an acceleration of
        /// 10000 makes the agent reach full speed almost at once.
        /// </summary>
        public void InitNavAgent()
        {
            if (null == rootObj)
            {
                return;
            }
            m_NavAgent = rootObj.GetComponent<NavMeshAgent>();
            if (null == m_NavAgent)
            {
                m_NavAgent = rootObj.AddComponent<NavMeshAgent>();
            }
            m_NavAgent.enabled = true;
            m_NavAgent.speed = BaseAttr.MoveSpeed;
            m_NavAgent.radius = 0.0f;
            m_NavAgent.acceleration = 10000;
        }

        /// <summary>
        /// Sends the navigation agent to the target; arrival is checked each frame in
        /// UpdateTargetMove.
        /// </summary>
        public void MoveTo(Vector3 targetPos, GameObject targetObj = null, float fStopRange = 0)
        {
            // A null target object keeps the previous follow target rather than clearing it.
            if (null != targetObj)
            {
                MoveTarget = targetObj;
            }
            // Target and range are stored even if no agent is available below.
            m_VecTargetPos = targetPos;
            m_fStopRange = fStopRange;
            if (null == m_NavAgent)
            {
                InitNavAgent();
            }
            // Without an enabled agent, for example while bound after OnBind, the move is dropped
            // and IsMoving stays as it was.
            if (null == m_NavAgent || !m_NavAgent.enabled)
            {
                return;
            }
            // Speed is refreshed on every call so that speed changes since the last move apply.
            m_NavAgent.speed = BaseAttr.MoveSpeed;
            m_NavAgent.stoppingDistance = fStopRange;
            m_NavAgent.isStopped = false;
            m_NavAgent.SetDestination(targetPos);
            // The run animation starts only on the change into moving, so calling MoveTo again
            // while already moving does not restart the clip.
            if (!m_bIsMoving)
            {
                m_bIsMoving = true;
                SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_RUN);
            }
        }

        /// <summary>
        /// Stops the agent and sets its destination to the current position so it does not resume
        /// the old path. Idle plays only if the character was moving and is alive, so a dead
        /// character keeps its die animation.
        /// </summary>
        public void StopMove(bool bInterrupt = true)
        {
            if (null != m_NavAgent && m_NavAgent.enabled)
            {
                m_NavAgent.isStopped = true;
                m_NavAgent.SetDestination(Position);
            }
            bool bWasMoving = m_bIsMoving;
            m_bIsMoving = false;
            if (bWasMoving && !IsDie())
            {
                SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_IDLE);
            }
        }

        /// <summary>
        /// Ends the move once the character is within the stop range of the target (or at it).
        /// </summary>
        protected virtual void UpdateTargetMove()
        {
            if (!m_bIsMoving)
            {
                return;
            }
            // Distance is taken in the XZ plane so terrain height does not keep the move going.
            // For example, with a stop range of 2, a target 3 units away keeps moving and 1.5
            // units away stops. The 0.01 tolerance ends moves that use a stop range of 0.
            float fDis = Vector3.Distance(new Vector3(Position.x, 0, Position.z), new Vector3(m_VecTargetPos.x, 0, m_VecTargetPos.z));
            if (fDis <= m_fStopRange || fDis <= 0.01f)
            {
                // StopMove runs before OnMoveOver so overrides already see IsMoving as false.
                StopMove(false);
                OnMoveOver();
            }
        }

        /// <summary>
        /// Hook for subclasses, called after a move reaches its target; empty here.
        /// </summary>
        protected virtual void OnMoveOver()
        {
        }

        /// <summary>
        /// Turns only around the vertical axis. A target within about 0.01 units horizontally is
        /// ignored, because LookRotation needs a non-zero direction.
        /// </summary>
        public void FaceTo(Vector3 targetPos)
        {
            Vector3 vDir = targetPos - ObjTransform.position;
            vDir.y = 0;
            if (vDir.sqrMagnitude <= 0.0001f)
            {
                return;
            }
            ObjTransform.rotation = Quaternion.LookRotation(vDir);
        }

        /// <summary>
        /// Updates both the attribute and the live agent, so a path in progress continues at the
        /// new speed.
        /// </summary>
        public virtual void OnMoveSpeedChange(float fMoveSpeed)
        {
            BaseAttr.MoveSpeed = fMoveSpeed;
            if (null != m_NavAgent)
            {
                m_NavAgent.speed = fMoveSpeed;
            }
        }

        //出生点(进入场景的位置)
        public Vector3 DefaultPosition()
        {
            // Scene entry position from the player data pool, snapped to the terrain.
            return Scene.ActiveScene.GetTerrainPosition(GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterScenePos);
        }

        //轻功瞬移: 直接放到目标位置
        public void BeginTeleMoveInLight(Vector3 targetPos)
        {
            // The move stops before the jump so the agent does not walk back toward the old
            // destination.
            StopMove(false);
            FaceTo(targetPos);
            Position = targetPos;
        }

        /// <summary>
        /// Rushes at the target for the given time and stops within the stop range of it.
        /// </summary>
        public void PlayDashSkill(int nTargetId, float fDuration, float fStopRange)
        {
            // The target is looked up by server id in the scene; an unknown id leaves no dash
            // running.
            m_DashTarget = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nTargetId);
            if (null == m_DashTarget)
            {
                return;
            }
            // End time is absolute; the character faces the target once here, and UpdateDash does
            // not turn it again.
            m_fDashEndTime = Time.time + fDuration;
            m_fDashStopRange = fStopRange;
            FaceTo(m_DashTarget.Position);
        }

        /// <summary>
        /// Each frame moves straight toward the target's current position, so the dash follows a
        /// target that moves.
        /// </summary>
        private void UpdateDash()
        {
            if (null == m_DashTarget)
            {
                return;
            }
            // A target whose root object is gone ends the dash.
            if (null == m_DashTarget.rootObj)
            {
                m_DashTarget = null;
                return;
            }
            Vector3 vTo = m_DashTarget.Position - Position;
            float fDis = vTo.magnitude;
            float fLeftTime = m_fDashEndTime - Time.time;
            // The dash ends when within the stop range or when time is up; there is no final snap
            // to the target.
            if (fDis <= m_fDashStopRange || fLeftTime <= 0)
            {
                m_DashTarget = null;
                return;
            }
            // The step spreads the remaining gap over the remaining time and is capped at the gap
            // so it never passes the stop range. For example, with distance 10, stop range 2, 0.5
            // s left and a 0.02 s frame, the step is 8 / 0.5 × 0.02 = 0.32 units.
            float fStep = Mathf.Min((fDis - m_fDashStopRange) / fLeftTime * Time.deltaTime, fDis - m_fDashStopRange);
            // vTo / fDis is the unit direction. fDis is above the stop range here, so with a
            // non-negative range the division is by a positive number.
            Position = Position + vTo / fDis * fStep;
        }

        /// <summary>
        /// Knocked flying from one place to another at the given speed, after the delay.
        /// </summary>
        public void PlayJiFeiImpact(Vector3 vFrom, Vector3 vTo, float fSpeed, float fTime, float fDelay)
        {
            // Every call builds a new motion, which replaces any knockback in progress.
            m_AcceleratedMotion = new JiFeiMotion();
            m_AcceleratedMotion.From = vFrom;
            m_AcceleratedMotion.To = vTo;
            m_AcceleratedMotion.Speed = fSpeed;
            m_AcceleratedMotion.Duration = fTime;
            m_AcceleratedMotion.StartTime = Time.time + fDelay;
            m_AcceleratedMotion.Going = true;
            m_bIsJiFei = true;
            // Walking stops so the navigation agent does not fight the knockback.
            StopMove(false);
        }

        /// <summary>
        /// Before StartTime the character does not move. A Duration of 0 or less jumps straight to
        /// the end.
        /// </summary>
        private void UpdateJiFei()
        {
            if (null == m_AcceleratedMotion || !m_AcceleratedMotion.Going)
            {
                return;
            }
            float fPassed = Time.time - m_AcceleratedMotion.StartTime;
            if (fPassed < 0)
            {
                return;
            }
            // Fraction of the flight, clamped to 0..1. For example, with Duration 0.5 and 0.25 s
            // passed, the rate is 0.5 and the character is halfway.
            float fRate = m_AcceleratedMotion.Duration > 0 ? Mathf.Clamp01(fPassed / m_AcceleratedMotion.Duration) : 1f;
            // Straight-line interpolation, including height; the position is snapped to the
            // terrain only when the flight ends.
            Position = Vector3.Lerp(m_AcceleratedMotion.From, m_AcceleratedMotion.To, fRate);
            if (fRate >= 1f)
            {
                EndJiFei();
            }
        }

        /// <summary>
        /// Also callable from outside to cut a knockback short: it snaps to the terrain at To and
        /// marks the motion finished.
        /// </summary>
        public void EndJiFei()
        {
            if (null != m_AcceleratedMotion)
            {
                Position = Scene.ActiveScene.GetTerrainPosition(m_AcceleratedMotion.To);
                m_AcceleratedMotion.Going = false;
            }
            m_bIsJiFei = false;
        }
        #endregion

        #region 状态
        /// <summary>
        /// Death is read from BaseAttr, so OnCorpse, OnDie and OnRelife change it there.
        /// </summary>
        public bool IsDie()
        {
            return BaseAttr.Die;
        }

        public bool IsBorning()
        {
            // Born-end time from the create data compared with server time; a value of 0 counts as
            // finished for any positive server time.
            return m_BornEndTime > ServerTimeHelper.CurServerTime;
        }

        //隐身到看不见时不显示
        public bool IsVisibleChar()
        {
            // A stealth level above 0 hides the character whatever the model flag is; for example,
            // StealthLev 1 returns false.
            return m_bVisibleModel && StealthLev <= 0;
        }

        /// <summary>
        /// Overridable; in this class it reduces to IsVisibleChar.
        /// </summary>
        public virtual bool CanActiveModel()
        {
            return m_bVisibleModel && IsVisibleChar();
        }

        public virtual bool CanActiveEffect()
        {
            // Needs both the effect flag and a visible character, so hiding the model also hides
            // effects; for example, SetVisible(false, true) turns effects off.
            return m_bVisibleEffect && IsVisibleChar();
        }

        public virtual bool CanActiveStarSoul()
        {
            // The star soul follows the model's visibility, and CanActiveXingHun below does the
            // same.
            return CanActiveModel();
        }

        public bool CanActiveXingHun()
        {
            return CanActiveModel();
        }

        public bool CanPlayDropEffect()
        {
            // Also requires the root object to be active in the hierarchy.
            return CanActiveEffect() && null != rootObj && rootObj.activeInHierarchy;
        }

        public virtual void SetVisible(bool bShowModel, bool bShowEffect)
        {
            // The flags are stored first, then the combined result is pushed to the model node,
            // the effects and the star soul.
            m_bVisibleModel = bShowModel;
            m_bVisibleEffect = bShowEffect;
            if (null != ModelNode)
            {
                ModelNode.SetActive(CanActiveModel());
            }
            if (null != ObjEffectLogic)
            {
                ObjEffectLogic.SetShowEffect(CanActiveEffect());
            }
            ResetStarSoulActive();
        }

        //按当前设置刷新显示
        public override void ResetVisibal()
        {
            // Reapplies the stored flags after something that changes the combined result, such as
            // the stealth level.
            SetVisible(m_bVisibleModel, m_bVisibleEffect);
        }

        /// <summary>
        /// Used for a character that is already dead on creation. Unlike OnDie, it neither breaks a
        /// skill nor hides the name board.
        /// </summary>
        public virtual bool OnCorpse()
        {
            BaseAttr.Die = true;
            StopMove(false);
            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_DIE, -1, true);
            return true;
        }

        public virtual bool OnDie(bool bAttackFly, bool bCanPlayDeathAnim = true)
        {
            // Death is marked before StopMove so that StopMove skips its idle animation; the skill
            // is broken, and the die animation is forced even if the state already matches.
            BaseAttr.Die = true;
            StopMove(false);
            if (null != m_SkillCore)
            {
                m_SkillCore.BreakCurSkill();
            }
            if (bCanPlayDeathAnim)
            {
                SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_DIE, -1, true);
            }
            CloseNameBoard();
            return true;
        }

        public virtual bool OnRelife()
        {
            // Idle is forced so it replaces the die animation, and the name board is evaluated
            // again now that the character is alive.
            BaseAttr.Die = false;
            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_IDLE, -1, true);
            ResetNameBoard();
            return true;
        }

        /// <summary>
        /// Only turns toward a non-null target; combat state is not changed here.
        /// </summary>
        public virtual void OnEnterCombat(Obj_Character Target)
        {
            if (null == Target)
            {
                return;
            }
            FaceTo(Target.Position);
        }

        //属性变化
        public virtual void OptHPChange() { }
        public virtual void OptMPChange() { }
        public virtual void OptXPChange() { }
        public virtual void OnExpChange() { }

        /// <summary>
        /// Level and name changes refresh the name board text and color.
        /// </summary>
        public virtual void OptLevelChange()
        {
            UpdateNameBoardInfo();
        }

        public virtual void OptHeadPicChange() { }

        public virtual void OptNameChange()
        {
            UpdateNameBoardInfo();
        }

        /// <summary>
        /// A force change can change reputation, which decides the name color.
        /// </summary>
        public virtual void OptForceChange()
        {
            SetNameBoardColor();
        }

        /// <summary>
        /// Both visibility and the name board depend on the stealth level, so both are reapplied.
        /// </summary>
        public void OptStealthLevChange()
        {
            ResetVisibal();
            ResetNameBoard();
        }

        public void UpdateBloodAwakeState()
        {
            ResetVisibal();
        }
        #endregion

        #region 动画
        /// <summary>
        /// Sets the animation state; an explicit animation id is played, otherwise the standing
        /// states play the idle clip. The same state is not restarted unless forced.
        /// </summary>
        public void SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE eState, int nAnimId = -1, bool bForce = false)
        {
            // Skipped when the state is the same, no explicit animation is given and nothing
            // forces it. For example, a second MoveTo while running does not replay the run state.
            if (!bForce && eState == m_CurObjAnimState && nAnimId < 0)
            {
                return;
            }
            // The state is recorded even without an AnimationLogic, so a later model load can
            // replay it through ResetObjAnimState.
            m_CurObjAnimState = eState;
            if (null == m_AnimLogic)
            {
                return;
            }
            // An explicit animation id wins, and the standing states play Idle. Any other state
            // without an id only updates the stored state.
            if (nAnimId >= 0)
            {
                m_AnimLogic.Play(nAnimId);
            }
            else if (eState == GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_IDLE || eState == GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL
                || eState == GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT)
            {
                m_AnimLogic.Play((int)CharacterDefine.CharacterAnimId.Idle);
            }
        }

        //状态重置后按当前状态重新播放
        public void ResetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE eState, int nAnimId = -1)
        {
            // Stores the given state and forces a replay of the previous one. For example, after a
            // model load it is called with OBJANIM_INVALID while the state is IDLE, so Idle plays
            // again on the new model.
            GameDefine_Globe.OBJ_ANIMSTATE eCur = m_CurObjAnimState;
            m_CurObjAnimState = eState;
            SetObjAnimState(eCur, nAnimId, true);
        }

        /// <summary>
        /// Forwards animation ends to the skill core; AnimationLogic calls this through the
        /// callback set in Init and OnReloadModelOver.
        /// </summary>
        public virtual void OnAnimationFinish(int animationID)
        {
            if (null != m_SkillCore)
            {
                m_SkillCore.OnAnimationFinish(animationID);
            }
        }

        public virtual void OnAnimationStop(int animationID)
        {
        }

        public virtual void PlayJumpAnim()
        {
            OnPlayJumpAnima();
        }

        protected virtual bool OnPlayJumpAnima()
        {
            // Reports whether a jump can play; PlayJumpAnim ignores the result.
            return !IsDie() && null != m_AnimLogic;
        }

        //飞行时只有飞行动作需要翅膀动画
        public bool IsFlyAnimationLimit(CharacterDefine.CharacterAnimId eAnimId)
        {
            // True only for RIDE_FLY and RIDE_FLY1.
            return eAnimId == CharacterDefine.CharacterAnimId.RIDE_FLY || eAnimId == CharacterDefine.CharacterAnimId.RIDE_FLY1;
        }
        #endregion

        #region 模型
        /// <summary>
        /// The new model is placed under the root as "Model" and animation and effects are bound to
        /// it.
        /// </summary>
        public virtual void OnReloadModelOver(GameObject objModel, int nCharModelId)
        {
            // A null model is ignored and the old model stays.
            if (null == objModel)
            {
                return;
            }
            // The old model is destroyed unless the same object is being reloaded.
            if (null != m_ModelNode && m_ModelNode != objModel)
            {
                Object.Destroy(m_ModelNode);
            }
            // The model is placed under the root with zero local offset and rotation.
            objModel.transform.parent = rootTransform;
            objModel.transform.localPosition = Vector3.zero;
            objModel.transform.localRotation = Quaternion.identity;
            m_ModelNode = objModel;
            AnimationCharModelId = nCharModelId;
            // The table row supplies the head info height and the animation path; a missing row
            // leaves the previous values.
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nCharModelId);
            if (null != charModel)
            {
                DeltaHeight = charModel.HeadInfoHeight;
                if (null != m_AnimLogic)
                {
                    m_AnimLogic.CharModelId = charModel.Id;
                    m_AnimLogic.AnimResFilePath = charModel.AnimPath;
                }
            }
            // The callback is reassigned and the animation state is initialised on the new model
            // before effects and color.
            if (null != m_AnimLogic)
            {
                m_AnimLogic.AnimationFinished = OnAnimationFinish;
                m_AnimLogic.InitState(objModel);
            }
            InitEffect();
            InitModelColor(nCharModelId);
            // The new model's active state follows the current visibility.
            m_ModelNode.SetActive(CanActiveModel());
            // Replays the current animation state on the new model, then calls the subclass hook.
            ResetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_INVALID);
            OnReloadModleOver();
        }

        public virtual void OnChangeModel()
        {
            // Effects are cleared before a model swap.
            ClearEffect();
        }

        public virtual void OnReloadModleOver()
        {
        }

        public virtual void InitModelColor(int nModelId)
        {
        }

        public void SetEffectOffset(Vector3 vOffset)
        {
            if (null != ObjEffectLogic)
            {
                ObjEffectLogic.SetEffectOffset(vOffset);
            }
        }

        //场景遮挡特效按当前显示刷新
        public void RefreshSenceOcclusionEffect()
        {
            // Same effect refresh as the effect part of SetVisible.
            if (null != ObjEffectLogic)
            {
                ObjEffectLogic.SetShowEffect(CanActiveEffect());
            }
        }
        #endregion

        #region 特效
        //模型上是否有该特效挂点
        public bool IsHaveBindPoint(string strPoint)
        {
            // False when there is no effect logic.
            return null != ObjEffectLogic && ObjEffectLogic.IsHaveBindPoint(strPoint);
        }

        public void PlayEffectDelay(int nEffectId, float fDelay)
        {
            // A delay of 0 or less plays the effect immediately.
            AddDelayAction(fDelay, () => PlayEffect(nEffectId));
        }

        /// <summary>
        /// A flash of the given length on the character (the flash effect, then off).
        /// </summary>
        public void PlayFlashLightEffect(float fDuration, int nDelay, int nEffectId)
        {
            // The integer delay is used as seconds. After the delay, an effect id above 0 plays
            // and its stop is scheduled fDuration later; an id of 0 or less does nothing. For
            // example, delay 1 and duration 0.5 play at t+1 and stop at about t+1.5.
            AddDelayAction(nDelay, () =>
            {
                if (nEffectId > 0)
                {
                    PlayEffect(nEffectId);
                    AddDelayAction(fDuration, () => StopEffect(nEffectId));
                }
            });
        }

        //脚下影子特效(主角与星魂都用302)
        private const int SHADOW_EFFECT_ID = 302;
        public virtual void PlayShadowEffect()
        {
            PlayEffect(SHADOW_EFFECT_ID);
        }

        public void StopShadowEffect()
        {
            StopEffect(SHADOW_EFFECT_ID);
        }

        /// <summary>
        /// The shadow is shown or hidden to match the model's visibility.
        /// </summary>
        public virtual void UpdateShoadowEffect()
        {
            if (CanActiveModel())
            {
                PlayShadowEffect();
            }
            else
            {
                StopShadowEffect();
            }
        }

        /// <summary>
        /// Values of 0 or less show empty text. The text is placed at head height, and the last
        /// argument marks the main player. Nothing is shown without a damage board manager.
        /// </summary>
        public void ShowDamageBoard(GameDefine_Globe.DAMAGEBOARD_TYPE eType, long nValue = 0)
        {
            if (null == GameManager.gameManager.ActiveScene.DamageBoardManager)
            {
                return;
            }
            string strValue = nValue > 0 ? nValue.ToString() : string.Empty;
            Vector3 pos = Position;
            pos.y += DeltaHeight;
            GameManager.gameManager.ActiveScene.DamageBoardManager.ShowDamageBoard((int)eType, strValue, pos, ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER);
        }

        //技能名字飘字
        public void ShowDamageBoard_SkillName(GameDefine_Globe.DAMAGEBOARD_TYPE eType, string strSkillName)
        {
            if (null == GameManager.gameManager.ActiveScene.DamageBoardManager)
            {
                return;
            }
            Vector3 pos = Position;
            pos.y += DeltaHeight;
            // Same placement as ShowDamageBoard, but the text is the skill name.
            GameManager.gameManager.ActiveScene.DamageBoardManager.ShowDamageBoard((int)eType, strSkillName, pos, ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER);
        }

        public void ShowDamageBoardDelay(GameDefine_Globe.DAMAGEBOARD_TYPE eType, long nValue, float fDelay, int nIndex)
        {
            // Type and value are captured now and shown after the delay.
            AddDelayAction(fDelay, () => ShowDamageBoard(eType, nValue));
        }

        //属性变化飘字: 每项变化由属性变化面板(PropertyChangeLogic, ReportPropertyChanges)逐条显示, 角色身上没有另外的汇总
        public void ShowPropertyBoard()
        {
        }
        #endregion

        #region 头顶信息
        public virtual bool IsShowNameBoard()
        {
            return CanShowNameBoard();
        }

        /// <summary>
        /// Hidden when dead, invisible or stealthed, or while the global head info hide mask is
        /// set.
        /// </summary>
        protected virtual bool CanShowNameBoard()
        {
            if (IsDie() || !IsVisibleChar())
            {
                return false;
            }
            return !Singleton<ObjManager>.Instance.GetHideMask(GameDefine_Globe.HideMask.HideMask_HeadInfo);
        }

        protected virtual bool CanShowTitle()
        {
            // In this class titles follow the same rule as the name board.
            return CanShowNameBoard();
        }

        /// <summary>
        /// Activates the board if it exists, then refreshes its text and color.
        /// </summary>
        public virtual void ShowNameBoard()
        {
            if (null != m_HeadInfoBoard)
            {
                m_HeadInfoBoard.SetActive(true);
            }
            UpdateNameBoardInfo();
        }

        public virtual void CloseNameBoard()
        {
            if (null != m_HeadInfoBoard)
            {
                m_HeadInfoBoard.SetActive(false);
            }
        }

        public void ResetNameBoard()
        {
            // Shows or hides the board by the current rules.
            if (IsShowNameBoard())
            {
                ShowNameBoard();
            }
            else
            {
                CloseNameBoard();
            }
        }

        protected virtual void UpdateNameBoardInfo()
        {
            // The label gets the role name and the reputation color; the ChiJi hook runs even
            // without a label.
            if (null != m_NameBoard)
            {
                m_NameBoard.text = BaseAttr.RoleName;
                m_NameBoard.color = GetNameBoardColor();
            }
            UpdateChiJiRankId();
        }

        protected virtual void UpdateChiJiRankId()
        {
        }

        public virtual Color GetNameBoardColor()
        {
            // Enemies are red and neutrals yellow; any other reputation is green.
            switch (Reputation.GetObjReputionType(this))
            {
                case CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY:
                    return Color.red;
                case CharacterDefine.REPUTATION_TYPE.REPUTATION_NEUTRAL:
                    return Color.yellow;
                default:
                    return Color.green;
            }
        }

        public void SetNameBoardColor()
        {
            if (null != m_NameBoard)
            {
                m_NameBoard.color = GetNameBoardColor();
            }
            // The outline hook runs even without a label.
            UpdateNameBoardOutLineColor();
        }

        public virtual void UpdateNameBoardOutLineColor()
        {
        }

        //头顶冒泡(对话字典id)
        public void ShowPaoPao(int nStrId, float fLifeTime = 3f)
        {
            // An unknown string id loads nothing.
            Tab_StrDictionary tabStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(nStrId);
            if (null == tabStr)
            {
                return;
            }
            // The bubble prefab loads asynchronously, so the callback may run after the
            // character's root is gone; in that case the instance is destroyed.
            ABManagerConvert.inst.AddLoadTask(new PrefabLoadTask().CreateOne("UI/Story/ChatBubble", (GameObject instGo, object p1, object p2, object p3) =>
            {
                if (null == instGo)
                {
                    return;
                }
                if (null == rootObj)
                {
                    Object.Destroy(instGo);
                    return;
                }
                // Placed under the root at head height, given the string, and destroyed after
                // fLifeTime seconds (3 by default).
                instGo.transform.parent = rootTransform;
                instGo.transform.localPosition = new Vector3(0, DeltaHeight, 0);
                UILabel label = instGo.GetComponentInChildren<UILabel>();
                if (null != label)
                {
                    label.text = tabStr.StrDictionary;
                }
                Object.Destroy(instGo, fLifeTime);
            }, rootObj));
        }
        #endregion

        #region 星魂
        /// <summary>
        /// The star soul model (Tab_StarSoulUnitBase) follows the character; -1 removes it.
        /// </summary>
        public void InitStarSoulModel(int nStarSoulId, int nStepLevel)
        {
            // Id and step are stored before any checks, so they stay set even when a lookup below
            // fails.
            ShowStarSoulId = nStarSoulId;
            StarSoulStepLevel = nStepLevel;
            // A negative id deletes the current star soul object and clears the reference.
            if (nStarSoulId < 0)
            {
                if (null != m_StarSoulObj && null != m_StarSoulObj.rootObj)
                {
                    DeleteChildObj(m_StarSoulObj.rootObj, true);
                }
                m_StarSoulObj = null;
                return;
            }
            // Follows star soul unit, then char soul, then char model; any missing row stops here
            // and leaves the existing star soul untouched.
            Tab_StarSoulUnitBase tabStarSoul = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(nStarSoulId);
            if (null == tabStarSoul)
            {
                return;
            }
            Tab_CharSoul charSoul = DataInstance<Tab_CharSoul>.Instance.GetDataById(tabStarSoul.CharSoulId);
            if (null == charSoul)
            {
                return;
            }
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(charSoul.CharModelId);
            if (null == charModel)
            {
                return;
            }
            // An empty root is made at the character's position and handed to the load task, along
            // with this character and the step level.
            GameObject objStarSoul = new GameObject("StarSoulRoot");
            objStarSoul.transform.position = Position;
            GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne("Prefab/Model/" + charModel.ResPath,
                CharModelLoadTask.EModelType.EStarSoulModel, objStarSoul, null, tabStarSoul, this, nStepLevel));
        }

        public void OnStarSoulLoaded(Obj_StarSoul vStarSoul)
        {
            // The previous star soul object is deleted unless it is the one just loaded; the new
            // one then takes the current visibility.
            if (null != m_StarSoulObj && m_StarSoulObj != vStarSoul && null != m_StarSoulObj.rootObj)
            {
                DeleteChildObj(m_StarSoulObj.rootObj, true);
            }
            m_StarSoulObj = vStarSoul;
            ResetStarSoulActive();
        }

        public void SetStarSoulModelEffect(int nStepLevel)
        {
            // The step is stored even when no star soul object exists yet.
            StarSoulStepLevel = nStepLevel;
            if (null != m_StarSoulObj)
            {
                m_StarSoulObj.SetStepLevel(nStepLevel);
            }
        }

        public void ResetStarSoulActive()
        {
            // Follows CanActiveStarSoul; nothing happens without a star soul root object.
            if (null != m_StarSoulObj && null != m_StarSoulObj.rootObj)
            {
                m_StarSoulObj.SetActive(CanActiveStarSoul());
            }
        }

        public void SetStarSoulActiveFalse()
        {
            // Hides the root directly, whatever the visibility; ResetStarSoulActive restores it.
            if (null != m_StarSoulObj && null != m_StarSoulObj.rootObj)
            {
                m_StarSoulObj.rootObj.SetActive(false);
            }
        }

        public virtual void SetXingHunActiveFalse()
        {
        }

        public virtual void ResetXingHunActive()
        {
        }
        #endregion

        #region 绑定
        /// <summary>
        /// The server binds a character to another (a mount or a team ship); the child follows the
        /// parent at the bind point.
        /// </summary>
        public virtual void OnBindOpt(Obj_Character obj, EObjBindType type)
        {
            // Records the parent's server id and the bind type and stops walking; the transform is
            // parented separately by BindObj.
            if (null == obj)
            {
                return;
            }
            m_bIsInBind = true;
            m_BindParent = obj.ServerID;
            m_BindType = type;
            StopMove(false);
        }

        public virtual void BindObj(Obj_Character obj, string strBindPath, int nAnimaId)
        {
            // Without the parent object or its root, nothing is attached.
            if (null == obj || null == obj.rootTransform)
            {
                return;
            }
            // A bind path not found under the parent falls back to the parent's root.
            Transform bindPoint = obj.rootTransform.Find(strBindPath);
            if (null == bindPoint)
            {
                bindPoint = obj.rootTransform;
            }
            // Local position and rotation are reset so the character sits exactly on the bind
            // point.
            rootTransform.parent = bindPoint;
            rootTransform.localPosition = Vector3.zero;
            rootTransform.localRotation = Quaternion.identity;
            // An animation id of 0 or above is forced while the current state is kept.
            if (nAnimaId >= 0)
            {
                SetObjAnimState(m_CurObjAnimState, nAnimaId, true);
            }
        }

        public virtual void OnUnBindOpt(Vector3 parentPos)
        {
            // Clears the bind state, detaches to the scene root, drops onto the terrain at the
            // given position and turns the agent back on.
            m_bIsInBind = false;
            m_BindParent = -1;
            m_BindType = EObjBindType.EOBT_None;
            if (null != rootTransform)
            {
                rootTransform.parent = null;
                Position = Scene.ActiveScene.GetTerrainPosition(parentPos);
            }
            if (null != m_NavAgent)
            {
                m_NavAgent.enabled = true;
            }
        }

        /// <summary>
        /// The agent is disabled so it does not drive the transform while the character is
        /// parented.
        /// </summary>
        public virtual void OnBind()
        {
            m_bIsInBind = true;
            if (null != m_NavAgent)
            {
                m_NavAgent.enabled = false;
            }
        }

        public void OnAddBindChildren(List<int> lstChildren)
        {
            // Each new id fills the first free slot, otherwise it is appended. For example,
            // [5,-1,7] plus [9,4] becomes [5,9,7,4]; duplicate ids are not checked.
            for (int i = 0; i < lstChildren.Count; i++)
            {
                int nFree = m_BindChildren.IndexOf(-1);
                if (nFree >= 0)
                {
                    m_BindChildren[nFree] = lstChildren[i];
                }
                else
                {
                    m_BindChildren.Add(lstChildren[i]);
                }
            }
        }

        public void OnDeleteBindChild(List<int> lstChildren)
        {
            // Only the first matching slot of each id is freed; ids not in the list are ignored.
            for (int i = 0; i < lstChildren.Count; i++)
            {
                int nIndex = m_BindChildren.IndexOf(lstChildren[i]);
                if (nIndex >= 0)
                {
                    m_BindChildren[nIndex] = -1;
                }
            }
        }

        public int GetBindChildIndex(int nServerId)
        {
            // -1 when the id is not bound.
            return m_BindChildren.IndexOf(nServerId);
        }

        //绑定点序号: 第一个空位
        public int GetBindIndex(int nBindId)
        {
            // Returns the id's slot if bound, otherwise the first free slot. Mathf.Max makes it 0
            // when there is no free slot; for example, [5,7] with id 9 returns 0.
            int nIndex = m_BindChildren.IndexOf(nBindId);
            if (nIndex >= 0)
            {
                return nIndex;
            }
            return Mathf.Max(0, m_BindChildren.IndexOf(-1));
        }

        public void ClearBind()
        {
            // Every child found in the scene is unbound at this character's position and every
            // slot becomes -1; the list keeps its length.
            for (int i = 0; i < m_BindChildren.Count; i++)
            {
                Obj_Character child = Singleton<ObjManager>.Instance.FindObjCharacterInScene(m_BindChildren[i]);
                if (null != child)
                {
                    child.OnUnBindOpt(Position);
                }
                m_BindChildren[i] = -1;
            }
            // Then this character unbinds itself if it is bound to a parent.
            if (m_bIsInBind)
            {
                OnUnBindOpt(Position);
            }
        }

        //重新把所有绑定的子对象挂到自己身上
        public void UpdateAllBind()
        {
            // Calls OnBindOpt on every child found, passing each child's own bind type; slots with
            // no matching character are skipped.
            for (int i = 0; i < m_BindChildren.Count; i++)
            {
                Obj_Character child = Singleton<ObjManager>.Instance.FindObjCharacterInScene(m_BindChildren[i]);
                if (null != child)
                {
                    child.OnBindOpt(this, child.BindType);
                }
            }
        }
        #endregion
    }
}
