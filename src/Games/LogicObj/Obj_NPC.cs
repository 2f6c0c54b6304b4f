/*
 * Turns the server's create-NPC data into a live NPC or monster. Init first looks up the role base
 * row and, when the model id is negative, fills it from that row before the base class sets up the
 * object. It then copies HP, the start animation, the world boss reward id, king avatar data and
 * owner name, and collects the missions this NPC hands out. Next it scales and reloads the model
 * from the char model row and asks for the head board, which loads asynchronously. The load
 * callback wires the name label, the owner label and the mission markers. Dialog, drop-owner and
 * king-data changes later refresh facing, animation, visibility or the name board.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;

namespace Games.LogicObj
{
    /// <summary>
    /// A non-player character or monster made from the server's create-NPC message: its
    /// Tab_RoleBaseAttr row, the missions it hands out, its head board and king statue data.
    /// </summary>
    public class Obj_NPC : Obj_Character
    {
        //头顶信息(玩家头顶信息的预设同样带有NPC头顶信息的部件)
        private const int NPC_HEADINFO_UIID = 33;

        private Tab_RoleBaseAttr m_RoleBaseData = null;
        public Tab_RoleBaseAttr RoleBaseData
        {
            get { return m_RoleBaseData; }
        }

        public int RoleBaseId
        {
            get { return BaseAttr.RoleBaseID; }
        }

        public NPCType NPCType
        {
            // Falls back to NPCTYPE_NPC while m_RoleBaseData is null, which holds after Awake and
            // whenever Init found no row for the id, so callers always get a type.
            get { return (null != m_RoleBaseData) ? (NPCType)m_RoleBaseData.NpcType : NPCType.NPCTYPE_NPC; }
        }

        //本NPC可接的任务
        private List<int> m_MissionList = new List<int>();
        public List<int> MissionList
        {
            get { return m_MissionList; }
        }

        private NPCHeadInfo m_NPCHeadInfo = null;
        public NPCHeadInfo NPCHeadInfo
        {
            get { return m_NPCHeadInfo; }
        }

        public float LastTimePlaySound { get; set; }
        /// <summary>
        /// -1 after Awake means no start animation; Init plays it only for values above 0.
        /// </summary>
        public int StartAnimaId { get; set; }
        public int WorldBossRewardObjId { get; set; }
        /// <summary>
        /// Replaced by UpdateKingData, and each time the name board is reset so the board follows
        /// the new value.
        /// </summary>
        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData m_KingAvatarData = null;

        //拥有者
        private string m_OwnerName = null;

        /// <summary>
        /// Every field goes back to its default here, with -1 as the "none" value for both
        /// animation and reward ids, so nothing from an earlier Init is left behind.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            m_ObjType = GameDefine_Globe.OBJ_TYPE.OBJ_NPC;
            m_RoleBaseData = null;
            m_MissionList = new List<int>();
            m_NPCHeadInfo = null;
            LastTimePlaySound = 0;
            StartAnimaId = -1;
            WorldBossRewardObjId = -1;
            m_KingAvatarData = null;
            m_OwnerName = null;
        }

        public override void Dispose()
        {
            base.Dispose();
            m_NPCHeadInfo = null;
            m_RoleBaseData = null;
            m_KingAvatarData = null;
        }

        public override bool Init(Obj_Init_Data initData)
        {
            m_RoleBaseData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(initData.m_RoleBaseID);
            // This must happen before base.Init, because the model id written back into initData
            // here is what the base class uses; a non-negative id from the server always wins over
            // the table's model.
            if (initData.m_CharModelID < 0 && null != m_RoleBaseData)
            {
                initData.m_CharModelID = m_RoleBaseData.CharModelID;
            }
            if (!base.Init(initData))
            {
                return false;
            }
            // OldHp starts equal to CurHp, so there is no earlier HP value to compare against at
            // spawn.
            BaseAttr.HpMax = initData.m_nHpMax;
            BaseAttr.CurHp = initData.m_nCurHp;
            BaseAttr.OldHp = initData.m_nCurHp;
            StartAnimaId = initData.StartAnimaId;
            WorldBossRewardObjId = initData.m_nWorldBossAwardObjId;
            m_KingAvatarData = initData.m_KingData;
            m_OwnerName = initData.OwnerName;

            // The list matches on BaseAttr.RoleBaseID, not on initData.m_RoleBaseID, so it
            // reflects whatever the base initialisation left in BaseAttr.
            InitMissionList();

            // With no char model row, scale, head height and model reload are all skipped, but the
            // name board below still loads.
            Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(ModelID);
            if (null != charModel)
            {
                // One table value scales all three axes evenly; for example, Scale 1.5 gives (1.5,
                // 1.5, 1.5).
                m_ObjTransform.localScale = new Vector3(charModel.Scale, charModel.Scale, charModel.Scale);
                DeltaHeight = charModel.HeadInfoHeight;
                ObjManager.ReloadModel(rootObj, charModel.ResPath, null, this, charModel.Id, null);
            }
            InitNameBoard();

            if (StartAnimaId > 0)
            {
                SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_RUN, StartAnimaId);
            }
            return true;
        }

        public override void Update()
        {
            base.Update();
            UpdateTargetMove();
        }

        //接任务NPC是自己的任务
        private void InitMissionList()
        {
            // Clearing first keeps a second Init from adding the same mission ids twice.
            m_MissionList.Clear();
            Dictionary<int, Tab_MissionBase> dicMission = DataInstance<Tab_MissionBase>.Instance.GetData();
            if (null == dicMission)
            {
                return;
            }
            // A full scan of the mission table, so the list follows the dictionary's enumeration
            // order and holds table keys, not row objects.
            foreach (KeyValuePair<int, Tab_MissionBase> pair in dicMission)
            {
                if (pair.Value.AcceptDataID == BaseAttr.RoleBaseID)
                {
                    m_MissionList.Add(pair.Key);
                }
            }
        }

        #region 头顶信息
        private void InitNameBoard()
        {
            // The board arrives later through OnLoadNameBoard, so m_NPCHeadInfo stays null until
            // then.
            ResourceManager.LoadHeadInfoPrefab(NPC_HEADINFO_UIID, rootObj, "NPCHeadInfo", OnLoadNameBoard);
        }

        private void OnLoadNameBoard(GameObject objNameBoard)
        {
            // If the root object is gone, or a board is already attached from an earlier load, the
            // new instance is handed back to the resource manager, so at most one board belongs to
            // this NPC.
            if (!rootObj || m_HeadInfoBoard)
            {
                ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
                return;
            }
            m_HeadInfoBoard = objNameBoard;
            if (null == m_HeadInfoBoard)
            {
                return;
            }
            m_NPCHeadInfo = CheckAndAddComp<NPCHeadInfo>(m_HeadInfoBoard, true);
            if (null != m_NPCHeadInfo)
            {
                m_NameBoard = m_NPCHeadInfo.m_LabelName;
                if (null != m_NPCHeadInfo.m_OwnerName)
                {
                    // Shows an empty label when there is no owner name, rather than keeping
                    // whatever text the prefab had.
                    m_NPCHeadInfo.m_OwnerName.text = string.IsNullOrEmpty(m_OwnerName) ? string.Empty : m_OwnerName;
                }
                m_NPCHeadInfo.UpdateMissionBoard(this);
            }
            // This runs only after m_NameBoard has been set from the loaded board.
            ResetNameBoard();
        }

        //任务标记
        public void UpdateMissionBoard()
        {
            // Does nothing until the board has loaded; OnLoadNameBoard makes the first
            // mission-marker update itself.
            if (null != m_NPCHeadInfo)
            {
                m_NPCHeadInfo.UpdateMissionBoard(this);
            }
        }
        #endregion

        #region 对话
        //对话时面向主角
        public void OnShowDialog()
        {
            Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if (null != mainPlayer)
            {
                // The target keeps this NPC's own height, so the NPC turns only around the
                // vertical axis.
                FaceTo(new Vector3(mainPlayer.Position.x, Position.y, mainPlayer.Position.z));
            }
            StopMove(false);
        }

        public void OnCloseDialog()
        {
            // Returns to idle after a dialog, replacing any run state started from StartAnimaId.
            SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMSTATE_IDLE, -1, true);
        }
        #endregion

        //世界boss奖励归属变化后按新状态显示
        public void ChangeDropObj()
        {
            // Visibility is reset before the name board, so the board is redrawn for the new
            // drop-owner state.
            ResetVisibal();
            ResetNameBoard();
        }

        //雕像的王者形象
        public void UpdateKingData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData vKingData)
        {
            m_KingAvatarData = vKingData;
            ResetNameBoard();
        }
    }
}
