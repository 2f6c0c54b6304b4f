/*
 * Models a player character in the scene and is shared with the main player object, so many steps
 * check ObjType and send server messages only for the main player. Init copies an Obj_Init_Data
 * into attributes, picks the shown model from blood-awaken, BianShen and occupation tables, then
 * starts navigation, flight and the name board. The board arrives later in OnLoadNameBoard, so
 * head-info code null-checks m_playerHeadInfo. Update runs the flight state machine or ground
 * movement, ticks the ShouHu and XingHun companions, then idle, wing-effect and blood-awaken
 * timers. Flight advances curFlyState from TAKINGOFF through READY_IDLE or READY_FLY to landing
 * and NOT_FLY.
 */
using System;
using UnityEngine;
using Games.Scene;
using Games.Animation_Modle;
using Shark;
using System.Collections.Generic;
using System.Collections;
using Games.GlobeDefine;
using ixlavo.hotfix;

namespace Games.LogicObj
{
    /// <summary>
    /// Most fields hold values sent by the server and copied in Init; many of the int ids use -1
    /// for none, and Awake puts each of them back to that default before Init runs.
    /// </summary>
    public class Obj_OtherPlayer : Obj_Character
    {
        /// <summary>
        /// Callback type stored by TakeOff and Land; OnFlyTakeOffFinish and OnFlyLand each invoke
        /// their stored callback once and then set it to null, so a callback never fires twice.
        /// </summary>
        public delegate void FlyDelegate();
        /// <summary>
        /// Reset to empty in Awake and again at the start of every UpdateEveryFrame, so any value
        /// written elsewhere lasts at most until this object's next update.
        /// </summary>
        public string OtherPlayerMoveTag = string.Empty;
        /// <summary>
        /// -1 until Init copies initData.m_Guid; UpdateNameBoardInfo compares it with the main
        /// player's GUID and UpdateChiJiRankId looks it up in the ChiJi player list.
        /// </summary>
        private Int64 m_GUID = -1;
        public Int64 GUID
        {
            get{ return m_GUID; }
            set{ m_GUID = value; }
        }
        private Int64 m_GuildGuid = -1;
        public virtual Int64 GuildGuid
        {
            get{ return m_GuildGuid; }
            set{ m_GuildGuid = value; }
        }
        /// <summary>
        /// Effect currently played by ShowKylinAndAttrEffect, kept so it can be stopped before
        /// another one starts; -1 means nothing is playing.
        /// </summary>
        private int m_kylinEffectId = -1;
        public virtual int GuildPosition{get; set;}
        public virtual string GuildName{get; set;}
        public virtual string PartnerName{get; set;}
        public virtual Int64 PartnerGuid{get; set;}
        public virtual int PvpCamp{get; set;}
        /// <summary>
        /// Occupation value; table lookups turn it into a zero-based index by dividing by the
        /// EMenPai_10 value and subtracting one, and GetMountNameBoardHeight switches on it
        /// directly.
        /// </summary>
        private int m_nMenPai = -1;
       
        private int m_fellowID;
        public int FellowID
        {
            get { return m_fellowID; }
            set { m_fellowID = value; }
        }
        public bool IsWildEnemyForMainPlayer
        {
            get;
            set;
        }
        /// <summary>
        /// Set by OnLoadNameBoard once the head-info prefab arrives; it is null before that and
        /// after Dispose, so every method that uses it checks for null first.
        /// </summary>
        public PlayerHeadInfo m_playerHeadInfo;
		private string m_strTitleInvestitive;
		public string StrTitleInvestitive 
		{ 
			get{ return m_strTitleInvestitive; } 
			set{ m_strTitleInvestitive = value; } 
		}
		private int m_CurTitleID;
		public int CurTitleID 
		{ 
			get{ return m_CurTitleID; } 
			set{ m_CurTitleID = value; } 
		}
		private int m_nLevel;
		/// <summary>
		/// -1 until Init sets it; writing through VipCost also refreshes the head board.
		/// </summary>
		private int m_nVipCost = -1;
		private int m_nPkModle = -1;
		public virtual int MenPai 
		{ 
			get{ return m_nMenPai; } 
			set{ 
					m_nMenPai = value; 
				} 
		}
		public virtual int Level 
		{ 
			get{ return m_nLevel; } 
			set{ m_nLevel = value; } 
		}
		public int VipCost 
		{ 
			get{ return m_nVipCost; }
			set
            {
                // The value is stored before OnVipCostChange runs because the refresh reads
                // m_nVipCost. During Init the board is not loaded yet, so the refresh has no
                // visible effect until OnLoadNameBoard calls ShowNameBoard.
                m_nVipCost = value;
                OnVipCostChange();
            }
		}
		public virtual int PkModle { 
			get{ return m_nPkModle;} 
			set{m_nPkModle = value;} 
		}
		private bool m_bIsInMainPlayerPKList = false;
		public bool IsInMainPlayerPKList
		{
			get { return m_bIsInMainPlayerPKList; }
			set { m_bIsInMainPlayerPKList = value; }
		}

		/// <summary>
		/// Mount object built by RideMount and dropped by DestroyMount. MountID holds the requested
		/// mount; it can stay set while no mount object exists, which SetVisible uses to ride the
		/// mount once the model is shown.
		/// </summary>
		private Obj_Mount m_MountObj;
		private int m_MountID = -1;
        private int m_BianShenId = -1;
        private int m_ModelVisualID = -1;
        private int m_CurWeaponDataID = -1;
        private int m_CurWeaponModelID = -1;

        int m_nTeamId = 0;
        public  virtual int TeamId
        {
            get { return m_nTeamId; }
            set { m_nTeamId = value; }
        }

        /// <summary>
        /// -1 when no blood awaken is active, and the BloodAwakenId setter stores 0 as -1.
        /// ShowModelID switches to the blood-awaken model whenever this field is 0 or more.
        /// </summary>
        protected int m_nBloodAwakenId = -1;
        /// <summary>
        /// While true, UpdateFly stops right after advancing its message timers, and
        /// CanPlayRecreationAnimation refuses idle actions.
        /// </summary>
        private bool m_bInTeamShipNotCanAttacked = false;

        public Obj_Mount MountObj
        {
            get{ return m_MountObj; }
            set{ m_MountObj = value; }
        }
        public virtual int MountID
        {
            get { return m_MountID; }
            set { m_MountID = value; }
        }
        public virtual int ModelVisualID
        {
            get { return m_ModelVisualID; }
            set { m_ModelVisualID = value; }
        }
        public virtual int CurWeaponDataID
        {
            get { return m_CurWeaponDataID; }
            set { m_CurWeaponDataID = value; }
        }
        public virtual int CurWeaponModelID
        {
            get { return m_CurWeaponModelID; }
            set { m_CurWeaponModelID = value; }
        }

        /// <summary>
        /// Per-avatar colour data handed to weapon reloads in ChangePlayerWeaponModel and to
        /// FittingTool in InitModelColor.
        /// </summary>
        protected List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> m_AvatarColorInfos;
        public virtual List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfos
        {
            get { return m_AvatarColorInfos; }
            set { m_AvatarColorInfos = value; }
        }

        public virtual int BianShenId
        {
            get { return m_BianShenId; }
            set { m_BianShenId = value; }
        }
        private int m_nTeamShipId;
        public virtual int TeamShipId
        {
            get { return m_nTeamShipId; }
            set { m_nTeamShipId = value; }
        }
        
        /// <summary>
        /// Created on the first ShowShouHu, ticked in Update, destroyed by EndShouHu; ShouHuId is
        /// -1 whenever no companion is meant to exist.
        /// </summary>
        private Obj_ShouHu m_ShouHuLogic = null;
        public int ShouHuId = -1;
        public Obj_ShouHu ShouHuLogic
        {
            get { return m_ShouHuLogic; }
        }

        /// <summary>
        /// For players other than the main player, ChangePlayerWeaponModel passes this value as
        /// both the old and the new star count.
        /// </summary>
        public int StarCount = 0;
        /// <summary>
        /// Raised by OnBloodAwaken for a positive id; within this class only Awake lowers it again.
        /// </summary>
        public bool IsEnteringBlood = false;

        private int m_XingHunId = -1;
        public virtual int XingHunSelectId
        {
            get { return m_XingHunId; }
            set { m_XingHunId = value; }
        }
        private Obj_XingHun m_XingHunObj = null;
        public Obj_XingHun XingHunObj
        {
            get { return m_XingHunObj; }
            set { m_XingHunObj = value; }
        }
        /// <summary>
        /// Time.time at which UpdateBlood ends the current blood awaken; -1 means no timer is
        /// running.
        /// </summary>
        private float m_BloodAwakenEndTime = -1;
        /// <summary>
        /// Reapplies the same defaults as the field initialisers after base.Awake, so every field
        /// used by flight, mounting, companions and the name board starts from its none value, and
        /// finally marks the object as OBJ_TYPE_OTHERPLAYER.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            OtherPlayerMoveTag = string.Empty;
            m_GUID = -1;
            m_GuildGuid = -1;
            m_kylinEffectId = -1;
            m_nMenPai = -1;
            m_nVipCost = -1;
            m_nPkModle = -1;
            m_MountID = -1;
            m_BianShenId = -1;
            m_ModelVisualID = -1;
            m_CurWeaponDataID = -1;
            m_CurWeaponModelID = -1;
            ShouHuId = -1;
            StarCount = 0;
            IsEnteringBlood = false;
            m_XingHunId = -1;
            m_BloodAwakenEndTime = -1;
            ACCELERATE_EFFECT_ID = 3000;
			DICTSTR_FLY_MAX = "#{11201}";
			DICTSTR_FLY_MIN = "#{11202}";
			DICTSTR_WINGPOW_COST = "#{11205}";
			
			m_bIsFlying = false;
			m_bIsSpeedup = false;
			m_fFlySpeed =  12f;
            // Boosted speed is derived rather than set: 12 * 1.5 = 18, the same as the field
            // initialiser.
            m_fFlySpeedUp = m_fFlySpeed * 1.5f;
			m_fFlyVerticalCoef = 0.8f;
			m_fFlyStateUpSpeed = 100f;
			m_fFlyStateDownSpeed = 60f;
			m_fFlyStateFowardSpeed = 10f;
			
			// Placeholder flight band and horizontal bounds; InitFly replaces all of them with the
			// running scene's values.
			m_fFlyLine_Min = 30f;
			m_fFlyLine_Max = 100f;
			m_fFlyLine_Default = 40;
            m_fFlyXMin = 0;
            m_fFlyXMax = 0;
            m_fFlyZMin = 0;
            m_fFlyZMax = 0;

			m_vOptVertDir = Vector3.zero;
			m_vCurVertDir = Vector3.zero;
			m_vSyncPos = Vector3.zero;
			m_vSynFace = Vector3.zero;
			m_lDelayTime = 0.0f;
			pathTargetPos = Vector3.zero;
			
			m_fDelayMin = -1f;
			m_fDelayMax = -1f;
            m_LoadAccEffect = false;
			// Equal to CannotReachPos, which means no collision has been reported yet, so the
			// first hit in FlyMoveInDir is always reported to the server.
			m_LastCollisionPosition =  new Vector3(-1000, -1000, -1000);
			
			Idle_Random_Min = 2f;
			Idle_Random_Max = 5f;

			// -1 makes CurWingPower report the pool's maximum until a speed-up response stores a
			// real value.
			m_nCurWingPower = -1;
			m_nWingPowerCostPTS = 1;

            IsShowWing = false;
            
