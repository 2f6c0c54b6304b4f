/*
 * Drives the locally controlled character on top of Obj_OtherPlayer, keeping most of its state in
 * GameManager.gameManager.PlayerDataPool and TeamManager; the overriding properties read and write
 * those stores instead of holding copies. Input and UI calls such as UseSkillOpt, OnSelectTarget,
 * RequestMoveTo and UseItem check local rules, act on the client at once and send CG_ messages
 * through NetworkSystem for the server to confirm. Update runs each frame and chains wing power,
 * temporary manual mode, auto combat, drug use and UpdateEveryFrame, which handles team follow,
 * queued NextBehav actions, temp-bag expiry, auto-match prompts, world-boss PK zones and attention
 * timers. Awake resets fields; Start wires UI and data and sets m_playDataTool and m_selfAttr,
 * which many later calls need. A skill cast passes CheckBeforUseSkill, target choice, range
 * walking and UseSkillCheck before CG_SKILL_USE is sent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Shark;
using DataCenter;
using ixlavo.hotfix;
using Games.GlobeDefine;
using Games.Item;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.ImpactModle;

namespace Games.LogicObj
{
    public class Obj_MainPlayer : Obj_OtherPlayer
    {
        /// <summary>
        /// Read by OnUseMountItemOk, which sends it in a one-item use request and then sets it back
        /// to -1.
        /// </summary>
        private long m_CurUseMountItemGuid; //当前使用的坐骑guid

        #region Member

        /// <summary>
        /// Init, Awake and Start each put this back to -1.
        /// </summary>
        public float LastHeartBeatTime = -1;
        private Vector3 m_fLastSyncPos = new Vector3(0.0f, 0.0f, 0.0f); // 上一次坐标
        /// <summary>
        /// OptLevelChange treats a value of 0 or below as not yet recorded and only stores the
        /// level then.
        /// </summary>
        private int m_lastLevel = -1;                                   // 上次玩家等级，用于升级时提示等级变化
        /// <summary>
        /// Added to rootObj on scene entry; in scene 2 it starts disabled and
        /// SetListenerEnableIfNeeded turns it on once SceneLogic exists.
        /// </summary>
        private AudioListener m_AudioListener;

        /// <summary>
        /// Cached PlayerDataPool, assigned in Start and cleared in Dispose; skill cost checks, temp
        /// skills, bag sorting, temp-bag expiry and team info read through it, so they expect Start
        /// to have run.
        /// </summary>
        private PlayerData m_playDataTool;
        /// <summary>
        /// Change it only through SelectTarget so OnSelectTargetChange can move highlight effects
        /// and name boards.
        /// </summary>
        private Obj_Character m_selectTarget;
        private bool m_bIsInModelStory;
        private GameObject m_Shadow;

        /// <summary>
        /// Read in IsCanOperate_Move: while a skill with SkillClass bit 4 runs, movement stays
        /// blocked for 1.5 s after this time.
        /// </summary>
        private float m_fLastClickAttackBtTime;
        private int m_autoJoinGuildCD;
        private bool m_bIsSkillProgressing;


        /// <summary>
        /// RequestMoveTo sets this from its isJoyStick argument on every call, so any non-joystick
        /// move clears it.
        /// </summary>
        public bool IsJoyStickMoving; //摇杆摇动中
        private int m_nCurPressSkillId = -1; // 按钮技能

        /// <summary>
        /// Root blocks only movement, in IsCanOperate_Move; silence blocks, in CheckBeforUseSkill,
        /// only skills without SkillClass bit 4 that are not Forced.
        /// </summary>
        private bool m_IsRoots;
        private bool m_IsSilence;
        private RoleAttrData m_selfAttr;
        /// <summary>
        /// Start of the copy-scene idle wait: while auto combat is off, UpdateAutoCombat runs
        /// FindCopyMissionAndAutoSearch once more than 8 s pass since this time. 0 means the wait
        /// hasn't started, and BreakWillEnterAutoCombat restarts it on player actions.
        /// </summary>
        private float m_fWaitMissAutoSearch;
        /// <summary>
        /// Realtime of the last auto-combat pass; UpdateAutoCombat skips passes closer than 0.1 s
        /// unless a next skill is queued.
        /// </summary>
        private float m_fAutoLastTime;
        /// <summary>
        /// Throttles re-pathing toward a moving MoveTarget to once per 0.5 s in UpdateTargetMove;
        /// OnEnterCombat resets it when it starts walking to a target.
        /// </summary>
        private float m_fLastCheckTargetMove;
        /// <summary>
        /// Throttles the in-range cast retry in UpdateTargetMove to once per 0.1 s.
        /// </summary>
        private float m_fLastCheckUseSkill;
        /// <summary>
        /// Footstep sound 30001 plays at most every 0.5 s while walking unmounted.
        /// </summary>
        private float m_fPlaySoundTime;
        /// <summary>
        /// GameManager's root transform; Update moves it to the player's position every frame.
        /// </summary>
        private Transform m_GameManagerTrans;
        /// <summary>
        /// The last transfer request passed to ChangeScene; OnChangeSceneProgressbarFinish sends it
        /// again and clears it when it is a CG_ChangeSceneMirror.
        /// </summary>
        private object m_ChangeSceneMsg;
        /// <summary>
        /// Item chosen in UseItemCreateBuff just before its confirmation box opens;
        /// ResetGodWordCharm and StrengthGodWordCharm send this guid.
        /// </summary>
        private long m_lCharmItemGuid;
        /// <summary>
        /// With m_bSendMessage, drives the single prompt UserAutoMatchUpdate shows once auto-match
        /// has run 360 s.
        /// </summary>
        private float m_fUserAutoMatchStartTime;
        private bool m_bSendMessage;
        /// <summary>
        /// Team-follow flags: isTeamFollowWaiting marks that the player already stopped beside the
        /// leader, isChanging that a fly-mode switch is pending, isChangeMoveState that a mount or
        /// speed-up toggle was already requested. EnterTeamFollow and TeamFollowCleanUp clear all
        /// three.
        /// </summary>
        private bool isTeamFollowWaiting;
        private bool isChanging;
        private bool isChangeMoveState;
        /// <summary>
        /// Leader being followed, found by m_nTeamFollowObjId; null while the leader is not in the
        /// scene, and SetFollowObj retries the lookup every frame.
        /// </summary>
        private Obj_OtherPlayer m_TeamFollowTarget;
        /// <summary>
        /// Backing field of TempManualClickCount; writing this field directly skips the
        /// release-timer reset that the property setter does.
        /// </summary>
        public int m_fTempManualClickCount;
        /// <summary>
        /// Seconds since TempManualClickCount last changed; UpdateTempManual lowers the count by
        /// one each time this reaches 10 s.
        /// </summary>
        private float m_fTempManualClickReleaseTime;
        /// <summary>
        /// Next time UpdateWorldBossPK may run; each run moves it 1 s ahead.
        /// </summary>
        private float m_fCheckPKDestacneTime;

        /// <summary>
        /// Public tuning values; Awake assigns these same numbers again.
        /// </summary>
        public float FlySpeedInEditor = 12f;
        public float FlySpeedUpInEditor = 18f;
        public float FlyLandSpeedDownInEditor = 60f;
        public float FlyLandSpeedForwardInEditor = 10f;
        public float FlyStateSpeedInEditor = 100f;
        public float FlyVerticalCoefInEditor = 0.6f;

        /// <summary>
        /// Server id of the followed leader; above 0 means team follow is on (IsTeamFollow), -1
        /// means off.
        /// </summary>
        private int m_nTeamFollowObjId = -1;
        /// <summary>
        /// Point to move toward while following; kept at the player's own height when flying and
        /// projected onto terrain when walking.
        /// </summary>
        private Vector3 m_vNextPosition = Vector3.zero;
        /// <summary>
        /// Follow stops within this distance; it is compared as a square, so 2 means a squared
        /// distance of 4.
        /// </summary>
        private float m_fTestRadius = 2f;

        /// <summary>
        /// The identity and appearance properties below store nothing on this object: they read and
        /// write PlayerDataPool or TeamManager, so UI and other systems see the same values the
        /// main player uses.
        /// </summary>
        public override int MenPai
        {
            get { return GameManager.gameManager.PlayerDataPool.AttrData.MenPai; }
            set { GameManager.gameManager.PlayerDataPool.AttrData.MenPai = value; }
        }

        public override BaseAttr BaseAttr
        {
            get { return GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr; }
            set { GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr = value; }
        }

        /// <summary>
        /// The setter calls OnSelectTargetChange before storing the new value, so during that call
        /// SelectTarget still returns the old target.
        /// </summary>
        public Obj_Character SelectTarget
        {
            get { return m_selectTarget; }
            set
            {
                OnSelectTargetChange(m_selectTarget, value);
                m_selectTarget = value;
            }
        }

        public override long GuildGuid
        {
            get { return GameManager.gameManager.PlayerDataPool.GuildId; }
        }
        /// <summary>
        /// Time of the last CG_SKILL_USE; UseSkillCheck refuses another send within 0.2 s of it.
        /// </summary>
        private float _lastSendSkillTime;

        public override int MountID
        {
            get { return GameManager.gameManager.PlayerDataPool.m_MountId; }
            set { GameManager.gameManager.PlayerDataPool.m_MountId = value; }
        }

        public bool IsInModelStory
        {
            get { return m_bIsInModelStory; }
            set { m_bIsInModelStory = value; }
        }

        public override int BianShenId
        {
            get { return GameManager.gameManager.PlayerDataPool.BianShenId; }
            set { GameManager.gameManager.PlayerDataPool.BianShenId = value; }
        }

        public override int TeamShipId
        {
            get { return GameManager.gameManager.TeamManager.TeamShipId; }
            set { GameManager.gameManager.TeamManager.TeamShipId = value; }
        }

        public override int ModelVisualID
        {
            get { return GameManager.gameManager.PlayerDataPool.ModelVisualID; }
            set { GameManager.gameManager.PlayerDataPool.ModelVisualID = value; }
        }

        /// <summary>
        /// Body model in priority order: the blood-awaken model for this job, the transform
        /// vehicle's model, a cloth being tried in fitting, the equipped cloth skin, then ModelID.
        /// Each step falls through when its row is missing.
        /// </summary>
        public override int ShowModelID
        {
            get
            {
                if (m_nBloodAwakenId >= 0)
                {
                    Tab_BloodPossessed bpTab = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(m_nBloodAwakenId);
                    if (bpTab != null)
                    {
                        // Job slot comes from MenPai: index MenPai / 10 - 1, so MenPai 10 reads
                        // entry 0 and MenPai 20 reads entry 1.
                        Tab_BloodPossessedModel bpmTab = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(bpTab.JobModelIDList[MenPai / 10 - 1]);
                        if (bpmTab != null)
                        {
                            return bpmTab.CharModelID;
                        }
                    }
                }

                // BianShenId names a Tab_Vehicle row whose RoleBaseId points at the role row
                // holding the model.
                var vhTab = DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId);
                if (vhTab != null)
                {
                    var bseTab = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vhTab.RoleBaseId);
                    if (bseTab != null)
                        return bseTab.CharModelID;
                }
                //根据试用的皮肤来显示
                int tryId = Singleton<FittingManager>.Instance.GetTryId(EFittingType.Cloth);
                if (tryId > 0)
                {
                    var skinTab = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(tryId);
                    if (skinTab != null)
                    {
                        return skinTab.ModelID;
                    }
                }

                if (GameManager.gameManager.PlayerDataPool.AvatarData.EquipClothId != -1)
                {
                    Tab_PlayerSkinBase skinTab = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AvatarData.EquipClothId);
                    if (skinTab != null)
                    {
                        return skinTab.ModelID;
                    }
                }
                // A negative ModelID is replaced by the job's default model and stored back, so
                // later reads skip this lookup.
                if (ModelID < 0)
                {
                    Tab_OccupationBase occupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                    if (occupation != null)
                        ModelID =  occupation.DefaultModel;
                }
                return ModelID;
            }
        }

        /// <summary>
        /// Weapon order: equipped weapon skin, then the model of the item in equip slot 0, then the
        /// job's default weapon. The last two write CurWeaponModelID, which UpdatePlayerTeamInfo
        /// later reports to the team.
        /// </summary>
        public override int ShowWeaponModelId
        {
            get
            {
                if (GameManager.gameManager.PlayerDataPool.AvatarData.EquipWeaponId != -1)
                {
                    Tab_PlayerSkinBase skinTab = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AvatarData.EquipWeaponId);
                    if (skinTab != null)
                    {
                        return skinTab.ModelID;
                    }
                }

                // An empty slot 0 leaves CurWeaponModelID as it was, so a previous weapon model
                // can remain until the default check below.
                var item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(0);
                if (item != null && item.GetEquipAttrTab != null)
                {
                    CurWeaponModelID = item.GetEquipAttrTab.ModelId;
                }
                if (CurWeaponModelID < 0)
                {
                    Tab_OccupationBase occupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                    if (occupation != null)
                        CurWeaponModelID =  occupation.DefaultWeapon;
                }
                return CurWeaponModelID;
            }
        }

        //显示伪装武器Id,变身情况下直接不显示武器要求修改为这样
        public int ShowFakeWeaponModelId
        {
            get
            {
                // Apart from this early -1, follows the same steps as ShowWeaponModelId, including
                // writing CurWeaponModelID.
                if (BianShenId != -1)
                    return -1;
                if (GameManager.gameManager.PlayerDataPool.AvatarData.EquipWeaponId != -1)
                {
                    Tab_PlayerSkinBase skinTab = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AvatarData.EquipWeaponId);
                    if (skinTab != null)
                    {
                        return skinTab.ModelID;
                    }
                }

                var item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(0);
                if (item != null && item.GetEquipAttrTab != null)
                {
                    CurWeaponModelID = item.GetEquipAttrTab.ModelId;
                }
                if (CurWeaponModelID < 0)
                {
                    Tab_OccupationBase occupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                    if (occupation != null)
                        CurWeaponModelID = occupation.DefaultWeapon;
                }
                return CurWeaponModelID;
            }
        }

        //显示伪装模型Id
        public int ShowFakeObjModelId
        {
            // Unlike ShowModelID, ignores blood awakening and fitting trials and never writes
            // ModelID: vehicle model while transformed, then the cloth skin, then the model of the
            // item in equip slot 1, then the job default when ModelID is negative.
            get
            {
                if (BianShenId != -1)
                {
                    var vhTab = DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId);
                    if (vhTab != null)
                    {
                        var bseTab = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vhTab.RoleBaseId);
                        if (bseTab != null)
                            return bseTab.CharModelID;
                    }
                }

                if (GameManager.gameManager.PlayerDataPool.AvatarData.EquipClothId != -1)
                {
                    Tab_PlayerSkinBase skinTab = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AvatarData.EquipClothId);
                    if (skinTab != null)
                    {
                        return skinTab.ModelID;
                    }
                }

                var item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(1);
                if (item != null && item.GetEquipAttrTab != null)
                {
                    return item.GetEquipAttrTab.ModelId;
                }
                if (ModelID < 0)
                {
                    Tab_OccupationBase occupation = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                    if (occupation != null)
                        return occupation.DefaultModel;
                }
                return ModelID;
            }
        }


        public override List<GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfos
        {
            get
            {
                // While fitting is open the preview dye list replaces the stored colors; the
                // setter still writes only m_AvatarColorInfos.
                if (Singleton<FittingManager>.Instance.IsFitting)
                {
                    return Singleton<FittingManager>.Instance.FittingDyeInfos;
                }
                return m_AvatarColorInfos;
            }
            set { m_AvatarColorInfos = value; }
        }

        #endregion

        public TeamManager TeamManager
        {
            get { return GameManager.gameManager.TeamManager; }
        }

        public override int PkModle
        {
            get { return GameManager.gameManager.PlayerDataPool.PkModle; }
            set { GameManager.gameManager.PlayerDataPool.PkModle = value; }
        }

        public override int StealthLev
        {
            get { return GameManager.gameManager.PlayerDataPool.StealthLev; }
            set { GameManager.gameManager.PlayerDataPool.StealthLev = value; }
        }

        public bool IsCanPKLegal
        {
            get { return GameManager.gameManager.PlayerDataPool.IsCanPKLegal; }
            set { GameManager.gameManager.PlayerDataPool.IsCanPKLegal = value; }
        }

        public OwnSkillData[] OwnSkillInfo
        {
            get { return GameManager.gameManager.PlayerDataPool.OwnSkillInfo; }
            set { GameManager.gameManager.PlayerDataPool.OwnSkillInfo = value; }
        }

        public float SkillPublicTime
        {
            get { return GameManager.gameManager.PlayerDataPool.SkillPublicTime; }
            set { GameManager.gameManager.PlayerDataPool.SkillPublicTime = value; }
        }

        public List<ClientImpactInfo> ClientImpactInfo
        {
            get { return GameManager.gameManager.PlayerDataPool.ClientImpactInfo; }
            set { GameManager.gameManager.PlayerDataPool.ClientImpactInfo = value; }
        }

        public override int ShowStarSoulId
        {
            get { return GameManager.gameManager.PlayerDataPool.StarSoulData.SelectId; }
            set { GameManager.gameManager.PlayerDataPool.StarSoulData.SelectId = value; }
        }

        public int CurPressSkillId
        {
            get { return m_nCurPressSkillId; }
            set { m_nCurPressSkillId = value; }
        }

        public bool IsSkillProgressing
        {
            get { return m_bIsSkillProgressing; }
            set { m_bIsSkillProgressing = value; }
        }

        public AutoEquipItem AutoEquip
        {
            get { return GameManager.gameManager.PlayerDataPool.AutoEquip; }
        }

        public bool IsRoots
        {
            get { return m_IsRoots; }
            set { m_IsRoots = value; }
        }

        public bool IsSilence
        {
            get { return m_IsSilence; }
            set { m_IsSilence = value; }
        }

        public override int XingHunSelectId
        {
            get { return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId; }
            set { GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId = value; }
        }
     
        #region EntryPoints

        /// <summary>
        /// Time of the last cast sent by OnEnterCombat; IsCanOperate_Move locks movement for 1 s
        /// after it and resets it to -1 once that window has passed. Awake sets 0 and
        /// OnAutoCombatUseSkill sets -1.
        /// </summary>
        public float RequestSkill;

        /// <summary>
        /// Only resets the heartbeat time and reports success; setup happens in Awake, Start and
        /// OnPlayerEnterScene.
        /// </summary>
        public override bool Init(Obj_Init_Data initData)
        {
            LastHeartBeatTime = -1;

            return true;
        }

        private void SetListenerEnableIfNeeded()
        {
            // Turns on a listener that OnPlayerEnterScene disabled in scene 2, once SceneLogic is
            // available; a listener that is already on is left alone.
            if ((GameManager.gameManager.RunningScene == 2) &&
                (m_AudioListener != null) &&
                !m_AudioListener.enabled &&
                (GameManager.gameManager.SceneLogic != null))
            {
                m_AudioListener.enabled = true;
            }
        }

        public override void RideOrUnMount(int nMountID)
        {
            // The base handles the visible mount change; the id is then mirrored into
            // PlayerDataPool, the same store the MountID property reads.
            base.RideOrUnMount(nMountID);

            GameManager.gameManager.PlayerDataPool.m_MountId = nMountID;
        }

        /// <summary>
        /// 名字板颜色
        /// </summary>
        /// <returns></returns>
        public override Color GetNameBoardColor()
        {
            string color;
            // Legal-PK state uses a fixed color string; every other case returns the base class
            // color.
            if (IsCanPKLegal)
                color = "003300";
            else
                return base.GetNameBoardColor();
            return color.GetColorByString();
        }

        /// <summary>
        /// 头顶信息是否显示
        /// </summary>
        /// <returns></returns>
        public override bool IsShowNameBoard()
        {
            // The main player's head board is always shown, whatever the base class would decide.
            return true;
        }

        protected override bool CanShowNameBoard()
        {
            return true;
        }

        protected override bool CanShowTitle()
        {
            // Titles are hidden whenever Utils.IsInKuaFuActivityScene accepts the running scene.
            if (Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
                return false;
            return true;
        }

        public void SendNoticMsg(bool IsFilterRepeat, string strMsg, params object[] args)
        {
        }

        /// <summary>
        /// 上次按住技能按钮时间
        /// </summary>
        public float LastPressSkillBtnTime { get; set; }

        /// <summary>
        /// Within 0.2 s of the last skill-button press, joystick movement is allowed only when no
        /// normal attack runs; after that window it is always allowed. Example: a press at 10.0 s
        /// blocks a move at 10.1 s during a normal attack but not at 10.3 s.
        /// </summary>
        public bool IsCanMoveByJoyStick()
        {
            //根据策划修改 主角施放技能过程中可以摇杆移动
            if (Time.time - 0.2f > LastPressSkillBtnTime)
            {
                return true;
            }
            else
            {
                Debug.LogError("can not move!");
                return !IsInPugong();
            }
        }

        public bool IsInPugong()
        {
            // No skill core yet counts as not attacking.
            if (m_SkillCore == null)
            {
                return false;
            }

            return m_SkillCore.IsInPugong();
        }

        /// <summary>
        /// The first failing check returns false. Light state, team-ship passenger, bind, death,
        /// the post-cast lock, accelerated motion, stun, root and knock-up come first, then the
        /// running skill, binding parent, story mode and stun or backward animation states.
        /// </summary>
        public bool IsCanOperate_Move()
        {
            if (IsLightState)
                return false;
            if (IsInTeamShipCanNotMove())
                return false;
            if (m_bIsInBind)
                return false;
            if (IsDie())
                return false;
            // RequestSkill holds the time of the last cast from OnEnterCombat, and movement stays
            // locked for 1 s after it. Otherwise (including a value of 0 or below) it is reset to
            // -1, so this check changes state on every call. Example: cast at 20.0 s, a move at
            // 20.6 s fails, at 21.1 s it passes and clears RequestSkill.
            if (RequestSkill > 0 && Time.time - RequestSkill < 1f)
            {
                return false;
            }
            else
            {
                RequestSkill = -1;
            }
            if (AcceleratedMotion != null && AcceleratedMotion.Going)
                return false;
            if (m_IsStun || m_IsRoots)
                return false;
            if (IsJiFei)
                return false;

            if (m_SkillCore != null && m_SkillCore.IsUsingSkill)
            {
                if (m_SkillCore.UsingSkillBaseInfo != null && m_SkillCore.UsingSkillExInfo != null)
                {
                    // A skill that CanBreakAutoRepeatSkill returns true right here, so the
                    // binding-parent, story and animation-state checks further down are not
                    // reached.
                    if (m_SkillCore.CanBreakAutoRepeatSkill) //能够打断自动重复技能
                    {
                        return true;
                    }
                    if (m_SkillCore.UsingSkillBaseInfo.IsMove == 0 && m_SkillCore.UsingSkillBaseInfo.IsMoveBreak == 0)
                    {
                        return false;
                    }
                    // SkillClass bit 4 is the normal-attack flag used throughout this class; such
                    // a skill keeps the player planted for 1.5 s after m_fLastClickAttackBtTime.
                    if ((m_SkillCore.UsingSkillBaseInfo.SkillClass & 4) != 0 && Time.time - m_fLastClickAttackBtTime < 1.5f)
                    {
                        return false;
                    }
                }
            }
            if (BindParent > 0)
            {
                return false;
            }
            if (m_bIsInModelStory)
                return false;
            //眩晕时
            if (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.STATE_STUN)
                return false;
            //僵直时
            if (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.STATE_BACKWARD)
                return false;

            return true;
        }

        public void AdjustMainPlayerEnterSceneRotate(float fDir)
        {
            // Converts the server's facing value with Utils.DirServerToClient and applies it
            // straight to the transform.
            m_ObjTransform.rotation = Utils.DirServerToClient(fDir);
        }

        public void ShowShadow(bool bShow)
        {
            // The 'Shadow' child is found once and cached; when it is missing, the call does
            // nothing.
            if (null == m_Shadow && null != m_ObjTransform)
            {
                var shawTransform = m_ObjTransform.Find("Shadow");
                if (null != shawTransform)
                {
                    m_Shadow = shawTransform.gameObject;
                }
            }

            if (null != m_Shadow)
            {
                m_Shadow.SetActive(bShow);
            }
        }

        //===========================================================
        //内部函数
        //===========================================================
        //玩家使用了某个技能
        //【询问服务器技能是否可以释放】如果可以，那么显示释放动作及特效
        //【通知服务器技能释放】服务器同时释放技能（逻辑处理、CG）

        public int GetSkillIndexById(int nSkillId)
        {
            // Linear search of OwnSkillInfo; -1 when the id isn't owned, which makes callers skip
            // the cooldown checks.
            for (int i = 0; i < OwnSkillInfo.Length; i++)
            {
                if (OwnSkillInfo[i].SkillId == nSkillId)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Client-side gate for casting, checked in order: skill core, death, accelerated motion,
        /// story, bind, cooldowns, table rows, blood-awaken skill list, the running skill, stun and
        /// silence, team ship, animation state and resource costs. SelectSkill and OnEnterCombat
        /// both rely on it.
        /// </summary>
        public bool CheckBeforUseSkill(int nSkillId)
        {
            if (m_SkillCore == null)
            {
                return false;
            }
            if (IsDie())
            {
                return false;
            }
            if (AcceleratedMotion != null && AcceleratedMotion.Going)
            {
                return false;
            }
            if (m_bIsInModelStory)
            {
                return false;
            }
            if (m_bIsInBind)
            {
                return false;
            }
            // 检查CD时间
            int nSkLocaQty = GetSkillIndexById(nSkillId);
            // Cooldowns are checked only for owned skills; an unowned id (index -1) goes straight
            // to the table checks.
            if (nSkLocaQty >= 0 && nSkLocaQty < OwnSkillInfo.Length)
            {
                if (OwnSkillInfo[nSkLocaQty].CDTime > 0)
                {
                    return false;
                }
                if (SkillPublicTimeCoolDown() == false)
                {
                    return false;
                }
            }
            // 取得EX数据
            Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);
            if (commonSkillEx == null)
            {
                return false;
            }
            // 取得BASE数据
            Tab_SkillBase commonSkill = DataInstance<Tab_SkillBase>.Instance.GetDataById(commonSkillEx.BaseId);
            if (commonSkill == null)
            {
                return false;
            }

            // While blood-awakened, only skills listed for this job's possessed model pass;
            // missing rows skip this check.
            if (BloodAwakenId > 0)
            {
                Tab_BloodPossessed bpTab = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(BloodAwakenId);
                if (bpTab != null)
                {
                    Tab_BloodPossessedModel bpmTab = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(bpTab.JobModelIDList[MenPai / 10 - 1]);
                    if (bpmTab != null)
                    {
                        if (!bpmTab.SkillIDList.Contains(nSkillId))
                        {
                            return false;
                        }
                    }
                }
            }

            // 检查脏数据
            if (m_SkillCore.UsingSkillExInfo != null)
            {
                // A skill is still running: only a running skill with SkillClass bit 4 can be
                // replaced, recasting the same skill also needs IsCanBreakAutoRepeatSkillBySelf,
                // and any replacement needs CanBreakAutoRepeatSkill.
                if (m_SkillCore.UsingSkillBaseInfo != null && (m_SkillCore.UsingSkillBaseInfo.SkillClass & 4) == 0) //不是普通攻击
                {
                    return false;
                }
                if (m_SkillCore.UsingSkillExInfo.SkillExID == nSkillId && !m_SkillCore.IsCanBreakAutoRepeatSkillBySelf) //要使用的技能就是当前正在使用的技能，而当前正在使用的技能不可以被打断自动重复
                {
                    return false;
                }
                if (!m_SkillCore.CanBreakAutoRepeatSkill) //不能够打断自动重复技能
                {
                    return false;
                }
            }
            // Forced skills ignore the stun and silence flags here, but the STATE_STUN animation
            // check below still blocks them.
            if (m_IsStun && commonSkillEx.Forced == 0)
            {
                return false;
            }
            if (m_IsSilence && (commonSkill.SkillClass & 4) == 0 && commonSkillEx.Forced == 0)
            {
                return false;
            }
            // In a team ship only skills with CanUseInNotIdle pass.
            if (IsInTeamShip() && !commonSkillEx.CanUseInNotIdle)
            {
                return false;
            }

            //眩晕时
            if (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.STATE_STUN)
                return false;
            //僵直时
            if (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.STATE_BACKWARD)
                return false;

            // 检查消耗
            for (int i = 0; i < commonSkillEx.DelType_List.Count; i++)
            {
                // DelType_List and DelNum_List are read as parallel lists: entry i pairs a cost
                // type with its amount, and any unmet cost rejects the skill.
                ESkillDelGainsType nType = (ESkillDelGainsType) commonSkillEx.DelType_List[i];
                int nNeedValue = commonSkillEx.DelNum_List[i];
                if (!CheckForUseSkillNeed(nType, nNeedValue))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when both rows exist, TargetType bit 1 is clear, and either SelLogic is 0 or the
        /// skill auto-selects. Example: TargetType 4 with SelLogic 0 needs a target; TargetType 5
        /// never does because bit 1 is set.
        /// </summary>
        public bool IsSkillNeedSelectTar(Tab_SkillBase _skillBase, Tab_SkillEx _skillEx)
        {
            return _skillBase != null && _skillEx != null && ((_skillBase.TargetType & 1) == 0) && ((_skillBase.SelLogic == 0) || _skillBase.IsAutoSelectTar);
        }

        /// <summary>
        /// Entry point for skill buttons and for queued or auto-combat skills: a non-null button
        /// restarts the copy-scene idle wait, then a target is resolved and OnEnterCombat checks
        /// and casts. When no target is found the skill is dropped without being queued.
        /// </summary>
        public void UseSkillOpt(int nSkillId, GameObject skillBtn)
        {
            if (skillBtn != null)
            {
                BreakWillEnterAutoCombat();
            }

            // 取得EX数据
            Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);
            if (commonSkillEx == null)
            {
                return;
            }
            // 取得BASE数据
            Tab_SkillBase commonSkill = DataInstance<Tab_SkillBase>.Instance.GetDataById(commonSkillEx.BaseId);
            if (commonSkill == null)
            {
                return;
            }

            Obj_Character objChar = SelectTargetObj(nSkillId);
            if (objChar == null) return;

            // OnEnterCombat reads CurUseSkillId rather than a parameter, so it has to be set
            // first.
            CurUseSkillId = nSkillId;
            OnEnterCombat(objChar);
        }

        /// <summary>
        /// SkillPublicTime is an absolute Time.time deadline for the shared cooldown; this stays
        /// false until that moment passes.
        /// </summary>
        public bool SkillPublicTimeCoolDown()
        {
            if (SkillPublicTime > Time.time)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Keeps the current target when it isn't the player, its root is active, and, for another
        /// player, it is alive and not a team-ship passenger. Otherwise, for skills that need a
        /// target, SelectSkillTarget supplies the nearest one and the selection follows it.
        /// </summary>
        private Obj_Character SelectTargetObj(int nSkillId)
        {
            Obj_Character objChar = null;
            // 当前选择目标，如果这个目标不是我，且目标存活（不是尸体状态），则使用当前目标
            if (SelectTarget != null && SelectTarget.ServerID != ServerID)
            {
                objChar = SelectTarget;
                // 目标已经被删除
                if (SelectTarget.rootObj.activeSelf == false)
                {
                    objChar = null;
                }
                else if (objChar.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
                {
                    Obj_OtherPlayer playerObj = objChar as Obj_OtherPlayer;
                    if (playerObj != null)
                    {
                        if (playerObj.InTeamShipNotCanAttacked)
                        {
                            objChar = null;
                        }

                        if (playerObj.IsDie())
                        {
                            objChar = null;
                            MessageTipManager.ShowTips(12118);
                        }
                    }
                }
            }
            // 取得EX数据
            Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);
            if (commonSkillEx == null)
            {
                return null;
            }
            // 取得BASE数据
            Tab_SkillBase commonSkill = DataInstance<Tab_SkillBase>.Instance.GetDataById(commonSkillEx.BaseId);
            if (commonSkill == null)
            {
                return null;
            }

            //没有选择对象则选择最近的对象
            if (objChar == null || objChar.IsDie())
            {
                // SelectSkillTarget may return the player itself for self-target skills; that
                // result is used but not selected. A null result calls OnSelectTarget(null), which
                // returns at once.
                if (IsSkillNeedSelectTar(commonSkill, commonSkillEx))
                {
                    objChar = SelectSkillTarget(nSkillId);
                    if (objChar != null)
                    {
                        if ( objChar.ObjType != GameDefine_Globe.OBJ_TYPE.OBJTYPE_MAINPLAYER )
                        OnSelectTarget(objChar, false);
                    }
                    else
                    {
                        OnSelectTarget(null, false);
                        objChar = null;
                    }
                }
            }
            else if(objChar != null)
            {
                // A kept target that isn't friendly gives way only to the player itself: a
                // main-player result from SelectSkillTarget replaces it, any other result is
                // ignored.
                if(Reputation.GetObjReputionType(objChar) != CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND)
                {
                    Obj_Character obj = SelectSkillTarget(nSkillId);
                    if (obj != null && obj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_MAINPLAYER)
                        objChar = obj;
                }
            }
            return objChar;
        }

        /// <summary>
        /// Scans every active, living character in ObjManager and returns the closest qualifying
        /// one under 25 units, or null. TargetType bit 8 allows only friends (friendly NPCs only
        /// with DialogID -1); bit 4 allows only neutral or enemy. The player itself qualifies only
        /// when bit 8 is set and SelLogic is 0, since &amp;&amp; binds tighter than ||.
        /// </summary>
        public Obj_Character SelectSkillTarget(int nSkillId)
        {
            // 取得EX数据
            Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);
            if (commonSkillEx == null)
            {
                return null;
            }
            // 取得BASE数据
            Tab_SkillBase commonSkill = DataInstance<Tab_SkillBase>.Instance.GetDataById(commonSkillEx.BaseId);
            if (commonSkill == null)
            {
                return null;
            }
            if (!IsSkillNeedSelectTar(commonSkill, commonSkillEx)) { return null; }

            Obj_Character selectNPC = null;
            Obj_Character selectOtherPlayer = null;
            Obj_Character selectObj = null;
            // Starting distance caps the search: nothing 25 or more units away is chosen.
            float minDis = 25;
            var enumerator = Singleton<ObjManager>.GetInstance().ObjPools.Values;
            foreach (var item in enumerator)
            {
                if ((item != null) && (item.rootObj.activeSelf))
                {
                    Obj_Character objChar = item as Obj_Character;
                    if ((objChar != null) && (objChar.IsDie() == false))
                    {
                        if ((commonSkill.TargetType & 8) != 0 && commonSkill.SelLogic == 0 || objChar.ServerID != ServerID)
                        {
                            //不能够选择无碰撞体的对象，否则之前死掉的怪物消失之前会被选中
                            if (objChar.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERNPC)
                                continue;
                            CharacterDefine.REPUTATION_TYPE reputation = Reputation.GetObjReputionType(objChar);
                            if ((commonSkill.TargetType & 4) == 0 ||
                                reputation == CharacterDefine.REPUTATION_TYPE.REPUTATION_NEUTRAL ||
                                reputation == CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY)
                            {
                                if ((commonSkill.TargetType & 8) != 0)
                                {
                                    if (reputation != CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        if (objChar.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC)
                                        {
                                            Tab_RoleBaseAttr roleAttrTab =
                                                DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(
                                                    objChar.BaseAttr.RoleBaseID);
                                            if (roleAttrTab == null || roleAttrTab.DialogID != -1) continue;
                                        }
                                    }
                                }
                                float dis = Vector3.Distance(Position, objChar.Position);
                                if (dis < minDis)
                                {
                                    minDis = dis;
                                    selectObj = objChar;
                                }
                            }
                        }
                    }
                }
            }

            if (selectObj != null)
            {
                return selectObj;
            }
            if (selectNPC != null)
            {
                return selectNPC;
            }
            return selectOtherPlayer;
        }

        /// <summary>
        /// Cycles over enemy NPCs only: living, fully spawned enemies within 15 units, excluding
        /// the current target, sorted nearest first and each picked once through HasSelected before
        /// the cycle starts over. With no such NPC the current SelectTarget is returned.
        /// </summary>
        private Obj_Character SwitchMonsterTarget()
        {
            Obj_Character objTarget = null;
            Obj_Character retValue = null;

            if (SelectTarget != null)
            {
                objTarget = SelectTarget;
            }

            var enemyNpcs = new List<Obj_NPC>();
            {
                var enumerator = Singleton<ObjManager>.GetInstance().ObjPools.GetEnumerator();
                
                while (enumerator.MoveNext())
                {
                    var initItem = enumerator.Current.Value;

                    Obj_NPC pNPC = initItem as Obj_NPC;
                    if ((pNPC != null) && (pNPC != objTarget) && (pNPC.IsDie() == false) &&
                        (pNPC.IsBorning() == false))
                    {
                        if (Reputation.GetObjReputionType(pNPC) == CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY)
                        {
                            // DisToPlayer is stored on the NPC so the sort comparator can read it.
                            pNPC.DisToPlayer = Vector3.Distance(pNPC.Position, Position);
                            if (pNPC.DisToPlayer < 15)
                            {
                                enemyNpcs.Add(pNPC);
                            }
                        }
                    }
                }
            }
            enemyNpcs.Sort((x, y) =>
            {
                if (x.DisToPlayer < y.DisToPlayer)
                {
                    return -1;
                }
                else if (x.DisToPlayer == y.DisToPlayer)
                {
                    return 0;
                }
                else
                    return 1;
            });
            for (int i = 0; i < enemyNpcs.Count; i++)
            {
                if (!enemyNpcs[i].HasSelected)
                {
                    retValue = enemyNpcs[i];
                    retValue.HasSelected = true;
                    break;
                }
            }
            //已经是最近的了，那么
            if (retValue == null && enemyNpcs.Count > 0)
            {
                // Every candidate was already picked: clear the flags of the current target and of
                // every candidate except the nearest, then restart the cycle at the nearest, which
                // stays marked.
                if (SelectTarget != null)
                {
                    SelectTarget.HasSelected = false;
                }
                for (int i = 1; i < enemyNpcs.Count; i++)
                {
                    enemyNpcs[i].HasSelected = false;
                }
                retValue = enemyNpcs[0];
                retValue.HasSelected = true;
            }

            if (retValue == null)
            {
                retValue = SelectTarget;
            }

            return retValue;
        }

        // IsNPC_Player: true: NPC, false: Player
        // HasSelected: true: 在迭代中，已经被选中过了，false: 不是在迭代中，可以被选中
        private Obj_Character SwitchCharacterTarget()
        {
            // Candidates are enemy players within 15 units (only when EnterSceneCache.PkModelId is
            // above 0) and enemy NPCs within 15 units, never the current target. The
            // FocusOtherPlayer, matched by root object name, goes in first; NPCs of type 2 or 3 go
            // in directly, and the other players join once an NPC of another type appears or when
            // there are no enemy NPCs, so with only type 2 or 3 NPCs nearby, non-focused players
            // are left out.
            Obj_Character objTarget = null;
            Obj_Character retValue = null;

            if (SelectTarget != null)
            {
                objTarget = SelectTarget;
            }

            // 创建备选列表。按照距离排序PLayer，NPC
            System.Collections.Generic.Dictionary<int, Obj>.Enumerator enumerator =
                Singleton<ObjManager>.GetInstance().ObjPools.GetEnumerator();

            List<Obj_OtherPlayer> otherPlayers = new List<Obj_OtherPlayer>();
            List<Obj_NPC> enemyNpcs = new List<Obj_NPC>();
            List<Obj_Character> candidates = new List<Obj_Character>();

            // 创建排序列表
            while (enumerator.MoveNext())
            {
                Obj_OtherPlayer pOtherPlayer;
                Obj_NPC pNPC;
                if (enumerator.Current.Value.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
                {
                    if (GameManager.gameManager.PlayerDataPool.EnterSceneCache.PkModelId>0)
                    {
                        pOtherPlayer = enumerator.Current.Value as Obj_OtherPlayer;
                        if ((pOtherPlayer != null) &&
                            (pOtherPlayer != objTarget) && (pOtherPlayer.IsDie() == false) &&
                            (Reputation.GetObjReputionType(pOtherPlayer) ==
                             CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY))
                        {
                            // 有序插入OtherPlayer列表
                            pOtherPlayer.DisToPlayer = Vector3.Distance(pOtherPlayer.Position, Position);
                            if (pOtherPlayer.DisToPlayer < 15)
                            {
                                if (GameManager.gameManager.PlayerDataPool.FocusOtherPlayer != null &&
                                    GameManager.gameManager.PlayerDataPool.FocusOtherPlayer.rootObj.name == pOtherPlayer.rootObj.name)
                                    candidates.Add(pOtherPlayer);
                                else
                                    otherPlayers.Add(pOtherPlayer);
                            }
                        }
                    }
                   
                }
                else if (enumerator.Current.Value.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC)
                {
                    pNPC = enumerator.Current.Value as Obj_NPC;
                    if ((pNPC != null) && (pNPC != objTarget) && (pNPC.IsDie() == false) &&
                        (pNPC.IsBorning() == false))
                    {
                        if (Reputation.GetObjReputionType(pNPC) == CharacterDefine.REPUTATION_TYPE.REPUTATION_ENEMY)
                        {
                            // 有序插入OtherNPC列表
                            pNPC.DisToPlayer = Vector3.Distance(pNPC.Position, Position);
                            if (pNPC.DisToPlayer < 15)
                            {
                                enemyNpcs.Add(pNPC);
                            }
                        }
                    }
                }
            }

            // NPC 列表按照种类重新排序
            enemyNpcs.Sort((x, y) =>
            {
                if ((int) x.NPCType < (int) y.NPCType)
                {
                    return -1;
                }
                else if ((int) x.NPCType == (int) y.NPCType)
                {
                    return 0;
                }
                else
                    return 1;
            });

            // 轮询NPC列表
            if (enemyNpcs.Count == 0)
            {
                // 列表里面是空的，那么直接把OtherPlayer列表原封不动的压入备选列表中
                for (int i = 0; i < otherPlayers.Count; i++)
                {
                    candidates.Add(otherPlayers[i]);
                }
            }
            else
            {
                // 列表里不是空的.
                bool otherPlayersAdded = false;
                for (int i = 0; i < enemyNpcs.Count; i++)
                {
                    if ((int) enemyNpcs[i].NPCType > 1 && (int) enemyNpcs[i].NPCType < 4)
                    {
                        candidates.Add(enemyNpcs[i]);
                    }
                    else
                    {
                        if (otherPlayersAdded == false)
                        {
                            for (int j = 0; j < otherPlayers.Count; j++)
                            {
                                candidates.Add(otherPlayers[j]);
                            }

                            otherPlayersAdded = true;
                        }

                        candidates.Add(enemyNpcs[i]);
                    }
                }
            }

            // The final distance sort decides the cycling order; List.Sort is not stable, so
            // candidates at equal distance have no fixed order.
            candidates.Sort((x, y) =>
            {
                if (x.DisToPlayer < y.DisToPlayer)
                {
                    return -1;
                }
                else if (x.DisToPlayer == y.DisToPlayer)
                {
                    return 0;
                }
                else
                    return 1;
            });

            // HasSelected makes repeated presses walk outward. With A at 2, B at 5, C at 9 and no
            // target: A, then B (A is excluded as current), then C, then A again because the reset
            // below clears every flag but the nearest's, then B, and so on.
            for (int i = 0; i < candidates.Count; i++)
            {
                if (!candidates[i].HasSelected)
                {
                    retValue = candidates[i];
                    retValue.HasSelected = true;
                    break;
                }
            }

            //已经是最近的了，那么
            if (retValue == null && candidates.Count > 0)
            {
                if (SelectTarget != null)
                {
                    SelectTarget.HasSelected = false;
                }

                for (int i = 1; i < candidates.Count; i++)
                {
                    candidates[i].HasSelected = false;
                }

                retValue = candidates[0];
                retValue.HasSelected = true;
            }

            return retValue;
        }

        /// <summary>
        /// Selects without walking toward the result (isMoveAgainSelect false); when nothing
        /// qualifies the selection is unchanged.
        /// </summary>
        public void SwitchTarget()
        {
            Obj_Character target = SwitchCharacterTarget();
            if (target != null)
            {
                OnSelectTarget(target, false);
            }
        }

        /// <summary>
        /// Selects the first NPC in ObjPools order whose RoleBaseId matches, with OnSelectTarget's
        /// default walk-to behavior.
        /// </summary>
        public void SelectNcp(int nRoleBaseId)
        {
            var enumerator = Singleton<ObjManager>.GetInstance().ObjPools.Values;
            foreach (var item in enumerator)
            {
                if (item.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC)
                {
                    Obj_NPC npcObj = item as Obj_NPC;
                    if (npcObj != null && npcObj.RoleBaseId == nRoleBaseId)
                    {
                        OnSelectTarget(npcObj);
                        break;
                    }
                }
            }
        }

        // 需要检测当前状态是否允许开始战斗
        public override void OnEnterCombat(Obj_Character Target)
        {
            // Casting pipeline for CurUseSkillId: fall back to the first owned skill, look up
            // rows, honor the blood-entry state, run CheckBeforUseSkill, fix up friendly or
            // missing targets, walk into range if needed, then stop, send the skill and lock
            // movement. Early returns leave CurUseSkillId set, so UpdateTargetMove or OnMoveOver
            // can retry once the target is in range.
            if (CurUseSkillId == -1) // -1不是技能，设置为第一个技能
            {
                CurUseSkillId = OwnSkillInfo[0].SkillId;
            }

            // 以下判断针对技能
            //
            // 取得EX数据
            Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(CurUseSkillId);
            if (commonSkillEx == null)
            {
                return;
            }

            // 取得BASE数据
            Tab_SkillBase commonSkill = DataInstance<Tab_SkillBase>.Instance.GetDataById(commonSkillEx.BaseId);
            if (commonSkill == null)
            {
                return;
            }

            // While entering blood state, casting waits if an awaken id is set; if none is set the
            // flag is stale and gets cleared.
            if (IsEnteringBlood)
            {
                if (BloodAwakenId > 0)
                {
                    return;
                }
                else
                {
                    IsEnteringBlood = false;
                }
            }

            // 不满足使用技能条件
            if (!CheckBeforUseSkill(CurUseSkillId))
            {
                // A failed check queues skills without SkillClass bit 4: NextBehav SKILL makes
                // UpdateNextBehavior retry through TryUseNextSkill on later frames. Normal attacks
                // are dropped.
                if ((commonSkill.SkillClass & 4) == 0) //不是普通攻击
                {
                    NextBehav = NextBehavior.SKILL;
                    m_SkillCore.NextSkillId = CurUseSkillId;
                }
                return;
            }

            // 有目标，则检查阵营是否正确，阵营不正确则强制使用技能不需要目标
            if (Target && Reputation.GetObjReputionType(Target) == CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND)
            {
                // A friendly NPC or the player itself can't take a skill lacking TargetType bits 1
                // and 8, so a fresh target is searched for and selected.
                if (Target.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC ||
                    Target.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_MAINPLAYER)
                {
                    if ((commonSkill.TargetType & 1) == 0 && (commonSkill.TargetType & 8) == 0)
                    {
                        Target = SelectSkillTarget(CurUseSkillId);
                        if (Target) OnSelectTarget(Target);
                    }
                }
            }
            if (Target && Target.IsBorning())
            {
                return;
            }

            // 检查使用条件
            if (Target == null)
            {
                // 普通攻击需要目标？
                if ((commonSkill.SelLogic == 0 || ((commonSkill.SkillClass & 4) != 0)) )
                {
                    return;
                }
            }

            // Stays -1 for untargeted casts; it is set only when a needed target is already in
            // range.
            int nTargetServerId = -1;

            if (Target != null && IsSkillNeedSelectTar(commonSkill, commonSkillEx))
            {
                // Cast range is the table radius less 0.5, at least 1. Example: Radius 3 gives 2.5
                // and Radius 1.2 gives 1. Distance is measured in 2D with
                // Shark.MyUtility.GetDistance2D.
                float radius = Mathf.Max(commonSkillEx.Radius - 0.5f, 1);
                if (Shark.MyUtility.GetDistance2D(Position, Target.Position) > radius)
                {
                    // Out of range: walk until within that radius and keep MoveTarget on the
                    // target so UpdateTargetMove re-paths as it moves. The cast waits for
                    // UpdateTargetMove or OnMoveOver to call OnEnterCombat again.
                    if (IsCanOperate_Move())
                    {
                        m_fLastCheckTargetMove = Time.time;
                        RequestMoveTo(Target.Position, radius);
                        MoveTarget = Target.rootObj;
                    }
                    return;
                }
                else
                {
                    nTargetServerId = Target.ServerID;
                }

            }

            // 发送技能消息
            RequestStopMove(true);
            // Stopping sends the final position before the skill request goes out. CurUseSkillId
            // is cleared after sending so the in-range retries don't fire the same skill again.
            ActiveSkill(CurUseSkillId, nTargetServerId);
            CurUseSkillId = -1;

            base.OnEnterCombat(Target);
            // Starts the 1 s movement lock checked in IsCanOperate_Move; OnAutoCombatUseSkill ends
            // it early.
            RequestSkill = Time.time;
        }

        /// <summary>
        /// Only sends CG_SKILL_USE once UseSkillCheck passes; no animation is played here. Missing
        /// rows are logged and ignored.
        /// </summary>
        public void ActiveSkill(int nSkillId, int targetId)
        {
            if (m_SkillCore == null)
            {
                return;
            }
            // 读取数据扩展数据表
            Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId);
            if (commonSkillEx == null)
            {
                LogModule.DebugLog("SkillExinfo is Null: " + nSkillId);
                return;
            }

            int nBaseID = commonSkillEx.BaseId;
            Tab_SkillBase commonSkill = DataInstance<Tab_SkillBase>.Instance.GetDataById(nBaseID);
            if (commonSkill == null)
            {
                LogModule.DebugLog("SkillBaseInfo is Null" + nBaseID);
                return;
            }

            // 检测技能能不能被使用
            // 计算客户端CD
            if (UseSkillCheck(targetId, commonSkillEx, commonSkill))
            {
                {
                    CG_SKILL_USE asking = new CG_SKILL_USE();
                    asking.skillId = nSkillId;
                    asking.targetId = targetId;
                    NetworkSystem.Instance.SendMessage(asking);
                    // Recorded for the 0.2 s resend guard in UseSkillCheck.
                    _lastSendSkillTime = Time.time;
                }
            }
        }

        /// <summary>
        /// Final check before sending: 0.2 s send throttle, death, light state, a live target for
        /// targeted skills, cooldowns and costs. It repeats parts of CheckBeforUseSkill because
        /// ActiveSkill is public and can be called on its own.
        /// </summary>
        public bool UseSkillCheck(int targetId, Tab_SkillEx SkillExinfo, Tab_SkillBase SkillBaseinfo)
        {
            if (Time.time - _lastSendSkillTime < 0.2f)
                return false;

            Obj_Character targetObj = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(targetId);

            if (IsDie())
            {
                return false;
            }

            if (IsLightState)
            {
                SendNoticMsg(true, "#{4583}");
                return false;
            }

            // SelLogic 0 or a normal attack needs a living target that ObjManager finds by
            // targetId.
            if (SkillBaseinfo.SelLogic == 0 || (SkillBaseinfo.SkillClass & 4) != 0)
            {
                if (targetObj == null)
                {
                    return false;
                }

                if (targetObj.IsDie())
                {
                    return false;
                }
            }

            // 读取界面cooldown
            // 通过SkillExinfo确认是不是冷却
            int nSkLocaQty = GetSkillIndexById(SkillExinfo.SkillExID);
            if (nSkLocaQty >= 0 && nSkLocaQty < OwnSkillInfo.Length)
            {
                if (OwnSkillInfo[nSkLocaQty].CDTime > 0)
                {
                    return false;
                }
                if (SkillPublicTimeCoolDown() == false)
                {
                    return false;
                }
            }

            // 检查消耗
            for (int i = 0; i < SkillExinfo.DelType_List.Count; i++)
            {
                ESkillDelGainsType nType = (ESkillDelGainsType)SkillExinfo.DelType_List[i];
                int nNeedValue = SkillExinfo.DelNum_List[i];
                if (!CheckForUseSkillNeed(nType, nNeedValue))
                {
                    return false;
                }
            }

            return true;
        }

        public bool IsUseingSkill()
        {
            if (m_SkillCore == null)
            {
                return false;
            }
            return m_SkillCore.IsUsingSkill;
        }

        //===========================================================
        //不同的技能判定函数
        //===========================================================

        protected bool CheckForUseSkillNeed(ESkillDelGainsType nType, int nNeedValue)
        {
            // Checks one cost against the cached PlayerDataPool attributes: flat costs need the
            // current HP, AP or Warpath to be at least nNeedValue. Percentage variants read
            // nNeedValue in ten-thousandths, so 2500 scales to a quarter of the current value.
            // Types not listed pass.
            bool bCanUse = true;
            switch (nType)
            {
                // 血 直接扣除需求
                case ESkillDelGainsType.ESKILL_DELGAINS_SKILL_HP:
                    {
                        // 处理消耗血
                        if (m_playDataTool.AttrData.CurHp < nNeedValue)
                        {
                            bCanUse = false;
                        }
                        break;
                    }

                // 血 百分比需求
                case ESkillDelGainsType.ESKILL_DELGAINS_SKILL_HP_PER:
                    {
                        // 处理消耗血
                        if (m_playDataTool.AttrData.CurHp < (int)(((float)nNeedValue / 10000) * m_playDataTool.AttrData.CurHp))
                        {
                            bCanUse = false;
                        }
                        break;
                    }

                // Ap 直接扣除需求
                case ESkillDelGainsType.ESKILL_DELGAINS_SKILL_AP:
                    {
                        // 处理消耗Ap
                        if (m_playDataTool.AttrData.CurAp < nNeedValue)
                        {
                            bCanUse = false;
                        }
                        break;
                    }

                // Ap 百分比需求
                case ESkillDelGainsType.ESKILL_DELGAINS_SKILL_AP_PER:
                    {
                        // 处理消耗 Ap
                        if (m_playDataTool.AttrData.CurAp < (int)(((float)nNeedValue / 10000) * m_playDataTool.AttrData.CurAp))
                        {
                            bCanUse = false;
                        }
                        break;
                    }

                // 战迹 直接扣除需求
                case ESkillDelGainsType.ESKILL_DELGAINS_SKILL_WARPATH:
                    {
                        // 处理消耗战迹
                        if (m_playDataTool.AttrData.Warpath < nNeedValue)
                        {
                            bCanUse = false;
                        }
                        break;
                    }

                // 战迹 百分比需求
                case ESkillDelGainsType.ESKILL_DELGAINS_SKILL_WARPATH_PER:
                    {
                        // 处理消耗战迹
                        if (m_playDataTool.AttrData.Warpath < (int)(((float)nNeedValue / 10000) * m_playDataTool.AttrData.Warpath))
                        {
                            bCanUse = false;
                        }
                        break;
                    }
            }
            return bCanUse;
        }

        #endregion

        #region Client CtrlOption

        /// <summary>
        /// Stops locally first, then reports the stopped x and z to the server; y isn't sent.
        /// </summary>
        public void RequestStopMove(bool bInterrupt = true)
        {
            StopMove(bInterrupt);
            CG_StopMove msgRequest = new CG_StopMove();
            msgRequest.posx = m_ObjTransform.position.x;
            msgRequest.posz = m_ObjTransform.position.z;
            NetworkSystem.Instance.SendMessage(msgRequest);
        }

        /// <summary>
        /// Clears the target and its info board only when the dead object's id matches the
        /// selection; -1 never matches.
        /// </summary>
        public void HideSelectedTargetBoardWhenTargetDead(int targetServerId)
        {
            if (targetServerId != -1 && SelectTarget != null && SelectTarget.ServerID == targetServerId)
            {
                SelectTarget = null;
                UIManager.CloseTargetInfoBoard();
            }
        }

        /// <summary>
        /// Needs a living player, a positive MountID and a mount object whose rootObj still exists.
        /// </summary>
        public override bool IsOnMount()
        {
            return !IsDie() && MountID > 0 && MountObj != null && MountObj.rootObj;
        }


        #endregion Option

        #region Pose
        //判断此动作是否被解锁
        public bool IsPoseUnLock(int nId)
        {
            // The last two digits of nId pick the bit tested in Poses: pose 305 tests bit 5.
            return (GameManager.gameManager.PlayerDataPool.Poses & (1 << (nId % 100))) != 0;
        }
        #endregion

        /// <summary>
        /// Returns the SCENE_TYPE cast of -1 when the running scene has no row.
        /// </summary>
        public GameDefine_Globe.SCENE_TYPE GetCurrentSceneType()
        {
            var runSene = GameManager.gameManager.RunningScene;
            Tab_SceneClass commonSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(runSene);
            if (commonSceneClass != null)
            {
                return (GameDefine_Globe.SCENE_TYPE)commonSceneClass.Type;
            }
            return (GameDefine_Globe.SCENE_TYPE)(-1);
        }

        /// <summary>
        /// Adds a temporary skill entry keyed by its id; an id already present is left untouched.
        /// CleanUp resets the new record before its id is set.
        /// </summary>
        public void AddTmpSkill(int nSkillExId)
        {
            if (m_playDataTool.TmpSkillInfo.ContainsKey(nSkillExId))
                return;
            var skillInfo = new OwnSkillData();
            skillInfo.CleanUp();
            skillInfo.SkillId = nSkillExId;
            m_playDataTool.TmpSkillInfo.Add(nSkillExId, skillInfo);
        }

        public void DeleteTmpSkill(int nSkillExId)
        {
            if (m_playDataTool.TmpSkillInfo.ContainsKey(nSkillExId))
                m_playDataTool.TmpSkillInfo.Remove(nSkillExId);
        }

        public override void OnUnBindOpt(Vector3 parentPos)
        {
            base.OnUnBindOpt(parentPos);
        }

        /// <summary>
        /// At projector level 0 effect 302 is restarted (stopped, then played); at any other level
        /// it is only stopped.
        /// </summary>
        public override void PlayShadowEffect()
        {
            if (GameManager.gameManager.ProjectorManager == null)
                return;
            int cachedLevel = GameManager.gameManager.ProjectorManager.Level;
            int nEffectId = 302;
            if (cachedLevel == 0)
            {
                StopShadowEffect();
                PlayEffect(nEffectId);
            }
            else
            {
                StopShadowEffect();
            }
        }

        public override void UpdateShoadowEffect()
        {
            // Same level rule as PlayShadowEffect, but it is never started while flying.
            if (GameManager.gameManager.ProjectorManager.Level == 0)
            {
                if (!IsFlying)
                    PlayShadowEffect();
            }
            else
            {
                StopShadowEffect();
            }
        }

        private AnimCurvePlayer m_AnimCurvePlayer;

        /// <summary>
        /// Forwards to the curve player created in Awake; UpdateEveryFrame advances it.
        /// </summary>
        public void PlayAnimCarve(int nId, Transform target)
        {
            m_AnimCurvePlayer.BeginAnim(nId, target);
        }

        public override void PlayJumpAnim()
        {
            // Stops and reports the current position before the jump animation starts.
            RequestStopMove(true);
            base.PlayJumpAnim();
        }

        /// <summary>
        /// Prepares the jump sequence: creates the 'Jump' prefab under the player if it isn't
        /// found, parents the main camera to the 'Dummy001' bone of the child named after MenPai,
        /// and pins a 'JumpTarget' object to the model's 'Bip001' bone so the head billboard
        /// follows the body. The main UI is hidden until OnAnimationFinish shows it again.
        /// </summary>
        protected override bool OnPlayJumpAnima()
        {
            if (!base.OnPlayJumpAnima())
                return false;

            Transform jumpTrans = ModelNode.transform.Find("Jump");
            if (jumpTrans == null)
            {
                GameObject jumpObj = ResourceManager.InstantiateResource("Prefab/Logic/Jump", "Jump", null, default(Vector3), default(Quaternion)) as GameObject;
                jumpObj.SetActive(false);
                jumpTrans = jumpObj.transform;
                jumpTrans.parent = m_ObjTransform;
                jumpTrans.localPosition = Vector3.zero;
                jumpTrans.localScale = Vector3.one;
                jumpTrans.localRotation = Quaternion.identity;
            }

            if (jumpTrans != null)
            {
                jumpTrans.gameObject.SetActive(true);
                Transform jumpTarget = jumpTrans.Find("JumpTarget");
                if (jumpTarget == null)
                {
                    jumpTarget = new GameObject("JumpTarget").transform;
                }

                Transform bindTrans = jumpTrans.Find(MenPai.ToString()).Find("Dummy001");
                if (bindTrans != null)
                {
                    Camera.main.transform.parent = bindTrans;
                    CameraLogicHelper.Instance.IsJumping = true;
                }

                bindTrans = ModelNode.transform.Find("Bip001");
                if (bindTrans != null)
                {
                    jumpTarget.parent = bindTrans;
                }
                // JumpTarget starts at the player's position with neutral rotation and scale after
                // being parented.
                jumpTarget.position = m_ObjTransform.position;
                jumpTarget.localRotation = Quaternion.identity;
                jumpTarget.localScale = Vector3.one;

                if (m_playerHeadInfo != null && m_playerHeadInfo.m_BillBoard != null)
                {
                    m_playerHeadInfo.m_BillBoard.BindObj = jumpTarget.gameObject;
                }
                UIManager.CloseMainUI();
            }
            return true;
        }

        public override void OnAnimationFinish(int animationID)
        {
            // Animation 27 ends the jump: the camera is detached before the base handler runs.
            if (animationID == 27)
            {
                Camera.main.transform.parent = null;
            }

            base.OnAnimationFinish(animationID);

            if (animationID == 27)
            {
                // Reports the landing position, hands the camera back to the player, resumes path
                // search for the mission that follows mission 9 when it is in MissionDict, then
                // shows the main UI again.
                Vector3 curPos = m_ObjTransform.position;
                GC_SearchFriend_Ret.CG_RequestSetScenePos msg = new GC_SearchFriend_Ret.CG_RequestSetScenePos();
                msg.PosX = curPos.x;
                msg.PosZ = curPos.z;
                NetworkSystem.Instance.SendMessage(msg);

                CameraLogicHelper.Instance.SetTarget(m_ObjTransform);
                CameraLogicHelper.Instance.IsJumping = false;
                CameraLogicHelper.Instance.ResetCameraPosition(curPos);

                MissionManager missionManager = GameManager.gameManager.MissionManager;
                Tab_MissionBase missionTab = DataInstance<Tab_MissionBase>.Instance.GetDataById(9);
                if (missionTab != null)
                {
                    MissionUnit nextMission = null;
                    if (missionManager.Missions.MissionDict.TryGetValue(missionTab.NextMissionID, out nextMission))
                    {
                        GameManager.gameManager.MissionManager.OnMissionPathSearch(nextMission, false, false);
                    }
                }
                UIManager.ShowMainUI();
            }
        }

        public override void OnBloodAwaken(int nBloodAwakenId)
        {
            // ResetAutoCombat rebuilds auto-combat skill priorities, which OnBeginAutoCombat
            // derives from BloodAwakenId; UI 257 opens only when an awaken id of 0 or more is set.
            base.OnBloodAwaken(nBloodAwakenId);
            CEventManager.Instance.FireEvent(EEventType.ES_BloodAwakenStateChange, nBloodAwakenId >= 0);
            ResetAutoCombat();
            if (nBloodAwakenId >= 0)
            {
                UIManager.ShowUI(257);
            }
        }

        /// <summary>
        /// Returns true whenever the role or boss row is missing or the fatigue cap is negative;
        /// false only once the tire count has reached the cap. Example: cap 5 with 5 used returns
        /// false, with 4 used true.
        /// </summary>
        public bool CanAttackWorldBoss(int roleBaseId)
        {
            Tab_RoleBaseAttr roleTab = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(roleBaseId);
            if (roleTab == null)
                return true;

            Tab_WorldBoss bossTab = DataInstance<Tab_WorldBoss>.Instance.GetDataById(roleTab.WorldBossType);
            if (bossTab == null)
                return true;

            int nMaxCount = -1;
            int nTireCount = GameManager.gameManager.PlayerDataPool.WorldBossData.GetWorldBossTireCount(bossTab.Tired, out nMaxCount);
            if (nMaxCount < 0)
                return true;
            if (nTireCount >= nMaxCount)
                return false;
            return true;
        }

        public override bool CanActiveModel()
        {
            // Model and effects are shown only when ObjManager.CanShowObj allows this object.
            if (!Singleton<ObjManager>.Instance.CanShowObj(this))
                return false;
            return true;
        }

        public override bool CanActiveEffect()
        {
            if (!Singleton<ObjManager>.Instance.CanShowObj(this))
                return false;
            return true;
        }

        public bool IsBloodAwake { get; set; }

        #region structure functions

        /// <summary>
        /// Puts every field back to its declared default, sets the object type, a fresh BaseAttr
        /// and curve player, then reads auto-combat preferences through ResetAutoCombat.
        /// m_playDataTool and m_selfAttr stay unset until Start.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            m_ObjType = GameDefine_Globe.OBJ_TYPE.OBJTYPE_MAINPLAYER;
            m_BaseAttr = new BaseAttr();
            m_AnimCurvePlayer = new AnimCurvePlayer();

            LastHeartBeatTime = -1;
            m_fLastSyncPos = new Vector3(0.0f, 0.0f, 0.0f);
            m_lastLevel = -1;
            m_nCurPressSkillId = -1;
            m_bIsSkillProgressing = false;

            FlySpeedInEditor = 12f;
            FlySpeedUpInEditor = 18;
            FlyLandSpeedDownInEditor = 60;
            FlyLandSpeedForwardInEditor = 10;
            FlyStateSpeedInEditor = 100;
            FlyVerticalCoefInEditor = 0.6f;

            IsJoyStickMoving = false;
            RequestSkill = 0;

            m_IsRoots = false;
            m_IsSilence = false;

            //auto combat
            m_nTmpCombatNpcId = -1;
            // These defaults match the field initializers; ResetAutoCombat at the end replaces
            // range and drug settings with stored preferences.
            m_nSearchRange = 15;
            m_nHpPercentUseDrug = 50;
            m_nSkillUseDrug = 31;
            m_selfAttr = null;
            m_nCaredMissionId = -1;
            m_nHpDragItemId = 102000001;
            m_nShopItemId_Hp = 40000001;
            m_BuyHpCDTime = 60;
            m_HpDragTimer = new MyTimer();
            m_fWaitMissAutoSearch = 0.0f;
            m_nNextSkill = -1;
            m_fNextSkillSetTime = 0.0f;
            m_fPickDropCheckTime = 0.0f;
            TIME_PICKDROP_INTERVAL = 0.5f;
            m_AutoCombatStarPos = Vector3.zero;
            m_AutoCombatRelive = false;
            m_fLastCheckTargetMove = 0.0f;
            m_fLastCheckUseSkill = 0.0f;


            m_fSecondUpdate = -1f;

            m_fPlaySoundTime = 0.0f;
            m_fUserAutoMatchStartTime = 0;
            m_bSendMessage = false;
            m_fTempManualTime = -1;
            TIME_RELEASE_MANUAL = 2f;
            m_fTempManualClickCount = 0;
            m_fTempManualClickReleaseTime = 0f;
            m_fCheckPKDestacneTime = 0;
            m_nLastBossId = -1;

            // Falls back to rootTransform when no object transform was assigned earlier.
            if (null == m_ObjTransform)
            {
                m_ObjTransform = rootTransform;
            }
            // Cached so Update can keep GameManager's root at the player's position.
            m_GameManagerTrans = GameManager.Instance.rootTransform;
            ResetAutoCombat();
        }

        /// <summary>
        /// After the base cleanup, drops the references this class holds, including the no-enemy
        /// callback and the drug timer.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            m_AudioListener = null;
            m_playDataTool = null;
            m_selectTarget = null;
            m_Shadow = null;
            m_AnimCurvePlayer = null;

            //auto combat
            m_selfAttr = null;
            onFindNoEnemy = null;
            m_HpDragTimer = null;
        }

        /// <summary>
        /// Alive: opens MainHUD when GameManager.IsShowMain and finishes in OnShowMainUI. Dead:
        /// opens the relive UI, closes tips and records today's day number. Both paths then open
        /// the name board and NoLimitUI.
        /// </summary>
        public void ShowAllUI()
        {
            if (IsDie() == false)
            {
                if (GameManager.IsShowMain)
                {
                    UIManager.ShowUI(UIInfo.MainHUD, OnShowMainUI);
                }
            }
            else
            {
                UIManager.ShowUI(UIInfo.ReliveUI);
                UIManager.CloseAllTipUI();

                // CurServerTime times 10^4 is passed as DateTime ticks of 100 ns, which reads
                // CurServerTime as milliseconds from DateTime's zero point. The day number packs a
                // two-digit year, then month and day as YYMMDD; the modulo by 1000000 keeps six
                // digits. It is written only when it differs from the stored one.
                int lastDayOfLiveOut = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.LastDayOfLiveOut);
                DateTime now = new DateTime(ServerTimeHelper.CurServerTime * (long)1e4);
                int nowDataNumber = (now.Year % 100 * 10000 + now.Month * 100 + now.Day) % 1000000;
                if (lastDayOfLiveOut != nowDataNumber)
                {
                    GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.LastDayOfLiveOut, nowDataNumber);
                }

            }

            UIManager.ShowUI(UIInfo.NameBoard);
            UIManager.ShowUI(UIInfo.NoLimitUI);
        }

        /// <summary>
        /// Dead-state counterpart of OnShowMainUI: relive UI, tip cleanup, ground-click effect and
        /// day number, without the refresh events.
        /// </summary>
        private void OnShowDeadMainUI(bool bSucc, object[] param)
        {
            UIManager.ShowUI(UIInfo.ReliveUI);
            UIManager.CloseAllTipUI();

            GameManager.gameManager.ABManager.AddLoadTask(
    new PrefabLoadTask().CreateOne("Prefab/Effect/efx_groundOnClick", (instGo, p1, p2, p3) =>
    {
        instGo.SetActive(false);
        // The loaded click effect starts hidden and is handed to GuestureHandler as its last click
        // effect.
        GuestureHandler.instance.clickEffect_last = instGo;
    },
    rootObj));

            int lastDayOfLiveOut = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.LastDayOfLiveOut);
            DateTime now = new DateTime(ServerTimeHelper.CurServerTime * (long)1e4);
            int nowDataNumber = (now.Year % 100 * 10000 + now.Month * 100 + now.Day) % 1000000;
            if (lastDayOfLiveOut != nowDataNumber)
            {
                GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.LastDayOfLiveOut, nowDataNumber);
            }
        }

        /// <summary>
        /// Runs after MainHUD loads: shows or hides the main UI by death state, fires refresh
        /// events (plus one specific to scene 55, scene 600 or a KuaFu activity scene), loads the
        /// ground-click effect and records the day number as ShowAllUI does.
        /// </summary>
        private void OnShowMainUI(bool bSucc, object[] param)
        {
            if (IsDie() == true)
            {
                UIManager.CloseMainUI();
            }
            else
            {
                UIManager.ShowMainUI();
            }

            CEventManager.Instance.FireEvent(EEventType.HYPERLINK_UPDATA_INFO);
            CEventManager.Instance.FireEvent(EEventType.ES_HyperLinkClearLvpPlayerData);
            CEventManager.Instance.FireEvent(EEventType.ES_EndLessTowerClearData);

            if (GameManager.gameManager.RunningScene == 55)
            {
                CEventManager.Instance.FireEvent(EEventType.CITYBATTLE_UPDATA_INFO);
            }
            else if (GameManager.gameManager.RunningScene == 600)
            {
                CEventManager.Instance.FireEvent(EEventType.FIELDBATTLE_UPDATA_INFO);
            }
            else if (Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
            {
                CEventManager.Instance.FireEvent(EEventType.EndLessTower_UpdataInfo);
            }

            GameManager.gameManager.ABManager.AddLoadTask(
                new PrefabLoadTask().CreateOne("Prefab/Effect/efx_groundOnClick", (instGo, p1, p2, p3) =>
                {
                    instGo.SetActive(false);
                    // This callback tolerates a missing GuestureHandler instance.
                    if(GuestureHandler.instance != null)
                        GuestureHandler.instance.clickEffect_last = instGo;
                },
                rootObj));


            int lastDayOfLiveOut = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.LastDayOfLiveOut);
            DateTime now = new DateTime(ServerTimeHelper.CurServerTime * (long)1e4);
            int nowDataNumber = (now.Year % 100 * 10000 + now.Month * 100 + now.Day) % 1000000;
            if (lastDayOfLiveOut != nowDataNumber)
            {
                GameManager.gameManager.MissionManager.Missions.SetMissionDataById(EMissionDataId.LastDayOfLiveOut, nowDataNumber);
            }
        }

        /// <summary>
        /// Wires UI, settings and data once the object exists. bShowMain is read before ShowAllUI,
        /// so the auto-equip step at the end runs only when MainHUD already existed before this
        /// call. m_playDataTool and m_selfAttr are set after the Opt* refreshes and before
        /// GoToBossOnEnterScene resumes any pending world-boss trip.
        /// </summary>
        public void Start()
        {
            
            bool bShowMain = UIManager.GetUIByUIInfo(UIInfo.MainHUD) != null;
            ShowAllUI();

            GameManager.gameManager.GameSettingManager.GroupPointRoot = rootObj;
            // The push settings the settings window's VIP tab shows come from the server.
            GameManager.gameManager.GameSettingManager.GetPushSet();

            // Pending temp-bag items queue function event 1, once.
            if (GameManager.gameManager.PlayerDataPool.TmpBackPack.ItemList.Count > 0)
            {
                if (!GameManager.gameManager.FuncEventManager.IsContainsCurList(1))
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue(1);
            }

            CEventManager.Instance.FireEvent(EEventType.ES_USE_SKILL_CALLBACK);
            // InitNameBoard runs when offline and again in any scene other than 0, where the Opt*
            // refreshes also run.
            if (GameManager.gameManager.OnLineState == false)
            {
                InitNameBoard();
            }

            if (GameManager.gameManager.RunningScene != 0)
            {
                InitNameBoard();
                OptHPChange();
                OptMPChange();
                OptXPChange();
                OptLevelChange();
                OptForceChange();
                OptStealthLevChange();
                OptNameChange();
                OptChangPKModle();
                OnExpChange();
                OnOffLineExpChange();
            }

            if (GameManager.gameManager != null)
            {
                m_playDataTool = GameManager.gameManager.PlayerDataPool;
            }

            LastHeartBeatTime = -1;

            m_selfAttr = GameManager.gameManager.PlayerDataPool.AttrData;

            GoToBossOnEnterScene();

            #region Second Star

            if (bShowMain)
            {
                // Auto-equip from the backpack applies at level 100 and below, outside scenes
                // whose row Type is 2 or 4, using job, level and realm level.
                if (this.BaseAttr.Level <= 100)
                {
                    int curSceneId = m_playDataTool.CurSceneClassId;
                    Tab_SceneClass sceneTab = DataInstance<Tab_SceneClass>.Instance.GetDataById(curSceneId);
                    if (sceneTab != null && sceneTab.Type != 2 && sceneTab.Type != 4)
                    {
                        int nRealmLevel = m_playDataTool.RealmData.Level;
                        AutoEquip.AddBackPackEquip(MenPai, BaseAttr.Level, nRealmLevel);
                    }
                }
            }


            #endregion
        }

        /// <summary>
        /// Order each frame: base update, wing power, temporary manual timer, auto combat, drug
        /// use, then GameManager's root follows the player and UpdateEveryFrame runs.
        /// </summary>
        public override void Update()
        {
            base.Update();
            UpdateWingPower();
            UpdateTempManual();
            UpdateAutoCombat();
            UpdateUseDrug();
            m_GameManagerTrans.position = ObjTransform.position;
            UpdateEveryFrame();
        }

        private void UpdateEveryFrame()
        {
            TeamFollowUpdate();
            UpdateNextBehavior();
            UpdateTmpBagRemainTime();
            UserAutoMatchUpdate();
            UpdateWorldBossPK();
            UpdateWorldBoss();
            UpdateBloodAwakeState();

            // m_fSecondUpdate holds the next due time, so CheckNPCDestance runs about once per
            // second.
            if (m_fSecondUpdate < Time.time)
            {
                ObjManager.Instance.CheckNPCDestance();
                m_fSecondUpdate = Time.time + 1f;
            }

            m_AnimCurvePlayer.UpdateAnim();
        }

        /// <summary>
        /// Deferred action for UpdateNextBehavior: SKILL comes from failed casts in OnEnterCombat,
        /// SWITCH from selections during auto combat; NextDest is the MOVE destination.
        /// </summary>
        public NextBehavior NextBehav { get; set; }
        public Vector3 NextDest { get; set; }

        /// <summary>
        /// Consumes NextSkillId: waits while a running skill can't break its auto-repeat, otherwise
        /// breaks it, casts the queued id through UseSkillOpt with no button, and clears the queue.
        /// Returning true lets UpdateNextBehavior drop the SKILL state.
        /// </summary>
        private bool TryUseNextSkill()
        {
            if (m_SkillCore == null)
                return false;
            if (m_SkillCore.NextSkillId == -1)
                return false;
            if (m_SkillCore.IsUsingSkill && !m_SkillCore.CanBreakAutoRepeatSkill)
                return false;
            m_SkillCore.BreakCurSkill();
            UseSkillOpt(m_SkillCore.NextSkillId, null);
            m_SkillCore.NextSkillId = -1;
            return true;
        }

        /// <summary>
        /// Only breaks the running skill once it may be interrupted; the new target was already
        /// chosen by OnSelectTarget.
        /// </summary>
        private bool TrySwitchTarget()
        {
            if (m_SkillCore == null)
                return false;
            if (m_SkillCore.IsUsingSkill && !m_SkillCore.CanBreakAutoRepeatSkill)
                return false;
            m_SkillCore.BreakCurSkill();
            return true;
        }

        /// <summary>
        /// Retries one deferred action per frame and clears NextBehav once it succeeds; MOVE waits
        /// until IsCanOperate_Move allows it.
        /// </summary>
        private void UpdateNextBehavior()
        {
            switch (NextBehav)
            {
                case NextBehavior.MOVE:
                    if (IsCanOperate_Move())
                    {
                        RequestMoveTo(NextDest);
                        NextBehav = NextBehavior.NONE;
                    }
                    break;
                case NextBehavior.SKILL:
                    if (TryUseNextSkill())
                        NextBehav = NextBehavior.NONE;
                    break;
                case NextBehavior.SWITCH:
                    if (TrySwitchTarget())
                        NextBehav = NextBehavior.NONE;
                    break;
            }
        }

        public void ShowPlayerLevelUpLabel()
        {
            AddAndProcessCoroutine(ShowLevelUpLabel());
        }

        IEnumerator ShowLevelUpLabel()
        {
            // After 0.5 s the level-up UI is closed and reopened, so an already open one starts
            // over.
            yield return new WaitForSeconds(0.5f);
            UIManager.CloseUI(UIInfo.LevelUp, true, false);
            UIManager.ShowUI(UIInfo.LevelUp, LevelUpLabelLogic.OnShowUI, false);
        }

        /// <summary>
        /// Starts a client-side move and sends the NavMesh path corners to the server in CG_MOVE.
        /// Returns false without moving during loading, without an enabled NavAgent, when the
        /// target is under 0.5 units away, or when it already lies within stoprange. Example: a
        /// target 3 units away with stoprange 4 gives 3 - 4 &lt;= 0, so no move. Unless
        /// bIsIgnoreAutoSearch, an active auto-search stops.
        /// </summary>
        public bool RequestMoveTo(Vector3 targetPos, float stoprange = 0, bool bIsIgnoreAutoSearch = false, bool isJoyStick = false,GameObject vTarget = null)
        {
            if (LoadingWindow.IsLoading || NavAgent == null || NavAgent.enabled == false)
                return false;

            IsJoyStickMoving = isJoyStick;

            if (!bIsIgnoreAutoSearch && GameManager.gameManager.AutoSearch != null &&
                GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                GameManager.gameManager.AutoSearch.Stop();
            }
            // Any move request restarts the copy-scene idle wait in UpdateAutoCombat.
            ObjManager.GetInstance().MainPlayer.BreakWillEnterAutoCombat();
            float dist = Vector3.Distance(Position, targetPos);

            if (dist < 0.5f)
            {
                return false;
            }

            if (dist - stoprange <= 0)
            {
                return false;
            }

            // 目标点，有可能走不到，客户端计算路线交给服务器判断
            CG_MOVE msgSkill = new CG_MOVE();

            // The path only fills the message; the local move goes through MoveTo with the
            // original target point.
            NavMeshPath path = new NavMeshPath();
            NavAgent.CalculatePath(targetPos, path);

            foreach (var item in path.corners)
            {
                msgSkill.posx.Add(item.x);
                msgSkill.posz.Add(item.z);
            }
            // poscount equals the number of x/z pairs added above.
            msgSkill.poscount = path.corners.Length;
            msgSkill.SceneId = GameManager.Instance.PlayerDataPool.CurSceneClassId;
            msgSkill.SceneInstId = GameManager.Instance.PlayerDataPool.CurSceneInstId;

            msgSkill.stoprange = stoprange;

            MoveTo(targetPos, vTarget, stoprange);
            NetworkSystem.Instance.SendMessage(msgSkill);
            return true;
        }

        /// <summary>
        /// Per-frame walking upkeep, skipped while flying: stop on arrival, footstep sound, re-path
        /// toward a moving MoveTarget every 0.5 s when it drifted more than 0.1 units from the nav
        /// destination, and cast the pending CurUseSkillId once an enemy or neutral target is
        /// within cast range, at most every 0.1 s.
        /// </summary>
        protected override void UpdateTargetMove()
        {
            if (IsFlying)
                return;

            float dis = Vector3.Distance(Position, VecTargetPos);
            // A move stops within StopRange, or within 0.01 units when the stop range is 0.
            if (IsMoving && (dis <= StopRange || dis <= 0.01f))
            {
                RequestStopMove(false);
            }

            if (IsMoving && !IsOnMount() && Time.time - m_fPlaySoundTime > 0.5f)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(30001, 1f);
                m_fPlaySoundTime = Time.time;
            }

            if ((null != MoveTarget) && (null != m_moveTargetTrans) && Time.time - m_fLastCheckTargetMove > 0.5f)
            {
                m_fLastCheckTargetMove = Time.time;
                if (Vector3.Distance(NavAgent.destination, m_moveTargetTrans.localPosition) > 0.1f && IsCanOperate_Move())
                {
                    RequestMoveTo(m_moveTargetTrans.localPosition, StopRange, false, false, MoveTarget);
                }
            }

            if (SelectTarget != null)
            {
                if (Reputation.IsEnemy(SelectTarget) || Reputation.IsNeutral(SelectTarget))
                {
                    if (m_SkillCore != null && !m_SkillCore.IsUsingSkill && CurUseSkillId != -1)
                    {
                        Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(CurUseSkillId);
                        if (commonSkillEx != null)
                        {
                            // Same range rule as OnEnterCombat: table radius less 0.5, at least 1.
                            float radius = Mathf.Max(commonSkillEx.Radius - 0.5f, 1);
                            if (Shark.MyUtility.GetDistance2D(Position, SelectTarget.Position) <= radius &&
                                Time.time - m_fLastCheckUseSkill > 0.1f)
                            {
                                m_fLastCheckUseSkill = Time.time;
                                OnEnterCombat(SelectTarget);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Idle animations need no combat, the STAND_01 state, not being a team-ship passenger, and
        /// the previous one (m_RecStartTime + m_RecDuration) to have ended.
        /// </summary>
        protected override bool CanPlayRecreationAnimation()
        {
            if (CombatState != ECombatState.COMBAT_NONE)
            {
                return false;
            }
            if (CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.STATE_STAND_01)
            {
                return false;
            }

            if (!IsTeamLeader() && IsInTeamShip())
            {
                return false;
            }

            if (m_RecStartTime + m_RecDuration >= Time.time)
            {
                return false;
            }

            return true;
        }

        //===========================================================
        //ChangeScene. 穿越点穿越，随机，回城等
        //===========================================================
        #region ==ChangingScene==
        public void ChangeScene(object msg)
        {
            // Transfer flow: validate, flag the request, keep the message for the progress-bar
            // callbacks, cancel movement (keeping auto-search data when the message is an
            // auto-search scene change), stop wing effects, then send.
            if (!IsCanTransmit(msg))
                return;

            // Set while a transfer is pending; a broken progress bar, death, revival, reconnect
            // and scene entry clear it.
            GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = true;

            m_ChangeSceneMsg = msg;

            // 取消所有移动操作
            CancelAllMoveOpt(IsAutoSearchTransmit(msg));
            StopWingEffect();

            NetworkSystem.Instance.SendMessage(msg);
        }

        /// <summary>
        /// 检查transmit请求是否可以满足
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private bool IsCanTransmit(object msg)
        {
            // Refuses when dead or flying without fly control. Auto-search and world transfer
            // messages must name a scene that has a row; every message except CG_ChangeSceneMirror
            // must also pass CanGotoScene, with -1 as the id for message types that carry none.
            if (IsDie())
                return false;

            if (IsFlying && !IsCanFlyOperate)
                return false;

            int nTargetSceneId = -1;
            if (msg is GC_SearchFriend_Ret.CG_AutoSearchChangeScene)
            {
                nTargetSceneId = (msg as GC_SearchFriend_Ret.CG_AutoSearchChangeScene).SceneId;
                var sceneTab = DataInstance<Tab_SceneClass>.Instance.GetDataById(nTargetSceneId);
                if (sceneTab == null)
                    return false;
            }
            if (msg is GC_SearchFriend_Ret.CG_WorldTrans)
            {
                nTargetSceneId = (msg as GC_SearchFriend_Ret.CG_WorldTrans).SceneId;
                var sceneTab = DataInstance<Tab_SceneClass>.Instance.GetDataById(nTargetSceneId);
                if (sceneTab == null)
                    return false;
            }

            if (!(msg is GC_SearchFriend_Ret.CG_ChangeSceneMirror))
            {
                if (!CanGotoScene(nTargetSceneId))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Cancelled transfer: clears the request flag and stops effect 28.
        /// </summary>
        private void OnChangeSceneProgressbarBreak()
        {
            GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
            StopEffect(28, true);
            return;
        }

        /// <summary>
        /// A mirror request is sent now and forgotten. Any other transfer locks the camera and
        /// opens LoadingEffect, whose callback OnLoadingEffectOk starts the fly-away sequence.
        /// </summary>
        private void OnChangeSceneProgressbarFinish()
        {
            if (m_ChangeSceneMsg is GC_SearchFriend_Ret.CG_ChangeSceneMirror)
            {
                NetworkSystem.Instance.SendMessage(m_ChangeSceneMsg);
                m_ChangeSceneMsg = null;
                return;
            }
            CameraLogic.Instance.m_bIsLock = true;
            UIManager.ShowUI(UIInfo.LoadingEffect, OnLoadingEffectOk);
            StopEffect(28, true);
        }

        /// <summary>
        /// Same camera lock and loading effect as a finished progress bar, for callers outside that
        /// flow.
        /// </summary>
        public void ChangeSceneEffect()
        {
            CameraLogic.Instance.m_bIsLock = true;
            UIManager.ShowUI(UIInfo.LoadingEffect, OnLoadingEffectOk);
            StopEffect(28, true);
        }

        /// <summary>
        /// Closes popups, plays camera effect 2 and starts RotateToSky.
        /// </summary>
        private void OnLoadingEffectOk(bool bSucc, object[] param)
        {
            UIManager.Instance().CloseAllPopUI();
            GameManager.gameManager.CameraEffectManager.Show(2);
            AddAndProcessCoroutine(RotateToSky());
        }

        /// <summary>
        /// Two-phase exit animation. First the camera pitches to 315 degrees in about 0.5 s, since
        /// t grows by 2 per second and Slerp clamps t at 1. Then FaceIn fires, and over about 1 s
        /// the camera slides 100 units forward while the player, in the fly rush-up state with name
        /// boards hidden, is placed ahead of it.
        /// </summary>
        IEnumerator RotateToSky()
        {
            float fAngle = 315.0f;
            Quaternion vQuaternion = Camera.main.transform.rotation;
            float fDelay = 0;
            while (fDelay < 1)
            {
                fDelay = fDelay + 2.0f * Time.deltaTime;
                Camera.main.transform.rotation = Quaternion.Slerp(vQuaternion, Quaternion.Euler(fAngle, Camera.main.transform.eulerAngles.y, Camera.main.transform.eulerAngles.z), fDelay);
                yield return new WaitForEndOfFrame();
            }

            CEventManager.Instance.FireEvent<Action>(EEventType.FaceIn, OnMainUIMask);
            Vector3 vBeginPosition = Camera.main.transform.position;
            Vector3 front = Camera.main.transform.forward.normalized;
            Vector3 vDestPosition = vBeginPosition + front * 100.0f;
            fDelay = 0;

            // Faces the player along the camera's forward, toward a point 200 units ahead of the
            // camera's start.
            rootTransform.LookAt(vDestPosition + front * 100.0f);
            if (IsFlying == false)
            {
                // A walking player loses its NavAgent and gets its wings, so it can be positioned
                // freely in the air.
                NavAgent.enabled = false;
                LoadWing();
            }
            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.STATE_FLY_RUSHUP);
            GameManager.gameManager.ActiveScene.NameBoardRoot.SetActive(false);
            StopShadowEffect();

            while (fDelay < 1)
            {
                fDelay = fDelay + 1f * Time.deltaTime;
                Camera.main.transform.position = Vector3.Lerp(vBeginPosition, vDestPosition, fDelay);
                // Offset from the camera: forward t*(8+2t)+2 and up 2(t-1). At t 0 that is 2
                // forward and 2 down; at t 1 it is 12 forward and level with the camera.
                Vector3 vMoveToPosition = Camera.main.transform.position + Camera.main.transform.forward * fDelay * (8 + 2 * fDelay) + Camera.main.transform.forward * 2.0f + Camera.main.transform.up * 2.0f * (fDelay - 1);
                Position = vMoveToPosition;
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// FaceIn callback: asks for FaceOut with OnLoadingFaceIn as its callback.
        /// </summary>
        private void OnMainUIMask()
        {
            CEventManager.Instance.FireEvent<EventDelegate.Callback>(EEventType.FaceOut, OnLoadingFaceIn);
        }

        private void OnLoadingFaceIn()
        {
            // Loads the scene given by PlayerDataPool.CurSceneClassId, cast to SCENE_DEFINE.
            LoadingWindow.LoadScene((GameDefine_Globe.SCENE_DEFINE)GameManager.Instance.PlayerDataPool.CurSceneClassId);
        }

        public bool IsAutoSearchTransmit(object msg)
        {
            if (msg is GC_SearchFriend_Ret.CG_AutoSearchChangeScene)
                return true;
            return false;
        }

        #endregion

        //复活相关
        public bool m_AutoCombatRelive;


        /// <summary>
        /// UI-facing transfer check that shows a tip for most refusals: flying without control,
        /// team-ship passenger, dimension mission, active combat, a current scene that forbids
        /// transfer, a guild scene without a guild instance, and CanGotoScene.
        /// </summary>
        public bool IsCanTransmit(int nTargetSceneId)
        {
            if (IsFlying && !IsCanFlyOperate)
                return false;

            if (IsInTeamShipCanNotMove())
                return false;

            if (GameManager.gameManager.MissionManager.IsInDimesionMission())
                return false;

            //战斗状态
            if (CombatState == ECombatState.COMBAT_ENTER)
            {
                CEventManager.Instance.FireEvent(EEventType.ES_NoticMessages, Utils.GetClientDictionaryString_WithNameSex("#{10203}"));
                return false;
            }

            int nCurSceneId = GameManager.gameManager.RunningScene;
            Tab_SceneClass myScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nCurSceneId);
            if (myScene == null || !myScene.CanTransmit)
            {
                CEventManager.Instance.FireEvent(EEventType.ES_NoticMessages, Utils.GetClientDictionaryString_WithNameSex("#{10204}"));
                return false;
            }

            Tab_SceneClass targetScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nTargetSceneId);
            if (targetScene != null && targetScene.Type == (int)GameDefine_Globe.SCENE_TYPE.TYPE_GUILD && GameManager.Instance.PlayerDataPool.GuildSceneInstId == -1)
            {
                MessageTipManager.ShowTips(14021);
                return false;
            }

            if (!CanGotoScene(nTargetSceneId))
            {
                MessageTipManager.ShowTips(8562, new object[] { StrDictionary.GetClientDictionaryString("#{1671005}") });
                return false;
            }
            return true;
        }

        /// <summary>
        /// Allows moves into or out of city scenes and between two scenes whose SceneID is 52;
        /// everything else, field to field included, is refused, as are missing rows. The current
        /// scene comes from CurSceneClassId rather than RunningScene.
        /// </summary>
        public bool CanGotoScene(int nSceneId)
        {
            int nCurSceneId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
            Tab_SceneClass myScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nCurSceneId);
            if (myScene == null)
                return false;

            Tab_SceneClass targetScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneId);
            if (targetScene == null)
                return false;

            if (targetScene.Type == (int)GameDefine_Globe.SCENE_TYPE.TYPE_CITY)
                return true;

            if (myScene.Type == (int)GameDefine_Globe.SCENE_TYPE.TYPE_CITY)
                return true;

            if (myScene.SceneID == 52 && targetScene.SceneID == 52)
                return true;

            return false;
        }

        //===========================================================
        //Pose 动作
        //===========================================================
        public override void PlayPose(Tab_PoseBase vPoseBase)
        {
            // After the base plays the pose, its text is sent as chat message type 4, looked up by
            // the '#{TextID}' dictionary key built below.
            base.PlayPose(vPoseBase);
            GC_DispatchEventList.CG_ChatSendMsg chatSendMsg = new GC_DispatchEventList.CG_ChatSendMsg();
            chatSendMsg.MsgType = 4;
            string poseCharText = string.Format("#{{{0}}}", vPoseBase.TextID);
            chatSendMsg.Message = StrDictionary.GetClientDictionaryString(poseCharText);
            NetworkSystem.Instance.SendMessage(chatSendMsg);
            CEventManager.Instance.FireEvent(EEventType.Event_RECEIVENOTICE);
            CEventManager.Instance.FireEvent(EEventType.CANCEL_WORLD_BOSS_ATTENTION);
        }
        #endregion

        public void OnPlayerLogin()
        {

        }

        /// <summary>
        /// Scene-entry setup: place the player (terrain-projected entry position online,
        /// DefaultPosition offline), add an audio listener that stays off in scene 2 until
        /// SetListenerEnableIfNeeded, set up navigation, animation and effects, take RoleBaseID and
        /// ServerID from EnterSceneCache, then reset camera, missions and minimap state.
        /// </summary>
        public void OnPlayerEnterScene()
        {
            // Init State
            if (GameManager.gameManager.OnLineState)
            {
                Position =
                    Games.Scene.ActiveScene.GetTerrainPosition(
                        GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterScenePos);
            }
            else
            {
                Position = DefaultPosition();
            }

            m_AudioListener = rootObj.AddComponent<AudioListener>();
            if (GameManager.gameManager.RunningScene == 2)
            {
                m_AudioListener.enabled = false;
            }   
            
            // 每次进入场景都清除一次场景NPC音效播放列表
            GameManager.gameManager.ClearNPCSoundPlayedList();

            InitNavAgent();

            if (AnimLogic == null)
            {
                AnimLogic = this.CheckAndAddComp<Animation_Modle.AnimationLogic>(rootObj, true);
            }
            ObjEffectLogic = CheckAndAddComp<EffectLogic>(rootObj, true);

            InitEffect();

            BaseAttr.RoleBaseID = GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneRoleBaseID;
            ServerID = GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneServerID;


            CameraLogicHelper.Instance.Init();
            GameManager.gameManager.MissionManager.OnChangeScene();

            GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;

            GameManager.gameManager.PlayerDataPool.MiniMapData.ClearShiLiMove();  //清除势力地图移动，势力之战使用

            GameManager.gameManager.PlayerDataPool.HonorData.PopAllNewAchvsAfterLogin();

            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = -1;

        }

        public void OnPlayerLeaveScene()
        {
            
        }

        /// <summary>
        /// A manual move cancels the pending skill, leaves auto combat and stops team follow.
        /// </summary>
        public void OnPlayerOptMove()
        {
            // 终止自动战斗
            CurUseSkillId = -1;
            LeaveAutoCombat();
            LeaveTeamFollow();
        }

        /// <summary>
        /// On arrival, an enemy or neutral target with a pending skill gets OnEnterCombat; an NPC
        /// reached through MoveTarget opens its dialog once. A set move-over event is pushed
        /// afterwards.
        /// </summary>
        protected override void OnMoveOver()
        {
            if (SelectTarget != null)
            {
                if (Reputation.IsEnemy(SelectTarget) || Reputation.IsNeutral(SelectTarget))
                {
                    if (m_SkillCore != null && !m_SkillCore.IsUsingSkill && CurUseSkillId != -1)
                    {
                        OnEnterCombat(SelectTarget);
                    }
                }
                else if (SelectTarget is Obj_NPC && MoveTarget != null)
                {
                    DialogCore.GetInstance().ShowNpcDialog(SelectTarget as Obj_NPC);
                    MoveTarget = null;
                }
            }

            if ((int)m_MoveOverEvent.EventID != -1)
            {
                Games.Events.EventSystem.GetInstance().PushEvent(m_MoveOverEvent);
            }
        }

        /// <summary>
        /// Selects a target and reacts to it. Plain NPCs use a 15-unit reach and stop at 14,
        /// everything else 3 and 2. With isMoveAgainSelect, a friendly target that isn't another
        /// player is walked to on the ground or refused with a tip while flying when out of reach,
        /// or talked to and faced when near. Each accepted selection leaves team follow and tells
        /// the server.
        /// </summary>
        public void OnSelectTarget(Obj_Character targetObj, bool isMoveAgainSelect = true)
        {
            if (IsDie()) return;
            if (targetObj == null) return;

            if (targetObj.IsInBind)
                return;

            // Dead NPCs can't be selected; dead players can.
            if (targetObj.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC && targetObj.IsDie())
                return;

            float fCheckDistance = 3f;
            float fStopRange = 2f;
            Obj_NPC targetNpc = targetObj as Obj_NPC;
            if (targetNpc != null && targetNpc.NPCType == NPCType.NPCTYPE_NPC)
            {
                fCheckDistance = 15f;
                fStopRange = 14f;
            }
           
            SelectTarget = targetObj;

            if (isMoveAgainSelect && Reputation.GetObjReputionType(SelectTarget) == CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND && SelectTarget.ObjType != GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
            {
                if (!IsFlying && Shark.MyUtility.GetDistance2D(ObjTransform.position, targetObj.ObjTransform.position) > fCheckDistance)
                {
                    if (IsCanOperate_Move())
                    {
                        RequestMoveTo(targetObj.ObjTransform.position, fStopRange);
                        // Walking to an NPC ends auto combat; MoveTarget lets OnMoveOver open the
                        // dialog on arrival.
                        LeaveAutoCombat();
                        MoveTarget = targetObj.rootObj;
                    }
                }
                else if(IsFlying && Vector3.Distance(ObjTransform.position, targetObj.ObjTransform.position) > fCheckDistance)
                {
                    MessageTipManager.ShowTips(11208);
                }
                else
                {
                    
                    Obj_NPC npcObj = targetObj as Obj_NPC;

                    // 这里调用的时候NPC基本没有模型
                    if (npcObj != null)
                    {
                        DialogCore.GetInstance().ShowNpcDialog(npcObj);
                    }
                    FaceTo(targetObj.rootTransform.position);
                    RequestStopMove();
                }
            }

            LeaveTeamFollow();

            CG_SelectTarget msgSkill = new CG_SelectTarget();
            msgSkill.ObjId = targetObj.ServerID;
            NetworkSystem.Instance.SendMessage(msgSkill);

            // During auto combat the running skill is broken on a later frame so attacks move to
            // the new target.
            if(GameManager.gameManager.IsAutoCombat)
            {
                NextBehav = NextBehavior.SWITCH;
            }
        }

        /// <summary>
        /// Moves the selection highlight: effects 301 and 304 leave an old NPC, 305 and 301 leave
        /// other kinds. The new target gets 305 as a friendly or neutral player, 304 as a friendly
        /// or neutral NPC, otherwise 301; selecting the player itself adds no highlight.
        /// </summary>
        private void OnSelectTargetChange(Obj_Character objOld, Obj_Character objNew)
        {
            if (objOld != null)
            {
                if (objOld is Obj_NPC)
                {
                    Obj_NPC npc = objOld as Obj_NPC;
                    // A non-friendly old NPC keeps its name board only when its head-info root is
                    // active and its name label is hidden; every other case closes the board.
                    if (!Reputation.IsFriend(objOld))
                    {
                        if (npc.NPCHeadInfo.rootObj.activeSelf)
                        {
                            if (npc.NPCHeadInfo.m_LabelName.gameObject.activeSelf)
                            {
                                objOld.CloseNameBoard();
                            }
                        }
                        else
                        {
                            objOld.CloseNameBoard();
                        }
                    }
                    objOld.StopEffect(301, true);
                    objOld.StopEffect(304, true);
                }
                else
                {
                    // SelectTarget still returns objOld here, because the setter stores the new
                    // value after this call.
                    SelectTarget.StopEffect(305, true);
                    SelectTarget.StopEffect(301, true);
                }
            }

            if (objNew != null)
            {
                int nEffId = 301;
                if (objNew.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
                {
                    if (Reputation.IsFriend(objNew) || Reputation.IsNeutral(objNew))
                    {
                        nEffId = 305;
                    }
                    else
                    {
                        nEffId = 301;
                    }
                }

                if (objNew.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC)
                {
                    if (Reputation.IsFriend(objNew) || Reputation.IsNeutral(objNew))
                    {
                        Obj_NPC npcObj =objNew as Obj_NPC;
                        if (npcObj != null && npcObj.NPCType == NPCType.NPCTYPE_NPC)
                            nEffId = 304;
                        else
                            nEffId = 304;
                    }
                    else if (Reputation.IsEnemy(objNew))
                    {
                        nEffId = 301;
                    }
                }
                if(objNew.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_MAINPLAYER)
                {
                    return;
                }

                Obj_NPC objNPC = objNew as Obj_NPC;
                // Plain NPCs (NPCTYPE_NPC) keep their name board as it is; other targets get it
                // reset.
                if (objNPC == null || objNPC.NPCType != NPCType.NPCTYPE_NPC)//is not npc ,show name board
                    objNew.ResetNameBoard();
                objNew.PlayEffect(nEffId, null, null, 1.0f);
               
                CEventManager.Instance.FireEvent(EEventType.ES_SYSTEMTIP);
            }
        }

        public override void OptHPChange()
        {
         
        }

        public override void OptMPChange()
        {
            
        }

        public override void OptXPChange()
        {
           
        }

        protected override void OnVipCostChange()
        {
            base.OnVipCostChange();
        }

        /// <summary>
        /// The first call only records the level. Later, a different level plays sound 69 and
        /// notifies MissionManager. Example: a first call at 30 stores 30; a later call at 31 plays
        /// the sound and stores 31.
        /// </summary>
        public override void OptLevelChange()
        {
            if (m_lastLevel > 0)
            {
                if (m_lastLevel != this.BaseAttr.Level)
                {
                    GameManager.gameManager.SoundManager.PlaySoundEffect(69, 1f);
                    m_lastLevel = this.BaseAttr.Level;
                    GameManager.gameManager.MissionManager.OnLevelUp();
                }
            }
            else
            {
                m_lastLevel = this.BaseAttr.Level;
            }
        }

        public override void OptHeadPicChange()
        {
        }

        public override void OptNameChange()
        {
         
        }

        public override void OnExpChange()
        {
        }

        public void OnOffLineExpChange()
        {

        }

        /// <summary>
        /// After the base update, asks every other player in ObjManager to recompute its name-board
        /// color.
        /// </summary>
        public override void OptForceChange()
        {
            base.OptForceChange();

            var enumerator = Singleton<ObjManager>.GetInstance().ObjPools.Values;
            foreach (var item in enumerator)
            {
                if (item != null)
                {
                    if (item.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
                    {
                        Obj_OtherPlayer otherPlayer = item as Obj_OtherPlayer;
                        if (otherPlayer != null)
                        {
                            otherPlayer.SetNameBoardColor();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In scenes CheckOpenReliveUI allows, opens the relive UI (unless LoadingEffect is open,
        /// hiding the main UI once it loads) and queues function event 0 once. Always returns true.
        /// </summary>
        public override bool OnCorpse()
        {
            base.OnCorpse();
            if (CheckOpenReliveUI())
            {
                if (UIManager.GetUIByUIInfo(UIInfo.LoadingEffect) == null)
                {
                    UIManager.ShowUI(UIInfo.ReliveUI, (bSync, vParams) =>
                    {
                        UIManager.CloseMainUI();
                    });

                    UIManager.CloseAllTipUI();
                }

                if (!GameManager.gameManager.FuncEventManager.IsContainsCurList(0))
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue(0);
            }
            return true;
        }

        /// <summary>
        /// Runs once per death; a repeat call while dead returns false. Grays the scene, stops
        /// auto-search, schedules the relive UI after 1 s, clears the transfer flag, cancels
        /// movement and releases touch input.
        /// </summary>
        public override bool OnDie(bool bAttack, bool bCanPlayDeathAnim = true)
        {
            if (IsDie())
                return false;
            base.OnDie(bAttack, bCanPlayDeathAnim);

            if (GameManager.gameManager.SceneLogic != null)
            {
                GameManager.gameManager.SceneLogic.ShowGrayEffect(true);
            }

            if (GameManager.gameManager.AutoSearch != null)
            {
                GameManager.gameManager.AutoSearch.Stop();
            }

            if (CheckOpenReliveUI())
            {
                // Runs through StartCoroutineManager; OpenReliveUI checks IsDie again, so a revive
                // within that second skips it.
                StartCoroutineManager.inst.StartCoroutine(OpenReliveUI());
            }
            GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
            CancelAllMoveOpt();

            ProcessInput.Instance().ReleaseTouch();
            return true;
        }
        /// <summary>
        /// Undoes the death gray-out; m_AutoCombatRelive resumes auto combat after revival.
        /// </summary>
        public override bool OnRelife()
        {
            base.OnRelife();

            if (GameManager.gameManager.SceneLogic != null)
            {
                GameManager.gameManager.SceneLogic.ShowGrayEffect(false);
                GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
            }
            if (m_AutoCombatRelive)
            {
                EnterAutoCombat();
            }

            CEventManager.Instance.FireEvent(EEventType.AutoCombatBeginSuccess);
            CEventManager.Instance.FireEvent(EEventType.ES_NoticeIWillBeDead, 0);
            GameManager.gameManager.PlayerDataPool.CopySceneEndData.PopCopySceneEndMsg();
            return true;
        }

        /// <summary>
        /// After the base update, asks every other player in ObjManager to recompute its name-board
        /// color.
        /// </summary>
        public override void OptChangPKModle()
        {
            base.OptChangPKModle();

            var enumerator = Singleton<ObjManager>.GetInstance().ObjPools.Values;
            foreach (var item in enumerator)
            {
                if (item != null)
                {
                    if (item.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
                    {
                        Obj_OtherPlayer otherPlayer = item as Obj_OtherPlayer;
                        if (otherPlayer != null)
                        {
                            otherPlayer.SetNameBoardColor();
                        }
                    }
                }
            }
        }

        public void OnPlayStoryOver(int storyID)
        {

        }

        public void OnMissionPlayAnimation(int missionId)
        {

        }

        private void OnOpenCopySceneOK()
        {
        }

        public void OnRealmLevelChange()
        {

        }

        #region bag, Equip & UnEquip

        /// <summary>
        /// Fans one item change out to missions, realm and wing data, the red-point manager and
        /// many UI events, so callers need only this call.
        /// </summary>
        public void OnItemChange()
        {
            GameManager.gameManager.MissionManager.OnItemChange();
            GameManager.gameManager.PlayerDataPool.RealmData.OnItemChange();
            GameManager.gameManager.PlayerDataPool.WingData.OnItemChange();
            CEventManager.Instance.FireEvent(EEventType.Puppet_UI_UpdateEquipment);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateTrumpetTab);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateRedSignUI);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateTmpEquip);
            CEventManager.Instance.FireEvent(EEventType.ShowBossDetailsBeforeFight);
            CEventManager.Instance.FireEvent(EEventType.ES_SortItem);
            CEventManager.Instance.FireEvent(EEventType.Global_Change_RedPoint, 0);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateItemCount_TeamStarUp);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateMountItemCount);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateWingItemCount);
            GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
            CEventManager.Instance.FireEvent(EEventType.OnBackPackCapcityChange);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateShenShou_StudyItemCount);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateWorldBossItemCount);
            CEventManager.Instance.FireEvent(EEventType.UpdateOpenGift);
            CEventManager.Instance.FireEvent(EEventType.ES_UpdateHuntingItemCount);
        }

        public void OnSkillChange()
        {
            GameManager.gameManager.PlayerDataPool.SkillRedPointManager.OnItemChange();
        }

        /// <summary>
        /// Scene class 101 allows it only while the guild battle has begun and UnionWarStateUI is
        /// closed; otherwise the running scene's CanShowDeathUI decides, false without a row.
        /// </summary>
        public bool CheckOpenReliveUI()
        {
            if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 101)
            {
                if (!GameManager.gameManager.GuildManager.GuildBattle.IsGuildBattleBegin ||
                    UIManager.GetUIByUIInfo(UIInfo.UnionWarStateUI))
                {
                    return false;
                }
            }

            Tab_SceneClass commonSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if (commonSceneClass != null && commonSceneClass.CanShowDeathUI)
            {
                return true;
            }

            return false;
        }

        IEnumerator OpenReliveUI()
        {
            yield return new WaitForSeconds(1f);

            // The player may have revived during the wait; only a still-dead player gets the
            // relive UI.
            if (IsDie())
            {
                if (UIManager.GetUIByUIInfo(UIInfo.LoadingEffect) == null)
                {
                    UIManager.ShowUI(UIInfo.ReliveUI);
                    UIManager.CloseAllTipUI();
                }

                if (!GameManager.gameManager.FuncEventManager.IsContainsCurList(0))
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue(0);

                UIManager.CloseMainUI();
            }

        }

        #region Team

        /// <summary>
        /// Copies the player's own stats, location and appearance into its TeamManager member
        /// entry, then fires ES_UpdateTeamMemberInfo with the model-change flag. Outside a team, or
        /// without a matching entry, nothing happens.
        /// </summary>
        public void UpdatePlayerTeamInfo(bool nNeedToChangeModel = false)
        {
            if (!IsInTeam())
            {
                return;
            }

            long guidMember = GUID;
            TeamMemberUnit unit = this.TeamManager.GetMemberByGuid(guidMember);
            if (unit == null)
            {
                return;
            }

            unit.Level = m_playDataTool.MainPlayerBaseAttr.Level;
            unit.Viplvl = m_playDataTool.VipLvl;
            unit.Realm = (int)m_playDataTool.MainPlayerBaseAttr.BigLevel;
            unit.Online = true;
            unit.CurHp = m_playDataTool.AttrData.CurHp;
            unit.MaxHp = m_playDataTool.AttrData.MaxHP;
            unit.SceneClassId = m_playDataTool.CurSceneClassId;
            unit.SceneInstId = m_playDataTool.CurSceneInstId;
            unit.ModelId = ModelID;
            unit.WeaponId = CurWeaponModelID;
            unit.AvatarColorInfo = AvatarColorInfos;
            unit.StarCount = m_playDataTool.EquipPack.GetEquipStarCount();
            unit.WingId = m_playDataTool.WingData.WingId;

            CEventManager.Instance.FireEvent(EEventType.ES_UpdateTeamMemberInfo, guidMember, nNeedToChangeModel);
        }

        #endregion

        /// <summary>
        /// An already mounted player passes, so the same request can dismount. Otherwise refuses in
        /// a team ship, under combat limits, while stunned, while blood-awakened or while using a
        /// skill; bShowTips controls whether tips appear.
        /// </summary>
        public bool CanRideMount(bool bShowTips = true)
        {
            if (IsOnMount())
            {
                return true;
            }

            if (IsInTeam() && IsInTeamShip())
            {
                if (bShowTips)
                {
                    MessageTipManager.ShowTips(1063);
                }
                return false;
            }

            if (IsCombatLimit)
            {
                if (bShowTips)
                {
                    MessageTipManager.ShowTips(2423);
                }
                return false;
            }

            if (m_IsStun)
            {
                return false;
            }

            if (BloodAwakenId >= 0)
            {
                if (bShowTips)
                {
                    MessageTipManager.ShowTips(3421);
                }
                return false;
            }

            if (SkillCore.IsUsingSkill)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The same field-less CG_PetRideMount_Ask is sent here for riding and in AskUnMount for
        /// dismounting.
        /// </summary>
        public void AskRideMount()
        {
            if (!CanRideMount())
            {
                return;
            }

            GC_DispatchEventList.CG_PetRideMount_Ask requestMsg = new GC_DispatchEventList.CG_PetRideMount_Ask();
            NetworkSystem.Instance.SendMessage(requestMsg);
        }

        /// <summary>
        /// Stops every kind of movement: fires ES_CancelAllMoveOpt, drops the pending skill, auto
        /// combat and follow, clears auto-search data unless bAutoSearch, then returns a flying
        /// move to fly idle (passing !bPreChangeScene) or stops a ground move.
        /// </summary>
        public void CancelAllMoveOpt(bool bAutoSearch = false, bool bPreChangeScene = false)
        {
            CEventManager.Instance.FireEvent(EEventType.ES_CancelAllMoveOpt);
            OnPlayerOptMove();

            if (!bAutoSearch && GameManager.Instance.AutoSearch.IsAutoSearching)
            {
                GameManager.Instance.AutoSearch.ClearData();
            }

            if (IsFlyMoving)
            {
                ResetToFlyIdle(!bPreChangeScene);
                return;
            }

            if (IsMoving)
            {
                StopMove(true);
            }
        }

        /// <summary>
        /// After a reconnect: clears the transfer flag and breaks a skill whose progress bar was
        /// showing.
        /// </summary>
        public void OnReconnect()
        {
            GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
            if (IsSkillProgressing)
            {
                SkillCore.BreakCurSkill();
                CEventManager.Instance.FireEvent(EEventType.ES_CloseSkillProgress);
            }
        }

        /// <summary>
        /// Both charm replies send the item from m_lCharmItemGuid; IsResetCharm true resets, false
        /// strengthens.
        /// </summary>
        private void ResetGodWordCharm()
        {
            GC_SearchFriend_Ret.CG_ResetGodWordCharm msg = new GC_SearchFriend_Ret.CG_ResetGodWordCharm();
            msg.IsResetCharm = true;
            msg.ItemGuid = m_lCharmItemGuid;
            NetworkSystem.Instance.SendMessage(msg);
        }

        private void StrengthGodWordCharm()
        {
            GC_SearchFriend_Ret.CG_ResetGodWordCharm msg = new GC_SearchFriend_Ret.CG_ResetGodWordCharm();
            msg.IsResetCharm = false;
            msg.ItemGuid = m_lCharmItemGuid;
            NetworkSystem.Instance.SendMessage(msg);
        }

        private void AskUnMount()
        {
            if (IsOnMount())
            {
                GC_DispatchEventList.CG_PetRideMount_Ask requestMsg = new GC_DispatchEventList.CG_PetRideMount_Ask();
                NetworkSystem.Instance.SendMessage(requestMsg);
            }
        }

        /// <summary>
        /// End callback of the special fitting UI: closes the fitting camera and resumes path
        /// search for the first main mission (MissionType 0) that isn't level-limited, in
        /// MissionDict order.
        /// </summary>
        private void HideFittingCameraEffect()
        {

            Singleton<FittingManager>.Instance.CloseFittingCamera();
            var enumerator = GameManager.gameManager.MissionManager.Missions.MissionDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                Tab_MissionBase tab = DataInstance<Tab_MissionBase>.Instance.GetDataById(enumerator.Current.Value.MissionId);
                if (tab != null && tab.MissionType == 0)
                {
                    if (!GameManager.gameManager.MissionManager.IsLevelLimitMainMission(enumerator.Current.Value))
                    {
                        GameManager.gameManager.MissionManager.OnMissionPathSearch(enumerator.Current.Value);
                        break;
                    }
                }
            }
            enumerator.Dispose();
        }

        public void UseItem(CItem nItem, int nNum = 1, bool bConfirmed = false)
        {
            BreakWillEnterAutoCombat();
            UseItemByUseLogic(nItem, bConfirmed, nNum);
        }

        /// <summary>
        /// Dispatches on the item's UseLogicId: some types run client flows (summon, buff
        /// confirmation, job change UI, UI pages, fitting preview, hunting), others check a
        /// condition first, and the rest reach CG_USE_ITEM through SendUseItemMsg. Ids without a
        /// case are sent directly.
        /// </summary>
        void UseItemByUseLogic(CItem vItem, bool bConfirmed, int nNum = 1)
        {
            if (vItem == null) return;
            Tab_CommonItem vCommonItem = vItem.GetCommonItemTab;
            if (vCommonItem == null) return;

            EItemUseLogicId eId = (EItemUseLogicId)vCommonItem.UseLogicId;
            switch (eId)
            {
                case EItemUseLogicId.SummonMeteor:
                    {
                        UseItemCreateMonster(vItem, vCommonItem);
                        break;
                    }
                case EItemUseLogicId.CreateEffect:
                    {
                        UseItemCreateBuff(vItem, nNum, vCommonItem);
                        break;
                    }

                case EItemUseLogicId.ChangeJob:
                    {
                        // 弹出职业切换界面
                        UIManager.ShowUI(UIInfo.ChangeMenpaiUI, ChangeMenPaiUILogic.OnShowUI, vItem.ItemGuid);
                        break;
                    }
                case EItemUseLogicId.InstantTreatment:
                    {
                        // 检查自己血量是否满, 满了就发送消息提示不能使用药品
                        int curSceneId = GameManager.gameManager.RunningScene;
                        // Medicine is refused at full HP (tip 1710) and in scenes whose
                        // CanUseMedicine is false (tip 12018).
                        Tab_SceneClass commonSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(curSceneId);
                        if (commonSceneClass.CanUseMedicine && commonSceneClass != null)
                        {
                            if (m_playDataTool.AttrData.CurHp >= m_playDataTool.AttrData.MaxHP)
                            {
                                MessageTipManager.ShowTips(1710);
                                return;
                            }
                            else
                            {
                                SendUseItemMsg(vItem, nNum, bConfirmed);
                            }
                        }
                        else
                        {
                            MessageTipManager.ShowTips(12018);
                        }
                        break;
                    }
                case EItemUseLogicId.RollBackVIP:
                    // Item 103000078 needs a non-zero PkValue and item 103000079 needs
                    // IsHaveTianQianBuff; anything else of this type is sent.
                    if (vItem.ItemId == 103000078 && GameManager.gameManager.PlayerDataPool.PkValue == 0)
                    {
                        MessageTipManager.ShowTips(12103);
                    }
                    else
                    {
                        if (vItem.ItemId == 103000079 && !GameManager.gameManager.PlayerDataPool.IsHaveTianQianBuff())
                        {
                            MessageTipManager.ShowTips(12104);
                        }
                        else
                        {
                            SendUseItemMsg(vItem, nNum, bConfirmed);
                        }
                    }

                    break;
                case EItemUseLogicId.OpenUIPage:
                    {
                        // UseParam 290 and 291 open gift panels with the item id; any other
                        // UseParam is used as a UI id.
                        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vItem.GetCommonItemTab.MinLevelRequire)
                        {
                            MessageTipManager.ShowTips(11618);
                        }
                        else
                        {
                            if (vItem.GetCommonItemTab.UseParam == 290)
                            {
                                UIManager.ShowUI(UIInfo.BuyGiftPanel, InitBuyGiftPanel, vItem.ItemId);
                            }
                            else if (vItem.GetCommonItemTab.UseParam == 291)
                            {
                                UIManager.ShowUI(UIInfo.SelectGiftPanel, InitSelectGiftPanel, vItem.ItemId);
                            }
                            else
                            {
                                UIManager.ShowUI(vItem.GetCommonItemTab.UseParam);
                            }
                        }
                        break;
                    }
                case EItemUseLogicId.ActiveTransfiguration:
                    {
                        // An already active item leads to the decompose prompt instead of being
                        // used again.
                        if (GameManager.gameManager.PlayerDataPool.EmotionData.IsEmotionClassActive(vCommonItem.UseParam))
                        {
                            Singleton<FittingManager>.Instance.ShowGoToFittindDecomposeUI();
                        }
                        else
                        {
                            SendUseItemMsg(vItem, nNum, bConfirmed);
                        }

                        break;
                    }

                case EItemUseLogicId.ActiveMount:
                    {
                        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.Rid))
                        {
                            MessageTipManager.ShowTips(37019);
                        }
                        else if (GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(vCommonItem.UseParam))
                        {
                            Singleton<FittingManager>.Instance.ShowGoToFittindDecomposeUI();
                        }
                        else
                        {
                            SendUseItemMsg(vItem, nNum, bConfirmed);
                        }
                        break;
                    }
                case EItemUseLogicId.ActiveWing:
                    {
                        // Wing class is UseParam with its last digit cleared, e.g. 12345 becomes
                        // 12340; an owned wing with ExpireTime 0 or less counts as already active.
                        int wingSmallClass = vCommonItem.UseParam / 10 * 10;
                        var wintUnit = GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit(wingSmallClass);
                        if (wintUnit != null && wintUnit.ExpireTime <= 0)
                        {
                            Singleton<FittingManager>.Instance.ShowGoToFittindDecomposeUI();
                        }
                        else
                        {
                            SendUseItemMsg(vItem, nNum, bConfirmed);
                        }
                    }
                    break;
                //皮肤和武器
                case EItemUseLogicId.ActiveAvatar:
                    {
                        // Avatar class likewise clears the last digit of ItemId.
                        int classId = (vItem.ItemId) / 10 * 10;
                        AvatarUnit unit = GameManager.gameManager.PlayerDataPool.AvatarData.GetAvatarUnit(classId);
                        if (unit != null && unit.ExpireTime < 0)
                        {
                            //已获得永久皮肤
                            Singleton<FittingManager>.Instance.ShowGoToFittindDecomposeUI();
                        }
                        //物品类型皮肤，展示效果
                        else if (!vCommonItem.IsUseOnGet)
                        {
                            // EquipType 1 skins play a preview: stop auto-search, combat and
                            // movement, dismount, clear UIs, open a 5 s fitting camera, send the
                            // use after 1.5 s through UseAvatarItem, and show a 4 s special
                            // fitting UI that ends in HideFittingCameraEffect.
                            var skinBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(classId);
                            if (skinBase != null && skinBase.EquipType == 1)
                            {
                                if (GameManager.gameManager.AutoSearch.IsAutoSearching)
                                {
                                    GameManager.gameManager.AutoSearch.Stop();
                                }
                                LeaveAutoCombat();
                                RequestStopMove();
                                AskUnMount();
                                UIManager.Instance().CloseAllPopUI();
                                UIManager.ClearAllCacheUI();
                                Singleton<FittingManager>.Instance.ShowFittingCamera(5f);
                                StartCoroutineManager.inst.StartCoroutine(UseAvatarItem(vItem, nNum, bConfirmed));
                                UIManager.ShowUI(UIInfo.SpecialFittingUI, SpecialFittingUILogic.OnShowUI, 1100041, 4.0f
                                    , new SpecialFittingUILogic.OnEnd(HideFittingCameraEffect));
                            }
                            else
                            {
                                SendUseItemMsg(vItem, nNum, bConfirmed);
                            }
                        }
                        else
                        {

                            SendUseItemMsg(vItem, nNum, bConfirmed);
                        }
                        break;
                    }
                case EItemUseLogicId.CougarBuster:
                    {
                        // Opens the hunting UI, then passes the item id to it through
                        // OnHuntingOpened.
                        UIManager.ShowUI(UIInfo.HuntingApplyForUI, (bSync, vParam) => CEventManager.Instance.FireEvent<string, long, int>(EEventType.OnHuntingOpened, null, 0, vItem.ItemId));
                        break;
                    }
                default:
                    {
                        SendUseItemMsg(vItem, nNum, bConfirmed);
                        break;
                    }
            }
        }

        /// <summary>
        /// 初始化选礼包界面
        /// </summary>
        /// <param name="bSuccess"></param>
        /// <param name="param"></param>
        void InitBuyGiftPanel(bool bSuccess, object[] param)
        {
            // param[0] is the item id given as the ShowUI argument.
            CEventManager.Instance.FireEvent(EEventType.BuyGiftPanelInfoInit, (int)param[0]);
        }

        void InitSelectGiftPanel(bool bSuccess, object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.SelectGiftPanelInfoInit, (int)param[0]);
        }

        /// <summary>
        /// Sends the use 1.5 s after the preview starts, playing effect 1019 at that moment.
        /// </summary>
        private IEnumerator UseAvatarItem(CItem vItem, int nCount, bool bConfirmed)
        {
            yield return new WaitForSeconds(1.5f);
            PlayEffect(1019);
            SendUseItemMsg(vItem, nCount, bConfirmed);
        }

        /// <summary>
        /// Every item use passes CheckUseItem before CG_USE_ITEM is sent.
        /// </summary>
        private void SendUseItemMsg(CItem vItem, int nNum, bool bConfirmed = false)
        {
            if (!CheckUseItem(vItem))
            {
                return;
            }

            CG_USE_ITEM requestMsg = new CG_USE_ITEM();
            requestMsg.ItemGuid = vItem.ItemGuid;
            requestMsg.ItemNum = nNum;
            requestMsg.IsConfirmed = bConfirmed;

            NetworkSystem.Instance.SendMessage(requestMsg);
        }

        /// <summary>
        /// 使用道具获得Impact
        /// </summary>
        /// <param name="vItem"></param>
        /// <param name="nNum"></param>
        /// <param name="vCommonItem"></param>
        private void UseItemCreateBuff(CItem vItem, int nNum, Tab_CommonItem vCommonItem)
        {
            // Looks for an active impact this item's impact would replace: same RefreshID, or a
            // MutexcollectionId equal to the item's UseParam. Without a valid one the item is sent
            // at once; with one, a confirmation box lists the current bonuses and remaining time.
            ClientImpactInfo tmpClientImpactInfo = null;
            //查看是否有同类道具使用后的Impact
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.ClientImpactInfo.Count; i++)
            {
                int tmpImpactId = GameManager.gameManager.PlayerDataPool.ClientImpactInfo[i].ImpactId;
                Tab_Impact tmpTabImpact = DataInstance<Tab_Impact>.Instance.GetDataById(tmpImpactId);
                Tab_Impact tmpUesTam = DataInstance<Tab_Impact>.Instance.GetDataById(vCommonItem.UseParam);
                if (tmpTabImpact != null && tmpUesTam != null)
                {
                    if (tmpTabImpact.RefreshID == tmpUesTam.RefreshID || tmpTabImpact.MutexcollectionId == vCommonItem.UseParam)
                    {
                        tmpClientImpactInfo = GameManager.gameManager.PlayerDataPool.ClientImpactInfo[i];
                        break;
                    }
                }
            }
            if (tmpClientImpactInfo == null)
                tmpClientImpactInfo = new ClientImpactInfo();

            //有提示，没有直接使用
            if (tmpClientImpactInfo.IsVaild())
            {
                m_lCharmItemGuid = vItem.ItemGuid;
                string m_strAdditions = string.Empty;

                if (tmpClientImpactInfo.Attrs != null)
                {
                    for (int i = 0; i < tmpClientImpactInfo.Attrs.Count; i++)
                    {
                        // Each Attrs entry packs a dictionary key in its last two digits and an
                        // amount above them: 1503 shows the text for key 3 followed by 15.
                        string clientStr = StrDictionary.GetClientDictionaryString(string.Format("#{{{0}}}", tmpClientImpactInfo.Attrs[i] % 100));
                        m_strAdditions += clientStr + " " + tmpClientImpactInfo.Attrs[i] / 100 + ",";
                    }

                    long timeData = tmpClientImpactInfo.GetLeftTime();
                    if (timeData < 0)
                        timeData = 0;
                    m_strAdditions += StrDictionary.GetClientDictionaryString("#{1671037}");
                    // Remaining time is in milliseconds; after dividing by 1000 it splits into
                    // days, hours and minutes, each shown only when non-zero. Example: 93,784,000
                    // ms is 93784 s, shown as 1 day, 2 hours and 3 minutes.
                    timeData = timeData / 1000;
                    if (timeData / 60 / 60 / 24 > 0)
                        m_strAdditions += timeData / 60 / 60 / 24 + StrDictionary.GetClientDictionaryString("#{1663133}");
                    if (timeData / 60 / 60 % 24 > 0)
                        m_strAdditions += timeData / 60 / 60 % 24 + StrDictionary.GetClientDictionaryString("#{1663132}");
                    if (timeData / 60 % 60 > 0)
                        m_strAdditions += timeData / 60 % 60 + StrDictionary.GetClientDictionaryString("#{1663131}");
                }

                // ClassID 7 offers reset (OK) or strengthen (Cancel) through the charm requests;
                // ClassID 10 asks before replacing and sends one item on OK; other classes send
                // without asking.
                if (vCommonItem.ClassID == 7)
                {
                    MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1814}", m_strAdditions), "", ResetGodWordCharm, StrengthGodWordCharm, NGUIText.Alignment.Left, 99, -1, StrDictionary.GetClientDictionaryString("#{1672000}"), StrDictionary.GetClientDictionaryString("#{1672001}"), delegate ()
                    {
                        return;
                    });
                }
                else if (vCommonItem.ClassID == 10)
                {
                    MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11648}", DataInstance<Tab_Impact>.Instance.GetDataById(tmpClientImpactInfo.ImpactId).Name, m_strAdditions), null, UseItemImpactOK, UseItemImpactCancel, vItem, vItem, NGUIText.Alignment.Left, 10, -1, StrDictionary.GetClientDictionaryString("#{1672000}"), StrDictionary.GetClientDictionaryString("#{1672002}"));
                }
                else
                    SendUseItemMsg(vItem, nNum);
            }
            else
                SendUseItemMsg(vItem, nNum);

        }

        private void UseItemImpactCancel(object param)
        {

        }

        /// <summary>
        /// Sends a single item, whatever count was first requested.
        /// </summary>
        private void UseItemImpactOK(object param)
        {
            if (param is CItem)
            {
                CItem tmpItem = (CItem)param;
                SendUseItemMsg(tmpItem, 1);
            }
        }

        /// <summary>
        /// 使用道具创建怪物
        /// </summary>
        /// <param name="nItem"></param>
        /// <param name="vCommonItem"></param>
        private void UseItemCreateMonster(CItem nItem, Tab_CommonItem vCommonItem)
        {
            // Refused while a skill progress runs or in a dimension mission. The item must be used
            // at its Tab_ItemLocation spot: when away (another scene, or more than 1 unit off in
            // 2D) an auto-search path leads there and calls OnAutoSearchFinish_UseItem on arrival;
            // when already there it is called at once.
            if (ObjManager.Instance.MainPlayer.IsSkillProgressing)
            {
                return;
            }
            if (GameManager.gameManager.MissionManager.IsInDimesionMission())
                return;
            Tab_ItemLocation vItemLocation = DataInstance<Tab_ItemLocation>.Instance.GetDataById(vCommonItem.UseParam);
            if (vItemLocation == null)
                return;

            UIManager.CloseUI(UIInfo.LinkUI, true, false);
            if (vItemLocation.SceneID != GameManager.gameManager.RunningScene || Shark.MyUtility.GetDistance2D(Position,
                Games.Scene.ActiveScene.GetTerrainPosition(new Vector3((float)vItemLocation.PosX, 0f, (float)vItemLocation.PosZ))) > 1)
            {
                AutoSearchPoint vPoint = new AutoSearchPoint(vItemLocation.SceneID, vItemLocation.PosX, vItemLocation.PosZ);
                GameManager.gameManager.AutoSearch.BuildPath(vPoint, true, true, 0, OnAutoSearchFinish_UseItem, vCommonItem, vItemLocation);
            }
            else
            {
                OnAutoSearchFinish_UseItem(vCommonItem, vItemLocation);
            }
        }

        /// <summary>
        /// vParams carry the item row and the location row, through BuildPath or the direct call;
        /// this opens the collect-group UI, whose click runs OnProgressBar_UseItem with the same
        /// parameters.
        /// </summary>
        private void OnAutoSearchFinish_UseItem(params object[] vParams)
        {
            Tab_CommonItem vCommonItem = vParams[0] as Tab_CommonItem;
            Tab_ItemLocation vItemLocation = vParams[1] as Tab_ItemLocation;
            Tab_ProgressBase vProgressBase = DataInstance<Tab_ProgressBase>.Instance.GetDataById(vItemLocation.ProgressBase);
            if (vProgressBase != null)
            {
                CEventManager.Instance.FireEvent<bool, string, GroupPointCollectLogic.CollectItemClickDelegate, object[]>(EEventType.ES_OpenCollectGroup, false, vProgressBase.Icon, OnProgressBar_UseItem, vParams);
            }
        }

        private void OnProgressBar_UseItem(object[] objects)
        {
            Tab_CommonItem vCommonItem = objects[0] as Tab_CommonItem;
            Tab_ItemLocation vItemLocation = objects[1] as Tab_ItemLocation;

            // Shows a progress bar; OnUseItemProgressBarFinish then stands the player up and
            // enters auto combat.
            GroupPointManager.ShowCollectProgressBar(ELifeSkillId.ELSI_UseItem, vCommonItem.Id, null, OnUseItemProgressBarFinish, null);
        }

        private void OnUseItemProgressBarFinish()
        {
            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.STATE_STAND_01);
            EnterAutoCombat();
        }

        /// <summary>
        /// Sends the stored mount item guid for one use and resets it to -1.
        /// </summary>
        private void OnUseMountItemOk()
        {
            CG_USE_ITEM msgRequest = new CG_USE_ITEM();
            msgRequest.ItemGuid = m_CurUseMountItemGuid;
            msgRequest.ItemNum = 1;
            m_CurUseMountItemGuid = -1;
            NetworkSystem.Instance.SendMessage(msgRequest);
        }

        /// <summary>
        /// Refuses negative counts, missing item rows, items still in cooldown (tip 11617 unless
        /// bNotifyTips is false) and UseLogicId below 0.
        /// </summary>
        public bool CheckUseItem(CItem item, bool bNotifyTips = true)
        {
            if (item.ItemCount < 0)
                return false;

            if (item.GetCommonItemTab == null)
                return false;

            if (!GameManager.gameManager.PlayerDataPool.CoolDownData.WhetherOutCd(item.GetCommonItemTab.CooldownId))
            {
                if (bNotifyTips)
                {
                    MessageTipManager.ShowTips(11617);
                }
                return false;
            }

            if (item.GetCommonItemTab.UseLogicId < 0)
                return false;

            return true;
        }

        public void DeleteItem(CItem item, int delCount = 1, bool bConfirmed = false)
        {
            if (CheckDeleteItem(item, delCount))
            {
                {
                    CG_Delete_ITEM msgRequest = new CG_Delete_ITEM();
                    msgRequest.itemguid = item.ItemGuid;
                    msgRequest.delcount = delCount;
                    NetworkSystem.Instance.SendMessage(msgRequest);
                }
            }
        }
        /// <summary>
        /// Allows deletion when the row exists, at least delCount remain and the item can be
        /// thrown. Example: with 3 held, delCount 3 passes (0 left) and delCount 4 shows tip 11616.
        /// </summary>
        public bool CheckDeleteItem(CItem item, int delCount = 1)
        {
            Tab_CommonItem TabCommonItem = null;
            if (item != null)
            {
                TabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
            }
            else
            {
                Debug.LogWarning("Obj_MainPlayer.CheckDeleteItem : item is null .");
                return false;
            }

            if (TabCommonItem != null
                && item.ItemCount - delCount >= 0
                )
            {
                if (TabCommonItem.CanThrow)
                {
                    return true;
                }
                else
                {
                    MessageTipManager.ShowTips(11608);
                    return false;
                }
            }
            else
            {
                MessageTipManager.ShowTips(11616);
            }

            return false;
        }

        /// <summary>
        /// Needs a free backpack slot, a stackable item (MaxStackSize over 1) and more than one in
        /// the stack; nCount itself isn't checked here.
        /// </summary>
        public void SplitItem(CItem vItem, int nCount, bool bConfirmed)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() <= 0)
            {
                return;
            }
            if (vItem.GetCommonItemTab == null || vItem.GetCommonItemTab.MaxStackSize <= 1)
            {
                return;
            }
            if (vItem.ItemCount <= 1)
            {
                return;
            }
            CG_SplitItem_Ask msg = new CG_SplitItem_Ask();
            msg.ItemGuid = vItem.ItemGuid;
            msg.ItemCount = nCount;
            NetworkSystem.Instance.SendMessage(msg);
        }

        /// <summary>
        /// Type 1 marks equipment and 0 everything else; one guid and count go in each request.
        /// </summary>
        public void SellItem(CItem vItem, int nCount, bool bConfirmed = false)
        {
            if (vItem.ItemCount < 1)
                return;
            GC_DispatchEventList.CG_ShopSell_Ask msg = new GC_DispatchEventList.CG_ShopSell_Ask();
            if (vItem.IsEquipMent())
            {
                msg.Type = 1;
            }
            else
            {
                msg.Type = 0;
            }
            msg.ItemGuids.Add(vItem.ItemGuid);
            msg.ItemNums.Add(nCount);
            NetworkSystem.Instance.SendMessage(msg);
        }

        /// <summary>
        /// Plays sound 22009 and asks for addCount more slots without checking;
        /// CheckAddBackPackCapacity is the separate limit check.
        /// </summary>
        public void AddBackPackCapacity(int addCount = 1)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22009, 1f);
            CG_Add_BackPack_Capacity msgRequest = new CG_Add_BackPack_Capacity();
            msgRequest.add_count = addCount;
            NetworkSystem.Instance.SendMessage(msgRequest);
        }

        /// <summary>
        /// Total size plus addCount may not pass 255, and BagSizeYBUnlock plus addCount may not
        /// pass 120. Example: a total of 250 plus 6 gives 256, refused with tip 11613.
        /// </summary>
        public bool CheckAddBackPackCapacity(int addCount)
        {
            PlayerData tmpDataTool = GameManager.gameManager.PlayerDataPool;
            int nBagSizeYBUnlock = tmpDataTool.BagSizeYBUnlock;
            int TotalBagSize = tmpDataTool.TotalBagSize;

            if (addCount + TotalBagSize > 255)
            {
                MessageTipManager.ShowTips(11613);
                return false;
            }
            if (addCount + nBagSizeYBUnlock > 120)
            {
                MessageTipManager.ShowTips(11613);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sums RequireValue over Tab_PackageUnlock ids f_id to t_id inclusive, skipping missing
        /// rows; f_id above t_id gives 0.
        /// </summary>
        public int GetSumOfRequireValue(int f_id, int t_id)
        {
            int nResult = 0;

            DataInstance<Tab_PackageUnlock> ptuTable = DataInstance<Tab_PackageUnlock>.Instance;
            if (ptuTable == null)
            {
                Debug.LogError("Obj_MainPlayer.GetSumOfRequireValue : Data is null .");
                return nResult;
            }

            for (int index = f_id; index < t_id + 1; index++)
            {
                Tab_PackageUnlock pTab_PackageUnlock = ptuTable.GetDataById(index);
                if (pTab_PackageUnlock != null)
                    nResult += pTab_PackageUnlock.RequireValue;
            }

            return nResult;
        }


        #region Equip/UnEquip
        /// <summary>
        /// A ring while a ring is already worn opens the ring choice UI; anything else equips
        /// directly.
        /// </summary>
        public void EquipItemInBackPack(CItem item, long guidSwap = -1)
        {
            if (!ItemTool.CanEquipItem(item))
            {
                return;
            }
            //如果装备的是戒指，并且已经有一个戒指，那么提示玩家是否替换
            if (DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId).Component == (int)EEquipComponent.EEC_Ring && GameManager.Instance.PlayerDataPool.EquipPack.GetEquipedItemByComponent((int)EEquipComponent.EEC_Ring) != null)
            {
                UIManager.ShowUI(UIInfo.EquipRingUI, UIEquipRing.OnOpenUI, item);
            }
            else
            {
                EquipEquip(item, guidSwap);
            }
        }

        public void UnEquipedEquip(CItem vItem)
        {
            if (!ItemTool.CanUnEquipItem(vItem))
            {
                return;
            }

            CG_UNEQUIP_ITEM msg = new CG_UNEQUIP_ITEM();
            msg.equipguid = vItem.ItemGuid;
            NetworkSystem.Instance.SendMessage(msg);
        }

        /// <summary>
        /// A guidSwap of -1 leaves GuidSwap unset in the message.
        /// </summary>
        public void EquipEquip(CItem item, long guidSwap = -1)
        {
            if (!ItemTool.CanEquipItem(item))
            {
                return;
            }

            CG_EQUIP_ITEM msg = new CG_EQUIP_ITEM();
            msg.EquipGuid = item.ItemGuid;
            if (guidSwap != -1)
            {
                msg.GuidSwap = guidSwap;
            }
            NetworkSystem.Instance.SendMessage(msg);
        }
        #endregion

        /// <summary>
        /// Clears automation, movement, mount and UIs before a 3 s fitting camera and special
        /// fitting UI 1100042 for 4 s, which ends in HideFittingCameraEffect.
        /// </summary>
        public void ShowShouHuFittingCameraEffect()
        {
            LeaveAutoCombat();
            RequestStopMove();
            AskUnMount();
            UIManager.Instance().CloseAllPopUI();
            UIManager.ClearAllCacheUI();
            UIManager.CloseMainUI();
            if (GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                GameManager.gameManager.AutoSearch.Stop();
            }
            Singleton<FittingManager>.Instance.ShowFittingCamera(3);
            UIManager.ShowUI(UIInfo.SpecialFittingUI, SpecialFittingUILogic.OnShowUI, 1100042, 4.0f,
                            new SpecialFittingUILogic.OnEnd(HideFittingCameraEffect));
        }

        /// <summary>
        /// Same request as UnEquipedEquip, gated by CheckUnEquipItem instead of
        /// ItemTool.CanUnEquipItem.
        /// </summary>
        public void UnEquipItem(CItem item)
        {
            // 查看是否可以卸下装备
            if (CheckUnEquipItem(item))
            {
                {
                    CG_UNEQUIP_ITEM msg = new CG_UNEQUIP_ITEM();
                    msg.equipguid = item.ItemGuid;
                    NetworkSystem.Instance.SendMessage(msg);
                }
            }
            else
            {
                Debug.Log("Obj_MainPlayer.UnEquipItem is false operate , It's FallDown .");
            }
        }

        /// <summary>
        /// Unequipping needs at least one free backpack slot.
        /// </summary>
        public bool CheckUnEquipItem(CItem item)
        {
            bool bOper = false;

            if (GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() <= 0)
            {
                return bOper;
            }

            bOper = true;

            return bOper;
        }
        #endregion

        #region Sort, Throw, ReceiveTmpBag;

        // 整理
        public void SortItem(int nWarehouseIndex)
        {
            // A negative nWarehouseIndex sorts the backpack, any other value the warehouse list.
            // If two non-full stacks of the same id could merge, the server is asked to sort;
            // otherwise the list is sorted locally and ES_ItemSort fires.
            CItemContainer mSortOwner = null;
            if (nWarehouseIndex < 0)
            {
                mSortOwner = m_playDataTool.BackPack;
            }
            else
            {
                mSortOwner = m_playDataTool.WarehouseData.WarehouseList;
            }
            if (mSortOwner == null)
            {
                return;
            }

            List<CItem> tempItemList = mSortOwner.GetList();
            bool bNeedSortRemote = false;
            // Pairs are compared in a double loop and the scan stops at the first mergeable pair.
            for (int i = 0; i < tempItemList.Count - 1; i++)
            {
                if (!tempItemList[i].IsItemFull())
                {
                    for (int j = i + 1; j < tempItemList.Count; j++)
                    {
                        if (tempItemList[i].ItemId == tempItemList[j].ItemId && !tempItemList[j].IsItemFull() && ItemTool.CanMergeItem(tempItemList[i], tempItemList[j]))
                        {
                            bNeedSortRemote = true;
                            break;
                        }
                    }
                }
                if (bNeedSortRemote)
                    break;
            }

            if (bNeedSortRemote)
            {
                CG_SortItemBag request = new CG_SortItemBag();
                request.WarehouseIndex = nWarehouseIndex;
                NetworkSystem.Instance.SendMessage(request);
            }
            else
            {
                ItemTool.ItemSort(tempItemList);
                CEventManager.Instance.FireEvent(EEventType.ES_ItemSort, nWarehouseIndex);
            }
        }

        /// <summary>
        /// Applies the server's counts by guid, removes stacks that reached 0, then sorts locally.
        /// </summary>
        public void SortItemRet(List<GC_SearchFriend_Ret.SMDComItem> list, int nWarehouseIndex)
        {
            CItemContainer mSortOwner = null;
            if (nWarehouseIndex < 0)
            {
                mSortOwner = m_playDataTool.BackPack;
            }
            else
            {
                mSortOwner = GameManager.gameManager.PlayerDataPool.WarehouseData.WarehouseList;
            }

            CItem temp = null;
            for (int i = 0; i < list.Count; i++)
            {
                temp = mSortOwner.GetItemByGuid(list[i].ItemGuid);
                temp.ItemCount = list[i].ItemCount;
                if (temp.ItemCount <= 0)
                {
                    mSortOwner.GetList().Remove(temp);
                }
            }
            ItemTool.ItemSort(mSortOwner.GetList());
        }

        public void ThrowItem(CItem item)
        {
        }


        public bool CheckThrowItem(CItem item)
        {
            return true;
        }

        /// <summary>
        /// Claims one temp-bag item by id and guid; no local checks are made.
        /// </summary>
        public void ReceiveTmpItem(int nItemId, long nItemGuid)
        {
            {
                CG_ReceiveTmpItem_Ask Msg = new CG_ReceiveTmpItem_Ask();
                Msg.ItemGuid = nItemGuid;
                Msg.ItemId = nItemId;
                NetworkSystem.Instance.SendMessage(Msg);
            }
        }

        public void OnceReceiveTmpItem()
        {

            {

                CG_OnceReceiveTmpItem_Ask Msg = new CG_OnceReceiveTmpItem_Ask();

                NetworkSystem.Instance.SendMessage(Msg);
            }


        }

        /// <summary>
        /// Runs every frame: expired temp-bag items are removed, walking backwards so RemoveAt
        /// doesn't skip entries.
        /// </summary>
        public void UpdateTmpBagRemainTime()
        {
            List<CItem> tempBackPackItemList = m_playDataTool.TmpBackPack.GetList();
            for (int i = tempBackPackItemList.Count - 1; i >= 0; i--)
            {
                // 临时背包中的剩余道具领取时间小于0，移除这个物品。
                if (tempBackPackItemList[i].GetTmpItemRemainTime() <= 0)
                {
                    tempBackPackItemList.RemoveAt(i);
                    CEventManager.Instance.FireEvent(EEventType.ES_RemoveTmpItem);
                }
                if (tempBackPackItemList.Count == 0)
                {
                    UIManager.CloseUI(UIInfo.TmpEquip);
                    CEventManager.Instance.FireEvent(EEventType.ES_NoticeIWillBeDead, 1);
                }
            }
        }

        /// <summary>
        /// Item id of the first equip-pack item whose component is EEC_Cloth, or -1.
        /// </summary>
        public int GetEquipedClothId()
        {
            CItemContainer equipPack = GameManager.gameManager.PlayerDataPool.EquipPack;
            if (equipPack == null)
            {
                return -1;
            }
            for (int i = 0; i < equipPack.ItemList.Count; i++)
            {
                if (equipPack.ItemList[i].GetEquipAttrTab != null && equipPack.ItemList[i].GetEquipAttrTab.Component == (int)EEquipComponent.EEC_Cloth)
                {
                    return equipPack.ItemList[i].ItemId;
                }
            }
            return -1;
        }

        #endregion

        #region approx decompose

        /// <summary>
        /// Removes nulls and non-decomposable items in place, back to front so indexes stay valid.
        /// </summary>
        public void CheckNotCanDescomposeItem(List<CItem> lstItem)
        {
            if (lstItem == null || lstItem.Count == 0) return;

            for (int i = lstItem.Count - 1; i >= 0; i--)
            {
                if (lstItem[i] == null) lstItem.RemoveAt(i);
                else
                {
                    if (!lstItem[i].CanDecompose())
                        lstItem.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// False only when both hold: the temp bag has 15 or more items (20 minus the count is 5 or
        /// less) and the backpack has no free slot. Example: 16 temp items with a full backpack
        /// gives false; 14 gives true.
        /// </summary>
        public bool CanDecomposeItem()
        {
            if ((20 - GameManager.gameManager.PlayerDataPool.TmpBackPack.ItemList.Count <= 5)
                && (GameManager.gameManager.PlayerDataPool.TotalBagSize - GameManager.gameManager.PlayerDataPool.BackPack.GetItemCount() <= 0))
                return false;

            return true;
        }

        /// <summary>
        /// Filters the list in place first, then sends every remaining item with its full count in
        /// one request.
        /// </summary>
        public void DecomposeItem(List<CItem> lstItem)
        {
            if (lstItem == null || lstItem.Count == 0) return;

            CheckNotCanDescomposeItem(lstItem);

            {
                CG_DecomposeItem_Ask msg = new CG_DecomposeItem_Ask();

                for (int i = 0; i < lstItem.Count; i++)
                {
                    if (lstItem[i] != null)
                    {
                        msg.ItemGuid.Add(lstItem[i].ItemGuid);
                        msg.ItemCount.Add(lstItem[i].ItemCount);
                    }
                }

                NetworkSystem.Instance.SendMessage(msg);
            }
        }

        public void ShowMutiBreakPanel(object obj)
        {
            PopBatchUsed.OpenPopBatchUsedUI(obj as CItem, DecomposeItem, PopBatchUsed.BatchTipType.Decompose);
        }

        /// <summary>
        /// 分解
        /// </summary>
        /// <param name="vItem"></param>
        /// <param name="count"></param>
        /// <param name="bConfirmed"></param>
        public void DecomposeItem(CItem vItem, int count, bool bConfirmed = false)
        {
            // Requires level 20 and clamps count to what the stack holds.
            if (vItem == null) return;
            if (this.BaseAttr.Level < 20)
            {
                MessageTipManager.ShowTips(11639,20);  //消息修改为使用统一的接口
                return;
            }
            if (!vItem.CanDecompose()) return;
            count = Mathf.Min(count, vItem.ItemCount);

            CG_DecomposeItem_Ask msg = new CG_DecomposeItem_Ask();

            msg.ItemGuid.Add(vItem.ItemGuid);
            msg.ItemCount.Add(count);

            NetworkSystem.Instance.SendMessage(msg);
        }

        /// <summary>
        /// Accepts either one CItem, decomposed whole, or a List&lt;CItem&gt;; anything else is
        /// ignored.
        /// </summary>
        public void DecomposeOjbectItem(object obj)
        {
            CItem item = (obj as CItem);
            if (item != null)
            {
                DecomposeItem(item, item.ItemCount);
                return;
            }

            List<CItem> list = (obj as List<CItem>);
            if (list != null)
            {
                DecomposeItem(list);
                return;
            }
        }

        #endregion

        /// <summary>
        /// 记录背包是否有强空间0.普通背包,1临时背包(该方法提供给外界进行判断,记录是 判不判断颜色)
        /// </summary>
        /// <returns></returns>
        public bool BackPackIsFull(int nItemId, bool bShowTips)
        {
            // ShenShou items check their own bag; gems, scrolls and advanced materials never count
            // as full; everything else is full only when both the backpack and the temp bag have
            // no space.
            EItemClass eItemClass = ItemTool.GetItemClass(nItemId);
            if (eItemClass == EItemClass.EIC_ShenShou)
            {
                var _isBagFull = GameManager.gameManager.PlayerDataPool.ShenShouData.IsBagFull();
                if (_isBagFull && bShowTips)
                {
                    MessageTipManager.ShowTips(7106);
                }
                return _isBagFull;
            }

            if (eItemClass == EItemClass.EIC_Gem || eItemClass == EItemClass.EIC_Scroll)
                return false;

            if (eItemClass == EItemClass.EIC_AdvancedMaterial)
                return false;

            CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
            CItemContainer tmpBackPack = GameManager.gameManager.PlayerDataPool.TmpBackPack;
            bool bfull = false;

            if (backPack.GetCanContainerSize() <= 0 && tmpBackPack.GetCanContainerSize() <= 0) bfull = true;

            if (bfull && bShowTips)
            {
                MessageTipManager.ShowTips(11624);
            }
            return bfull;
        }

        #region Team functions

        public override int TeamId
        {
            get { return this.TeamManager.TeamId; }
        }

        public bool IsInTeam()
        {
            if (this.TeamManager.TeamId < 0)
            {
                return false;
            }
            return true;
        }

        public bool IsTeamLeader()
        {
            if (this.TeamManager.GuidTeamLeader == this.GUID)
            {
                return true;
            }
            return false;
        }

        public bool IsInTeamShip()
        {
            if (this.TeamManager.TeamShipId > 0 && this.TeamManager.InTeamShip)
            {
                return true;
            }
            return false;
        }

        public override bool InTeamShipNotCanAttacked
        {
            get { return IsInTeamShipCanNotMove(); }
        }

        /// <summary>
        /// Team-ship passengers (in the ship and not leader) can't move and, through
        /// InTeamShipNotCanAttacked, can't be attacked.
        /// </summary>
        public bool IsInTeamShipCanNotMove()
        {
            if (this.TeamManager.TeamShipId > 0 && this.TeamManager.InTeamShip && !IsTeamLeader())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Followers only: leaders and team-ship members are refused silently, the other refusals
        /// show a tip. A TeamShipId of 0 or more also requires the flying function.
        /// </summary>
        public bool CanFollowLeader()
        {
            if (this.IsTeamLeader())
            {
                return false;
            }
            if (this.IsInTeamShip())
            {
                return false;
            }
            if (this.TeamManager.TeamShipId >= 0)
            {
                if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.Flying))
                {
                    MessageTipManager.ShowTips(1076);
                    return false;
                }
            }
            if (IsDie())
            {
                MessageTipManager.ShowTips(1064);
                return false;
            }
            if (BianShenId > 0)
            {
                MessageTipManager.ShowTips(1068);
                return false;
            }
            if (GameManager.gameManager.PlayerDataPool.DimensionId != 0)
            {
                MessageTipManager.ShowTips(1068);
                return false;
            }
            if (IsCombatLimit)
            {
                if (this.TeamManager.TeamShipId >= 0)
                {
                    MessageTipManager.ShowTips(1055);
                }
                else
                {
                    MessageTipManager.ShowTips(1075);
                }
                return false;
            }
            if (GameManager.gameManager.TeamManager.TeamShipId > 0 && BloodAwakenId >= 0)
            {
                MessageTipManager.ShowTips(3423);
                return false;
            }
            return true;
        }
        #endregion

        #region ==CopyScene==
        /// <summary>
        /// Asks to leave the copy scene with OptRequest 0 and cancels all movement locally.
        /// </summary>
        public void QuitCopyScene()
        {
            {
                GC_SearchFriend_Ret.CG_OptOnCSEnd msg = new GC_SearchFriend_Ret.CG_OptOnCSEnd();

                msg.OptRequest = 0;

                NetworkSystem.Instance.SendMessage(msg);
            }


            // 取消所有移动操作
            CancelAllMoveOpt();
        }
        #endregion

        #region ==Follow==
        /// <summary>
        /// Resets every follow field; m_nTeamFollowObjId -1 makes IsTeamFollow false.
        /// </summary>
        public void TeamFollowCleanUp()
        {
            m_nTeamFollowObjId = -1;
            m_vNextPosition = Vector3.zero;
            m_fTestRadius = 2.0f;
            isTeamFollowWaiting = false;
            m_TeamFollowTarget = null;
            isChanging = false;
            isChangeMoveState = false;
        }

        #region ==Check==
        public bool IsTeamFollow()
        {
            return m_nTeamFollowObjId > 0;
        }
        #endregion

        /// <summary>
        /// Starts following leader nObjId from a known position. A flying leader needs the flying
        /// function (otherwise follow ends quietly) and starts a fly-mode switch when possible;
        /// isChanging then holds TeamFollowUpdate until it completes. UpdateMoveState aligns
        /// mounting right away.
        /// </summary>
        public void EnterTeamFollow(int nObjId, Vector3 vPosition, bool isFlying, bool bNeedNotice = true)
        {
            m_nTeamFollowObjId = nObjId;
            m_vNextPosition = vPosition;

            if (isFlying)
            {
                if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.Flying))
                {
                    LeaveTeamFollow(false);
                    return;
                }
                m_vNextPosition.y = this.ObjTransform.position.y;
            }
            else if (!isFlying)
            {
                m_vNextPosition = Games.Scene.ActiveScene.GetTerrainPosition(m_vNextPosition);
            }

            isTeamFollowWaiting = false;
            isChanging = false;
            isChangeMoveState = false;

            if (bNeedNotice)
            {
                MessageTipManager.ShowTips(1047);
            }

            var target = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nObjId) as Obj_OtherPlayer;
            m_TeamFollowTarget = target;

            if (!IsFlying && isFlying && IsCanFlyStateChange)
            {
                ChangeFlyModeRequest(true, true);
                isChanging = true;
            }

            UpdateMoveState();
        }

        public void LeaveTeamFollow(bool bShowTips = true)
        {
            if (m_nTeamFollowObjId > 0)
            {
                TeamFollowCleanUp();
                if (IsFlyMoving)
                {
                    ResetToFlyIdle();
                }
                else if (this.IsMoving)
                {
                    RequestStopMove();
                }

                if (bShowTips)
                    MessageTipManager.ShowTips(1048);
            }
        }

        /// <summary>
        /// Per-frame follow loop. While a fly switch is pending it waits for flying with control,
        /// or for falling on the ground. Within m_fTestRadius it matches the leader's fly state and
        /// stops once; farther away it takes the leader's position, matches fly state and mount or
        /// speed-up, then flies or walks there.
        /// </summary>
        private void TeamFollowUpdate()
        {
            if (!this.IsTeamFollow())
            {
                return;
            }

            if (isChanging)
            {
                if (IsFlying && IsCanFlyOperate)
                {
                    isChanging = false;
                }
                else if (!IsFlying && this.CurFlyState == GameDefine_Globe.FLY_STATE.FLY_STATE_FALLING)
                {
                    isChanging = false;
                }

                if (isChanging)
                {
                    return;
                }
            }

            this.SetFollowObj();

            // Example with radius 2: a leader 1.5 units off on both x and z gives 4.5, more than
            // 4, so the player keeps moving.
            if (this.GetTargetSqrDistance() <= m_fTestRadius * m_fTestRadius)
            {
                // With no leader object the distance was measured to m_vNextPosition; reaching it
                // ends the follow.
                if (m_TeamFollowTarget == null)
                {
                    LeaveTeamFollow();
                    return;
                }

                if (!RequestChangeFlyState(true))
                {
                    return;
                }

                if (isChanging)
                {
                    return;
                }

                if (!this.isTeamFollowWaiting)
                {
                    if (this.IsFlyMoving)
                    {
                        ResetToFlyIdle();
                    }
                    else
                    {
                        this.RequestStopMove();
                    }
                    this.isTeamFollowWaiting = true;
                }
            }
            else
            {
                if (!this.GetNextPosition())
                {
                    return;
                }

                if (!RequestChangeFlyState(false))
                {
                    return;
                }

                UpdateMoveState();
                if (isChanging)
                {
                    return;
                }

                if (this.IsFlying && IsCanFly())
                {
                    FlyToDest(this.m_vNextPosition);
                }
                else if (this.IsCanOperate_Move())
                {
                    this.RequestMoveTo(this.m_vNextPosition);
                }
                this.isTeamFollowWaiting = false;
            }
        }

        private void SetFollowObj()
        {
            if (m_TeamFollowTarget == null)
            {
                var target = Singleton<ObjManager>.Instance.FindObjCharacterInScene(m_nTeamFollowObjId) as Obj_OtherPlayer;
                m_TeamFollowTarget = target;
            }
        }

        /// <summary>
        /// Copies the leader's position into m_vNextPosition, keeping the player's own height when
        /// it flies and the leader walks; false without a leader.
        /// </summary>
        private bool GetNextPosition()
        {
            Vector3 vPosition = Vector3.zero;

            if (m_TeamFollowTarget == null)
            {
                return false;
            }

            if (this.IsFlying && !m_TeamFollowTarget.IsFlying)
            {
                vPosition = new Vector3(m_TeamFollowTarget.ObjTransform.position.x, ObjTransform.position.y, m_TeamFollowTarget.ObjTransform.position.z);
            }
            else
            {
                vPosition = m_TeamFollowTarget.ObjTransform.position;
            }
            m_vNextPosition = vPosition;
            return true;
        }

        /// <summary>
        /// Horizontal only when the player flies and the leader walks, matching GetNextPosition,
        /// which keeps the player's height in that case.
        /// </summary>
        private float GetTargetSqrDistance()
        {
            if (m_TeamFollowTarget == null)
            {
                return (ObjTransform.position - m_vNextPosition).sqrMagnitude;
            }

            if (this.IsFlying && !m_TeamFollowTarget.IsFlying)
            {
                Vector3 temp = ObjTransform.position - m_TeamFollowTarget.ObjTransform.position;
                temp.y = 0;
                return temp.sqrMagnitude;
            }
            else
            {
                return (ObjTransform.position - m_TeamFollowTarget.ObjTransform.position).sqrMagnitude;
            }
        }

        /// <summary>
        /// True when fly states already match, or when a switch was started or can't start now;
        /// false stops this frame's follow step (no leader, or no flying function, which also ends
        /// follow). Near the leader it lands or takes off to match; far away it only takes off.
        /// </summary>
        private bool RequestChangeFlyState(bool bCloseToLeader)
        {
            if (m_TeamFollowTarget == null)
            {
                return false;
            }

            if (IsFlying == m_TeamFollowTarget.IsFlying)
            {
                return true;
            }

            if (bCloseToLeader)
            {
                if (IsCanFlyStateChange)
                {
                    if (IsFlying && IsCanLand)
                    {
                        ChangeFlyModeRequest(false, true);
                        isChanging = true;
                    }
                    else if (!IsFlying)
                    {
                        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.Flying))
                        {
                            LeaveTeamFollow();
                            return false;
                        }
                        ChangeFlyModeRequest(true, true);
                        isChanging = true;
                        isChangeMoveState = false;
                    }
                }
            }
            else if (!IsFlying && IsCanFlyStateChange)
            {
                if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.Flying))
                {
                    LeaveTeamFollow();
                    return false;
                }
                ChangeFlyModeRequest(true, true);
                isChanging = true;
                isChangeMoveState = false;
            }
            return true;
        }

        /// <summary>
        /// On the ground, toggles the mount once when exactly one of the two is mounted (MountID 0
        /// or more); isChangeMoveState blocks repeats until both match again or the leader is gone.
        /// In the air it turns speed-up on once the leader uses it.
        /// </summary>
        private void UpdateMoveState()
        {
            if (!IsFlying)
            {
                if (m_TeamFollowTarget != null && !m_TeamFollowTarget.IsFlying
                    && isChangeMoveState == false)
                {
                    if ((m_TeamFollowTarget.MountID >= 0 && MountID < 0)
                        || (m_TeamFollowTarget.MountID < 0 && MountID >= 0))
                    {
                        AskRideMount();
                        isChangeMoveState = true;
                    }
                }
                else if ((m_TeamFollowTarget == null
                    || (m_TeamFollowTarget.MountID >= 0 && MountID >= 0)
                    || (m_TeamFollowTarget.MountID < 0 && MountID < 0))
                    && isChangeMoveState == true)
                {
                    isChangeMoveState = false;
                }
            }
            else
            {
                if (m_TeamFollowTarget != null && m_TeamFollowTarget.IsSpeedup && !IsSpeedup
                    && isChangeMoveState == false)
                {
                    SetSpeedUp(!IsSpeedup);
                    isChangeMoveState = true;
                }
                else if (IsSpeedup && isChangeMoveState == true)
                {
                    isChangeMoveState = false;
                }
            }
        }

        #endregion

        #region ==UserAutoMatch==

        public void OnUserAutoMatch()
        {
            m_fUserAutoMatchStartTime = Time.time;
            m_bSendMessage = false;
        }

        public void OnUserCancleAutoMatch()
        {
            this.TeamManager.RequestUserAutoMatch(-1);
        }

        /// <summary>
        /// Once auto-match has run 360 s, asks once whether to keep waiting: OK restarts the timer
        /// through OnUserAutoMatch, Cancel sends RequestUserAutoMatch(-1).
        /// </summary>
        public void UserAutoMatchUpdate()
        {
            if (this.TeamManager.UserAutoMatchTargetId < 0)
            {
                return;
            }
            if (m_bSendMessage)
            {
                return;
            }
            if (Time.time - m_fUserAutoMatchStartTime >= 360)
            {
                m_bSendMessage = true;
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1053}"), null, OnUserAutoMatch, OnUserCancleAutoMatch);
            }
        }
        #endregion

        #region ==Team==
        /// <summary>
        /// 从队伍中离开或加入队伍
        /// </summary>
        public void OnJoinOrQuitTeam()
        {
            // Refreshes team-dependent state and quietly stops following.
            OnTeamIdChange();
            LeaveTeamFollow(false);
        }
        #endregion

        #region ==TempManual==

        /// <summary>
        /// Every write restarts the 10 s decay timer read by UpdateTempManual.
        /// </summary>
        public int TempManualClickCount
        {
            get { return m_fTempManualClickCount; }
            set
            {
                m_fTempManualClickCount = value;
                m_fTempManualClickReleaseTime = 0f;
            }
        }

        /// <summary>
        /// m_fTempManualTime -1 means not in temporary manual mode; any other value is seconds
        /// since the last movement in that mode.
        /// </summary>
        public bool IsTempManualModel
        {
            get { return m_fTempManualTime != -1; }
        }

        /// <summary>
        /// Only while auto combat or auto-search runs. In temporary manual mode the timer counts up
        /// from 0 and restarts while moving; after TIME_RELEASE_MANUAL (2 s) of standing,
        /// automation resumes. Otherwise the click count decays by one per 10 s, so a count of 3
        /// reaches 0 after about 30 s.
        /// </summary>
        private void UpdateTempManual()
        {
            if (GameManager.gameManager.IsAutoCombat || GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                if (IsTempManualModel)
                {
                    if (IsMoving)
                    {
                        m_fTempManualTime = 0f;
                    }
                    m_fTempManualTime += Time.deltaTime;
                    if (m_fTempManualTime >= TIME_RELEASE_MANUAL)
                    {
                        LeaveTempManualModel();
                    }
                    return;
                }

                if (TempManualClickCount > 0)
                {
                    m_fTempManualClickReleaseTime += Time.deltaTime;
                    if (m_fTempManualClickReleaseTime >= 10f)
                    {
                        TempManualClickCount--;
                    }
                }
            }
        }

        /// <summary>
        /// Pauses auto combat or auto-search for manual control: tip 3800 only when newly entering,
        /// timer restarted at 0, click count reset; auto combat also drops the pending skill and
        /// stops picking up.
        /// </summary>
        public void EnterTempManualModel()
        {
            if (GameManager.gameManager.IsAutoCombat)
            {
                CEventManager.Instance.FireEvent(EEventType.ES_TempManualModelChange, true);
                if (!IsTempManualModel)
                {
                    MessageTipManager.ShowTips(3800);
                }
                CurUseSkillId = -1;
                m_fTempManualTime = 0f;
                TempManualClickCount = 0;
                DropItemManager.Instance.StopPick();
            }

            if (GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                CEventManager.Instance.FireEvent(EEventType.ES_TempManualModelChange, true);
                if (!IsTempManualModel)
                {
                    MessageTipManager.ShowTips(3800);
                }
                m_fTempManualTime = 0f;
                TempManualClickCount = 0;
            }
        }

        /// <summary>
        /// Auto combat restarts fully. For auto-search, when IsCanAutoMissionGJ is false the search
        /// stops and auto combat starts instead; otherwise auto-search resumes through
        /// LeaveTempManual.
        /// </summary>
        public void LeaveTempManualModel()
        {
            if (GameManager.gameManager.IsAutoCombat)
            {
                CEventManager.Instance.FireEvent(EEventType.ES_TempManualModelChange, false);
                BreakWillEnterAutoCombat();
                OnBeginAutoCombat();
                ClearTempManualTime();
                MessageTipManager.ShowTips(3801);
            }

            if (GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                CEventManager.Instance.FireEvent(EEventType.ES_TempManualModelChange, false);
                if (IsTempManualModel)
                {
                    ClearTempManualTime();
                    MessageTipManager.ShowTips(3801);
                }

                if (!GameManager.gameManager.MissionManager.IsCanAutoMissionGJ())
                {
                    GameManager.gameManager.AutoSearch.Stop();
                    BreakWillEnterAutoCombat();
                    OnBeginAutoCombat();
                    return;
                }
                GameManager.gameManager.AutoSearch.LeaveTempManual();
            }
        }

        public void ClearTempManualTime()
        {
            m_fTempManualTime = -1;
            TempManualClickCount = 0;
        }

        #endregion

        #region ==AutoCombat==

        /// <summary>
        /// m_nSearchRange is the target radius around m_AutoCombatStarPos, m_nHpPercentUseDrug the
        /// HP percent that triggers drug use, m_nSkillUseDrug the per-index skill flags read by
        /// OnBeginAutoCombat. Awake, ResetAutoCombat and OnBeginAutoCombat overwrite them.
        /// </summary>
        private int m_nTmpCombatNpcId = -1;
        private int m_nSearchRange = 15;
        private int m_nHpPercentUseDrug = 50;
        private int m_nSkillUseDrug = 31;
        private int m_nCaredMissionId = -1;
        /// <summary>
        /// Item id of the HP drug taken from the backpack, and the shop id bought when none is
        /// left.
        /// </summary>
        private int m_nHpDragItemId = 102000001;
        private int m_nShopItemId_Hp = 40000001;

        /// <summary>
        /// A call counter, not seconds: UpdateUseDrug raises it by 1 on each qualifying call
        /// without a drug and buys at 60; OnBeginAutoCombat sets it to 60 so the first shortage
        /// buys at once.
        /// </summary>
        private float m_BuyHpCDTime = 60;
        private MyTimer m_HpDragTimer = new MyTimer();
        /// <summary>
        /// Skill requested through SetAutoCombatNextSkill; SelectSkill prefers it for about 1 s
        /// after m_fNextSkillSetTime.
        /// </summary>
        private int m_nNextSkill = -1;
        private float m_fNextSkillSetTime;
        private float m_fPickDropCheckTime = 0f;
        private float TIME_PICKDROP_INTERVAL = 0.5f;
        public Vector3 m_AutoCombatStarPos = Vector3.zero;
        private float m_fSecondUpdate = -1;

        /// <summary>
        /// Requires the AutoCombat function flag and not flying (tip 3802); restarts the idle wait
        /// and sets up auto combat.
        /// </summary>
        public void EnterAutoCombat()
        {
            if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.AutoCombat))
                return;

            if (IsFlying)
            {
                MessageTipManager.ShowTips(3802);
                return;
            }

            BreakWillEnterAutoCombat();
            OnBeginAutoCombat();
        }

        /// <summary>
        /// Starts auto combat without EnterAutoCombat's function and flying checks.
        /// </summary>
        public void EnterTmpAutoCombat(int nCaredMissionId)
        {
            OnBeginAutoCombat();
        }

        // 如果玩法系统依赖自动战斗属性，那么需要监听这个消息
        public void ResetAutoCombat()
        {
            // Reloads preferences and, when auto combat is running, rebuilds it so range and skill
            // priorities follow the new values.
            m_nSearchRange = PlayerPreferenceData.AutoCombatRange;
            m_nHpPercentUseDrug = PlayerPreferenceData.AutoCombatHpUseDrug;
            m_nSkillUseDrug = PlayerPreferenceData.AutoCombatSkillUseDrug;

            if (GameManager.gameManager.IsAutoCombat)
            {
                OnBeginAutoCombat();
            }
        }

        /// <summary>
        /// Sets up a run of auto combat: records the start position, turns IsAutoCombat on, picks
        /// the search range, resets next-skill, temp manual and pickup state, and marks which owned
        /// skills auto combat may use through PriorityAutoCombat. Without the AutoCombat function
        /// it returns after the first two steps.
        /// </summary>
        private void OnBeginAutoCombat()
        {
            m_BuyHpCDTime = 60;
            m_AutoCombatStarPos = Position;

            if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.AutoCombat))
                return;

            // 挂机锁定
            GameManager.gameManager.IsAutoCombat = true;
            if (GameManager.gameManager.IsInCopyScene)
            {
                Tab_SceneClass commonSceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(
                    GameManager.gameManager.RunningScene);
                if (commonSceneClass != null)
                {
                    // Copy scenes search three times ZoneSize: ZoneSize 10 gives 30.
                    m_nSearchRange = commonSceneClass.ZoneSize * 3;
                }
            }
            else if (Utils.IsInYiLuoZhanJing(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
            {
                m_nSearchRange = 10;
            }
            else if (Utils.IsInShenShiKuangMai(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
            {
                m_nSearchRange = 10;
            }
            else
            {
                m_nSearchRange = PlayerPreferenceData.AutoCombatRange;
            }
            m_nHpPercentUseDrug = PlayerPreferenceData.AutoCombatHpUseDrug;
            m_nSkillUseDrug = PlayerPreferenceData.AutoCombatSkillUseDrug;
            m_nNextSkill = -1;
            ClearTempManualTime();
            m_fPickDropCheckTime = TIME_PICKDROP_INTERVAL;

            DropItemManager.Instance.StopPick();
            AdaptDelegate();
            CEventManager.Instance.FireEvent(EEventType.ShowAutoCombatUIEffect);

            Tab_OccupationBase menPaiTab = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
            if (menPaiTab == null)
            {
                return;
            }

            //各种技能是否能用于自动战斗
            byte[] funcValue = GameManager.gameManager.PlayerDataPool.FunctionOpen;

            // Blood-awakened players use the possessed model's skill list; others get a copy of
            // MenPaiSkills, so adding the star-soul skill leaves PlayerDataPool's list unchanged.
            List<int> skillList = null;
            if (BloodAwakenId > 0)
            {
                Tab_BloodPossessed bpTab = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(BloodAwakenId);
                if (bpTab != null)
                {
                    Tab_BloodPossessedModel bpmTab = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(bpTab.JobModelIDList[MenPai / 10 - 1]);
                    if (bpmTab != null)
                    {
                        skillList = bpmTab.SkillIDList;
                    }
                }
            }
            else
            {
                skillList = new List<int> { };
                skillList.AddRange(GameManager.gameManager.PlayerDataPool.MenPaiSkills);
            }

            if (skillList == null)
            {
                return;
            }

            if (GameManager.gameManager.PlayerDataPool.XingHunData.IsStarSoulSkillLearn() && !skillList.Contains(menPaiTab.StarSoulSkillId)) skillList.Add(menPaiTab.StarSoulSkillId);

            // Each owned skill starts at priority 0 and becomes 1 when it matches list entry j and
            // the flag at index j of m_nSkillUseDrug is set. Entries 1 to 6, outside blood
            // awakening, also need their function-open flag, and entry 6 needs the star-soul skill
            // learned.
            for (int i = 0; i < OwnSkillInfo.Length; i++)
            {
                if (OwnSkillInfo[i].SkillId < 0)
                    continue;

                OwnSkillInfo[i].PriorityAutoCombat = 0;
                for (int j = 0; j < skillList.Count; j++)
                {
                    int shenTongSkillId = 0;
                    int tmpSkill = -1;

                    if (BloodAwakenId >= 0 && skillList[j] != OwnSkillInfo[i].SkillId)
                    {
                        continue;
                    }

                    // A learned ShenTong variant replaces the list entry when both ids agree after
                    // dividing by 100: entry 10203 with ShenTong 10205 (both 102) matches owned
                    // skill 10205.
                    if (BloodAwakenId < 0)
                    {
                        List<int> shenTongList = GameManager.gameManager.PlayerDataPool.GetShenTongList();
                        for (shenTongSkillId = 0; shenTongSkillId < shenTongList.Count; shenTongSkillId++)
                        {
                            if (skillList[j] / 100 == shenTongList[shenTongSkillId] / 100)
                            {
                                tmpSkill = shenTongList[shenTongSkillId];
                            }
                        }
                    }
                    if (tmpSkill == -1)
                    {
                        tmpSkill = skillList[j];
                    }

                    if (tmpSkill != OwnSkillInfo[i].SkillId)
                    {
                        continue;
                    }
                    if (!BitOperator.GetBitFlag(m_nSkillUseDrug, j))
                    {
                        continue;
                    }
                    OwnSkillInfo[i].PriorityAutoCombat = 1;
                    if (j >= 1 && j <= 6 && BloodAwakenId < 0)
                    {
                        bool bEnabled = false;
                        switch (j)
                        {
                            case 1:
                                bEnabled = BitOperator.GetBitFlag(funcValue, (int)EFunctionOpen.ShenTongSkill1);
                                break;
                            case 2:
                                bEnabled = BitOperator.GetBitFlag(funcValue, (int)EFunctionOpen.ShenTongSkill2);
                                break;
                            case 3:
                                bEnabled = BitOperator.GetBitFlag(funcValue, (int)EFunctionOpen.ShenTongSkill3);
                                break;
                            case 4:
                                bEnabled = BitOperator.GetBitFlag(funcValue, (int)EFunctionOpen.ShenTongSkill4);
                                break;
                            case 5:
                                bEnabled = BitOperator.GetBitFlag(funcValue, (int)EFunctionOpen.ShenTongSkill5);
                                break;
                            case 6:
                                bEnabled = GameManager.gameManager.PlayerDataPool.XingHunData.IsStarSoulSkillLearn();
                                break;
                            default:
                                break;
                        }
                        if (!bEnabled)
                        {
                            OwnSkillInfo[i].PriorityAutoCombat = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears auto-combat state only when it was on; the idle wait restarts either way.
        /// </summary>
        public void LeaveAutoCombat()
        {
            if (GameManager.gameManager.IsAutoCombat)
            {
                GameManager.gameManager.IsAutoCombat = false;
                m_nTmpCombatNpcId = -1;
                CEventManager.Instance.FireEvent(EEventType.ShowAutoCombatUIEffect);
                m_SkillCore.NextSkillId = -1;
                m_nNextSkill = -1;
                MoveTarget = null;
                ClearTempManualTime();
                m_fPickDropCheckTime = 0.0f;
                DropItemManager.Instance.StopPick();
            }
            BreakWillEnterAutoCombat();
            return;
        }

        // Update在立即战斗失败时调用，在下一个战斗/拾取周期再做尝试
        public bool UpdatePickUp()
        {
            // 如果正在拾取或者背包已经满了，本次拾取和战斗检查流程就结束
            bool bPicking = false;
            // Returns true while a pickup walk is in progress, which makes UpdateAutoCombat skip
            // fighting; a pickup whose walk stopped is ended. Otherwise, every
            // TIME_PICKDROP_INTERVAL (0.5 s) with AutoPickUp under 50, a new pickup starts when
            // moving is allowed, the bag has room and drops are available.
            if (DropItemManager.Instance.IsPicking)
            {
                if (IsMoving == false)
                {
                    DropItemManager.Instance.StopPick();
                }
                else
                {
                    bPicking = true;
                }
            }
            else
            {
                m_fPickDropCheckTime += Time.deltaTime;
                if (m_fPickDropCheckTime >= TIME_PICKDROP_INTERVAL && GameManager.gameManager.PlayerDataPool.AttrData.AutoPickUp < 50)
                {
                    m_fPickDropCheckTime = 0.0f;
                    if (IsCanOperate_Move() && !BackPackIsFull(-1, false) && DropItemManager.Instance.DropItemsCanPickup.Count > 0)
                    {
                        // 背包不满，且拾取开关打开，且现在可以Pickup才会进入Update
                        bPicking = DropItemManager.Instance.BeginPickDropItem();
                    }
                }
            }
            return bPicking;
        }

        /// <summary>
        /// Per-frame step. Death ends auto combat; temporary manual mode pauses it. When off in a
        /// copy scene, it waits 8 s from the last player action, then runs
        /// FindCopyMissionAndAutoSearch. When on: pickups come first, passes are throttled to 0.1 s
        /// of realtime unless a next skill is queued, nothing happens before CopySceneStartTime, a
        /// lost target is replaced, and a valid target gets SelectSkill's choice through
        /// UseSkillOpt.
        /// </summary>
        public void UpdateAutoCombat()
        {
            if (IsDie())
            {
                LeaveAutoCombat();
                return;
            }

            if (IsTempManualModel)
                return;

            if (!GameManager.gameManager.IsAutoCombat)
            {
                if (GameManager.Instance.IsInCopyScene)
                {
                    // 0 marks the wait as not started yet.
                    if (m_fWaitMissAutoSearch == 0.0f)
                    {
                        m_fWaitMissAutoSearch = Time.time;
                    }
                    else
                    {
                        if (Time.time - m_fWaitMissAutoSearch > 8.0f)
                        {
                            FindCopyMissionAndAutoSearch();
                            m_fWaitMissAutoSearch = Time.time;
                        }
                    }
                }

                return;
            }

            if (UpdatePickUp())
                return;

            // 限制技能释放频率,当前帧释放技能就不处理了，除非要释放的技能不是当前正在释放的技能
            if (Time.realtimeSinceStartup - m_fAutoLastTime < 0.1f && m_nNextSkill == -1)
            {
                return;
            }

            if (GameManager.Instance.IsInCopyScene && GameManager.Instance.CopySceneStartTime > ServerTimeHelper.CurServerTime)
            {
                return;
            }

            m_fAutoLastTime = Time.realtimeSinceStartup;

            // 特殊处理：在该副本中目标离得太远时，先寻路回到坐标(43, 17)
            if (GameManager.gameManager.PlayerDataPool.CopySceneId == 803 && GameManager.gameManager.PlayerDataPool.CurSceneClassId == 203)
            {
                if (SelectTarget != null && Vector3.Distance(SelectTarget.Position, new Vector3(43, 57, 0)) > 68)
                {
                    AutoSearchPoint vMissLocaPoint = new AutoSearchPoint(203, 43, 17, -1);
                    vMissLocaPoint.ChangeSenceType = 2;
                    GameManager.gameManager.AutoSearch.BuildPath(vMissLocaPoint, false, false, 2, OnAutoStopAutoCombat);
                    return;
                }
            }

            // 客户端需要维护目标是否可用，比如切换场景，那么战斗对手应该被刷新
            if (!IsCanAttackObj(SelectTarget))
            {
                SeekNewTarget();
            }

            // 只要找到可以战斗的对象，就开启战斗
            if (IsCanAttackObj(SelectTarget))
            {
                UseSkillOpt(SelectSkill(), null);
            }
            else
            {
                // No target: in an unfinished copy scene it looks for the next mission path;
                // onFindNoEnemy then runs when set.
                if (GameManager.Instance.IsInCopyScene && !GameManager.Instance.IsCopySceneEnd)
                    FindCopyMissionAndAutoSearch();

                if (onFindNoEnemy != null) onFindNoEnemy();
            }
        }

        // 在去下一个手动任务位置的AutoSearch完成回调里开始自动战斗
        private void OnAutoStopAutoCombat(params object[] vParams)
        {
            EnterAutoCombat();
        }

        /// <summary>
        /// Replaces a missing, dead, non-enemy or flying-player target through SeekNewTarget.
        /// </summary>
        private void UpdateCurrentTarget()
        {
            if (SelectTarget == null)
            {
                SeekNewTarget();
                return;
            }

            if (SelectTarget.IsDie() || !Reputation.IsEnemy(SelectTarget))
            {
                SeekNewTarget();
                return;
            }

            if (SelectTarget.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
            {
                Obj_OtherPlayer playerObj = SelectTarget as Obj_OtherPlayer;
                if (playerObj != null && playerObj.IsFlying)
                {
                    SeekNewTarget();
                }
            }
        }

        /// <summary>
        /// Scene 54 uses the type-ordered search, every other scene the plain nearest search; the
        /// chosen target is selected without walking.
        /// </summary>
        private void SeekNewTarget()
        {
            Obj_Character objChar = null;
            if (GameManager.gameManager.m_RunningScene == 54)
            {
                objChar = GetCanAttackTarInBrawlCS();
            }
            else
            {
                objChar = GetCanAttackTar();
            }
            if (objChar != null)
            {
                OnSelectTarget(objChar, false);
            }
        }

        /// <summary>
        /// Resets the copy-scene idle wait start to now.
        /// </summary>
        public void BreakWillEnterAutoCombat()
        {
            m_fWaitMissAutoSearch = Time.time;
        }

        /// <summary>
        /// Fires when HP is below m_nHpPercentUseDrug percent of max, the timer allows, the player
        /// is alive and the drug is off cooldown. Example: MaxHP 10000 at 50 gives 5000, so CurHp
        /// 4999 triggers. A backpack drug is used when possible; otherwise m_BuyHpCDTime counts up
        /// and a purchase happens at 60.
        /// </summary>
        public void UpdateUseDrug()
        {
            if (!m_HpDragTimer.IsSetTimer())
            {
                // The timer starts once with (30, 0); CountingTimer(Time.frameCount) then gates
                // each use.
                m_HpDragTimer.BeginTimer(30, 0);
            }

            // 该场景是否允许使用药品？不允许就直接返回
            int curSceneId = GameManager.gameManager.RunningScene;
            if (DataInstance<Tab_SceneClass>.Instance.GetDataById(curSceneId).CanUseMedicine)
            {
                Tab_CommonItem vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nHpDragItemId);
                if (vItemInfo == null)
                {
                    return;
                }
                // 如果血量低于设定百分比
                if ((m_selfAttr.MaxHP * m_nHpPercentUseDrug / 100) > m_selfAttr.CurHp
                    && m_HpDragTimer.CountingTimer(Time.frameCount)
                    && !(ObjManager.Instance.MainPlayer).BaseAttr.Die
                    && GameManager.gameManager.PlayerDataPool.CoolDownData.WhetherOutCd(vItemInfo.CooldownId))
                {
                    // 查看背包里有没有药，有就使用，
                    CItem Item = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(m_nHpDragItemId);
                    if (Item != null && CheckUseItem(Item, false))
                    {
                        UseItem(Item);
                    }
                    else
                    {
                        // 没有就计时，到时间进入购买流程
                        if (m_BuyHpCDTime >= 60)
                        {
                            m_BuyHpCDTime = 0;
                            AutoBuyHp();
                        }
                        else
                        {
                            m_BuyHpCDTime = m_BuyHpCDTime + 1;
                        }
                    }
                }
            }
        }

        // 买药流程。如果是金币不够，提示玩家
        private void AutoBuyHp()
        {
            // Buys through a server request only when the currency of GoldType covers PayGold;
            // otherwise tip 60007.
            Tab_ShopItem itemInfo = DataInstance<Tab_ShopItem>.Instance.GetDataById(m_nShopItemId_Hp);
            if (itemInfo == null)
            {
                UnityEngine.Debug.LogError(string.Format("表 Tab_ShopItem ID 为 {0} 的数据不存在", m_nShopItemId_Hp));
                return;
            }
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(itemInfo.GoldType) < itemInfo.PayGold)
            {
                MessageTipManager.ShowTips(60007);
            }
            else
            {
                GC_SearchFriend_Ret.CG_GuaJiOperation_Ask msg = new GC_SearchFriend_Ret.CG_GuaJiOperation_Ask();

                msg.Type = (int)GC_SearchFriend_Ret.CG_GuaJiOperation_Ask.EnumOptType.Medicine;
                NetworkSystem.Instance.SendMessage(msg);
            }
        }

        #region 战斗选项

        // 战斗选择技能
        public int SelectSkill()
        {
            // A queued next skill wins: it is returned and, once more than 1 s old, cleared in the
            // same call. Otherwise the highest-Priority ready skill is returned, or -1. The scan
            // runs from the last index down and >= lets later-visited entries win ties: equal
            // Priority at indexes 2 and 5 returns index 2.
            int nSkillId = -1;
            if (m_nNextSkill > 0)
            {
                nSkillId = m_nNextSkill;
                if (Time.time - m_fNextSkillSetTime > 1)
                {
                    m_nNextSkill = -1;
                }
            }
            else
            {
                // MaxPriority存储可以影响自动战斗释放技能的效果
                int nMaxPriority = -1;
                // 查找可用的战斗技能
                for (int j = OwnSkillInfo.Length - 1; j >= 0; j--)
                {
                    int nUsedId = OwnSkillInfo[j].SkillId;
                    if (nUsedId != -1
                        && OwnSkillInfo[j].PriorityAutoCombat > 0
                        && OwnSkillInfo[j].CDTime <= 0
                        && CheckBeforUseSkill(nUsedId))
                    {
                        Tab_SkillEx commonSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nUsedId);
                        if (commonSkillEx != null && commonSkillEx.Priority >= nMaxPriority)  //这里使用大于等于的是为了让最后添加的技能优先执行
                        {
                            nSkillId = nUsedId;
                            nMaxPriority = commonSkillEx.Priority;
                        }
                    }
                }
            }

            return nSkillId;
        }

        /// <summary>
        /// 按对象类型降序遍历，返回自动战斗起点附近最近的可攻击目标
        /// </summary>
        /// <returns>可攻击的目标</returns>
        Obj_Character GetCanAttackTarInBrawlCS()
        {
            // 按对象类型降序排序
            Dictionary<int, Obj> objPools = ObjManager.Instance.ObjPools.OrderByDescending(o =>
            {
                return o.Value.ObjType;
            }).ToDictionary(o =>
            {
                return o.Key;
            }, p =>
            {
                return p.Value;
            });
            // Same search as GetCanAttackTar over a copy ordered by descending ObjType; with
            // strict < the first of equally near targets in that order is kept. RoleBaseId 553700
            // NPCs are skipped.
            float nDistance = m_nSearchRange;
            Obj_Character TargetObj = null;
            foreach (var value in objPools.Values)
            {
                if (value != null)
                {
                    Obj_Character objChar = value as Obj_Character;
                    if (IsCanAttackObj(objChar))
                    {
                        if (objChar.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC)
                        {
                            Obj_NPC npc = objChar as Obj_NPC;
                            if (npc != null && npc.RoleBaseId == 553700)
                                continue;
                        }
                        float dc = Vector3.Distance(m_AutoCombatStarPos, objChar.Position);
                        if (dc < nDistance)
                        {
                            nDistance = dc;
                            TargetObj = objChar;
                        }
                    }
                }
            }
            return TargetObj;
        }

        /// <summary>
        /// 返回自动战斗起点附近最近的可攻击目标
        /// </summary>
        /// <returns>可攻击的目标</returns>
        Obj_Character GetCanAttackTar()
        {
            // Distance is measured from m_AutoCombatStarPos rather than the player, so targets
            // stay near where auto combat began; the nearest attackable one within m_nSearchRange
            // wins, skipping RoleBaseId 553700 NPCs.
            System.Collections.Generic.Dictionary<int, Obj> objPools = ObjManager.Instance.ObjPools;
            float nDistance = m_nSearchRange;
            Obj_Character TargetObj = null;
            foreach (var value in objPools.Values)
            {
                if (value != null)
                {
                    Obj_Character objChar = value as Obj_Character;
                    if (IsCanAttackObj(objChar))
                    {
                        if (objChar.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_NPC)
                        {
                            Obj_NPC npc = objChar as Obj_NPC;
                            if (npc != null && npc.RoleBaseId == 553700)
                                continue;
                        }
                        float dc = Vector3.Distance(m_AutoCombatStarPos, objChar.Position);
                        if (dc < nDistance)
                        {
                            nDistance = dc;
                            TargetObj = objChar;
                        }
                    }
                }
            }
            return TargetObj;
        }

        /// <summary>
        /// 判断指定的目标是否可以攻击（是否死亡、出生中、阵营、飞行等）
        /// </summary>
        /// <param name="targetObjCharacter">指定的目标</param>
        /// <returns>是否可以攻击指定的目标</returns>
        bool IsCanAttackObj(Obj_Character targetObjCharacter)
        {
            if (targetObjCharacter == null)
            {
                return false;
            }

            if (targetObjCharacter.IsDie())
            {
                return false;
            }

            if (targetObjCharacter.IsBorning())
            {
                return false;
            }

            // Neutral targets count as attackable as well as enemies.
            if (!Reputation.IsEnemy(targetObjCharacter) && !Reputation.IsNeutral(targetObjCharacter))
            {
                return false;
            }

            if (targetObjCharacter.ObjType == GameDefine_Globe.OBJ_TYPE.OBJTYPE_OTHERPLAYER)
            {
                Obj_OtherPlayer pPlayerObj = targetObjCharacter as Obj_OtherPlayer;
                if (pPlayerObj != null && pPlayerObj.IsFlying)
                {
                    return false;
                }
            }

            return true;
        }

        private delegate void OnFindNoEnemy();

        /// <summary>
        /// Set by AdaptDelegate: FindNoEnemyCommon in every scene but 999, where it stays null.
        /// </summary>
        private OnFindNoEnemy onFindNoEnemy;

        private void AdaptDelegate()
        {
            onFindNoEnemy = null;
            int runningScene = GameManager.gameManager.RunningScene;
            if (runningScene != 999)
            {
                    onFindNoEnemy = FindNoEnemyCommon;
            }
        }

        private void FindNoEnemyCommon()
        {
        }

        #endregion

        /// <summary>
        /// Picks a stored preference by SelectRoleNum 0 to 3; any other value gives 0.
        /// </summary>
        private int GetUsedSkillValueSymbolByMenPai()
        {
            int nResult = 0;
            switch (GameManager.gameManager.SelectRoleNum)
            {
                case 0:
                    nResult = PlayerPreferenceData.UsedSkillValueSymbolJL;
                    break;
                case 1:
                    nResult = PlayerPreferenceData.UsedSkillValueSymbolLX;
                    break;
                case 2:
                    nResult = PlayerPreferenceData.UsedSkillValueSymbolQM;
                    break;
                case 3:
                    nResult = PlayerPreferenceData.UsedSkillValueSymbolQL;
                    break;
            }
            return nResult;
        }

        // 取得技能开关数据中的符号值
        private int GetByteOfSkillSymbol(int i)
        {
            // Returns decimal digit i of the preference value, counting from the ones digit; i 4
            // returns everything above the fourth digit. Example: 43210 gives 0 for i 0, 2 for i 2
            // and 4 for i 4; other i give 0.
            int nSkillVal = GetUsedSkillValueSymbolByMenPai();

            int nResult = 0;
            switch (i)
            {
                case 0:
                    nResult = nSkillVal % 10;
                    break;
                case 1:
                    nResult = (nSkillVal % 100) / 10;
                    break;
                case 2:
                    nResult = (nSkillVal % 1000) / 100;
                    break;
                case 3:
                    nResult = (nSkillVal % 10000) / 1000;
                    break;
                case 4:
                    nResult = (nSkillVal / 10000);
                    break;
                default:
                    nResult = 0;
                    break;
            }
            return nResult;
        }

        public bool FindCopyMissionAndAutoSearch()
        {
            return GameManager.gameManager.MissionManager.FindCopyMissionAndAutoSearch();
        }

        /// <summary>
        /// Queues a skill for SelectSkill, stamped with the current time for its 1 s lifetime.
        /// </summary>
        public void SetAutoCombatNextSkill(int nSkillId)
        {
            m_nNextSkill = nSkillId;
            m_fNextSkillSetTime = Time.time;
        }

        /// <summary>
        /// Clears the queued skill when it was the one used, and always ends the 1 s movement lock
        /// held in RequestSkill.
        /// </summary>
        public void OnAutoCombatUseSkill(int nSkillId)
        {
            if (m_nNextSkill == nSkillId)
            {
                m_nNextSkill = -1;
            }
            this.RequestSkill = -1;
        }

        /// <summary>
        /// Starts at once when an attackable target is near the current position. Otherwise returns
        /// false if the notify box is already open, or if the go-to switch, auto-search, running
        /// auto combat or a missing hang-up spot applies; in the remaining case it shows the notify
        /// box and still returns true.
        /// </summary>
        public bool BeginAutoCombat()
        {
            // 刷新玩家Start在自动战斗中的记录点
            m_AutoCombatStarPos = Position;
            // 先检查附近是否存在敌人，如果存在则启动战斗，不存在则弹出提示框是否前往挂机点
            if (GetCanAttackTar() != null)
            {
                EnterAutoCombat();
                return true;
            }
            else if(UIManager.GetUIByUIInfo(UIInfo.UIAutoCombatNotifyBox) != null)
            {
                return false;
            }
            else if (GameManager.gameManager.GoToAutoCombatSwitch || GameManager.gameManager.AutoSearch.IsAutoSearching
                || GameManager.gameManager.IsAutoCombat || MiniMapData.GetPerfectGuaJiOffLineId() == -1)
            {
                // 如果正在自动寻路，启动自动战斗但没有找到坐标，不叠加弹窗。如果跳转失败，也不弹窗
                return false;
            }
            else
            {
                UIManager.ShowUI(UIInfo.UIAutoCombatNotifyBox, (bSync, vParam) =>
                {
                    CEventManager.Instance.FireEvent(EEventType.AutoCombatBeginFailed);
                });
            }
            return true;
        }
        #endregion

        /// <summary>
        /// Paths to the point with stop range 2 and clears the saved world-boss position so it
        /// isn't reused.
        /// </summary>
        public void RequestGoToPosition(int nSceneId, int nSceneInstId, float fPosX, float fPosZ)
        {
            AutoSearchPoint vAdaptiveWorldPoint = new AutoSearchPoint(nSceneId, fPosX, fPosZ, nSceneInstId);
            GameManager.gameManager.AutoSearch.BuildPath(vAdaptiveWorldPoint, true, true, 2f, null);
            GameManager.gameManager.PlayerDataPool.WorldBossData.ClearPosition();
        }

        /// <summary>
        /// In the boss's scene (field type, or instance 0) the client paths there with stop range
        /// 4.5 and enters auto combat on arrival; class 3 bosses (Class / 100) start auto combat at
        /// once. In any other scene the boss id and optional position are saved and movement is
        /// cancelled; GoToBossOnEnterScene resumes the trip after the next scene entry.
        /// </summary>
        public void RequestGotoBoss(int nBossId, int nSceneInstId = 0, float fPosX = 0, float fPosZ = 0)
        {
            PlayerData tmpTool = GameManager.gameManager.PlayerDataPool;

            // Cleared first so a failed lookup leaves no pending trip.
            tmpTool.WorldBossData.GoToBossId = -1;

            // 世界BOSS挂机数据检查
            Tab_WorldBoss pTab_WorldBoss = DataInstance<Tab_WorldBoss>.Instance.GetDataById(nBossId);

            if (pTab_WorldBoss == null)
            {
                return;
            }

            bool bAutoSearch = false;
            int bossClass = pTab_WorldBoss.Class / 100;

            if (tmpTool.CurSceneClassId == pTab_WorldBoss.SceneID)
            {
                // 该场景是我们想要的，检查当前场景是否支持自动寻路
                Tab_SceneClass cacheClassTable = DataInstance<Tab_SceneClass>.Instance.GetDataById(pTab_WorldBoss.SceneID);
                if (cacheClassTable != null)
                {
                    if (cacheClassTable.Type == (int)GameDefine_Globe.SCENE_TYPE.TYPE_FIELD) // 野外客户端自动寻路。
                    {
                        bAutoSearch = true;
                    }
                    else if (tmpTool.CurSceneInstId == 0)
                    {
                        bAutoSearch = true;
                    }
                }
            }

            if (bAutoSearch)
            {
                if (bossClass != 3)
                {
                    if (GameManager.gameManager.AutoSearch.IsAutoSearching)
                    {
                        GameManager.gameManager.AutoSearch.ClearData();
                    }

                    AutoSearchPoint vMissLocaPoint = new AutoSearchPoint(pTab_WorldBoss.SceneID, pTab_WorldBoss.PosX, pTab_WorldBoss.PosZ, -1);
                    vMissLocaPoint.InitMonsterSearch(pTab_WorldBoss.Param);
                    GameManager.gameManager.AutoSearch.BuildPath(vMissLocaPoint, true, true, 4.5f, AutoPathCallBack);
                    CEventManager.Instance.FireEvent(EEventType.GotoWorldBossPosition, true, pTab_WorldBoss.Id);
                    return;
                }
                EnterAutoCombat();
            }
            else
            {
                // 离开当前场景
                tmpTool.WorldBossData.ClearPosition();
                tmpTool.WorldBossData.GoToBossId = nBossId;
                // Position is stored only when non-zero; GoToBossOnEnterScene uses the same test
                // to choose GoToPosition over GoToBoss.
                if (0 != fPosX || fPosZ != 0)
                {
                    tmpTool.WorldBossData.SceneInstId = nSceneInstId;
                    tmpTool.WorldBossData.PosX = fPosX;
                    tmpTool.WorldBossData.PosZ = fPosZ;
                }
                CancelAllMoveOpt(!GameManager.gameManager.AutoSearch.SceneCached.IsEmpty(), true);
            }
        }

        /// <summary>
        /// 进入场景之后看是否需要自动寻路，并处理相应事件。
        /// </summary>
        public void GoToBossOnEnterScene()
        {
            // Called from Start: resumes a trip saved by RequestGotoBoss, dropping it when the
            // boss row is gone.
            PlayerData tmpTool = GameManager.gameManager.PlayerDataPool;
            // 是否已经记录想去世界BOSS挂机。
            if (tmpTool.WorldBossData.GoToBossId < 0)
                return;
            if (tmpTool.WorldBossData.PosX != 0 || tmpTool.WorldBossData.PosZ != 0)
            {
                StartCoroutineManager.inst.StartCoroutine(GoToPosition());
                return;
            }
            Tab_WorldBoss tab = DataInstance<Tab_WorldBoss>.Instance.GetDataById(tmpTool.WorldBossData.GoToBossId);
            if (tab == null)
            {
                tmpTool.WorldBossData.GoToBossId = -1;
                return;
            }
            StartCoroutineManager.inst.StartCoroutine(GoToBoss());
        }

        /// <summary>
        /// Waits frame by frame for the camera to unlock, network messages to flow and loading to
        /// end, then paths to the saved position; a missing boss row clears the pending trip.
        /// </summary>
        public IEnumerator GoToPosition()
        {
            while (CameraLogic.Instance != null && CameraLogic.Instance.m_bIsLock == true)
            {
                yield return new WaitForEndOfFrame();
            }
            while (NetworkSystem.Instance.CanProcessMsg == false)
            {
                yield return new WaitForEndOfFrame();
            }
            while (LoadingWindow.IsLoading)
            {
                yield return new WaitForEndOfFrame();
            }
            Tab_WorldBoss tab = DataInstance<Tab_WorldBoss>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.WorldBossData.GoToBossId);
            if (tab == null)
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.GoToBossId = -1;
                GameManager.gameManager.PlayerDataPool.WorldBossData.ClearPosition();
            }
            else
            {
                RequestGoToPosition(tab.SceneID, GameManager.gameManager.PlayerDataPool.WorldBossData.SceneInstId, GameManager.gameManager.PlayerDataPool.WorldBossData.PosX, GameManager.gameManager.PlayerDataPool.WorldBossData.PosZ);
            }
            yield break;
        }

        // 挂机协程
        public IEnumerator GoToBoss()
        {
            // Same three waits as GoToPosition, then RequestGotoBoss runs again in the new scene.
            while (CameraLogic.Instance != null && CameraLogic.Instance.m_bIsLock == true)
            {
                yield return new WaitForEndOfFrame();
            }
            while (NetworkSystem.Instance.CanProcessMsg == false)
            {
                yield return new WaitForEndOfFrame();
            }
            while (LoadingWindow.IsLoading)
            {
                yield return new WaitForEndOfFrame();
            }
            RequestGotoBoss(GameManager.gameManager.PlayerDataPool.WorldBossData.GoToBossId);
            yield break;
        }

        /// <summary>
        /// 自动战斗近身到达后进行攻击
        /// </summary>
        /// <param name="param"></param>
        private void AutoPathCallBack(params object[] param)
        {
            // Clears the selection so auto combat picks the nearest target at the destination.
            SelectTarget = null;
            EnterAutoCombat();
        }

        /// <summary>
        /// Besides the base icon, mirrors the state into WorldBossData and asks the main UI to
        /// refresh.
        /// </summary>
        public override void SetHeadZhanLingIcon(bool bShow)
        {
            base.SetHeadZhanLingIcon(bShow);
            GameManager.gameManager.PlayerDataPool.WorldBossData.SetTuTengActive(bShow);
            CEventManager.Instance.FireEvent(EEventType.Event_MainUIDevTu);
        }

        /// <summary>
        /// -1 means not in temporary manual mode; TIME_RELEASE_MANUAL is the standing time in
        /// seconds that ends it.
        /// </summary>
        public float m_fTempManualTime = -1;
        private float TIME_RELEASE_MANUAL = 2;

        /// <summary>
        /// World boss whose PK radius the player is in, or -1; lets UpdateWorldBossPK react only on
        /// entering or leaving.
        /// </summary>
        private int m_nLastBossId = -1;

        // 看世界BOSS场景数据，检查相应的PK模式设置。
        private void UpdateWorldBossPK()
        {
            // Once per second outside instances (CurSceneInstId 0), each boss row in the current
            // scene with PKDistance 0 or more and a class (Class / 100) other than 3 or 10 is
            // tested by x-z distance. Entering records the boss, raises the PK model to
            // PK_MODEL_STATE if lower (not class 6) and shows boss info (not class 9; class 11
            // only for zone events). Leaving that boss lowers the PK model to the scene's
            // PkModeAutoChange if higher (not class 6) and hides the info.
            if (this.m_fCheckPKDestacneTime > Time.time)
            {
                return;
            }
            int nOldPkModle = GameManager.gameManager.PlayerDataPool.EnterSceneCache.PkModelId;
            this.m_fCheckPKDestacneTime = Time.time + 1.0f;
            // 仅在非副本状态下检查
            if (m_playDataTool.CurSceneInstId != 0)
            {
                return;
            }
            Vector3 vTmpNearPos = Vector3.zero;
            Vector3 vTmpPlayerPos = Vector3.zero;
            var worldBoss = DataInstance<Tab_WorldBoss>.Instance.GetData();
            foreach (var item in worldBoss)
            {
                int nClass = item.Value.Class / 100;
                if (nClass == 3 ||
                    nClass == 10 ||
                    item.Value.PKDistance < 0)
                {
                    continue;
                }
                if (item.Value.Type != (int)DataCenter.ActionEventType.ACTIONEVENT_EXT && m_playDataTool.CurSceneInstId <= 0)
                {
                    if (m_playDataTool.CurSceneClassId != item.Value.SceneID)
                        continue;
                    vTmpNearPos.Set(item.Value.PosX, 0, item.Value.PosZ);
                    vTmpPlayerPos = this.ObjTransform.position;
                    vTmpPlayerPos.y = 0;
                    // Squared distances skip the root: PKDistance 30 gives 900, so a player 40
                    // units away (1600) is outside.
                    if ((vTmpPlayerPos - vTmpNearPos).sqrMagnitude >= Mathf.Pow(item.Value.PKDistance, 2))
                    {
                        if (m_nLastBossId == item.Key)
                        {
                            m_nLastBossId = -1;
                            if (nClass != 6) // 策划只要求领地战特殊处理
                            {
                                Tab_SceneClass sceneClass = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
                                if (sceneClass != null)
                                {
                                    if (nOldPkModle > sceneClass.PkModeAutoChange)
                                    {
                                        ChangePKModel(sceneClass.PkModeAutoChange, true);
                                    }
                                }
                            }
                            CEventManager.Instance.FireEvent(EEventType.UpdateBossInfo, false, -1);
                        }
                    }
                    else
                    {
                        if (m_nLastBossId != item.Key)
                        {
                            m_nLastBossId = item.Key;
                            if (nClass != 6 && nOldPkModle < (int)EPKModel.PK_MODEL_STATE)
                            {
                                ChangePKModel((int)EPKModel.PK_MODEL_STATE, true);
                            }
                            if (nClass != 9)
                            {
                                if (nClass == 11)
                                {
                                    if (item.Value.Type == (int)DataCenter.ActionEventType.ACTIONEVENT_ZONE)
                                    {
                                        CEventManager.Instance.FireEvent(EEventType.UpdateBossInfo, true, m_nLastBossId);
                                    }
                                }
                                else
                                {
                                    CEventManager.Instance.FireEvent(EEventType.UpdateBossInfo, true, m_nLastBossId);
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// For bosses with attention users: one already in WorldAttentionedList leaves it once
        /// respawned; any other boss respawning within 300000 of CurServerTime is queued for the
        /// attention display, and the icon event fires only when the queue was empty before. With
        /// the millisecond reading of CurServerTime used for DateTime elsewhere here, that window
        /// is five minutes.
        /// </summary>
        public void UpdateWorldBoss()
        {
            WorldBossData tmpWorldBossData = this.m_playDataTool.WorldBossData;
            var worldBossDatas = m_playDataTool.WorldBossData.DicWorldBossData;
            foreach (var item in worldBossDatas)
            {
                if (item.Value.AttentionInfo.AttentionUser.Count > 0)
                {
                    if (tmpWorldBossData.WorldAttentionedList.Contains(item.Key))
                    {
                        if (item.Value.RespawnTime <= ServerTimeHelper.CurServerTime)
                        {
                            tmpWorldBossData.WorldAttentionedList.Remove(item.Key);
                        }
                    }
                    else
                    {
                        if (item.Value.RespawnTime > ServerTimeHelper.CurServerTime)
                        {
                            if (item.Value.RespawnTime - ServerTimeHelper.CurServerTime <= 300000)
                            {
                                bool _isShowAttentionIcon = tmpWorldBossData.ShowAttentionList.Count <= 0;

                                tmpWorldBossData.ShowAttentionList.Enqueue(item.Key);
                                tmpWorldBossData.AddAttentionList(item.Key);

                                if (_isShowAttentionIcon)
                                {
                                    CEventManager.Instance.FireEvent(EEventType.ShowWorldBossAttentionIcon);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// bNoTips sets IsNoTips on the request; otherwise the field keeps its default.
        /// </summary>
        private void ChangePKModel(int nModel, bool bNoTips)
        {
            GC_SearchFriend_Ret.CG_ChangePkModel Msg = new GC_SearchFriend_Ret.CG_ChangePkModel();
            Msg.PkModelId = nModel;
            if (bNoTips)
            {
                Msg.IsNoTips = true;
            }
            NetworkSystem.Instance.SendMessage(Msg);
        }

    }

}