            IsWildEnemyForMainPlayer = false;
            m_ObjType = GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_OTHERPLAYER;

        }
        /// <summary>
        /// base.Dispose runs first; then the ShouHu and XingHun objects are destroyed and the
        /// references to head info, mount, wing, fly callbacks and the speed-up effect are dropped.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            EndShouHu();
            RemoveXingHun();
            m_playerHeadInfo = null;
            m_MountObj       = null;
            m_ShouHuLogic    = null;
            m_XingHunObj     = null;
            m_AvatarColorInfos = null;
            m_WingGo = null;
            m_TakeOffDelegate = null;
            m_LandDelegate = null;
            m_AcceEffect = null;
        }
        /// <summary>
        /// Returns false, with only the early attributes applied, when the shown model has no
        /// Tab_CharModel row; in that case collider sizing, navigation, flight and the name board
        /// are never set up.
        /// </summary>
        public override bool Init(Obj_Init_Data initData)
        {
            // Falls back to the root transform when no object transform was assigned before Init.
            if(null == m_ObjTransform)
            {
                m_ObjTransform = rootTransform;
            }
            // The server's y is ignored; the spawn point is dropped onto the terrain height at x
            // and z.
            m_ObjTransform.position = ActiveScene.GetTerrainPosition(new Vector3(initData.m_fX, 0, initData.m_fZ));
            ServerID =initData.m_ServerID;

            BaseAttr.RoleBaseID = initData.m_RoleBaseID;
            // Temporary speed; it is replaced by initData.m_MoveSpeed further down once the model
            // row has been found.
            BaseAttr.MoveSpeed = 6;
			MenPai = initData.m_nMenPai;
            Level = initData.m_nLevel;
            BaseAttr.Level = initData.m_nLevel;
            BaseAttr.BigLevel = initData.m_bigLevel;
            BaseAttr.SmallLevel = initData.m_smallLevel;
            BaseAttr.WingId = initData.m_wingId;
            BaseAttr.TitleId = initData.m_CurTitleID;
            BianShenId = initData.m_BianShenId;
            ModelVisualID = initData.m_ModelVisualID;
            ModelID = initData.m_CharModelID;
            CurWeaponModelID = initData.m_WeaponModelID;

            AvatarColorInfos = initData.m_AvatarColorList;

            m_nBloodAwakenId = initData.ActiveBloodAwakenId;

            BaseAttr.PkValue = initData.m_nPkValue;
            PvpCamp = initData.m_PvpCamp;
            
            // ShowModelID reads m_nBloodAwakenId, BianShenId, ModelID and MenPai, so all four must
            // already be assigned above before this call.
            int nModelId = ShowModelID;
            AnimationCharModelId = nModelId;

            // A missing model row aborts Init here, before any component, collider or board work.
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nModelId);
            if (null == charModel)
            {
                return false;
            }

            BaseAttr.RoleBaseID = initData.m_RoleBaseID;
			BaseAttr.HeadPic = Utils.GetHeadNameByMenPai((CharacterDefine.MenPai)initData.m_nMenPai);
			BaseAttr.RoleName = initData.m_StrName;
			BaseAttr.MoveSpeed = initData.m_MoveSpeed;
			GUID = initData.m_Guid;
			DeltaHeight = charModel.HeadInfoHeight;
			BaseAttr.Die = initData.m_IsDie;
            BaseAttr.Force = initData.m_Force;
            PkModle = initData.m_PkModel;
            // Setting VipCost calls OnVipCostChange; with the board not yet loaded that refresh
            // does nothing.
            VipCost = initData.m_nOtherVipCost;
            GuildGuid = initData.m_GuildGuid;
            GuildName = initData.m_GuildName;
            GuildPosition = initData.m_GuildPosition;
            PvpCamp = initData.m_PvpCamp;
            IsWildEnemyForMainPlayer = initData.m_bIsWildEnemyForMainPlayer;
            PartnerName = initData.m_PartnerName;
            PartnerGuid = initData.m_PartnerGuid;

            BaseAttr.ChangeJobLevel = initData.m_ChangeJobLevel;
            BaseAttr.ActicityAvatarId = initData.m_nActivityAvatarId;
            BaseAttr.ServerName = initData.m_ServerName;
            BaseAttr.IsInOtherWorld = initData.IsInOtherWorld;
            // Animation logic is added only when missing, while effect logic goes through
            // CheckAndAddComp on every Init.
            if (AnimLogic == null)
            {
                AnimLogic = CheckAndAddComp<AnimationLogic>(rootObj, true);
            }

            ObjEffectLogic = CheckAndAddComp<EffectLogic>(rootObj, true);
            InitEffect();
            InitNavAgent();
            // A player already walking on the server resumes toward its target, which is snapped
            // to terrain like the spawn point.
            if(initData.m_bIsMoving)
            {
                Vector3 targetpos = new Vector3(initData.m_TargetMovePos.x, 0, initData.m_TargetMovePos.z);
                MoveTo(ActiveScene.GetTerrainPosition(targetpos));
            }
			// InitFly may call GoToFlyIdle or GoToLand, both of which use NavAgent, so it has to
			// run after InitNavAgent.
			InitFly(initData.m_FlyData);
			m_strTitleInvestitive = initData.m_strTitleName;
			m_CurTitleID = initData.m_CurTitleID;
			m_bIsInMainPlayerPKList = initData.m_isInMainPlayerPKList;
			
			// PkModle is written again and OptChangPKModle recolours the name board from it;
			// OptStealthLevChange then applies the stealth level just read.
			PkModle = initData.m_PkModel;
			OptChangPKModle();
			StealthLev = initData.m_StealthLev;
			OptStealthLevChange();
			
			MountID = initData.m_MountID;
            TeamId = initData.m_nTeamId;
            m_nTeamShipId = initData.m_nTeamShipId;
			
			// Uniform scale from the model row.
			m_ObjTransform.localScale = new Vector3(charModel.Scale,charModel.Scale,charModel.Scale);
			CapsuleCollider cap = rootObj.GetComponent<CapsuleCollider>();
        	if(null != cap)
			{
				// Collider sizes are divided by Scale because the collider sits under the scaled
				// transform: ModelHeight 2 with Scale 2 gives a local height of 1, which scales
				// back to 2 in the world. Centring at half height puts the capsule's bottom on the
				// pivot.
				cap.height = charModel.ModelHeight/charModel.Scale;
				cap.radius = charModel.ModelRadius/charModel.Scale;
				cap.center=new Vector3(0.0f,cap.height/2,0.0f);
			}
			// Server facing is converted by Utils.DirServerToClient before it is applied.
			m_ObjTransform.localRotation = Utils.DirServerToClient(initData.m_fDir);
            
            // Starts loading the head board; its content is filled when OnLoadNameBoard runs.
            InitNameBoard();
            CombatState = initData.CombatState;

            // Star soul, XingHun and ShouHu ids are only recorded here; the star soul object
            // reference is cleared.
            ShowStarSoulId = initData.m_nShowStarSoul;
            StarSoulStepLevel = initData.m_nStarSoulStepLevel;
            XingHunSelectId = initData.m_nXingHunId;
            ShouHuId = initData.m_nShouHuId;
            StarCount = initData.m_nStarCount;
            m_StarSoulObj = null;
            return true;
        }
        /// <summary>
        /// Picks the model to display in priority order: the blood-awaken model for this
        /// occupation, then the BianShen vehicle's role model, then ModelID, filled from the
        /// occupation default when negative. A missing row at any step falls through to the next
        /// step.
        /// </summary>
        public override int ShowModelID
        {
            get
            {
                if (m_nBloodAwakenId >= 0)
                {
                    Tab_BloodPossessed table = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(m_nBloodAwakenId);
                    if (null != table)
                    {
                        // A MenPai equal to the EMenPai_10 value gives index 0, and JobModelIDList
                        // is indexed directly with the result.
                        int nMenPai = MenPai / (int)GameDefine_Globe.EMenPaiType.EMenPai_10 - 1;
                        Tab_BloodPossessedModel modelTable = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(table.JobModelIDList[nMenPai]);
                        if (null != modelTable)
                        {
                            return modelTable.CharModelID;
                        }
                    }
                }

                Tab_Vehicle vehicleTable = DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId);
                if (null != vehicleTable)
                {
                    Tab_RoleBaseAttr roleBaseTable = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vehicleTable.RoleBaseId);
                    if (null != roleBaseTable)
                    {
                        return roleBaseTable.CharModelID;
                    }
                }

                // The getter writes back: a negative ModelID is replaced by the occupation's
                // default model so later reads skip this lookup. Without an occupation row the
                // negative id is returned as is.
                if (ModelID < 0)
                {
                    Tab_OccupationBase occupationTable = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                    if (null != occupationTable)
                    {
                        ModelID = occupationTable.DefaultModel;
                    }
                }
                return ModelID;
            }
        }
        public virtual int ShowWeaponModelId
        {
            get
            {
                // Same write-back as ShowModelID: a negative weapon model id is filled from the
                // occupation's default weapon and cached in CurWeaponModelID.
                if (CurWeaponModelID < 0)
                {
                    Tab_OccupationBase occupationTable = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
                    if (null != occupationTable)
                    {
                        CurWeaponModelID = occupationTable.DefaultWeapon;
                    }
                }
                return CurWeaponModelID;
            }
        }
        public int BloodAwakenId
        {
            get
            {
                return m_nBloodAwakenId;
            }
            set
            {
                // 0 is stored as -1, so callers testing >= 0 or > 0 both treat an id of 0 as no
                // blood awaken.
                m_nBloodAwakenId = value;
                if (m_nBloodAwakenId == 0)
                {
                    m_nBloodAwakenId = -1;
                }
            }
        }

        public virtual bool InTeamShipNotCanAttacked
        {
            get { return m_bInTeamShipNotCanAttacked; }
            set { m_bInTeamShipNotCanAttacked = value; }
        }

        public override void OnReloadModelOver(UnityEngine.GameObject objModel, int nCharModelId)
        {
            base.OnReloadModelOver(objModel, nCharModelId);
            // A model reloaded while flying and alive is put into the hover wait animation instead
            // of a ground state.
            if (IsFlying && CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_DIE)
            {
                SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT, -1, true);
            }
        }

        public override void OnChangeModel()
        {
            // Leaves the mount before the base class changes the model.
            GetOffMount();
            base.OnChangeModel();
        }
        public override void OnReloadModleOver()
        {
            base.OnReloadModleOver();
            // Rides the recorded mount again once the new model is ready.
            if(MountID != -1)
            {
                RideOrUnMount(MountID);
            }
        }
        void OnBecameVisible()
        {
            // When visible again: shows the board, re-enables the model only when IsVisibleChar
            // allows and restarts its animation, and re-applies the corpse pose for a dead player.
            ModelInViewPort = true;
            if (m_HeadInfoBoard != null)
            {
                m_HeadInfoBoard.SetActive(true);
            }

            if (ModelNode != null &&IsVisibleChar())
            {
                ModelNode.SetActive(true);
                ResetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_INVALID, -1);
            }
            if (IsDie())
            {
                OnCorpse();
            }

        }

        void OnBecameInvisible()
        {
            // The board is hidden only when IsVisibleChar is true, while the model node is always
            // hidden.
            ModelInViewPort = false;
            if (m_HeadInfoBoard != null && IsVisibleChar())
            {
                m_HeadInfoBoard.SetActive(false);
            }

            if (ModelNode != null)
            {
                ModelNode.SetActive(false);
            }
        }

        protected void ShowKylinAndAttrEffect(int kylinEffectID, int attrEffectID)
        {
            // Without the LUpperArmPoint bind point nothing plays and the tracked id is cleared.
            // Otherwise the previous effect is stopped and a non-negative kylinEffectID is played,
            // so passing -1 only stops the current effect.
            if (ObjEffectLogic == null || !ObjEffectLogic.IsHaveBindPoint("LUpperArmPoint"))
            {
                m_kylinEffectId = -1;
                return;
            }
            if (m_kylinEffectId >= 0)
            {
                ObjEffectLogic.StopEffect(m_kylinEffectId);
            }
            m_kylinEffectId = kylinEffectID;
            if (m_kylinEffectId >= 0)
            {
                ObjEffectLogic.PlayEffect(m_kylinEffectId);
            }
        }

        public override void Update()
        {
            // base.Update runs first; then exactly one of the flight update or ground target
            // movement runs, depending on IsFlying.
            base.Update();
            if (IsFlying)
            {
                UpdateFly();
            }
            else
            {
                UpdateTargetMove();
            }

            // Companions are ticked from here, so they advance only while this player updates.
            if (m_ShouHuLogic != null)
            {
                m_ShouHuLogic.ProcessUpdate();
            }
            if (m_XingHunObj != null)
            {
                m_XingHunObj.ProcessUpdate();
            }
            UpdateEveryFrame();
        }

        /// <summary>
        /// Runs after movement each frame: clears the move tag, then checks idle recreations, the
        /// wing effect timer and the blood-awaken end time, in that order.
        /// </summary>
        private void UpdateEveryFrame()
        {
            OtherPlayerMoveTag = string.Empty;
            UpdateRecreations();
            UpdateWingEffect();
            UpdateBlood();
        }

        protected override void UpdateTargetMove()
        {
            // Ground movement is skipped while flying, even when this is called from somewhere
            // other than Update.
            if (IsFlying)
            {
                return;
            }
            base.UpdateTargetMove();
        }

        
        public override bool IsShowNameBoard()
        {
            return CanShowNameBoard();            
        }
        
        
        /// <summary>
        /// Rebuilds the whole board (name, title, JingJie, awake and ZhanLing icons, colours, guild
        /// and partner text, ChiJi rank, companion boards) and then hides parts according to
        /// CanShowNameBoard and CanShowTitle.
        /// </summary>
        public override void ShowNameBoard()
        {
            if (m_HeadInfoBoard)
            {
                m_HeadInfoBoard.SetActive(true);
            }
            if (m_playerHeadInfo != null)
            {
                // Both parts are switched on first; the checks near the end switch off whatever
                // should not show.
                m_playerHeadInfo.ShowOriginalHeadInfo(true);
                m_playerHeadInfo.ShowTitle(true);
                Tab_AdvancedBase advanceData = RealmData.GetAdvancedDataByLevel(BaseAttr.BigLevel);
                m_NameBoard.text = BaseAttr.RoleName;
                if (advanceData != null)
                {
                    m_playerHeadInfo.UpdateJingJie(advanceData.Name, BaseAttr.BigLevel);
                }
                if (CanShowAwakeIcon())
                {
                    ShowHeadAwakeIcon();
                }
                else
                {
                    HideHeadAwakeIcon();

                }
                SetHeadZhanLingIcon(CanShowZhanLingIcon());
            }
            SetNameBoardColor();
            UpdateNameBoardOutLineColor();
            UpdateNameBoardInfo();
            UpdateChiJiRankId();
            if (m_StarSoulObj != null && m_StarSoulObj.rootObj.activeSelf)
            {
                m_StarSoulObj.ShowNameBoard();
            }
            if (XingHunObj != null && XingHunObj.rootObj.activeSelf)
            {
                XingHunObj.ShowNameBoard();
            }

            // Neither allowed closes the board; only the title allowed hides the name part and the
            // companion boards; only the name allowed hides the title.
            bool canShowSelf = this.CanShowNameBoard();
            bool canShowTitle = this.CanShowTitle();
            if (!canShowSelf && !canShowTitle)
            {
                this.CloseNameBoard();
            }
            else if (!canShowSelf)
            {
                if (m_playerHeadInfo != null)
                {
                    m_playerHeadInfo.ShowOriginalHeadInfo(false);
                }
                if (m_StarSoulObj != null)
                {
                    m_StarSoulObj.HideNameBoard();
                }
                if (XingHunObj != null)
                {
                    XingHunObj.HideNameBoard();
                }
            }
            else if (!canShowTitle)
            {
                if (m_playerHeadInfo != null)
                {
                    m_playerHeadInfo.ShowTitle(false);
                }
            }

            // Levels above 370 switch on the better-level mark; UpdateBetterLevel applies the same
            // threshold.
            if(m_playerHeadInfo != null)
            {
                if (this.BaseAttr.Level > 370)
                {
                    m_playerHeadInfo.UpdateBetterLvl(true);
                }
                else
                {
                    m_playerHeadInfo.UpdateBetterLvl(false);
                }
            }
            if (m_playerHeadInfo != null)
            {
                // The billboard position is recomputed after all content changes.
                m_playerHeadInfo.m_BillBoard.ResetBillBoardPosition();
            }
        }
        public override void CloseNameBoard()
        {
            base.CloseNameBoard();
            // Also hides the XingHun companion's board.
            if (XingHunObj != null)
            {
                XingHunObj.HideNameBoard();
            }
        }

        protected override bool CanShowNameBoard()
        {
            return base.CanShowNameBoard();
        }
		protected override bool CanShowTitle()
		{
            // Titles are hidden when other player names are masked, when the SystemTitle
            // preference is true, or inside a KuaFu activity scene.
            if (Singleton<ObjManager>.Instance.GetHideMask(GameDefine_Globe.HideMask.HIDEMASK_OTHERPLAYER_NAME))
            {
                return false;
            }

            if (PlayerPreferenceData.SystemTitle == true)
			{
				return false;
			}
			//还有全局屏蔽称号
			if(Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
			{
				return false;
			}
			return true;
		}
		protected void InitNameBoard()
		{
            // 33 and the prefab name are passed to ResourceManager as they stand; the loaded board
            // is delivered to OnLoadNameBoard.
            ResourceManager.LoadHeadInfoPrefab(33, rootObj, "PlayerHeadInfo", new ResourceManager.LoadHeadInfoDelegate(OnLoadNameBoard));
		}
		private void OnLoadNameBoard(GameObject objNameBoard)
		{
			//回调返回时对象不存在
			if (!rootObj)
			{
                // The player was destroyed before the board arrived, so the board is released
                // instead of attached.
                ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
				return;
			}
			
			//不知道为什么会走到这里
			if (m_HeadInfoBoard)
			{
                // A board is already attached; the extra one is released so each player keeps a
                // single board.
                ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
				return;
			}
			
			//绑定预设对象
            m_HeadInfoBoard = objNameBoard;
			// From here the board is bound to this player and becomes the holder of all head-info
			// parts.
			if (null != m_HeadInfoBoard)
			{
                // The PlayerHeadInfo component supplies the name label used as m_NameBoard, and
                // the VIP icon starts hidden.
                m_playerHeadInfo = CheckAndAddComp<PlayerHeadInfo>(m_HeadInfoBoard, true);
				if(m_playerHeadInfo!=null)
				{
					m_NameBoard = m_playerHeadInfo.m_LabelName;
					m_playerHeadInfo.ShowVipIcon(false);
				}
                // The billboard follows rootObj; GetOffMount and OnAnimationFinish rebind it
                // later.
                m_playerHeadInfo.m_BillBoard = m_playerHeadInfo.CheckAndAddComp<BillBoard>(objNameBoard, true);
                m_playerHeadInfo.m_BillBoard.BindObj = rootObj;
                // Now that a board exists, fills it with the current data.
                ShowNameBoard();
			}
		}
        
        /// <summary>
        /// Empty hook for derived classes.
        /// </summary>
        public virtual void UpdateCombatValue()
        {
        }

        protected override void UpdateChiJiRankId()
        {
            // Rank and ChiJi state are hidden first, so they disappear outside scene class 600 or
            // when this player is not in the list.
            if (m_playerHeadInfo == null)
            {
                return;
            }
            if (m_playerHeadInfo.m_ChiJiRankId != null)
            {
                m_playerHeadInfo.m_ChiJiRankId.gameObject.SetActive(false);
            }
            m_playerHeadInfo.ShowIsChiJiRuMo(false);
            if (m_playerHeadInfo != null && GameManager.gameManager.PlayerDataPool.CurSceneClassId == 600)
            {
                int nCnt = 0;
                bool bIsRuMo = false;

                // Linear search by GUID; when nothing matches nCnt ends equal to the list count,
                // which the check below uses to leave the rank hidden.
                for (nCnt = 0; nCnt < GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count; ++nCnt)
                {
                    if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[nCnt].PlayerGuid == GUID)
                    {
                        bIsRuMo = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[nCnt].IsRuMo;
                        break;
                    }
                    
                }
                if (nCnt >= GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count)
                {
                    return;
                }
                // The rank groups list positions by five: positions 0 to 4 show 1, position 7
                // shows 2.
                m_playerHeadInfo.UpdateChiJiRankId((nCnt / 5) + 1);
                m_playerHeadInfo.ShowIsChiJiRuMo(bIsRuMo);
            }
        }
        protected override void UpdateNameBoardInfo() 
        {
            // Fills the VIP, JingJie, ChiJi, title, guild and partner parts of the board; it
            // returns early, leaving later parts unchanged, when a needed role base row is
            // missing.
            if (m_playerHeadInfo != null)
            {
                m_playerHeadInfo.UpdateVipInfo(m_nVipCost);
                Tab_AdvancedBase advanceData = RealmData.GetAdvancedDataByLevel(BaseAttr.BigLevel);
                if (advanceData != null)
                {
                    m_playerHeadInfo.UpdateJingJie(advanceData.Name, BaseAttr.BigLevel);
                }
                m_playerHeadInfo.ShowIsChiJiRuMo(m_IsChiJiRuMo);
                string titleName = "";
                int titleColor = 1;
                Tab_TitleBase TitleBase = null;
                int guildPos = -1;
                string guildName = "";

                // For the main player's own object the guild data comes from the player data pool
                // rather than from this object's fields.
                if(GUID == Singleton<ObjManager>.Instance.MainPlayer.GUID)
                {
                    guildPos = GameManager.gameManager.PlayerDataPool.GuildPosition;
                    guildName = GameManager.gameManager.PlayerDataPool.GuildName;
                }
                else
                {
                    guildPos = GuildPosition;
                    guildName = GuildName;
                }

                // TitleId 0 means no title: TitleBase stays null, the name empty and the colour 1.
                if (this.BaseAttr.TitleId != 0)
                {
                    // This id shows a guild title built from guild name and position, coloured
                    // with that row's quality; without a guild name the text stays empty.
                    if (this.BaseAttr.TitleId == 130000001)
                    {
                        TitleBase = DataInstance<Tab_TitleBase>.Instance.GetDataById(130000001);
                        if (TitleBase != null)
                        {
                            titleColor = TitleBase.Quality;
                        }

                        if (!string.IsNullOrEmpty(guildName))
                            titleName = GameManager.gameManager.PlayerDataPool.HonorData.MakeGuildTitleName(guildName, guildPos);
                    }
                    else if (this.BaseAttr.TitleId == -100)  // 双人成行称号
                    {

                        // -100 shows a partner title: the partner name plus a dictionary suffix
                        // chosen by role sex, coloured with the quality of table row 130000001.
                        TitleBase = DataInstance<Tab_TitleBase>.Instance.GetDataById(130000001);
                        if (TitleBase != null)
                        {
                            titleColor = TitleBase.Quality;
                        }

                        // The main player's own object reads partner name and role from the pool;
                        // other players use their own fields.
                        if (GUID == Singleton<ObjManager>.Instance.MainPlayer.GUID)
                        {
                            Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);
                            if (null == roleBase)
                            {
                                return;
                            }
                            if (roleBase.Sex == 0)
                            {
                                titleName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                            }
                            else
                            {
                                titleName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                            }
                        }
                        else
                        {
                            Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(this.BaseAttr.RoleBaseID);
                            if (null == roleBase)
                            {
                                return;
                            }
                            if (roleBase.Sex == 0)
                            {
                                titleName = PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                            }
                            else
                            {
                                titleName = PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                            }
                        }
                    }
                    else
                    {
                        // Any other id takes name and quality from its own title row; a missing
                        // row leaves the title empty.
                        TitleBase = DataInstance<Tab_TitleBase>.Instance.GetDataById(this.BaseAttr.TitleId);
                        if (TitleBase != null)
                        {
                            titleName = TitleBase.Name;
                            titleColor = TitleBase.Quality;
                        }
                    }
                }
                m_playerHeadInfo.UpdateTitle(TitleBase, titleName, titleColor);
                // UpdateGuildName reports whether links are enabled, and the partner line reuses
                // that flag.
                bool isEnableLink = m_playerHeadInfo.UpdateGuildName(guildName, guildPos, this.BaseAttr.ServerName, this.BaseAttr.IsInOtherWorld);

                // Partner line: shown when the partner GUID is positive, using pool data for the
                // main player and this object's fields otherwise; the suffix depends on whether
                // Sex is 0.
                if (GUID == Singleton<ObjManager>.Instance.MainPlayer.GUID)
                {
                    if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
                    {
                        string PartnerName = "";
                        Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);
                        if (null == roleBase)
                        {
                            m_playerHeadInfo.ClearPartner();
                            return;
                        }
                        if (roleBase.Sex == 0)
                        {
                            PartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                        }
                        else
                        {
                            PartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                        }
                        m_playerHeadInfo.UpdatePartner(PartnerName, isEnableLink);
                    }
                    else 
                    {
                        m_playerHeadInfo.ClearPartner();
                    }
                }
                else
                {
                    if (PartnerGuid > 0)
                    {
                        string PartnerName = "";
                        Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(this.BaseAttr.RoleBaseID);
                        if (null == roleBase)
                        {
                            m_playerHeadInfo.ClearPartner();
                            return;
                        }
                        if (roleBase.Sex == 0)
                        {
                            PartnerName = this.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                        }
                        else
                        {
                            PartnerName = this.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                        }
                        m_playerHeadInfo.UpdatePartner(PartnerName, isEnableLink);
                    }
                    else
                    {
                        m_playerHeadInfo.ClearPartner();
                    }
                }

                // Scene class 600 hides title, partner and title effect and clears JingJie after
                // everything above has been filled.
                if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 600)
                {
                    m_playerHeadInfo.m_spriteTitle.gameObject.SetActive(false);
                    m_playerHeadInfo.m_PartnerLabel.gameObject.SetActive(false);
                    m_playerHeadInfo.m_titleEffectPoint.gameObject.SetActive(false);
                    m_playerHeadInfo.m_labelTitle.gameObject.SetActive(false);
                    m_playerHeadInfo.UpdateJingJie("", eBigLevel.BigLevel_1);
                }
            }
        }
        protected virtual void OnVipCostChange()
        {
            // Virtual so derived classes can react differently to a VIP change.
            UpdateNameBoardInfo();
        }

        /// <summary>
        /// Maps Reputation's board type to a colour: each coloured type reads a hex string from a
        /// Tab_StrDictionary row and uses the hard-coded hex only when that row is missing; any
        /// other type stays white (FFFFFF).
        /// </summary>
        public override Color GetNameBoardColor()
        {
            string colorString = "FFFFFF";
            GameDefine_Globe.ENameBoardType opType = Reputation.GetOtherPlayerNameBoardType(this);
            switch(opType)
            {
                case GameDefine_Globe.ENameBoardType.NAMEBOARD_RED:
                {
                    Tab_StrDictionary tableStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(11129);
                    if(null == tableStr)
                    {
                        colorString = "1FA7E4";
                    }
                    else
                    {
                        colorString = tableStr.StrDictionary;
                    }
                }
                break;
                case GameDefine_Globe.ENameBoardType.NAMEBOARD_GREEN:
                {
                    Tab_StrDictionary tableStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(11132);
                    if(null == tableStr)
                    {
                        colorString = "01F549";
                    }
                    else
                    {
                        colorString = tableStr.StrDictionary;
                    }
                }
                break;
                case GameDefine_Globe.ENameBoardType.NAMEBOARD_PINK:
                {
                    Tab_StrDictionary tableStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(11131);
                    if(null == tableStr)
                    {
                        colorString = "1FA7E4";
                    }
                    else
                    {
                        colorString = tableStr.StrDictionary;
                    }
                }
                break;
                case GameDefine_Globe.ENameBoardType.NAMEBOARD_YELLOW:
                {
                    Tab_StrDictionary tableStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(11140);
                    if(null == tableStr)
                    {
                        colorString = "EC001D";
                    }
                    else
                    {
                        colorString = tableStr.StrDictionary;
                    }
                }
                break;
                case GameDefine_Globe.ENameBoardType.NAMEBOARD_BLACK:
                {
                    Tab_StrDictionary tableStr = DataInstance<Tab_StrDictionary>.Instance.GetDataById(11135);
                    if(null == tableStr)
                    {
                        colorString = "FF0000";
                    }
                    else
                    {
                        colorString = tableStr.StrDictionary;
                    }
                }
                break;
            }

            // Utils.GetColorByString turns the hex string into a Color.
            return Utils.GetColorByString(colorString);
        }
        public override void UpdateNameBoardOutLineColor()
        {
            if (m_playerHeadInfo != null)
            {
                // The outline colour comes from Reputation; the font colour passed with it is
                // fixed.
                Color Nameborder = Utils.GetColorByString(Reputation.GetOtherPlayerOutLineColor(this));
                Color Namefont = Utils.GetColorByString("FF9224");
                m_playerHeadInfo.SetNameOutLineColor(Nameborder, Namefont);
            }
        }

        public void ShowHeadAwakeIcon()
        {
            if (m_playerHeadInfo != null)
            {
                m_playerHeadInfo.ShowAwakeIcon(true);
            }
        }
        public void HideHeadAwakeIcon()
        {
            if (m_playerHeadInfo != null)
            {
                m_playerHeadInfo.ShowAwakeIcon(false);
            }
        }


        public void ShowChiJiRuMo()
        {
            if (m_playerHeadInfo != null)
            {
                m_playerHeadInfo.ShowChiJiIcon(true);
            }
        }

        public void HideChiJiRuMo()
        {
            if (m_playerHeadInfo != null)
            {
                m_playerHeadInfo.ShowChiJiIcon(false);
            }
        }

        public bool CanShowZhanLingIcon()
        {
            // Decided by ObjManager for this player's server id.
            return Singleton<ObjManager>.Instance.CanShowZhanLingIcon(m_ServerID);
        }
        public virtual void SetHeadZhanLingIcon(bool bShow)
        {
            if (m_playerHeadInfo != null)
            {
                m_playerHeadInfo.ShowZhanLingIcon(bShow);
            }
        }

        public virtual void OptChangPKModle()
        {
            // A PK mode change only recolours the name.
            SetNameBoardColor();
        }
        
        /// <summary>
        /// Extra board height while mounted: 0 without a mount or mount row, otherwise the
        /// occupation's entry from the mount row plus FlyAddHeight when flying.
        /// </summary>
        public float GetMountNameBoardHeight()
        {
            if (MountID < 0)
            {
                return 0;
            }
            Tab_CharMount mountTable = DataInstance<Tab_CharMount>.Instance.GetDataById(MountID);
            if(null == mountTable)
            {
                return 0;
            }

            float mountNameBoardHeight = GetMountNameBoardHeight(mountTable, MenPai);
            if (IsFlying)
            {
                mountNameBoardHeight += mountTable.FlyAddHeight;
            }
            return mountNameBoardHeight;
        }

        public float GetMountNameBoardHeight(Tab_CharMount tabCharMount, int nMenPai)
        {
            float fAddHeight = 0f;
            // The four occupation values map to HeadInfoAddHeightList entries 0 to 3; any other
            // value gives 0.
            switch((Games.GlobeDefine.GameDefine_Globe.EMenPaiType)nMenPai)
            {
                case Games.GlobeDefine.GameDefine_Globe.EMenPaiType.EMenPai_10:
                    fAddHeight = tabCharMount.HeadInfoAddHeightList[0];
                    break;
                case Games.GlobeDefine.GameDefine_Globe.EMenPaiType.EMenPai_20:
                    fAddHeight = tabCharMount.HeadInfoAddHeightList[1];
                    break;
                case Games.GlobeDefine.GameDefine_Globe.EMenPaiType.EMenPai_30:
                    fAddHeight = tabCharMount.HeadInfoAddHeightList[2];
                    break;
                case Games.GlobeDefine.GameDefine_Globe.EMenPaiType.EMenPai_40:
                    fAddHeight = tabCharMount.HeadInfoAddHeightList[3];
                    break;
            }
            return fAddHeight;
        }

        /// <summary>
        /// True only when the world boss drop NPC is in the scene and its reward object id equals
        /// this player's server id; every other path returns false.
        /// </summary>
        public bool CanShowAwakeIcon()
        {
            Obj_NPC npcObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(GameManager.gameManager.PlayerDataPool.WorldBossDropNPCId) as Obj_NPC;
            if (npcObj == null)
            {
                return false;
            }
            if (m_ServerID == npcObj.WorldBossRewardObjId)
            {
                return true;
            }
            Obj_OtherPlayer op = Singleton<ObjManager>.Instance.FindObjCharacterInScene(npcObj.WorldBossRewardObjId) as Obj_OtherPlayer;
            if (op != null)
            {
                return false;
            }
            return false;
        }

        public void OnTeamIdChange()
        {
            // Refreshes this player's own board first.
            ShowNameBoard();
            Obj_NPC npcObj = Singleton<ObjManager>.Instance.FindObjCharacterInScene(GameManager.gameManager.PlayerDataPool.WorldBossDropNPCId) as Obj_NPC;
            if (npcObj == null)
            {
                return;
            }
            else
            {
                // With the drop NPC present, every other player or main player object in the pool
                // redraws its board as well; the enumerator is disposed by hand after the loop.
                var enumerator = Singleton<ObjManager>.Instance.ObjPools.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (enumerator.Current.Key == m_ServerID)
                    {
                        continue;
                    }
                    if (enumerator.Current.Value.ObjType != GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_OTHERPLAYER &&
                        enumerator.Current.Value.ObjType != GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                    {
                        continue;
                    }

                    Obj_OtherPlayer op = enumerator.Current.Value as Obj_OtherPlayer;
                    if (op != null)
                    {
                        op.ShowNameBoard();
                    }
                }
                enumerator.Dispose();
            }
        }

        public bool IsCanMount()
        {
            // Mounting needs feature bit 38 open, no BianShen form with a vehicle row, no blood
            // awaken, no binding, and a scene row with IsCanMount.
            if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen,38))
            {
                return false;
            }

            if (BianShenId > 0 && DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId) != null)
            {
                return false;
            }

            if (BloodAwakenId >= 0)
            {
                return false;
            }

            //在挡位中
            if(m_bIsInBind)
            {
                return false;
            }
            Tab_SceneClass sceneTable = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if(null == sceneTable)
            {
                return false;
            }
            if(sceneTable.IsCanMount)
            {
                return true;
            }
            
            return false;
        }

        public override void LateUpdate()
        {
            // Billboard and XingHun late updates run after the base late update.
            base.LateUpdate();
            if (m_playerHeadInfo != null && m_playerHeadInfo.m_BillBoard != null)
            {
                m_playerHeadInfo.m_BillBoard.LateUpdate();
            }
            if (m_XingHunObj != null)
            {
                m_XingHunObj.LateUpdate();
            }
        }

        public virtual void RideOrUnMount(int nMountID)
        {
            // While the model is hidden, another player's mount request is only recorded;
            // SetVisible rides it when the model is shown again.
            if (!m_bVisibleModel && m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_OTHERPLAYER)
            {
                MountID = nMountID;
                return;
            }
            // Positive ids ride; 0 or negative ids dismount.
            if (nMountID > 0)
            {
                RideMount(nMountID);
            }
            else
            {
                // Nothing to dismount: other players still record the id so the stored MountID
                // matches the request.
                if (m_MountObj == null)
                {
                    if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_OTHERPLAYER)
                    {
                        MountID = nMountID;
                    }
                    return;
                }
                UnMount();
            }
            // The projector size is refreshed after a ride or a dismount, but not on the early
            // returns above.
            ProjectorManager.Instance.ChangeSize();
        }
        private void RideMount(int nMountID)
        {
            // Riding the same mount again is a no-op; a different mount is dismounted first.
            if (MountObj != null)
            {
                if (MountID > 0 && MountID == nMountID)
                {
                    return;
                }
                else
                {
                    UnMount();
                }
            }
            // MountID is stored before the table check, so an unknown id leaves MountID set with
            // no mount object.
            MountID = nMountID;
            Tab_CharMount table = DataInstance<Tab_CharMount>.Instance.GetDataById(MountID);
            if (null == table)
            {
                return;
            }
            // A new GameObject carries the Obj_Mount component; InitMount starts loading its model
            // and a sound plays.
            GameObject objMountObj = new GameObject("MountPlayer");
            MountObj = CheckAndAddComp<Obj_Mount>(objMountObj, true);
            if (MountObj != null)
            {
                InitMount(nMountID);
                GameManager.gameManager.SoundManager.PlaySoundEffect(30007, 1);
            }

            // The main player's shadow is re-evaluated after mounting; GetOffMount does the same
            // after dismounting.
            if(ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                Obj_MainPlayer mainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
                if(null != mainPlayer)
                {
                    mainPlayer.ShowShadow(!GameManager.gameManager.ShowShadowProjector);
                }
            }
        }
        private void InitMount(int nMountID)
        {
            // Needs the mount object, its mount row and its model row; any missing one leaves the
            // mount empty.
            if (m_MountObj == null)
            {
                return;
            }
            Tab_CharMount mountTab = DataInstance<Tab_CharMount>.Instance.GetDataById(nMountID);
            if (null == mountTab)
			{
				return;
			}
			Tab_CharModel tableCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(mountTab.ModelId);
			if(null == tableCharModel)
			{
				return;
			}
            if (!rootObj) return;
            MountObj.FirstRide = true;
            MountID = nMountID;
            // Effects are offset by the mount's Y and Z offsets until UnMount or GetOffMount
            // resets them to zero.
            SetEffectOffset(new Vector3(0, mountTab.EffectOffsetY, mountTab.EffectOffsetZ));
            GameManager.Instance.PreLoadMgr.PreloadMountAnim(mountTab);
            // The mount model is loaded through ObjManager with OnAsycLoadMount as the callback,
            // which receives this player and the mount row.
            Singleton<ObjManager>.GetInstance().ReloadMountModel(rootObj, tableCharModel.ResPath, Singleton<ObjManager>.Instance.OnAsycLoadMount, this, mountTab);
        }
		
		public void ChangeHeadPic()
		{
			// Refreshes the head picture from MenPai, then the board height from the shown model,
			// falling back to the role base's model row.
			Games.GlobeDefine.CharacterDefine.MenPai menPai = (Games.GlobeDefine.CharacterDefine.MenPai)MenPai;
			BaseAttr.HeadPic = Utils.GetHeadNameByMenPai(menPai);
			OptHeadPicChange();

            Tab_RoleBaseAttr roleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(BaseAttr.RoleBaseID);
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(ShowModelID);
            if (null == charModel && null != roleBase)
            {
                charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBase.CharModelID);
            }
            if (null != charModel)
            {
                DeltaHeight = charModel.HeadInfoHeight;
            }
		}

        public void UnMount()
        {
            // MountID is cleared first, so checks such as IsOnMount already see no mount during
            // the steps below.
            MountID = -1;
            if (MountObj != null)
            {
                SetEffectOffset(new Vector3(0, 0, 0));
                // Without a Model child under the mount, the mount is simply destroyed; otherwise
                // GetOffMount moves the node back.
                Transform trans = MountObj.rootTransform.Find("Model");
                if (null == trans || null == trans.gameObject)
                {
                    DestroyMount();
                    return;
                }
                else
                {
                    if (rootObj)
                    {
                        GetOffMount();
                        ResetVisibal();
                    }
                }
                GameManager.gameManager.SoundManager.PlaySoundEffect(30008, 1);
            }
            // The XingHun offset is reset whether or not a mount existed.
            if (XingHunObj != null)
            {
                XingHunObj.ResetOffsetY();
            }
        }
        /// <summary>
        /// Reverses riding: the mount root's Model child is reparented under this player, replaces
        /// the player's old Model child, becomes ModelNode, and then the mount is destroyed.
        /// </summary>
        public void GetOffMount()
        {
            if (MountObj != null)
            {
                SetEffectOffset(new Vector3(0, 0, 0));
                Transform trans = MountObj.rootTransform.Find("Model");
                if (null == trans || null == trans.gameObject)
                {
                    DestroyMount();
                }
                else
                {
                    if (rootObj)
                    {
                        trans.parent = m_ObjTransform;
                        // The temporary name keeps the Find for Model below from matching the node
                        // just moved, so it finds and recycles the player's previous Model child
                        // instead.
                        trans.name = "Player";
                        // Bound children are released at the current position before the model
                        // swap.
                        UnBindChildren();
                        Transform playModelTrans = m_ObjTransform.Find("Model");
                        if (null != playModelTrans)
                        {
                            playModelTrans.parent = null;
							GameManager.gameManager.ABManager.Recycle(playModelTrans.gameObject);
                        }
                        // Renamed back to Model and reset to an identity local transform so it
                        // sits exactly on the player's pivot.
                        trans.name = "Model";
                        trans.localPosition = Vector3.zero;
                        trans.localRotation = Quaternion.identity;
                        trans.localScale = Vector3.one;
                        trans.gameObject.SetActive(true);
                        ModelNode = trans.gameObject;

                        // The mount object is destroyed only after its model node has been taken
                        // out.
                        DestroyMount();
                        // A walking player falls back to the normal state; any other state is
                        // restarted through ResetObjAnimState.
                        if (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WALK)
                        {
                            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL, -1, true);
                        }
                        else
                        {
                            ResetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_INVALID, -1);
                        }
                        // The billboard is rebound to the player and its height restored.
                        if (m_playerHeadInfo != null && m_playerHeadInfo.m_BillBoard != null)
                        {
                            m_playerHeadInfo.m_BillBoard.BindObj = rootObj;
                            m_playerHeadInfo.m_BillBoard.RecoverHeight();
                        }

                        if (ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                        {
                            Obj_MainPlayer mainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
                            if (null != mainPlayer)
                            {
                                mainPlayer.ShowShadow(!GameManager.gameManager.ShowShadowProjector);
                            }
                        }

                        // A flying player gets a wing loaded again and any fancy flight animation
                        // is stopped.
                        if (IsFlying)
                        {
                            InitWingModel();
                            StopFlyFancy();
                        }

                        ResetVisibal();

                    }
                }
            }
        }
        private void DestroyMount()
        {
            // DeleteChildObj removes the mount's root; the reference is cleared even when nothing
            // was there.
            if (m_MountObj != null)
            {
                DeleteChildObj(m_MountObj.rootObj, false);
            }
            MountObj = null;
        }

        public override void OptNameChange()
        {
            ShowNameBoard();
        }
        public override void OptForceChange()
        {
            base.OptForceChange();
        }
        public override bool OnCorpse()
        {
            // Always reports success after the base corpse handling.
            base.OnCorpse();
            return true;
        }

        public override bool OnDie(bool bAttackFly, bool bCanPlayDeathAnim = true)
        {
			// A second death call is ignored and returns false.
			if (IsDie())
			{
				return false;
			}
			
            base.OnDie(bAttackFly, bCanPlayDeathAnim);
            StopWingEffect();

            return true;
        }

        public override bool OnRelife()

        {
			base.OnRelife();
            // Effect 10 is stopped on revival, and the star soul is reactivated if one exists.
            StopEffect(10, true);
            if (StarSoulObj != null)
            {
                ResetStarSoulActive();
            }
            return true;
        }

        public override void SetVisible(bool bShowModel, bool bShowEffect)
        {
            // Visibility before the base call is kept so a hidden-to-shown change can be detected
            // afterwards.
            bool isVisible = m_bVisibleModel;
            base.SetVisible(bShowModel, bShowEffect);
            if (!isVisible && bShowModel)
            {
                ResetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_INVALID, -1);
                // A mount recorded by RideOrUnMount while hidden is ridden now.
                if (MountID > 0 && m_MountObj == null)
                {
                    RideMount(MountID);
                }
            }

            // The ShouHu companion follows model visibility changes unless its IsHideByTakePhoto
            // flag is set.
            if (isVisible != bShowModel)
            {
                if (m_ShouHuLogic != null && !m_ShouHuLogic.IsHideByTakePhoto)
                {
                    m_ShouHuLogic.rootObj.SetActive(bShowModel);
                }
            }


        }

        public override bool CanActiveModel()
        {
            // Player models also stay hidden while the SystemHidePlayerModel preference is on.
            if (!base.CanActiveModel())
            {
                return false;
            }

            if (PlayerPreferenceData.SystemHidePlayerModel)
            {
                return false;
            }
            return true;
        }

        public override bool CanActiveEffect()
        {
            // Effects need the base model check to pass and the SystemPlayerEffect preference to
            // be off.
            if (!base.CanActiveModel())
            {
                return false;
            }
            if (PlayerPreferenceData.SystemPlayerEffect)
            {
                return false;
            }            
            return true;
        }

        public override bool CanActiveStarSoul()
        {
            if (!base.CanActiveStarSoul())
            {
                return false;
            }

            // No star soul while flying.
            if (IsFlying)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Keeps a bound follower behind its BindParent: speed is copied from the parent, a spacing
        /// value is built from the follower's slot and mounted riders, and the follower moves
        /// toward the parent with extra speed when it lags.
        /// </summary>
        public void UpdateTeamFormation()
        {
            if (BindParent == -1)
            {
                return;
            }
            Obj_OtherPlayer parent = Singleton<ObjManager>.Instance.FindObjInScene(BindParent) as Obj_OtherPlayer;
            if (parent != null)
            {
                // Speed is reset to the parent's on every call, so the catch-up bonus below never
                // accumulates across frames.
                BaseAttr.MoveSpeed = parent.BaseAttr.MoveSpeed;
                
                // Spacing starts at slot index + 1 and grows by 1 for a mounted parent and by 1
                // per mounted bound child: slot 1 with a mounted parent and one mounted child
                // gives 2 + 1 + 1 = 4.
                float sameValue = (parent.GetBindChildIndex(ServerID) + 1) * 1;
                if (parent.MountID > 0)
                {
                    sameValue += 1;
                }
                for (int i = 0; i < parent.BindChildren.Count; i++)
                {
                    if (parent.BindChildren[i] != -1)
                    {
                        Obj_OtherPlayer childPerson = Singleton<ObjManager>.Instance.FindObjInScene(parent.BindChildren[i]) as Obj_OtherPlayer;
                        if (childPerson != null && childPerson.rootObj && childPerson.MountID > 0)
                        {
                            sameValue += 1;
                        }
                    }
                }
                // The distance ignores height.
                float distance = Vector2.Distance(new Vector2(rootTransform.position.x, rootTransform.position.z), new Vector2(parent.rootTransform.position.x, parent.rootTransform.position.z));
                if (distance - sameValue > 0.5f)
                {
                    // Lag beyond 0.5 adds twice the excess to speed: distance 5 with spacing 4
                    // adds (5 - 4) / 0.5 = 2.
                    BaseAttr.MoveSpeed += (distance-sameValue)/0.5f;
                }
                if (NavAgent != null && NavAgent.speed != BaseAttr.MoveSpeed)
                {
                    NavAgent.speed = BaseAttr.MoveSpeed;
                }
                // Moves toward the parent's position, passing the spacing to MoveTo as its third
                // argument.
                MoveTo(parent.rootTransform.position, null, sameValue);
            }
        }
        public override void OnBindOpt(Obj_Character obj, EObjBindType type)
        {

			// The incoming object is first unbound at this player's position, for every bind type.
			obj.OnUnBindOpt(ObjTransform.position);
            // Only team ship binding is handled further; it needs the team ship, mount and
            // bind-point rows and stops quietly when any one is missing.
            if (type == EObjBindType.ObjBindPlayerWithShip)
            {
				Tab_TeamShip teamShipTable = DataInstance<Tab_TeamShip>.Instance.GetDataById(TeamShipId);
                if (null == teamShipTable)
                {
                    return;
                }

                Tab_CharMount mountTable = DataInstance<Tab_CharMount>.Instance.GetDataById(teamShipTable.CharMountID);
                if (null == mountTable)
                {
                    return;
                }
                Tab_MountBindPoint tableMountBind = DataInstance<Tab_MountBindPoint>.Instance.GetDataById(mountTable.BindID);
                if (null == tableMountBind)
                {
                    return;
                }
                int nId = GetBindIndex(mountTable.BindID);
                // An index outside either bind list, or a negative animation id, falls back to the
                // base binding.
                if (nId < 0 || nId >= tableMountBind.BindPointList.Count || nId >= tableMountBind.BindPointAniIDList.Count || tableMountBind.BindPointAniIDList[nId] < 0)
                {
                    base.OnBindOpt(obj, type);
                }
                else
                {
                    // Otherwise the object is attached at the slot's bind path with its animation,
                    // plays the ship's enter effect and runs OnBind.
                    BindObj(obj, tableMountBind.BindPointList[nId], tableMountBind.BindPointAniIDList[nId]);
                    if (null != teamShipTable)
                    {
                        obj.PlayEffect(teamShipTable.EnterEffectId);
                    }
                    obj.OnBind();
                }
            }
        }

        /// <summary>
        /// 绑定
        /// </summary>
        public override void BindObj(Obj_Character obj, string strBindPath, int nAnimaId)
        {
            // After the base binding, a bound player's wing is hidden.
            base.BindObj(obj, strBindPath, nAnimaId);
            Obj_OtherPlayer op = obj as Obj_OtherPlayer;
            if (op != null)
            {
                op.HideWing();
            }
        }

        /// <summary>
        /// 解绑
        /// </summary>
        public override void OnUnBindOpt(Vector3 parentPos)
        {
            // Detaches from the parent and stands at the parent's position, then either hovers or
            // lands depending on whether this player was flying.
            rootTransform.parent = null;
            rootTransform.position = parentPos;
            SetVisible(true, true);
            PlayShadowEffect();
            if (m_bIsFlying)
            {
                GoToFlyIdle(parentPos, Vector3.zero, Vector3.zero, 0, -1, false);

            }
            else
            {
                GoToLand(parentPos);

            }
            
            // Child mesh and skinned mesh renderers are put back on the root's layer.
            MeshRenderer[] meshes = ObjTransform.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer mesh in meshes)
            {
                mesh.gameObject.layer = ObjTransform.gameObject.layer;

            }
            SkinnedMeshRenderer[] sks = ObjTransform.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer sk in sks)
            {
                sk.gameObject.layer = ObjTransform.gameObject.layer;
            }

            // Cleared last; IsCanMount and IsCanFly refuse while it is set.
            m_bIsInBind = false;
        }
        public override void OnBind()
        {
            base.OnBind();
            // Bound players have the speed blur switched off.
            OptBlur(false);
        }

        protected override bool OnPlayJumpAnima()
        {
            if (!base.OnPlayJumpAnima())
            {
                return false;
            }
            // A positive blood awaken is ended instead of playing jump effects, and the method
            // reports false.
            if (BloodAwakenId > 0)
            {
                OnBloodAwaken(-1);
                return false;
            }
            // Each of the four occupations plays four consecutive effect ids, for example 2511 to
            // 2514.
            if (MenPai == (int)GameDefine_Globe.EMenPaiType.EMenPai_10)
            {
                for (int i = 2511; i < 2515; i++)
                {
                    PlayEffect(i);
                }
            }
            else if (MenPai == (int)GameDefine_Globe.EMenPaiType.EMenPai_20)
            {
                for (int i = 2521; i < 2525; i++)
                {
                    PlayEffect(i);
                }
            }
            else if (MenPai == (int)GameDefine_Globe.EMenPaiType.EMenPai_30)
            {
                for (int i = 2531; i < 2535; i++)
                {
                    PlayEffect(i);
                }
            }
            else if (MenPai == (int)GameDefine_Globe.EMenPaiType.EMenPai_40)
            {
                for (int i = 2541; i < 2545; i++)
                {
                    PlayEffect(i);
                }
            }
            return true;
        }
        public void ChangeModel(int nWeaponId, int nOldBloodAwakenId)
        {
            Tab_CharModel objCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(ShowModelID);
            if (null != objCharModel)
            {
                List<object> tempList = new List<object>();
                tempList.Add(this);
                tempList.Add(nWeaponId);
                tempList.Add(nOldBloodAwakenId);

                // Reloads the shown model; the list of this, weapon id and old blood-awaken id is
                // handed to ObjManager.AsyncChangeModelOver, so its order must match what that
                // callback reads.
                ObjManager.ReloadModel(rootObj, objCharModel.ResPath, tempList, this, objCharModel.Id, Singleton<ObjManager>.Instance.AsyncChangeModelOver);
            }
        }
        public virtual void OnBloodAwaken(int nBloodAwakenId)
        {
            // Asking for the current id is a no-op.
            if (BloodAwakenId == nBloodAwakenId)
            {
                return;
            }
            int nOldAwakenId = BloodAwakenId;
            // Goes through the setter, so 0 is stored as -1.
            BloodAwakenId = nBloodAwakenId;
            if (BloodAwakenId > 0)
            {
                IsEnteringBlood = true;
            }
            // The model reload and the effect removal already see the new id.
            ChangeModel(-1, nOldAwakenId);
            RemoveEffectOnAvtiveBlood();
            Tab_BloodPossessed table = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(nBloodAwakenId);

            if (null != table)
            {
                Tab_CoolDownTime cooldown = DataInstance<Tab_CoolDownTime>.Instance.GetDataById(table.CoolDownTimeID);
                if (null != cooldown)
                {
                    // Ends 2 seconds after the cooldown: a CDTime of 30000 gives Time.time + 30 +
                    // 2. Ending with -1 finds no row and leaves the timer as it was.
                    m_BloodAwakenEndTime = Time.time + cooldown.CDTime / 1000f + 2;
                }
            }
        }

        private void UpdateBlood()
        {
            // Polled every frame from UpdateEveryFrame.
            if (m_BloodAwakenEndTime < 0)
            {
                return;
            }
            if (Time.time >= m_BloodAwakenEndTime)
            {
                EndBlood();
            }
        }

        private void EndBlood()
        {
            // The timer is cleared before the model change, so ending runs only once.
            m_BloodAwakenEndTime = -1;
            if (BloodAwakenId > 0)
            {
                OnBloodAwaken(-1);
            }
        }

        public override void OnAnimationFinish(int animationID)
        {
            base.OnAnimationFinish(animationID);
            // Flight-related animation ends are handled for every finished animation.
            OnFlyAnimationFinish(animationID);
            // Animation 27 rebinds the billboard to the player's own transform object.
            if (animationID == 27 &&
                m_playerHeadInfo != null && m_playerHeadInfo.m_BillBoard != null)
            {
                m_playerHeadInfo.m_BillBoard.BindObj = m_ObjTransform.gameObject;
            }
        }

        public void ChangePlayerWeaponModel()
        {
            // Blood awaken and BianShen forms keep their own weapon, so nothing is reloaded.
            if (BloodAwakenId >= 0)
            {
                return;
            }

            if (BianShenId > 0)
            {
                return;
            }

            // The main player trying on a weapon reloads the fitting model instead.
            if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                int tryId = Singleton<FittingManager>.Instance.GetTryId(EFittingType.EFittingWeapon);
                if (tryId > 0)
                {
                    Singleton<FittingManager>.Instance.ReloadFittingModel(EFittingType.EFittingWeapon, tryId, false);
                    return;
                }
            }

            int nWeaponModelId = ShowWeaponModelId;
            Tab_WeaponModel objCharModel = DataInstance<Tab_WeaponModel>.Instance.GetDataById(nWeaponModelId);
            if (objCharModel == null)
            {
                return;
            }
            for (int i = 0; i < objCharModel.ResPathList.Count; i++)
            {
                // Paths containing nil or Nil are skipped; the same index i selects the matching
                // bind point.
                if (!(objCharModel.ResPathList[i].Contains("nil") || objCharModel.ResPathList[i].Contains("Nil")))
                {
                    // The parameter order is bind point, scale, sound, weapon model id and
                    // colours, as passed to ReloadWeapon.
                    List<object> tempList = new List<object>();
                    tempList.Add(objCharModel.BindPointList[i]);

                    tempList.Add(objCharModel.Scale);
                    tempList.Add(objCharModel.SoundId);
                    tempList.Add(nWeaponModelId);
                    tempList.Add(AvatarColorInfos);
                    Singleton<ObjManager>.Instance.ReloadWeapon(ModelNode, objCharModel.ResPathList[i], null, tempList, this);
                }                
            }
            // The main player compares the pool's old and current equip star counts; others pass
            // the same value twice.
            int newStarCount = -1;
            int oldStarCount = -1;

            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                oldStarCount = GameManager.Instance.PlayerDataPool.OldStarCount;
                newStarCount = GameManager.Instance.PlayerDataPool.EquipPack.GetEquipStarCount();
            }
            else
            {
                newStarCount = StarCount;
                oldStarCount = StarCount;
            }
            
            Utils.OnEquipStarCountChange(rootObj, oldStarCount, newStarCount, MenPai);            
        }

        public void OnRideMount()
        {
            if (!IsMoving)
            {
                return;
            }
        }

        public virtual bool IsOnMount()
        {
            // Mounted means alive, a positive MountID, and a live mount root object.
            return !IsDie() && MountID > 0 && MountObj != null && MountObj.rootObj;
        }

        public virtual bool IsBianShenFly()
        {
            // True only when the BianShen vehicle row exists and allows flying.
            Tab_Vehicle table = DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId);

            if (null != table && table.CanFly)
            {
                return true;
            }
            return false;
        }

        public virtual void PlayPose(Tab_PoseBase vPoseBase)
        {
            // A pose plays only when IsCanPlayPose allows and the state is normal; a bubble text
            // shows when the pose row asks for one.
            if (!IsCanPlayPose())
            {
                return;
            }
            if (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL)
            {
                m_AnimLogic.Play(vPoseBase.AnimationID);
                if (vPoseBase.IsUsePaoPao)
                {
                    ShowPaoPao(vPoseBase.TextID);
                }
            }
        }

        public bool IsCanPlayPose()
        {
            // Allowed only in normal combat state, on the ground, and in the normal animation
            // state.
            if(CombatState != ECombatState.COMBATSTATE_NORMAL)
            {
                return false;
            }
            if(IsFlying)
            {
                return false;
            }
            if(CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL)
            {
                return false;
            }
            
            return true;
        }

        public void OnModelChange()
        {
            // Only the main player refreshes scene occlusion after a model change.
            if(this is Obj_MainPlayer)
            {
                RefreshSenceOcclusionEffect();
            }
        }
        public void UnBindChildren()
        {
            // Each bound child found as a player is unbound at this player's position.
            for (int i = 0; i < BindChildren.Count; i++)
            {
                Obj_OtherPlayer player = Singleton<ObjManager>.Instance.FindObjCharacterInScene(BindChildren[i]) as Obj_OtherPlayer;
                if (player != null)
                {
                    player.OnUnBindOpt(ObjTransform.position);
                }
            }
        }

        public override void UpdateShoadowEffect()
        {
            // Projector levels 0 and 1 show the shadow when not flying; any other level stops it.
            // Flying at level 0 or 1 leaves the shadow as it is.
            int level = GameManager.gameManager.ProjectorManager.Level;
            if (level == 0 || level == 1)
            {
                if (!IsFlying)
                {
                    PlayShadowEffect();
                }
            }
            else
            {
                StopShadowEffect();
            }
        }
        public override void InitModelColor(int nModelId)
        {
            FittingTool.ChangePlayerColor(this, nModelId, AvatarColorInfos);
        }

        public void ShowBloodAwakenEffect()
        {
            // Plays the blood-awaken model's effect for this occupation, using the same index rule
            // as ShowModelID.
            if (m_nBloodAwakenId < 0)
            {
                return;
            }

            Tab_BloodPossessed table = DataInstance<Tab_BloodPossessed>.Instance.GetDataById(m_nBloodAwakenId);
            if (table != null)
            {
                Tab_BloodPossessedModel tableModel = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(table.JobModelIDList[MenPai / (int)GameDefine_Globe.EMenPaiType.EMenPai_10 - 1]);
                if (tableModel != null)
                {
                    PlayEffect(tableModel.EffectID);
                }
            }
        }

        #region Recreation#运动
        /// <summary>
        /// 重置一个新的休闲动作
        /// </summary>
        public void ResetRecreations()
        {
            // Restarts the wait for the next idle action from now.
            m_RecStartTime = Time.time;
            // The next idle action is due about 10 to 20 seconds later, drawn in hundredths of a
            // second.
            m_RecDuration = Shark.RandomHelper.Instance.Range(1000, 2001) / 100.0f;
        }

        /// <summary>
        /// 检测休闲动作
        /// </summary>
        protected void UpdateRecreations()
        {
            // Forces the relax state whenever the checks pass.
            if (!CanPlayRecreationAnimation())
            {
                return;
            }

            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_RELAX, -1, true);
        }

        /// <summary>
        /// 是否可以播放动作
        /// </summary>
        /// <returns></returns>
        protected virtual bool CanPlayRecreationAnimation()
        {
            // Needs normal combat, the normal animation, no team-ship lock, and the recreation
            // duration to have passed since m_RecStartTime.
            if (CombatState != ECombatState.COMBATSTATE_NORMAL)
            {
                return false;
            }
            if (CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL)
            {
                return false;
            }

            if (m_bInTeamShipNotCanAttacked)
            {
                return false;
            }

            // Still waiting while start + duration is at or after now: start 100 and duration 12
            // allow the action only after 112.
            if (m_RecStartTime + m_RecDuration >= Time.time)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 激活血脉时移除部分特效
        /// </summary>
        public void RemoveEffectOnAvtiveBlood()
        {
            // Only acts during a positive blood awaken and when effect logic exists.
            if (BloodAwakenId > 0 && ObjEffectLogic != null)
            {
                ObjEffectLogic.RemoveEffectOnAvtiveBlood();
            }
        }

        /// <summary>
        /// 是否接受展示宠物
        /// </summary>
        /// <returns></returns>
        protected virtual bool CanShowShouHuModel()
        {
            // No ShouHu companion in KuaFu activity scenes; derived classes may add rules.
            if (Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
            {
                return false;
            }
            return true;
        }

        public void ShowShouHu(int nId)
        {

            if (!CanShowShouHuModel())
            {
                return;
            }

            Tab_ShouHuBase shouHuTable = DataInstance<Tab_ShouHuBase>.Instance.GetDataById(nId);

            // Showing the same companion again does nothing.
            if (m_ShouHuLogic != null & ShouHuId == nId)
            {
                return;
            }
            if (null != shouHuTable)
            {
                // The companion object is created once and reinitialised when a new id is shown.
                if (m_ShouHuLogic == null)
                {
                    GameObject shouHuObj = new GameObject("ShouHuObj");
                    m_ShouHuLogic = CheckAndAddComp<Obj_ShouHu>(shouHuObj, true);
                }
                m_ShouHuLogic.Init(this, nId);
                ShouHuId = nId;
            }
        }
        public void EndShouHu()
        {
            // The component is removed through ComponetFactory and its GameObject destroyed; the
            // id always returns to -1.
            if (m_ShouHuLogic != null)
            {
                GameObject obj = m_ShouHuLogic.rootObj;
                ComponetFactory.Inst.RemoveComponent(m_ShouHuLogic);
                GameObject.Destroy(obj);
            }
            m_ShouHuLogic = null;
            ShouHuId = -1;
        }

        public void UpdateBetterLevel()
        {
            if (m_playerHeadInfo != null)
            {
                // Same above-370 rule as ShowNameBoard.
                if (this.BaseAttr.Level > 370)
                {
                    m_playerHeadInfo.UpdateBetterLvl(true);
                }
                else
                {
                    m_playerHeadInfo.UpdateBetterLvl(false);
                }
            }
        }
        #endregion

        public virtual void ShowAvtivityAvatar(int nEffectId, int nIndex)
        {
            // nIndex selects an effect from EffectIDList, which plays only if effect logic does
            // not already contain it.
            Tab_ActivityShowBase table = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nEffectId);
            if (null != table)
            {
                if (ObjEffectLogic != null && !ObjEffectLogic.ContainsEffect(table.EffectIDList[nIndex]))
                {
                    ObjEffectLogic.PlayEffect(table.EffectIDList[nIndex]);
                }
            }
        }
        public virtual void HideActivityAvatar(int nEffectId, int nIndex)
        {
            // Stops the effect at nIndex of that activity row.
            Tab_ActivityShowBase table = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(nEffectId);
            if (null != table)
            {
                if (ObjEffectLogic != null)
                {
                    ObjEffectLogic.StopEffect(table.EffectIDList[nIndex]);
                }
            }
        }
        public void ResetActivityAvatar(int nIndex)
        {
            // Replays the effect at nIndex for the activity avatar id stored in BaseAttr.
            Tab_ActivityShowBase table = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(BaseAttr.ActicityAvatarId);
            if (null != table)
            {
                if (ObjEffectLogic != null)
                {
                    ObjEffectLogic.PlayEffect(table.EffectIDList[nIndex]);
                }
            }
        }

        protected virtual bool CanShowXingHunModel()
        {
            if (Utils.IsInKuaFuActivityScene(GameManager.gameManager.RunningScene))
            {
                return false;
            }
            return true;
        }
        public void InitXingHunObj(int nId)
        {
            // Negative ids and KuaFu scenes show no XingHun; the selected id is stored before the
            // remaining table checks.
            if (nId < 0)
            {
                return;
            }
            if (!CanShowXingHunModel())
            {
                return;
            }
            Tab_XingHunUnitBase xingHunUnitTable = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(nId);
            if (null == xingHunUnitTable)
            {
                return;
            }
            XingHunSelectId = nId;
            Tab_CharXingHun charXingHunTable = DataInstance<Tab_CharXingHun>.Instance.GetDataById(xingHunUnitTable.CharXingHunId);
            if (null == charXingHunTable)
            {
                return;
            }
            Tab_CharModel charModelTable = DataInstance<Tab_CharModel>.Instance.GetDataById(charXingHunTable.CharModelId);
            if (null == charModelTable)
            {
                return;
            }
            GameObject obj = null;
            // An existing XingHun object is reused; otherwise a root is instantiated, named after
            // the server id, with its capsule collider disabled.
            if(null != m_XingHunObj)
            {
                obj = m_XingHunObj.rootObj;
            }
            else
            {
                obj = ResourceManager.InstantiateResource("Prefab/Logic/NPCRoot", "XingHun_" + ServerID) as GameObject;
                if (obj != null)
                {
                    CapsuleCollider capsule = obj.GetComponent<CapsuleCollider>();
                    if (capsule != null)
                    {
                        capsule.enabled = false;
                    }
                }
                m_XingHunObj = CheckAndAddComp<Obj_XingHun>(obj, true);
            }
            // The model is loaded onto that root through ObjManager.ReloadXingHunModel.
            ObjManager.ReloadXingHunModel(obj, charModelTable.ResPath, charXingHunTable, null, this);
        }
        public override void SetXingHunActiveFalse()
        {
            if (XingHunObj != null)
            {
                XingHunObj.SetActive(false);
            }
        }

        public override void ResetXingHunActive()
        {
            if (XingHunObj != null)
            {
                // Shown again only if CanActiveXingHun allows.
                XingHunObj.SetActive(CanActiveXingHun());
            }
        }

        public void RemoveXingHun()
        {
            // Same teardown as EndShouHu.
            if (m_XingHunObj != null)
            {
                GameObject obj = m_XingHunObj.rootObj;
                ComponetFactory.Inst.RemoveComponent(m_XingHunObj);
                GameObject.Destroy(obj);
                m_XingHunObj = null;
            }
            m_XingHunObj = null;
        }
        public override void OnMoveSpeedChange(float nMoveSpeed)
        {
            // The XingHun follower picks up the new move speed.
            base.OnMoveSpeedChange(nMoveSpeed);
            if (m_XingHunObj != null)
            {
                m_XingHunObj.ResetMoveSpeed();
            }
        }

        #region fly

        /// <summary>
        /// Effect table id for the speed-up screen effect and dictionary keys for flight messages;
        /// Awake resets them.
        /// </summary>
        private int ACCELERATE_EFFECT_ID = 3000;
        private string DICTSTR_FLY_MAX = "#{11201}";
        private string DICTSTR_FLY_MIN = "#{11202}";
        private string DICTSTR_WINGPOW_COST = "#{11205}";

        /// <summary>
        /// Terrain point that UpdateFlyDown descends to, set by SetFlyMode when landing.
        /// </summary>
        private Vector3 landTargetPos;
        /// <summary>
        /// Last direction and speed applied by FlyMove, compared to skip repeated requests.
        /// </summary>
        private Vector3 m_vCurHorDir;
        private Vector3 m_vCurVertDir = Vector3.zero;
        private float m_fCurSpeed;
        /// <summary>
        /// Click-to-fly target; Vector3.zero means none, so a target exactly at the origin counts
        /// as no target.
        /// </summary>
        private Vector3 pathTargetPos = Vector3.zero;

        /// <summary>
        /// Range of seconds before a fancy idle or fancy move animation plays.
        /// </summary>
        private float Idle_Random_Min = 2f;
        private float Idle_Random_Max = 5f;
        /// <summary>
        /// Rolled delays, and 0 to 1 rolls that choose between two fancy animations.
        /// </summary>
        private float idleRandom;
        private float flyRandom;
        private float idleAnimRandom;
        private float flyAnimRandom;
        /// <summary>
        /// realtimeSinceStartup stamps for hovering and moving; -1 disables the matching fancy
        /// timer.
        /// </summary>
        private float idleTime;
        private float moveTime;

        private string m_AccelerateEffectPath;
        private GameObject m_AcceEffect;
        /// <summary>
        /// Set while the speed-up effect prefab is loading, so only one load is queued.
        /// </summary>
        private bool m_LoadAccEffect = false;
        /// <summary>
        /// Whether the wing is meant to be visible; ChangeWingEffect skips its effect while true.
        /// </summary>
        private bool IsShowWing;
        /// <summary>
        /// Copied from ChangeFlyModeRequest; ChangeFlyModeResponse clears the path target when it
        /// is set.
        /// </summary>
        private bool m_bIsRestPathTarget;

        /// <summary>
        /// Read from the local player data pool for every object, main player or not.
        /// </summary>
        public int MaxWingPower
        {
            get 
            {
                return GameManager.gameManager.PlayerDataPool.WingData.WingPowerMax;
            }
        }

        public int WingPowRecoveryPS
        {
            get 
            {
                return GameManager.gameManager.PlayerDataPool.WingData.WingPowerRecover;
            }
        }

        /// <summary>
        /// One-shot position from the server: UpdateFlyMove moves the root to it, clears it and
        /// skips movement that frame.
        /// </summary>
        private Vector3 m_vSyncPos = Vector3.zero;
        public Vector3 SyncPos
        {
            get
            {
                return m_vSyncPos;
            }
            set
            {
                m_vSyncPos = value;
            }
        }
        private float m_lDelayTime = 0.0f;
        public float DelayTime
        {
            get
            {
                return m_lDelayTime;
            }
            set
            {
                // Negative delays are clamped to 0.
                if (value < 0.0f)
                {
                    m_lDelayTime = 0.0f;
                }
                else
                {
                    m_lDelayTime = value;
                }
            }
        }

        /// <summary>
        /// One-shot facing applied and cleared by UpdateFlyMove.
        /// </summary>
        private Vector3 m_vSynFace = Vector3.zero;
        public Vector3 SynFace
        {
            get
            {
                return m_vSynFace;
            }
            set
            {
                m_vSynFace = value;
            }
        }


        /// <summary>
        /// Requested speed; FlyMoveInDir moves along OptHorDir + OptVertDir multiplied by it.
        /// </summary>
        private float m_fOptSpeed = 0f;
        public float OptSpeed
        {
            get
            {
                return m_fOptSpeed;
            }
            set
            {
                m_fOptSpeed = value;
            }
        }

        private Vector3 m_vOptHorDir;
        public Vector3 OptHorDir
        {
            get
            {
                return m_vOptHorDir;
            }
            set
            {
                m_vOptHorDir = value;
            }
        }

        private Vector3 m_vOptVertDir = Vector3.zero;
        public Vector3 OptVertDir
        {
            get
            {
                return m_vOptVertDir;
            }
            set
            {
                m_vOptVertDir = value;
            }
        }

        /// <summary>
        /// The main player's speed comes from wing data divided by 20, so 240 gives 12; other
        /// players use the field.
        /// </summary>
        private float m_fFlySpeed = 12;
        public float FlySpeed
        {
			get
			{
                if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
				{
					return GameManager.gameManager.PlayerDataPool.WingData.WingFlySpeed/20f;
				}
				else
				{
					return m_fFlySpeed;
				}
			}
			set
			{
				m_fFlySpeed = value;
			}
        }
        /// <summary>
        /// Same rule for boosted speed: 360 gives 18.
        /// </summary>
        private float m_fFlySpeedUp = 18;
        public float FlySpeedUp
        {
			get
			{
                if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
				{
					return GameManager.gameManager.PlayerDataPool.WingData.WingQuickenFlySpeed/20f;
				}
				else
				{
					return m_fFlySpeedUp;
				}
			}
			set
			{
				m_fFlySpeedUp = value;
			}
        }
        /// <summary>
        /// Vertical factor and take-off, landing and forward speeds; the main player reads editor
        /// values from Obj_MainPlayer instead.
        /// </summary>
        private float m_fFlyVerticalCoef = 0.8f;
        private float m_fFlyStateUpSpeed = 100;
        private float m_fFlyStateDownSpeed = 60;
        private float m_fFlyStateFowardSpeed = 10;
        /// <summary>
        /// Allowed flying altitude band and default, replaced by InitFly from the scene row.
        /// </summary>
        private float m_fFlyLine_Min = 30;
        private float m_fFlyLine_Max = 100;
        private float m_fFlyLine_Default = 40;

		public float FlyLineMin
		{
			get
			{
				return m_fFlyLine_Min;
			}
			set
			{
				m_fFlyLine_Min = value;
			}
		}
		public float FlyLineMax
		{
			get
			{
				return m_fFlyLine_Max;
			}
			set
			{
				m_fFlyLine_Max = value;
			}
		}
		
		/// <summary>
		/// Take-off altitude, returned by GetFlyLineTerrain.
		/// </summary>
		private float m_fFlyLine_PathMin = 0.0f;
		/// <summary>
		/// Horizontal bounds FlyMoveInDir clamps to.
		/// </summary>
		private float m_fFlyXMin = 0;
		private float m_fFlyXMax = 0;
		private float m_fFlyZMin = 0;
		private float m_fFlyZMax = 0;
		
		public float FlyLinePathMin
		{
			get 
			{ 
				return m_fFlyLine_PathMin; 
			}
			set 
			{ 
				m_fFlyLine_PathMin = value; 
			}
		}

        public float FlyLineDefault
        {
            get
            {
                return m_fFlyLine_Default;
            }
            set
            {
                m_fFlyLine_Default = value;
            }
        }

        public float FlyStateUpSpeed
        {
            get
            {
                if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                {
                    // The cast expects an OBJ_TYPE_MAINPLAYER object to be an Obj_MainPlayer.
                    Obj_MainPlayer mainPlayer = this as Obj_MainPlayer;
                    return mainPlayer.FlyStateSpeedInEditor;
                }
                else
                {
                    return m_fFlyStateUpSpeed;
                }
            }
            set
            {
                m_fFlyStateUpSpeed = value;
            }
        }
        public float FlyStateDownSpeed
        {
            get
            {
                if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                {
                    Obj_MainPlayer mainPlayer = this as Obj_MainPlayer;
                    return mainPlayer.FlyLandSpeedDownInEditor;
                }
                else
                {
                    return m_fFlyStateDownSpeed;
                }
            }
            set
            {
                m_fFlyStateDownSpeed = value;
            }
        }
        public float FlyStateFowardSpeed
        {
            get
            {
                if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                {
                    Obj_MainPlayer mainPlayer = this as Obj_MainPlayer;
                    return mainPlayer.FlyLandSpeedForwardInEditor;
                }
                else
                {
                    return m_fFlyStateFowardSpeed;
                }
            }
            set
            {
                m_fFlyStateFowardSpeed = value;
            }
        }
        public float FlyVerticalCoef
        {
			get
			{
                if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
				{
					Obj_MainPlayer mainPlayer = this as Obj_MainPlayer;
					return mainPlayer.FlyVerticalCoefInEditor;
				}
				else
				{
					return m_fFlyVerticalCoef;
				}
			}
			set
			{
				m_fFlyVerticalCoef = value;
			}
        }
		
		public bool IsSpeedup
		{
			get { return m_bIsSpeedup; }
		}
        
        private bool m_bIsFlying = false;
		private bool m_bIsSpeedup = false;

        /// <summary>
        /// OnFlyStateChange runs only when the value actually changes.
        /// </summary>
        public bool IsFlying
        {
            get
            {
                return m_bIsFlying;
            }
            set
            {
                bool oldValue = m_bIsFlying;
                m_bIsFlying = value;
                if (oldValue != value)
                {
                    OnFlyStateChange(m_bIsFlying);
                }
            }
        }

        /// <summary>
        /// Current step of the flight state machine; written through CurFlyState so the fancy
        /// timers follow it.
        /// </summary>
        private GameDefine_Globe.FLY_STATE curFlyState;

        public bool IsCanFlyOperate
        {
            get
            {
                // Player input is accepted only while hovering or flying.
                return curFlyState == GameDefine_Globe.FLY_STATE.READY_IDLE || curFlyState == GameDefine_Globe.FLY_STATE.READY_FLY;
            }
        }

        public bool IsCanFlyStateChange
        {
        	get
        	{
        		// No change while a world transfer request is pending, nor during take-off or
        		// landing steps.
        		if (GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
				{
					return false;
				}
        		return curFlyState != GameDefine_Globe.FLY_STATE.TAKINGOFF && curFlyState != GameDefine_Globe.FLY_STATE.TAKINGOFF2
                && curFlyState != GameDefine_Globe.FLY_STATE.TAKINGOFF1 && curFlyState != GameDefine_Globe.FLY_STATE.LANDED2
                && curFlyState != GameDefine_Globe.FLY_STATE.LANDED && curFlyState != GameDefine_Globe.FLY_STATE.READY_LAND_FOWARD;
        	}
        }

        public bool IsFlyMoving
        {
            get
            {
                return curFlyState == GameDefine_Globe.FLY_STATE.READY_FLY;
            }
        }
        /// <summary>
        /// Queries the terrain under the player: when judge comes back true, landing is allowed
        /// only if the terrain is not above the player; when false, landing is refused.
        /// </summary>
        public bool IsCanLand
        {
            get
            {
                bool judge = false;
                Vector3 pos = ActiveScene.GetTerrainPosition(this.Position, out judge);
                if (judge)
                {
                    return pos.y <= this.Position.y;
                }
                else
                {
                    return judge;
                }
            }
        }
        /// <summary>
        /// When judge is true, searches nearby for a point where it is false; otherwise returns the
        /// terrain point directly.
        /// </summary>
        public Vector3 GetLandPosition()
        {
            bool judge = false;
            Vector3 pos = ActiveScene.GetTerrainPosition(this.Position, out judge);
            if (judge)
            {
                return GetPositionCanLand();
            }
            else
            {
                return pos;
            }
        }
        /// <summary>
        /// Probes 1, 2, 4 and 8 units left, right, forward and back, 16 points nearest first,
        /// returning the first where judge is false, or Vector3.zero if none qualifies.
        /// </summary>
        private Vector3 GetPositionCanLand()
        {
            bool judge = false;

            Vector3[] posArr = new Vector3[]{Vector3.left, Vector3.right, Vector3.forward, Vector3.back};

            for (int len = 1; len < 16; len *= 2)
            {
                for (int i = 0; i < posArr.Length; i++)
                {
                    Vector3 pos = ActiveScene.GetTerrainPosition(this.Position + posArr[i] * len, out judge);
                    if (!judge)
                    {
                        return pos;
                    }
                }
            }
            return Vector3.zero;
        }

        public GameDefine_Globe.FLY_STATE CurFlyState
        {
            get
            {
                return curFlyState;
            }
            set
            {
                // Entering READY_IDLE starts the idle timer and any other state disables it.
                // Leaving READY_FLY disables the move timer; FancyFlyMove restarts it lazily.
                if (value == GameDefine_Globe.FLY_STATE.READY_IDLE)
                {
                    idleTime = Time.realtimeSinceStartup;
                }
                else
                {
                    idleTime = -1;
                }
                if (value != GameDefine_Globe.FLY_STATE.READY_FLY)
                {
                    moveTime = -1;
                }
                curFlyState = value;
            }
        }

        /// <summary>
        /// Reads the running scene's flight limits, then puts the player into hover or onto the
        /// ground from FlyData and rolls the fancy timers.
        /// </summary>
        public void InitFly(FlyData m_InitFlyData)
        {
            Tab_SceneClass sceneTable = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
 
            // Needs a scene row for the running scene.
            FlyLineMin    = sceneTable.FlyHeightMin;
            FlyLineMax    = sceneTable.FlyHeightMax;
            FlyLineDefault = sceneTable.FlyHeightDefault;
            FlyLinePathMin = sceneTable.FlyPathMin;


            // Bounds are -OffX to Width and -OffZ to Length: OffX 50 with Width 400 clamps x to
            // -50 through 400.
            m_fFlyXMin = -sceneTable.OffX;
            m_fFlyXMax = sceneTable.Width;
            m_fFlyZMin = -sceneTable.OffZ;
            m_fFlyZMax = sceneTable.Length;
			
			Tab_Effect speedEffect = DataInstance<Tab_Effect>.Instance.GetDataById(ACCELERATE_EFFECT_ID);
			// Needs a Tab_Effect row for ACCELERATE_EFFECT_ID; its path is loaded on the first
			// speed-up.
			m_AccelerateEffectPath = speedEffect.Path;
			
			// A flying player is placed in hover at the sent position and resumes any move;
			// otherwise GoToLand runs only when IsFlying is still set.
			if(m_InitFlyData.IsFlying)
			{
                GoToFlyIdle(new Vector3(m_InitFlyData.X, m_InitFlyData.Y, m_InitFlyData.Z), m_InitFlyData.HorDir, m_InitFlyData.VertDir, m_InitFlyData.FlySpeed, m_InitFlyData.FlyAnimId, m_InitFlyData.NeedFaceTo);
			}
			else
			{
				if (IsFlying)
				{
					GoToLand(new Vector3(m_InitFlyData.X, 0, m_InitFlyData.Z));
				}
			}
			// Called directly because the IsFlying setter fires only on a change, so UI, wing
			// effect and camera are refreshed even when nothing changed.
			OnFlyStateChange(m_InitFlyData.IsFlying);
            CameraLogicHelper.Instance.UpdateLookTarget();
            ResetWingEffectDelay();

            // Fancy delays roll between 2 and 5 seconds.
            idleRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
            flyRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
            idleAnimRandom = UnityEngine.Random.Range(0f, 1f);
            flyAnimRandom = UnityEngine.Random.Range(0f, 1f);
        }

        public bool IsCanFlyTo(Vector3 dest)
        {
            return true;
        }

        /// <summary>
        /// Turns toward dest over frames: the rotation lerps at 5 x deltaTime, and t grows by
        /// deltaTime x 180 / angle, so a 90 degree turn ends after about 0.5 s. A zero angle with a
        /// positive frame time makes the step infinite and ends the loop after one frame.
        /// </summary>
        private IEnumerator FlyRotate(Vector3 dest)
        {
            Vector3 direction      = dest - ObjTransform.position;
            Quaternion lookAtRot   = Quaternion.LookRotation(direction);
            float t                = 0;
            float degreeOfDffficlt = Quaternion.Angle(ObjTransform.rotation, lookAtRot);
            while (t < 1)
            {
                yield return new WaitForEndOfFrame();
                ObjTransform.rotation = Quaternion.Lerp(ObjTransform.rotation, lookAtRot, Time.deltaTime* 5);
                t += Time.deltaTime / degreeOfDffficlt * 180;
            }
        }

        /// <summary>
        /// Starts a click-to-fly move: faces dest, splits the direction into horizontal and
        /// vertical parts, stores the target and sends the move.
        /// </summary>
        public void FlyToDest(Vector3 dest, Vector3 vLookPos = default(Vector3))
        {
            // A zero destination is the no-target value and is ignored.
            if (dest.Equals(Vector3.zero))
            {
                return;
            }
            if (!IsCanFlyOperate)
            {
                return;
            }
            
            GameDefine_Globe.OBJ_ANIMSTATE state = IsSpeedup ? GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_UP : GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE;

            // Facing changes only when dest differs horizontally; IsInBus turns gradually through
            // FlyRotate.
            if (dest.x != Position.x || dest.z != Position.z)
            {
                if (GameManager.gameManager.AutoSearch.IsInBus)
                {
                    AddAndProcessCoroutine(FlyRotate(dest));
                }
                else
                {
                    ObjTransform.LookAt(dest);
                }
            }

            // The horizontal direction is rebuilt from yaw alone, dropping any pitch LookAt
            // applied.
            float yEuler = ObjTransform.localRotation.eulerAngles.y;

            Vector3 horDir = Quaternion.Euler(0, yEuler, 0) * Vector3.forward;

            OptHorDir = horDir.normalized;

            Vector3 direction = (dest - Position).normalized;

            // The vertical part is whatever remains, so OptHorDir + OptVertDir equals the unit
            // direction to dest.
            OptVertDir = direction - OptHorDir;

            m_fOptSpeed = IsSpeedup ? FlySpeedUp : FlySpeed;
            // The look position becomes an offset from the player.
            vLookPos -= Position;
            // Straight up or down with a look target: the horizontal part takes the look offset
            // and the vertical part cancels it, so their sum is (0, direction.y, 0) while the
            // player faces the look target.
            if(direction.x == 0 && direction.z == 0 && !vLookPos.Equals(Vector3.zero))
            {
                OptHorDir = new Vector3(vLookPos.x, 0, vLookPos.z);
                
                OptVertDir = new Vector3(-vLookPos.x, direction.y, -vLookPos.z);
                ObjTransform.forward = OptHorDir;
            }
            // UpdateFlyMove stops the move once this target is passed.
            pathTargetPos = dest;
            FlyMove((int)state, true);
        }

        private void OnSpeedChange(bool bIsSpeedUp)
        {
            // Only a running click-to-fly move switches speed and animation; manual moves keep
            // theirs until the next input.
            if (IsFlying && IsFlyMoving && !pathTargetPos.Equals(Vector3.zero))
            {
                if (bIsSpeedUp == true)
                {
                    m_fOptSpeed = FlySpeedUp;
                    GameDefine_Globe.OBJ_ANIMSTATE state = GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_UP;
                    FlyMove((int)state, true);
                }
                else
                {
                    m_fOptSpeed = FlySpeed;
                    GameDefine_Globe.OBJ_ANIMSTATE state = GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE;

                    FlyMove((int)state, true);
                }
            }
        }

        private void ClearFlyMoveOpt()
        {
            OptHorDir = Vector3.zero;
            OptVertDir = Vector3.zero;
            pathTargetPos = Vector3.zero;
            m_fOptSpeed = 0;
        }

        /// <summary>
        /// 如果玩家的向前移动是自己主动触发移动的，那么我们需要取消玩家的点击目标
        /// </summary>
        private void ResetPathTarget()
        {
            // A non-zero target means a click move is active, so all move options are cleared.
            if (pathTargetPos != Vector3.zero)
            {
                ClearFlyMoveOpt();
            }
        }

		public void FlyFowardMove(float angle)
        {
            // Manual forward flight cancels any click target first.
            ResetPathTarget();
            GameDefine_Globe.OBJ_ANIMSTATE state;
			if (m_bIsSpeedup)
			{
				state = GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_UP;
			}
			else
			{
				state = GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE;
			}

            NavAgent.enabled = false;
            // The main camera is turned by angle about world up to read a direction, then its
            // forward is put back.
            Vector3 forward = UnityEngine.Camera.main.transform.forward;

            UnityEngine.Camera.main.transform.Rotate(Vector3.up, angle);

            Vector3 direction = UnityEngine.Camera.main.transform.forward;

            // Camera forward includes its pitch, so the horizontal option may tilt.
            OptHorDir = direction.normalized;

            UnityEngine.Camera.main.transform.forward = forward;
            // Speed is scaled by FlyVerticalCoef while a vertical input is held: 12 x 0.8 = 9.6.
            if (m_bIsSpeedup)
            {
                if (Vector3.zero.Equals(OptVertDir))
                {
                    m_fOptSpeed = FlySpeedUp;
                }
                else
                {
                    m_fOptSpeed = FlySpeedUp * FlyVerticalCoef;
                }
            }
            else
            {
                if (Vector3.zero.Equals(OptVertDir))
                {
                    m_fOptSpeed = FlySpeed;
                }
                else
                {
                    m_fOptSpeed = FlySpeed * FlyVerticalCoef;
                }
            }

            FlyMove((int)state, true);
        }

        public void FlyUpDown(bool isUp)
        {
            ResetPathTarget();

            GameDefine_Globe.OBJ_ANIMSTATE state;
            // Vertical motion follows the player's up axis, and the animation state depends on the
            // direction.
            if (isUp)
            {
                OptVertDir = ObjTransform.up;
                state = GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_UP3;
            }
            else
            {
                OptVertDir = -ObjTransform.up;
                state = GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_UP1;
            }

            // A vertical-only move is sent only without horizontal input; otherwise just
            // OptVertDir changes and FlyMoveInDir uses it from the next frame without a new
            // message.
            if (OptHorDir.Equals(Vector3.zero))
            {
                if (m_bIsSpeedup)
                {
                    m_fOptSpeed = FlySpeedUp * FlyVerticalCoef;
                }
                else
                {
                    m_fOptSpeed = FlySpeed * FlyVerticalCoef;
                }
                FlyMove((int)state);
            }
        }
		
		/// <summary>
		/// True from SetSpeedUp until SetSpeedUpResponse arrives.
		/// </summary>
		public bool IsSpeedupRequest
		{
			get;
			set;
		}

        public void SetSpeedUp(bool isSpeedUp)
        {
			// Marks the request pending; only the main player actually sends it.
			IsSpeedupRequest = true;
            SetSpeedUpRequest(isSpeedUp);
        }

        public void SetSpeedUpRequest(bool bIsSpeedUp)
        {
            if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                GC_DispatchEventList.CG_FlySpeedUp msg = new GC_DispatchEventList.CG_FlySpeedUp();
                msg.IsSpeedUp = bIsSpeedUp;

                NetworkSystem.Instance.SendMessage(msg);
            }

            return;
        }

		public void SetSpeedUpResponse(bool bIsSpeedUp, int nCurrentWingPower)
		{
			IsSpeedupRequest = false;
			CurWingPower = nCurrentWingPower;
            // An empty wing power shows the wing power message.
            if (CurWingPower <= 0)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.ET_POPUPMESSAGE, StrDictionary.GetClientDictionaryString(DICTSTR_WINGPOW_COST));
            }
            // The speed-up state changes only here, on the response.
            m_bIsSpeedup = bIsSpeedUp;
            if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_CLIENT_UPDATE_FLY_STATE, m_bIsSpeedup);

                OptBlur(m_bIsSpeedup);
                if (m_bIsSpeedup)
                {
                    // The effect prefab is loaded once and parented to the camera; the callback
                    // applies the speed-up state current when loading finishes.
                    if (m_AcceEffect == null && !m_LoadAccEffect)
                    {
                        m_LoadAccEffect = true;
                        GameManager.gameManager.ABManager.AddLoadTask(new PrefabLoadTask().CreateOne(
                            m_AccelerateEffectPath,
                            (GameObject instGo, object p1, object p2, object p3) =>
                            {
                                instGo.SetActive(false);
                                m_AcceEffect = instGo;
                                m_AcceEffect.SetActive(m_bIsSpeedup);
                                m_AcceEffect.transform.parent = UnityEngine.Camera.main.transform;
                                m_AcceEffect.transform.localPosition = Vector3.zero;
                                m_AcceEffect.transform.localRotation = Quaternion.identity;
                                m_AcceEffect.transform.localScale    = Vector3.one;
                            }
                            , rootObj, null, null, null));
                    }
                    if (null != m_AcceEffect)
                    {
                        m_AcceEffect.SetActive(true); 
                    }
                }
                else
                {
                    if (null != m_AcceEffect)
                    {
                        m_AcceEffect.SetActive(false);
                    }
                }
            }

            // Any ongoing click move picks up the new speed.
            OnSpeedChange(bIsSpeedUp);
		}

        /// <summary>
        /// Applies the option fields as the current move, sets READY_FLY and tells the server,
        /// unless nothing changed.
        /// </summary>
        public void FlyMove(int animId = -1, bool needFaceTo = false)
        {
            if (needFaceTo)
            {
                ObjTransform.forward = OptHorDir;
            }

            // Directions are compared as 3-decimal strings and speed exactly; an unchanged move
            // returns before changing animation, state or sending anything.
            if (OptHorDir.ToString("f3").Equals(m_vCurHorDir.ToString("f3")) && m_fOptSpeed.Equals(m_fCurSpeed) && m_vCurVertDir.ToString("f3").Equals(OptVertDir.ToString("f3")))
            {
                return;
            }
            if (animId != -1)
            {
                // Switching to FLY_IDLE is skipped while a fan or sweat animation plays, so that
                // animation finishes.
                if (!(animId == (int)GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE && (CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FAN || CurObjAnimState == GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_SWEAT)))
                {
                    SetAnimState((GameDefine_Globe.OBJ_ANIMSTATE)animId);
                }
            }
            // Set through the property, so the idle timer is disabled.
            CurFlyState = GameDefine_Globe.FLY_STATE.READY_FLY;

            m_vCurHorDir = OptHorDir;
            m_fCurSpeed = m_fOptSpeed;
            m_vCurVertDir = OptVertDir;

            SendFlyMoveMsg(animId, needFaceTo);
        }

        private void SendFlyMoveMsg(int nAnimId, bool bNeedFaceTo)
        {
            // Only the main player reports moves.
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                CG_FLYMOVE msg = new CG_FLYMOVE();
                msg.speed = m_fOptSpeed;
                msg.animId = nAnimId;
                msg.vertDirX = OptVertDir.x;
                msg.vertDirY = OptVertDir.y;
                msg.vertDirZ = OptVertDir.z;
                msg.isFaceTo = bNeedFaceTo;
                msg.posX = Position.x;
                msg.posY = Position.y;
                msg.posZ = Position.z;
                // Server time minus half the ping estimates when the move started: 100000 with
                // ping 80 gives 99960.
                msg.serverTime = (long)(NetworkSystem.Instance.GetServerTime() - NetworkSystem.Instance.PingRec.m_Ping / 2f);
                // The horizontal direction is sent only with a facing change, and the target only
                // for click moves.
                if (bNeedFaceTo)
                {
                    msg.horDirX = OptHorDir.x;
                    msg.horDirY = OptHorDir.y;
                    msg.horDirZ = OptHorDir.z;
                }

                if (pathTargetPos != Vector3.zero)
                {
                    msg.targetX = pathTargetPos.x;
                    msg.targetY = pathTargetPos.y;
                    msg.targetZ = pathTargetPos.z;
                }
                NetworkSystem.Instance.SendMessage(msg);

                // Collision memory resets so the next hit is reported.
                m_LastCollisionPosition = CannotReachPos;
            }
        }
		
        /// <summary>
        /// Moves one frame along OptHorDir + OptVertDir at m_fOptSpeed, stops at obstacles, then
        /// clamps to scene bounds and the altitude band.
        /// </summary>
        private void FlyMoveInDir(bool bIsCaredCollision = true)
        {

            float yPosBegin = Position.y;
            // The sum is not normalised: a unit horizontal plus a unit vertical has length about
            // 1.41, so speed 9.6 moves about 13.6 units a second.
            Vector3 direction = OptHorDir + OptVertDir;
            Vector3 dest = Position + direction * m_fOptSpeed * Time.deltaTime;
            // The probe reaches one step plus 1.5: speed 12 at 0.02 s gives 0.24 + 1.5 = 1.74.
            float radius = (direction * m_fOptSpeed * Time.deltaTime).magnitude + 1.5f;

            RaycastHit terrainHitInfo;

            // The ray starts 1 unit above the player and tests the flight mask layers.
            if (Physics.Raycast(Position + new Vector3(0, 1, 0), direction.normalized, out terrainHitInfo, radius, GetFlySceneMask()) && bIsCaredCollision)
            {
                // A hit cancels the move for this frame.
                dest = Position;
                // Reported only for a new hit point or after collision memory was reset, so one
                // wall is not reported every frame.
                if (m_LastCollisionPosition.ToString("f3").Equals(CannotReachPos.ToString("f3")) || !m_LastCollisionPosition.ToString("f3").Equals(terrainHitInfo.point.ToString("f3")))
                {
                    if (ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
                    {
                        GC_DispatchEventList.GC_SearchFriend_Ret.CG_FlyCollision_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_FlyCollision_Ask();
                        msg.posX = dest.x;
                        msg.posY = dest.y;
                        msg.posZ = dest.z;
                        NetworkSystem.Instance.SendMessage(msg);
                    }
                    m_LastCollisionPosition = terrainHitInfo.point;
                }
            }

            // Horizontal clamp to the bounds set by InitFly.
            if (dest.x < m_fFlyXMin)
            {
                dest.x = m_fFlyXMin;
            }
            else if (dest.x > m_fFlyXMax)
            {
                dest.x = m_fFlyXMax;
            }
            if (dest.z < m_fFlyZMin)
            {
                dest.z = m_fFlyZMin;
            }
            else if (dest.z > m_fFlyZMax)
            {
                dest.z = m_fFlyZMax;
            }

            // Below the band, altitude snaps to the minimum.
            if (dest.y < FlyLineMin)
            {
                dest.y = FlyLineMin;
                // Crossing in from inside the band clears the message delay, so the message can
                // show on each new crossing.
                if (yPosBegin > FlyLineMin)
                {
                    m_fDelayMin = -1;
                }
                OnFlyOutMin();
            }
            else if (dest.y > FlyLineMax)
            {
                if (yPosBegin < FlyLineMax)
                {

                    m_fDelayMax = -1;
                }
                dest.y = FlyLineMax;
                OnFlyOutMax();
            }
            // Position is written once, after all clamps.
            Position = dest;
        }

        public int GetFlySceneMask()
        {
			// Layers 9 and 21 to 25.
			return (1 << 9) | (1 << 21) | (1 << 22) | (1 << 23) | (1 << 24) | (1 << 25);
        }

        /// <summary>
        /// Clears the click target and both directions.
        /// </summary>
        public void StopFly()
        {
            pathTargetPos = Vector3.zero;
            StopFlyFoward();
            StopFlyUpDown();
        }

        public void StopFlyFoward()
        {
            OptHorDir = Vector3.zero;
            m_vCurHorDir = Vector3.zero;
            m_fCurSpeed = 0;
            m_fOptSpeed = 0;
        }

        /// <summary>
        /// Ends vertical motion; a running horizontal move returns to its unscaled speed, otherwise
        /// speed goes to 0.
        /// </summary>
        public void StopFlyUpDown()
        {
            OptVertDir = Vector3.zero;
            m_vCurVertDir = Vector3.zero;
            if (!Vector3.zero.Equals(OptHorDir))
            {
                if (IsSpeedup)
                {
                    m_fOptSpeed = FlySpeedUp;
                }
                else
                {
                    m_fOptSpeed = FlySpeed;
                }
            }
            else
            {
                m_fCurSpeed = 0;
                m_fOptSpeed = 0;
            }
        }

        /// <summary>
        /// Puts the player into hover: READY_IDLE, wait animation, yaw-only rotation, and a
        /// speed-up cancel request.
        /// </summary>
        public void ResetToFlyIdle(bool bNotify = true)
        {
            CameraLogicHelper.Instance.StopAutoPathingCamera();
            CurFlyState = GameDefine_Globe.FLY_STATE.READY_IDLE;
            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT);

            // Keeps only yaw, levelling pitch and roll.
            Quaternion Rotation = ObjTransform.localRotation;
			Vector3 v3 = Rotation.eulerAngles;
			
			ObjTransform.localRotation = Quaternion.AngleAxis(v3.y, Vector3.up);
            SetSpeedUp(false);
            // With bNotify the main player reports the stop and clears all move options; otherwise
            // the options stay as they are.
            if (bNotify && m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                CG_FLYSTOPMOVE msg = new CG_FLYSTOPMOVE();
                msg.posX = Position.x;
                msg.posY = Position.y;
                msg.posZ = Position.z;
                msg.faceX = ObjTransform.forward.x;
                msg.faceY = ObjTransform.forward.y;
                msg.faceZ = ObjTransform.forward.z;

                NetworkSystem.Instance.SendMessage(msg);

                StopFly();
            }
        }
		
		public void ResetFlyPos(Vector3 Pos)
		{
			// Drops flight flags straight to not flying and READY_IDLE; IsFlying going false
			// triggers OnFlyStateChange.
			if(IsFlying || IsFlyMoving)
			{
				IsFlying = false;
				CurFlyState = GameDefine_Globe.FLY_STATE.READY_IDLE;
			}
		}

        /// <summary>
        /// Per-frame flight update: advances the message delays, then dispatches on curFlyState.
        /// </summary>
        public void UpdateFly()
        {
            // Message delays count up to 30 seconds and return to -1, so each out-of-band message
            // repeats at most once per 30 seconds.
            if (m_fDelayMax != -1)
            {
                m_fDelayMax += Time.deltaTime;
                if (m_fDelayMax >= 30)
                {
                    m_fDelayMax = -1;
                }
            }
            if (m_fDelayMin != -1)
            {
                m_fDelayMin += Time.deltaTime;
                if (m_fDelayMin >= 30)
                {
                    m_fDelayMin = -1;
                }
            }
            // While locked on a team ship no flight step runs.
            if (InTeamShipNotCanAttacked)
            {
                return;
            }
            switch (curFlyState)
            {
                // If the take-off animation has not finished 2 seconds in, the finish handling for
                // 206 runs anyway; TAKINGOFF1 does the same with 208.
                case GameDefine_Globe.FLY_STATE.TAKINGOFF:
                    {
                        if (m_fAnimationTimer != -1)
                        {
                            m_fAnimationTimer += Time.deltaTime;
                            if (m_fAnimationTimer >= 2f)
                            {
                                OnFlyAnimationFinish(206);
                            }
                        }
                        break;
                    }
                case GameDefine_Globe.FLY_STATE.TAKINGOFF2:
                    {
                        UpdateFlyUp();
                        break;
                    }
                case GameDefine_Globe.FLY_STATE.TAKINGOFF1:
                    {
                        if (m_fAnimationTimer != -1)
                        {
                            m_fAnimationTimer += Time.deltaTime;
                            if (m_fAnimationTimer >= 2f)
                            {
                                OnFlyAnimationFinish(208);
                            }
                        }
                        break;
                    }

                case GameDefine_Globe.FLY_STATE.READY_IDLE:
                    {
                        UpdateFlyIdle();
                        break;
                    }
                case GameDefine_Globe.FLY_STATE.READY_FLY:
                    {
                        UpdateFlyMove();
                        break;
                    }
                case GameDefine_Globe.FLY_STATE.READY_LAND_FOWARD:
                    {
                        UpdateFlyDown();
                        break;
                    }
            }
        }

        /// <summary>
        /// Climbs along the player's up axis until the take-off altitude, then snaps to it and
        /// moves on to TAKINGOFF1.
        /// </summary>
        private void UpdateFlyUp()
        {
            Vector3 flyDir = ObjTransform.up;
            if (Position.y < GetFlyLineTerrain())
            {
                // At speed 100 and 0.02 s a frame the player climbs 2 units, so going from 10 to
                // 40 takes 15 frames.
                FlyMoveForTakeoff(flyDir, FlyStateUpSpeed);

                if (Position.y >= GetFlyLineTerrain())
                {
                    Position = new Vector3(Position.x, GetFlyLineTerrain(), Position.z);
                            
                    SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE1);
                    CurFlyState = GameDefine_Globe.FLY_STATE.TAKINGOFF1;
                    m_fAnimationTimer = 0;
                    // Blur is turned off and the wing shown half a second later.
                    StartCoroutineManager.inst.StartCoroutine(CloseBlur());
                }
            }

        }
        private IEnumerator CloseBlur()
        {
            yield return new WaitForSeconds(0.5f);
            OptBlur(false);
            ShowWing();
        }

        private void UpdateFlyIdle()
        {
            FancyFlyIdle();
        }
        private void UpdateFlyMove()
        {
            FancyFlyMove();

			// Server facing and position are applied once and cleared.
			if(!Vector3.zero.Equals(SynFace))
			{
				ObjTransform.forward = SynFace;
				SynFace = Vector3.zero;
			}

			// A position sync replaces this frame's movement.
			if(!Vector3.zero.Equals(SyncPos))
			{
				rootTransform.position = SyncPos;
				SyncPos = Vector3.zero;
				return;
			}
			else if(pathTargetPos != Vector3.zero)
			{
				// Once the move direction no longer points at the target (dot product 0 or less)
				// the move has passed it and is cleared: moving toward +x with the target at -x
				// gives a negative dot.
				if(Vector3.Dot(OptHorDir + OptVertDir, pathTargetPos - Position) <= 0 && pathTargetPos != Vector3.zero)
				{
					ClearFlyMoveOpt();
				}
				FlyMoveInDir();
			}
			else
			{
				FlyMoveInDir();
			}

            // With both directions empty the player returns to hover and, for the main player,
            // reports the stop.
            if (OptHorDir.Equals(Vector3.zero))
            {
                if (OptVertDir.Equals(Vector3.zero))
                {
                    ResetToFlyIdle();
                }
            }
        }

        /// <summary>
        /// Descends along the player's down axis until reaching landTargetPos, then snaps there and
        /// finishes landing.
        /// </summary>
        private void UpdateFlyDown()
        {
            Vector3 downDir = -ObjTransform.up;

			if(Position.y > landTargetPos.y)
			{
				FlyMoveForTakeoff(downDir, FlyStateDownSpeed);
			}

			if(Position.y <= landTargetPos.y)
			{
				Position = landTargetPos;
				CurFlyState = GameDefine_Globe.FLY_STATE.LANDED;
				OnFlyLand();
			}
        }
		
		/// <summary>
		/// Main player only, when not mounted and not IsInBus: after flyRandom seconds in plain
		/// FLY_IDLE without speed-up, plays a fan animation and tells the server.
		/// </summary>
		private void FancyFlyMove()
		{
			if (IsOnMount()) return;
            if (GameManager.gameManager.AutoSearch.IsInBus)
            {
                return;
            }
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                if (moveTime == -1)
                {
                    moveTime = Time.realtimeSinceStartup;
                }
                // Speed-up or any other animation resets the timer, so the wait starts over.
                if (IsSpeedup || CurObjAnimState != GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE)
                {
                    moveTime = -1;
                }
                if (moveTime != -1)
                {
                    if (Time.realtimeSinceStartup - moveTime > flyRandom)
                    {
                        // Rounds the 0 to 1 roll: below 0.5 gives OBJANIM_FAN, 0.5 or more gives
                        // the next enum value.
                        int i = (int)(flyAnimRandom + 0.5);
                        GameDefine_Globe.OBJ_ANIMSTATE animState = (GameDefine_Globe.OBJ_ANIMSTATE)((int)GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FAN + i);
                        SetAnimState(animState);
                        // The timer stays off until an animation-finish handler restarts it.
                        moveTime = -1;

                        CG_FLYANIMSTATE msg = new CG_FLYANIMSTATE();
                        msg.animId = (int)animState;
                        NetworkSystem.Instance.SendMessage(msg);
                    }
                }
            }
		}

        /// <summary>
        /// Idle version: after idleRandom seconds in READY_IDLE plays FLY_IDLE1 or the next value,
        /// tells the server and disables the timer.
        /// </summary>
        private void FancyFlyIdle()
		{
			if (IsOnMount()) return;
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                if (idleTime != -1)
                {
                    if (Time.realtimeSinceStartup - idleTime > idleRandom)
                    {
                        int i = (int)(idleAnimRandom + 0.5);
                        GameDefine_Globe.OBJ_ANIMSTATE animState = (GameDefine_Globe.OBJ_ANIMSTATE)((int)GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE1 + i);
                        SetAnimState(animState);

                        CG_FLYANIMSTATE msg = new CG_FLYANIMSTATE();
                        msg.animId = (int)animState;
                        NetworkSystem.Instance.SendMessage(msg);

                        idleTime = -1;
                    }
                }
            }
		}
        /// <summary>
        /// Interrupts fancy animations, returning to the base animation and restarting the matching
        /// timer.
        /// </summary>
        public void StopFlyFancy()
		{
			if(CurObjAnimState.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FAN) || CurObjAnimState.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_SWEAT))
			{
				SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE);
				moveTime = Time.realtimeSinceStartup;
			}
			if(CurObjAnimState.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE1) || CurObjAnimState.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE2))
			{
				SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT);
				idleTime = Time.realtimeSinceStartup;

			}
		}
		/// <summary>
		/// Applies a server-relayed fancy animation only while in the base animation it belongs to:
		/// fan or sweat over FLY_IDLE, FLY_IDLE1 or FLY_IDLE2 over WAIT.
		/// </summary>
		public void SetFancyAnimState(int animId)
		{
			GameDefine_Globe.OBJ_ANIMSTATE state = (GameDefine_Globe.OBJ_ANIMSTATE)animId;

			if (CurObjAnimState.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE))
			{
				if (state.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FAN) || state.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_SWEAT))
				{
					SetAnimState(state);
				}
			}
			if (CurObjAnimState.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT))
			{
				if (state.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE1) || state.Equals(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE2))
				{
					SetAnimState(state);
				}
			}
        }

        /// <summary>
        /// 请求切换飞行模式
        /// </summary>
        /// <param name="bIsFlying">true为起飞，false为落地</param>
        /// <param name="isReset"></param>
        public void ChangeFlyModeRequest(bool bIsFlying, bool isReset = true)
        {
            // Take-off is refused when the player is already above the take-off altitude.
            if (bIsFlying && GetFlyLineTerrain() < Position.y)
            {
                Debug.LogError("current y is greater than take off y:" + GetFlyLineTerrain());
                return;
            }
            m_bIsRestPathTarget = isReset;
			
            // Taking off sets IsFlying at once and forces the 3D camera; landing leaves IsFlying
            // set until OnFlyLand or GoToLand.
            if(bIsFlying)
            {
				IsFlying = true;
                if (!CameraLogicHelper.Instance.Is3DMode)
                {
                    CameraLogicHelper.Instance.Set3DMode(true);

                    CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_UPDATE_3D_SETTING);
                }
            }
            // The main player's request carries position, facing and the target altitude, which is
            // 0 for landing.
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                CG_FLYSTATE msg = new CG_FLYSTATE();
                msg.isFly = bIsFlying;
                msg.posX = Position.x;
                msg.posY = Position.y;
                msg.posZ = Position.z;
                msg.faceX = ObjTransform.forward.x;
                msg.faceY = ObjTransform.forward.y;
                msg.faceZ = ObjTransform.forward.z;
                if (bIsFlying)
                {
                    msg.targetY = GetFlyLineTerrain();
                }
                else
                {
                    msg.targetY = 0;
                }

                NetworkSystem.Instance.SendMessage(msg);
            }
        }
		/// <summary>
		/// Applies the server answer, clears a click target if the request asked for it, and tells
		/// auto search only on take-off.
		/// </summary>
		public void ChangeFlyModeResponse(bool bIsRequestToFly)
		{
			SetFlyMode(bIsRequestToFly);

            if (m_bIsRestPathTarget)
            {
                ResetPathTarget();
            }

            if (GameManager.gameManager.AutoSearch != null && GameManager.gameManager.AutoSearch.IsAutoSearching)
            {
                if (bIsRequestToFly)
                {
                    GameManager.gameManager.AutoSearch.OnFlyStateChange();
                }
            }
            CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_CHANGEFLY_STATE);
        }

        /// <summary>
        /// 飞行状态改变后的处理
        /// </summary>
        private void OnFlyStateChange(bool isFlying)
        {
            // Switches the main player's UI; the wing effect stops on any change, and flying
            // forces the 3D camera.
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                ChangeFlyUI();
            }
            StopWingEffect();

            if (isFlying)
            {
                CameraLogicHelper.Instance.Set3DMode(true);

                CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_UPDATE_3D_SETTING);
            }
        }
        FlyDelegate m_TakeOffDelegate = null;
        FlyDelegate m_LandDelegate = null;
        /// <summary>
        /// The request is sent before the callback is stored; the callback runs once at the end of
        /// take-off.
        /// </summary>
        public void TakeOff(FlyDelegate takeoffDelegate)
        {
            ChangeFlyModeRequest(true,false);
            m_TakeOffDelegate = takeoffDelegate;
        }

        /// <summary>
        /// The land callback runs once when OnFlyLand finishes a descent.
        /// </summary>
        public void Land(FlyDelegate landDelegate)
        {
            ChangeFlyModeRequest(false, false);
            m_LandDelegate = landDelegate;
        }

        /// <summary>
        /// Server-confirmed switch. Take-off: wing loaded hidden, blur on, nav agent off, TAKINGOFF
        /// with a 2 s fallback timer, shadow and star soul off. Landing: speed-up cancelled, camera
        /// restored, rotation levelled, LANDED2, then a descent or an immediate landing.
        /// </summary>
        private void SetFlyMode(bool isFlying)
		{
			IsMoving = false;


			if (isFlying == true)
            {
				SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL, -1, true);

				// HideWing as callback keeps the new wing hidden until CloseBlur shows it at the
				// end of the climb.
				LoadWing(rootTransform, BaseAttr.WingId, HideWing);

				CEventManager.Instance.FireEvent<bool>(EEventType.ET_FLY_STATE_CHANGE, m_bIsFlying);

				OptBlur(true);

                NavAgent.enabled = false;
                CurFlyState = GameDefine_Globe.FLY_STATE.TAKINGOFF;

                SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_HAPPY);
				
				m_fAnimationTimer = 0;
              
                if (m_playerHeadInfo != null && m_playerHeadInfo.m_BillBoard != null)
                {
                    m_playerHeadInfo.m_BillBoard.RecoverHeight();
                }

                StopShadowEffect();

                SetStarSoulActiveFalse();
            }
            else
            {
                SetSpeedUp(false);

                if (this is Obj_MainPlayer)
                {
                    OptBlur(false);
                    // The main player's camera returns to the preferred 3D setting.
                    if (PlayerPreferenceData.IsSet3DView != CameraLogicHelper.Instance.Is3DMode)
                    {
                        CameraLogicHelper.Instance.Set3DMode(PlayerPreferenceData.IsSet3DView);
                        CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_UPDATE_3D_SETTING);
                    }
                } 

                Quaternion Rotation = ObjTransform.localRotation;
                Vector3 v3 = Rotation.eulerAngles;

                ObjTransform.localRotation = Quaternion.AngleAxis(v3.y, Vector3.up);

                CurFlyState = GameDefine_Globe.FLY_STATE.LANDED2;
                SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL2);

                bool isRegular = false;
                // The landing target is the terrain point under the player.
                landTargetPos = ActiveScene.GetTerrainPosition(Position, out isRegular);

                // A player still flying descends through READY_LAND_FOWARD; otherwise GoToLand
                // places it at once.
                if (IsFlying)
                {
                    EVENT_FLYDOWN();
                }
                else
                {
                    GoToLand(landTargetPos);
                }
            }
        }

		/// <summary>
		/// Sentinel for no reported collision, compared as a 3-decimal string.
		/// </summary>
		static Vector3 CannotReachPos = new Vector3(-1000, -1000, -1000);
		Vector3 m_LastCollisionPosition = new Vector3(-1000, -1000, -1000);
		/// <summary>
		/// Message delay timers in seconds; -1 means the message may show.
		/// </summary>
		private float m_fDelayMin = -1;
		private float m_fDelayMax = -1;
		private void OnFlyOutMin()
		{
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                // Shows the minimum-altitude message once per delay; starting this timer clears
                // the maximum one so the other message can show at once.
                if (IsFlying && IsCanFlyOperate && m_fDelayMin == -1)
                {
                    CEventManager.Instance.FireEvent<string>(EEventType.ET_POPUPMESSAGE, StrDictionary.GetClientDictionaryString(DICTSTR_FLY_MIN));
                    m_fDelayMin = 0;
                    m_fDelayMax = -1;
                }
            }
		}
		
		private void OnFlyOutMax()
		{
            if (m_ObjType == GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_MAINPLAYER)
            {
                // Mirror of the minimum case for the maximum altitude.
                if (IsFlying && IsCanFlyOperate && m_fDelayMax == -1)
                {
                    CEventManager.Instance.FireEvent<string>(EEventType.ET_POPUPMESSAGE, StrDictionary.GetClientDictionaryString(DICTSTR_FLY_MAX));
                    m_fDelayMax = 0;
                    m_fDelayMin = -1;
                }
            } 
			
		}

        /// <summary>
        /// End of take-off: hover, run the take-off callback once, clear move options, send a zero
        /// move so the server has the hover position, and switch companions to flying.
        /// </summary>
        public void OnFlyTakeOffFinish()
        {
            if (CurFlyState == GameDefine_Globe.FLY_STATE.TAKINGOFF1)
            {
                CurFlyState = GameDefine_Globe.FLY_STATE.READY_IDLE;

                SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT);
                
            }
			if(m_TakeOffDelegate != null)
			{
				m_TakeOffDelegate.Invoke();
				m_TakeOffDelegate = null;
			}

			ClearFlyMoveOpt();

            // Anim -1 and no facing; speed and directions are all zero after ClearFlyMoveOpt.
            SendFlyMoveMsg(-1 , false);
            if (m_ShouHuLogic != null)
            {
                m_ShouHuLogic.SetFlyState(true);
            }
            if (m_XingHunObj != null)
            {
                m_XingHunObj.SetFlyState(true);
            }
            // Stops the take-off fallback timer.
            m_fAnimationTimer = -1;
        }

		//落地处理
        public void OnFlyLand()
        {
            // Finishes a descent: blur off, a new nav agent, NOT_FLY, flight flags and events, the
            // land callback once, shadow, companions and star soul back to ground.
            OptBlur(false);
            NavAgent.enabled = true;
            // The old NavMeshAgent component is destroyed immediately and InitNavAgent builds a
            // new one at the landing point.
            DestroyImmediate(rootObj.GetComponent<UnityEngine.AI.NavMeshAgent>());
            InitNavAgent();

            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL1);
            CurFlyState = GameDefine_Globe.FLY_STATE.NOT_FLY;

            // Setting IsFlying to false triggers OnFlyStateChange.
            IsFlying = false;
			CEventManager.Instance.FireEvent<bool>(EEventType.ET_FLY_STATE_CHANGE, IsFlying);
            IsMoving = false;
			if(m_LandDelegate != null)
			{
				m_LandDelegate.Invoke();
				m_LandDelegate = null;
			}
            if (m_playerHeadInfo != null && m_playerHeadInfo.m_BillBoard != null)
            {
                m_playerHeadInfo.m_BillBoard.RecoverHeight();
            }

            PlayShadowEffect();
            if (m_ShouHuLogic != null)
            {
                m_ShouHuLogic.SetFlyState(false);
            }
            if (m_XingHunObj != null)
            {
                m_XingHunObj.SetFlyState(false);
            }
            if (StarSoulObj != null)
            {
                ResetStarSoulActive();
            }
            // The main player also tells the server the flight limit is off.
            if (this == Singleton<ObjManager>.GetInstance().MainPlayer)
            {
                //通知服务器玩家落地
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetFlyLimit msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetFlyLimit();
                msg.IsLimit = false;
                NetworkSystem.Instance.SendMessage(msg);
            }
        }

        /// <summary>
        /// Take-off altitude, also sent as the target altitude with a take-off request.
        /// </summary>
        public float GetFlyLineTerrain()
        {
            return FlyLinePathMin;
        }

		/// <summary>
		/// Seconds spent in the current take-off step; -1 disables the 2 s fallback in UpdateFly.
		/// </summary>
		float m_fAnimationTimer;
		public void EVENT_FLYDOWN()
		{
			CurFlyState = GameDefine_Globe.FLY_STATE.READY_LAND_FOWARD;	
		}

		/// <summary>
		/// Camera effect 2 is toggled only for the main player.
		/// </summary>
		private void OptBlur(bool isShow)
		{
			if(this == Singleton<ObjManager>.GetInstance().MainPlayer)
			{
				if (isShow)
				{
					GameManager.gameManager.CameraEffectManager.Show(2);
				}
				else
				{
					GameManager.gameManager.CameraEffectManager.Hide(2);
				}
			}
		}
		
		/// <summary>
		/// Plain step without collision or clamping, used for climbing and descending.
		/// </summary>
		private void FlyMoveForTakeoff(Vector3 flyDir, float speed)
		{
            Vector3 dest = Position + flyDir * speed * Time.deltaTime;
            Position = dest;
		}

        /// <summary>
        /// Combines a downward and a forward step: down 60 and forward 10 at 0.02 s move 1.2 down
        /// and 0.2 forward.
        /// </summary>
        private void FlyMoveForLand(Vector3 downDir, Vector3 forwardDir, float downSpeed, float forwardSpeed)
        {
            Vector3 dest = Position + downDir * downSpeed * Time.deltaTime + forwardDir * forwardSpeed * Time.deltaTime;
			Position = dest;
        }

        /// <summary>
        /// Skips setting the current state again, so an ongoing animation is not restarted.
        /// </summary>
        public void SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE objAnimState)
        {
            if (!objAnimState.Equals(CurObjAnimState))
            {
                SetObjAnimState(objAnimState, -1, true);
            }
        }

        /// <summary>
        /// Places a player in hover, used at Init, on unbinding and for sync: altitude clamped,
        /// movement resumed if a speed is given, wing loaded or toggled, companions set to flying.
        /// </summary>
        public void GoToFlyIdle(Vector3 pos, Vector3 horDir, Vector3 vertDir, float speed, int animId, bool isNeedFaceTo)
        {
			IsFlying = true;
			CEventManager.Instance.FireEvent<bool>(EEventType.ET_FLY_STATE_CHANGE, IsFlying);
            NavAgent.enabled = false;

            // Clamped into the band: with 30 to 100, y 120 becomes 100.
            if (pos.y < FlyLineMin)
			{	
                pos.y = FlyLineMin;
			}
			if(pos.y > FlyLineMax)
			{
                pos.y = FlyLineMax;
			}
            Position = pos;
            // A non-zero speed resumes movement, facing the horizontal direction only when one
            // exists.
            if (speed != 0)
            {
                OptHorDir = horDir;
                OptVertDir = vertDir;
                OptSpeed = speed;
                if (OptHorDir.Equals(Vector3.zero))
                {
                    isNeedFaceTo = false;
                }
                else
                {
                    isNeedFaceTo = true;
                }
                FlyMove(animId, isNeedFaceTo);
            }
            else
            {
				// Zero speed hovers with identity rotation.
				Rotation = Quaternion.identity;
                CurFlyState = GameDefine_Globe.FLY_STATE.READY_IDLE;
                SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT);
            }
            //try to show wing
            if (Wing == null && ModelNode != null)
            {//Wing control is not activated
                // Mounted or bound players load the wing hidden under the object transform; others
                // load it under root.
                if (IsOnMount() || BindParent > 0)
                {

                    LoadWing(ObjTransform, BaseAttr.WingId, HideWing);

                }
                else
                {
                    LoadWing();
                }
            }
            else
            {//Wing available.
                // An existing wing is hidden when mounted or bound and shown otherwise.
                if (IsOnMount() || BindParent > 0)
                {
                    HideWing();
                }
                else
                {
                    ShowWing();
                }
            }
            if (m_ShouHuLogic != null)
            {
                m_ShouHuLogic.SetFlyState(true);
            }
            if (m_XingHunObj != null)
            {
                m_XingHunObj.SetFlyState(true);
            }
            SetStarSoulActiveFalse();
        }
		/// <summary>
		/// Same wing handling as GoToFlyIdle, run after a fitting reload while flying.
		/// </summary>
		public void AsycFittingReloadOverFlying()
		{
			if (Wing == null && ModelNode != null)
	    	{//Wing control is not activated
			    if (IsOnMount() || BindParent > 0)
			    {
			    	LoadWing(ObjTransform, BaseAttr.WingId, HideWing);
			    }
			    else
			    {
			    	LoadWing();
			    }
		    }
		    else
		    {//Wing available.
			    if (IsOnMount() || BindParent > 0)
			    {
			    	HideWing();
			    }
			    else
			    {
			    	ShowWing();
			    }
		    }
		}
		/// <summary>
		/// Immediate landing at the terrain under pos without a descent: a new nav agent, NOT_FLY,
		/// wing unloaded and hidden, speed-up cancelled, blur off.
		/// </summary>
		public void GoToLand(Vector3 pos)
		{
			IsFlying = false;
			CEventManager.Instance.FireEvent<bool>(EEventType.ET_FLY_STATE_CHANGE, IsFlying);
            Position = ActiveScene.GetTerrainPosition(pos);
            NavAgent.enabled = true;
            DestroyImmediate(rootObj.GetComponent<UnityEngine.AI.NavMeshAgent>());
            InitNavAgent();

            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL);
            CurFlyState = GameDefine_Globe.FLY_STATE.NOT_FLY;
            IsMoving = false;
			
			if (m_WingGo)
			{
                UnLoadWing();
			}
            HideWing();
			
			if (m_bIsSpeedup)
			{
				SetSpeedUp(false);
			}
			
            OptBlur(false);
            
            // The main player also lifts the server flight limit and stops auto search.
            if (this == Singleton<ObjManager>.GetInstance().MainPlayer)
            {
                //通知服务器玩家落地
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetFlyLimit msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetFlyLimit();
                msg.IsLimit = false;
                NetworkSystem.Instance.SendMessage(msg);
				if(GameManager.gameManager.AutoSearch.IsAutoSearching)
				{
					GameManager.gameManager.AutoSearch.Stop();
				}
            }
            if (m_ShouHuLogic != null)
            {
                m_ShouHuLogic.SetFlyState(false);
            }
            if (m_XingHunObj != null)
            {
                m_XingHunObj.SetFlyState(false);
            }
            if (StarSoulObj != null)
            {
                ResetStarSoulActive();
            }
		}

        public void ResponseSetSpeedUp(bool isSpeedUp)
        {
            // Main player only: cancels speed-up, refreshes the fly UI with the current flag and
            // shows the wing power message.
            if (this == Singleton<ObjManager>.GetInstance().MainPlayer)
            {
                SetSpeedUp(false);
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_CLIENT_UPDATE_FLY_STATE, m_bIsSpeedup);
                CEventManager.Instance.FireEvent<string>(EEventType.ET_POPUPMESSAGE, StrDictionary.GetClientDictionaryString(DICTSTR_WINGPOW_COST));
            }
        }

        public bool IsCanTakeOff()
        {
            // Refused during the main player's combat limit or in the middle of take-off or
            // landing.
            if (Singleton<ObjManager>.GetInstance().MainPlayer.IsCombatLimit)
            {
                return false;
            }

            if (!IsCanFlyStateChange)
            {
                return false;
            }

            RaycastHit hit;
            float fLineDefault = GetFlyLineTerrain();
            // Casts upward a distance equal to the take-off altitude value: from y 10 with 40 it
            // checks up to y 50. A ceiling at FlyLineMin or above allows take-off, a lower one
            // refuses, none allows.
            if (Physics.Raycast(new Ray(Position, Vector3.up), out hit, fLineDefault, GetFlySceneMask()))
            {
                if (hit.point.y >= FlyLineMin)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsCanFly()
        {
			// Needs feature bit 39, a scene row, and either a flyable scene or scene 600 with the
			// pool's IsCanFly.
			if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen,39))
			{
				return false;
			}

            Tab_SceneClass sceneTable = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
            if(null == sceneTable)
            {
                return false;
            }

            if(!sceneTable.IsCanFly && GameManager.gameManager.RunningScene != 600)
            {
                return false;
            }

            if (GameManager.gameManager.RunningScene == 600 && !GameManager.gameManager.PlayerDataPool.IsCanFly)
            {
                return false;
            }


            // A BianShen vehicle whose row forbids flight refuses.
            if (BianShenId > 0)
            {
                Tab_Vehicle table = DataInstance<Tab_Vehicle>.Instance.GetDataById(BianShenId);
                if (null != table && !table.CanFly)
                {
                    return false;
                }
            }

            //在挡位中
			if(m_bIsInBind)
			{
				// Bound players cannot fly.
				return false;
			}
            return true;
        }

        /// <summary>
        /// Take-off altitude: a ceiling above FlyLineMin caps it at the ceiling's y, a lower
        /// ceiling gives -1, a clear sky gives the take-off altitude.
        /// </summary>
        public float GetTakeOffHeight()
        {
            RaycastHit hit;
            float fLineDefault = GetFlyLineTerrain();
            if (Physics.Raycast(new Ray(Position, Vector3.up), out hit, fLineDefault, GetFlySceneMask()))
            {
                if (hit.point.y > FlyLineMin)
                {
                    return hit.point.y;
                }
                return -1;
            }
            return fLineDefault;
        }

        #endregion

        #region WingPower

        /// <summary>
        /// Wing effect timing: after ResetWingEffectDelay the first check comes 15 - 10 = 5 seconds
        /// later, then every WingShowDelay seconds.
        /// </summary>
        private const float WingShowInitStart = 10f;
        public const float WingShowInitDelay = 15f;
        /// <summary>
        /// Last wing id looked up and its effect id; -1 means none.
        /// </summary>
        private int m_nCachedWingId = -1;
        private int m_CurrentWingEffectId = -1;
        private float WingShowDelay = 15f;
        private float m_fWingCurrentDelay = 10f;

		/// <summary>
		/// -1 means not yet received; the getter then reports the pool maximum.
		/// </summary>
		private float m_nCurWingPower = -1;
		public float CurWingPower 
		{ 
			get 
			{
				if(m_nCurWingPower == -1)
				{
					return GameManager.gameManager.PlayerDataPool.WingData.WingPowerMax;
				}
				// Values above the maximum are clamped and written back.
				if(m_nCurWingPower > MaxWingPower)
				{
					m_nCurWingPower = MaxWingPower;
				}
				return m_nCurWingPower; 
			} 
			set 
			{ 
				m_nCurWingPower = value; 
			} 
		}
		int m_nWingPowerCostPTS = 1;
		/// <summary>
		/// Drains 10 power per second times the cost points while speeding up in flight, so 5 in
		/// 0.5 s, floored at 0; otherwise recovers WingPowRecoveryPS per second up to the maximum.
		/// </summary>
		public void UpdateWingPower()
		{
			if (IsFlying && m_bIsSpeedup)
			{
				CurWingPower -= Time.deltaTime * 10 * m_nWingPowerCostPTS;
				if (CurWingPower < 0)
				{
					CurWingPower = 0;
				}
			}
			else if (CurWingPower < MaxWingPower)
			{
                CurWingPower += Time.deltaTime * WingPowRecoveryPS ;
				if (CurWingPower >= MaxWingPower)
				{
					CurWingPower = MaxWingPower;
				}
			}
		}
        /// <summary>
        /// Loads a wing only when flying and not mounted, letting SwitchWing decide visibility once
        /// it has loaded.
        /// </summary>
        public void InitWingModel()
        {
            if (IsOnMount())
            {
                return;
            }
			if (!IsFlying)
            {
                return;
            }
            LoadWing(ObjTransform, BaseAttr.WingId, SwitchWing);
        }

        /// <summary>
        /// Hidden when bound to a parent present in the scene, mounted or in BianShen form;
        /// otherwise visible only while flying.
        /// </summary>
        private void SwitchWing()
        {
            if (m_WingGo)
            { 
                if (BindParent > 0 && Singleton<ObjManager>.Instance.FindObjCharacterInScene(BindParent) != null)
                {
                    HideWing();
                    return;
                }
                if (IsOnMount() || BianShenId>0)
                {
                    HideWing();
                    return;
                }
                if (IsFlying)
                {
                    ShowWing();
                }
                else
                {
                    HideWing();
                }
            }
        }

        /// <summary>
        /// Loads the player's current wing under root with no callback.
        /// </summary>
        public void LoadWing()
        {
            LoadWing(rootTransform, BaseAttr.WingId);
        }

        public void LoadWing(int nId)
        {
            LoadWing(rootTransform, nId);
        }

        GameObject m_WingGo;
        /// <summary>
        /// Queues a wing model load; it needs the player alive, unmounted and not in BianShen form,
        /// plus rows for the transmog and the occupation's wing.
        /// </summary>
        private void LoadWing(Transform parent, int nId, System.Action vAction = null)
        {
            if (IsDie())
            {
                return ;
            }

            if (IsOnMount())
            {
                return;
            }
            if(BianShenId > 0)
            {
                return;
            }
            Tab_WingTransmog mTable = DataInstance<Tab_WingTransmog>.Instance.GetDataById(nId);
            if (null == mTable)
            {
                return;
            }

            // Occupation index as in ShowModelID; a list too short for it ends the load.
            int nmenpai = MenPai / (int)GameDefine_Globe.EMenPaiType.EMenPai_10 - 1;

            if ( nmenpai >= 0 && mTable.WingModelIDList.Count <= nmenpai )
            {
                return;
            }
            Tab_CharWing wingTable = DataInstance<Tab_CharWing>.Instance.GetDataById(mTable.WingModelIDList[nmenpai]);

            if (null == wingTable)
            {
                return;
            }

            String wingPath = wingTable.MountModel;
            // Bind path below parent, which AsyncLoadWingOK looks up.
            string rootPath = "Model/" + wingTable.BindPoint;

            // The order parent, path, table, callback must match what AsyncLoadWingOK reads.
            var param = new List<object>();
            param.Add(parent);
            param.Add(rootPath);
            param.Add(wingTable);
            param.Add(vAction);

            GameManager.gameManager.ABManager.AddLoadTask(new CharModelLoadTask().CreateOne(wingPath, CharModelLoadTask.EModelType.ECharWing, parent.gameObject, AsyncLoadWingOK, param)); 
        }

        /// <summary>
        /// Attaches a loaded wing: removes any old Wing child at the bind node, parents and names
        /// the new one, copies the root layer to its skinned meshes, adds Obj_Wing, then runs the
        /// callback.
        /// </summary>
        private void AsyncLoadWingOK(string name, GameObject objInst, object param1, object param2, object param3)
        {
            List<object> tempList = param1 as List<object>;
            Transform parent = tempList[0] as Transform;
            string rootPath = tempList[1] as string;
            Tab_CharWing wingTable = tempList[2] as Tab_CharWing;
            System.Action vAction = null;
            if(tempList[3] != null)
            {
                vAction = tempList[3] as System.Action;
            }
            // Stored even when the bind path is missing, in which case the wing stays unparented
            // and no callback runs.
            m_WingGo = objInst;
            Transform oldTransform = parent.Find(rootPath);
            if (oldTransform)
            {
                // Only one Wing child is kept per bind node.
                Transform t = oldTransform.Find("Wing");
                if (t)
                {
                    DestroyImmediate(t.gameObject);
                }

                m_WingGo.transform.parent = oldTransform;
                m_WingGo.transform.localPosition = Vector3.zero;
                m_WingGo.transform.localRotation = Quaternion.identity;
                m_WingGo.name = "Wing";
                int layer = rootObj.layer;
                SkinnedMeshRenderer[] sks = m_WingGo.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer sk in sks)
                {
                    sk.gameObject.layer = layer;
                }
                Obj_Wing wingComponent = CheckAndAddComp<Obj_Wing>(m_WingGo, true);
                wingComponent.Init(wingTable, this);
                Wing = wingComponent;
                if (vAction != null)
                {
                    vAction();
                }
                OnModelChange();
            }
        }
        /// <summary>
        /// Deletes the wing object; OnModelChange then refreshes occlusion for the main player.
        /// </summary>
        private void UnLoadWing()
        {
            DeleteChildObj(m_WingGo, true);
            OnModelChange();
        }
        /// <summary>
        /// Re-enables all skinned meshes and particle systems, including inactive ones, since
        /// HideWing turns them off. Mounted players and flying BianShen forms are skipped.
        /// </summary>
        public void ShowWing()
        {
            if (IsOnMount())
            {
                return;
            }
            if (IsBianShenFly())
            {
                return;
            }

            if (m_WingGo)
            {
                SkinnedMeshRenderer[] sks = m_WingGo.GetComponentsInChildren<SkinnedMeshRenderer>(true);
                foreach (SkinnedMeshRenderer sk in sks)
                {
                    sk.gameObject.SetActive(true);
                }

                ParticleSystem[] pss = m_WingGo.GetComponentsInChildren<ParticleSystem>(true);
                foreach (ParticleSystem ps in pss)
                {
                    ps.gameObject.SetActive(true);
                }
            }
            // Marked shown even without a wing object.
            IsShowWing = true; 
        }

        /// <summary>
        /// Disables the active meshes and particle systems under the wing.
        /// </summary>
        public void HideWing()
        {
            if (m_WingGo == null)
            {
                return;
            }
            SkinnedMeshRenderer[] sks = m_WingGo.GetComponentsInChildren<SkinnedMeshRenderer>();
            foreach (SkinnedMeshRenderer sk in sks)
            {
                sk.gameObject.SetActive(false);
            }

            ParticleSystem[] pss = m_WingGo.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem ps in pss)
            {
                ps.gameObject.SetActive(false);
            }
            IsShowWing = false;
        }
		
		/// <summary>
		/// Extra board height while flying and not mounted: the occupation's adjustment, or 0.5
		/// without a row.
		/// </summary>
		public float GetFlyNameBoardHeight()
		{
			if (!IsFlying)
			{
				return 0;
			}

            if (IsOnMount())
            {
                return 0;
            }
			Tab_OccupationBase occupationTable = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
			if(null != occupationTable)
			{
				return occupationTable.HghtAdjstNmbrd;
			}
			return 0.5f;
		}

        /// <summary>
        /// 更新翅膀Effect
        /// </summary>
        public void UpdateWingEffect()
        {
            // The timer runs every frame; once it reaches WingShowDelay, ChangeWingEffect restarts
            // it, using the tried wing for the main player during fitting.
            m_fWingCurrentDelay += Time.deltaTime;
            if(m_fWingCurrentDelay >= WingShowDelay)
            {
                if(this is Obj_MainPlayer && Singleton<FittingManager>.Instance.IsFitting)
                {
                    ChangeWingEffect(Singleton<FittingManager>.Instance.GetTryId(EFittingType.EFittingWing));
                }
                else
                {
                    ChangeWingEffect(BaseAttr.WingId);
                }
            }
        }

        private void ResetWingEffectDelay()
        {
            m_fWingCurrentDelay = WingShowInitStart;
        }

        public void SetWingEffectDelay(float fTime)
        {
            WingShowDelay = fTime;
        }

        /// <summary>
        /// 改变翅膀的Effect
        /// </summary>
        /// <param name="nWingId"></param>
        public void ChangeWingEffect(int nWingId)
        {
            // Without a WingPoint bind point the timer is not reset, so the check repeats every
            // frame.
            if (!IsHaveBindPoint("WingPoint"))
            {
                return;
            }
            // Reset before the remaining checks, so a refusal waits a full delay.
            m_fWingCurrentDelay = 0;
            if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen,39))
            {
                return;
            }

            // No effect while flying unmounted, in BianShen form or blood awaken, dead, during a
            // world transfer, with a locked camera, or while the wing itself is showing.
            if (IsFlying && !IsOnMount())
            {
                return;
            }
            if(BianShenId != -1)
            {
                return;
            }

            if(BloodAwakenId >= 0)
            {
                return;
            }

            if (IsDie())
            {
                return;
            }
			if(GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
			{
				return;
			}
            if (CameraLogic.Instance.m_bIsLock)
                return;

            if (m_WingGo)
            {
                if (IsShowWing)
                {
                    return;
                }
            }

            if (nWingId != -1)
            {
                StopWingEffect();
                // The table is read only when the wing id changes; otherwise the cached effect is
                // replayed.
                if (m_nCachedWingId != nWingId)
                {
                    m_nCachedWingId = nWingId;
                    Tab_WingTransmog table = DataInstance<Tab_WingTransmog>.Instance.GetDataById(m_nCachedWingId);
                    if (null != table && m_CurrentWingEffectId != table.EffectID)
                    {
                        m_CurrentWingEffectId = table.EffectID;
                    }
                }
            }
            else
            {
                // -1 clears the effect.
                m_CurrentWingEffectId = -1;
            }

            if (m_CurrentWingEffectId != -1)
            {
                PlayEffect(m_CurrentWingEffectId);
            }
        }

        /// <summary>
        /// 停止翅膀Effect
        /// </summary>
        public void StopWingEffect()
        {
            // Stops the tracked effect; the id is kept for replaying.
            if (m_CurrentWingEffectId != -1)
            {
                StopEffect(m_CurrentWingEffectId, true);
            }
        }

        /// <summary>
        /// 虚拟摇杆的图片切换
        /// </summary>
        public void ChangeFlyUI()
        {
            // Opens or closes the ride bottom UI, then refreshes action buttons and fly state
            // listeners.
            if (IsFlying)
			{
                CEventManager.Instance.FireEvent(EEventType.ET_OPEN_RIDE_BOTTOM_UI);
			}
			else
			{
				CEventManager.Instance.FireEvent(EEventType.ET_CLOSE_RIDE_BOTTOM_UI);
			}
            CEventManager.Instance.FireEvent(EEventType.ET_UPDATE_ACTION_BUTTON_UI);
			CEventManager.Instance.FireEvent(EEventType.ET_CLIENT_CHANGEFLY_STATE);
        }

        /// <summary>
        /// Main player toggle: checks death, team ship, blood awaken, flyability and combat with
        /// tips, refuses mid transition, then requests the opposite state.
        /// </summary>
        public void ChangeFlyModelClick()
        {
            if (this is Obj_MainPlayer)
            {
                Obj_MainPlayer curMainPlayer = this as Obj_MainPlayer;
                if (curMainPlayer == null)
                {
                    return;
                }
                if (curMainPlayer.BaseAttr.Die)
                {
                    return;
                }
                if (curMainPlayer.IsInTeamShipCanNotMove())
                {
                    MessageTipManager.ShowTips(1070);
                    return;
                }
                if (curMainPlayer.BloodAwakenId >= 0)
                {
                    MessageTipManager.ShowTips(3422);
                    return;
                }

                if (!curMainPlayer.IsCanFly())
                {
                    MessageTipManager.ShowTips(11206);
                    return;
                }

                if (curMainPlayer.IsCombatLimit)
                {
                    MessageTipManager.ShowTips(11203);
                    return;
                }

                if (!curMainPlayer.IsCanFlyStateChange)
                {
                    return;
                }
                bool bFlying = curMainPlayer.IsFlying;
                //落地
                if (bFlying)
                {
                    // Landing needs IsCanLand.
                    if (!curMainPlayer.IsCanLand)
                    {
                        MessageTipManager.ShowTips(11204);
                        return;
                    }
                }
                else if (curMainPlayer.Wing != null && curMainPlayer.Wing.rootObj)
                {
                    // Before take-off a leftover wing object is deleted so SetFlyMode loads a
                    // fresh one.
                    DeleteChildObj(curMainPlayer.Wing.rootObj, true);
                    curMainPlayer.Wing = null;
                }
                 curMainPlayer.OnPlayerOptMove();
                //起飞
                curMainPlayer.ChangeFlyModeRequest(!bFlying, true);
            }
        }

        /// <summary>
        /// Animation stop events mirror the finish handling for 205, 206 and 208.
        /// </summary>
        public override void OnAnimationStop(int animationID)
        {
			if(animationID == 205)
			{
				HideWing();
				UnLoadWing();
			}
			if (IsFlying)
			{
				if (animationID == 208)
				{
					OnFlyTakeOffFinish();
				}
				if (animationID == 206)
				{//起飞时拍翅膀结束动画，进入悬停
					SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE);
					CurFlyState = GameDefine_Globe.FLY_STATE.TAKINGOFF2;
					m_fAnimationTimer = -1;
				}
			}
        }

        /// <summary>
        /// Reacts to flight animation ends: 205 unloads the wing and returns to normal; while
        /// flying, the take-off steps advance and fancy animations restart their timers with new
        /// rolls.
        /// </summary>
        public void OnFlyAnimationFinish(int animationID)
        {
			if(animationID == 205)
			{
				HideWing();
				UnLoadWing();
				
				SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_NORMAL);
			}
            if (IsFlying)
            {
                switch (animationID)
                {
                    case 206://起飞时拍翅膀结束动画，进入悬停
                        {
                            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_FLY_IDLE);
                            CurFlyState = GameDefine_Globe.FLY_STATE.TAKINGOFF2;
                            m_fAnimationTimer = -1;
                            break;
                        }
                    case 208://起飞点击结束
                        {
                            OnFlyTakeOffFinish();
                            break;
                        }
                    case 210://悬停时拍翅膀1结束动画，进入悬停
                        {
                            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT);
                            idleTime = Time.realtimeSinceStartup;
                            // New random delay and choice for the next fancy idle.
                            idleRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
                            idleAnimRandom = UnityEngine.Random.Range(0f, 1f);
                            break;
                        }

                    case 211://悬停时拍翅膀2结束动画，进入悬停
                        {
                            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANIM_WAIT);
                            idleTime = Time.realtimeSinceStartup;
                            idleRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
                            idleAnimRandom = UnityEngine.Random.Range(0f, 1f);
                            break;
                        }

                    case 212://前飞时拍翅膀1结束动画，进入前飞
                        {
                            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE);
                            moveTime = Time.realtimeSinceStartup;
                            flyRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
                            flyAnimRandom = UnityEngine.Random.Range(0f, 1f);
                            break;
                        }

                    case 213://前飞时拍翅膀2结束动画，进入前飞
                        {
                            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE);
                            moveTime = Time.realtimeSinceStartup;
                            flyRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
                            flyAnimRandom = UnityEngine.Random.Range(0f, 1f);
                            break;
                        }

                    case 207:						
                    case 209:
                        {
                            SetAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJANMI_FLY_IDLE);
                            moveTime = Time.realtimeSinceStartup;
                            flyRandom = UnityEngine.Random.Range(Idle_Random_Min, Idle_Random_Max);
                            flyAnimRandom = UnityEngine.Random.Range(0f, 1f);
                            break;
                        }
                }
            }
        }
        #endregion
    }
}
