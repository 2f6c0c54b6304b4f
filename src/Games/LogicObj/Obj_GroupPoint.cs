/*
 * Client-side model of an interactive scene point, plus its helper data. Init combines the values
 * in Obj_Group_InitData with a Tab_GroupPoint row looked up by GroupPointId to place the point on
 * the terrain and set its layers and effects. It can also load a head info board asynchronously.
 * Update reports the point to GroupPointMessage when a living main player walks into range of an
 * InBox point, at most once per three-second window. Mission activation toggles the capsule
 * collider and default effect, and the pick-up checks and chat bubble (carried by BubbleParam)
 * read the same table row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games.Animation_Modle;

namespace Games.LogicObj
{
    /// <summary>
    /// Bundles the bubble text id, display time and chat flag so that ShowPaoPao can pass them
    /// through the load task as param1 to OnPaoPaoLoad.
    /// </summary>
    public class BubbleParam
    {
        public int IdStr;
        public float LifeTime;
        public bool IsShowInChat;
        public BubbleParam(int nIdStr, float fLifeTime, bool bIsShowInChat)
        {
            this.IdStr = nIdStr;
            this.LifeTime = fLifeTime;
            this.IsShowInChat = bIsShowInChat;
        }
    }
    /// <summary>
    /// Spawn data for a group point; ids and the model default to -1 and the owner list starts
    /// empty. Init reads position, facing, ids, model and life end time from it.
    /// </summary>
    public class Obj_Group_InitData
    {
        public int m_nServerId;
        public int m_nMissionId;
        public int m_nGroupPointId;
        public int m_nSceneGroupId;
        public bool IsClient;
        public float m_fPosX;
        public float m_fPosZ;
        public float m_fFaceDir;
        public int m_nModelId;
        public List<int> m_lstOwner;
        public long m_lLifeEndTime;

        public Obj_Group_InitData()
        {
            this.m_nServerId = -1;
            this.m_nMissionId = -1;
            this.m_nGroupPointId = -1;
            this.m_nSceneGroupId = -1;
            this.IsClient = false;
            this.m_fPosX = 0.0f;
            this.m_fPosZ = 0.0f;
            this.m_fFaceDir = 0.0f;
            this.m_nModelId = -1;
            this.m_lstOwner = new List<int>();
            this.m_lLifeEndTime = -1;
        }
    }
    public class Obj_GroupPoint : Obj
    {
        private int m_GroupPointId;
        public int GroupPointId { get { return m_GroupPointId; } }

        private int m_SceneGroupPointId;
        public int SceneGroupPointId { get { return m_SceneGroupPointId; } }

        private int m_nMissionId;
        public int MissionId { get { return m_nMissionId; } }
        /// <summary>
        /// Owner ids compared with the main player's ServerID by CanPickUpTuTeng.
        /// </summary>
        private List<int> m_Owner = new List<int>();
        public List<int> Owner
        {
            get { return m_Owner; }
        }

        //动画
        private AnimationLogic m_AnimationLogic;
        private Animation m_Objanimation;
        private string m_AnimPath;

        //碰撞范围
        float m_fDistance;
        /// <summary>
        /// Set once the main player has come within range, so that Update adds the target only once
        /// until the three-second reset.
        /// </summary>
        bool m_bIsTrigger;
        /// <summary>
        /// Life skill type from the table row; only InBox points use the proximity trigger.
        /// </summary>
        ELifeSkillType m_eType;

        /// <summary>
        /// Passed to the head info board as its life end time.
        /// </summary>
        private long m_lLifeEndTime;
        public long LifeEndTime { get { return m_lLifeEndTime; } }

        //头顶信息
        private GameObject m_HeadInfoBoard;
        public GameObject HeadInfoBoard { get { return m_HeadInfoBoard; } }

        private GroupPointHeadInfo m_HeadInfo;

        /// <summary>
        /// Sets up the owner list and object type; Init sets the type again.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            m_Owner = new List<int>();
            m_ObjType = GameDefine_Globe.OBJ_TYPE.OBJ_POINT_GROUP;
            Debug.LogError("Awake !");
        }
        /// <summary>
        /// After the base cleanup, unloads the head info board through ResourceManager and drops
        /// the held references.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            ResourceManager.UnLoadHeadInfoPrefab(m_HeadInfoBoard);
            m_Owner = null;
            m_AnimationLogic = null;
            m_Objanimation = null;
            m_AnimPath = null;
            m_HeadInfoBoard = null;
            m_HeadInfo = null;
        }

        private float m_FixedTime = 0;
        public override void Update()
        {
            // The proximity trigger is skipped when there is no main player or the player is dead,
            // and only InBox points check distance.
            if (!m_bIsTrigger)
            {
                if (Singleton<ObjManager>.Instance.MainPlayer == null)
                {
                    return;
                }
                //如果玩家是处于死亡状态.
                if (Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Die)
                {
                    return;
                }
                if (m_eType == ELifeSkillType.ELifeSkillType_InBox)
                {
                    // Distance is measured in the XZ plane with both heights set to zero.
                    if (MyUtility.GetDistance2D(new Vector3(Singleton<ObjManager>.Instance.MainPlayer.Position.x, 0, Singleton<ObjManager>.Instance.MainPlayer.Position.z), new Vector3(rootTransform.position.x, 0, rootTransform.position.z)) <= m_fDistance)
                    {
                        m_bIsTrigger = true;
                        // Reports this point once; m_bIsTrigger blocks repeats until the timer
                        // below clears it.
                        GroupPointMessage.GetInstance.AddTarget(ServerID);
                    }
                }
            }
            // This adds the frame's elapsed time, so the 3-second window follows real time. The
            // timer also runs while the point is idle, so a trigger may reset sooner than 3 s.
            m_FixedTime += Time.deltaTime;
            if (m_FixedTime >= 3)
            {
                m_FixedTime = 0;
                m_bIsTrigger = false;
            }
        }

        /// <summary>
        /// Returns false only when no Tab_GroupPoint row exists for the id, at which point only the
        /// transform fallback has been applied.
        /// </summary>
        public bool Init(Obj_Group_InitData initData)
        {
            if (null == m_ObjTransform)
            {
                m_ObjTransform = rootTransform;
            }
            Tab_GroupPoint vGroupPointData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(initData.m_nGroupPointId);
            if (null == vGroupPointData)
            {
                return false;
            }
            Vector3 position = new Vector3(initData.m_fPosX, 0, initData.m_fPosZ);
            m_ObjTransform.position = Scene.ActiveScene.GetTerrainPosition(position);
            m_ObjTransform.rotation = ixlavo.hotfix.Utils.DirServerToClient(initData.m_fFaceDir);
            m_nMissionId = initData.m_nMissionId;
            ServerID = initData.m_nServerId;
            Debug.LogError("Init !, ServerId = " + m_ServerID);
            ModelID = initData.m_nModelId;
            m_ObjType = GameDefine_Globe.OBJ_TYPE.OBJ_POINT_GROUP;
            m_GroupPointId = initData.m_nGroupPointId;
            m_SceneGroupPointId = initData.m_nSceneGroupId;

            // Area is used as a diameter: Area 4 gives a trigger radius of 2.
            m_fDistance = vGroupPointData.Area * 0.5f;
            m_eType = ((ELifeSkillType)vGroupPointData.Type);
            m_bIsTrigger = false;
            m_lLifeEndTime = initData.m_lLifeEndTime;

            // 播放影响
            ObjEffectLogic = CheckAndAddComp<EffectLogic>(rootObj);

            // Runs after the EffectLogic component has been added to the root object.
            InitEffect();

            //设置显示层 屏蔽玩家
            if (m_GroupPointId != 126)
            {
                // Except for group point 126, all active mesh and skinned mesh renderers under the
                // point are moved to SceneLayer_Mask1.
                MeshRenderer[] mr = m_ObjTransform.GetComponentsInChildren<MeshRenderer>();
                string sLayer = "SceneLayer_Mask1";
                for (int i = 0; i < mr.Length; i++)
                {
                    mr[i].gameObject.layer = LayerMask.NameToLayer(sLayer);
                }

                SkinnedMeshRenderer[] sr = ObjTransform.GetComponentsInChildren<SkinnedMeshRenderer>();
                for (int i = 0; i < sr.Length; i++)
                {
                    sr[i].gameObject.layer = LayerMask.NameToLayer(sLayer);
                }
            }

            // The board loads asynchronously; its content is filled in by OnLoadNameBoard.
            if (vGroupPointData.IsShowNameBoard)
            {
                InitNameBoard();
            }

            if (vGroupPointData != null)
            {
                // 有等级限制并且配置了一个默认特效
                if (vGroupPointData.LevelLimit > 0 && vGroupPointData.DefaultEffectID != -1)
                {
                    // The default effect plays at spawn only for rows with a positive LevelLimit;
                    // otherwise ActiveMissionGroupPoint plays it.
                    PlayEffect(vGroupPointData.DefaultEffectID);
                }

            }

            return true;
        }

        /// <summary>
        /// Needs a child named Model; without it nothing is set up, and Play then has no
        /// AnimationLogic to use. Adds AnimationLogic once, reuses or adds the Animation on Model,
        /// and plays the row's InitAnimId unless it is -1.
        /// </summary>
        public void InitAnimation(Tab_CharModel vCharModel)
        {
            Transform modelTrans = rootTransform.Find("Model");
            if (modelTrans)
            {
                if (null == m_AnimationLogic)
                {
                    m_AnimationLogic = CheckAndAddComp<AnimationLogic>(rootObj);
                }
                m_AnimationLogic.CharModelId = vCharModel.Id;
                m_AnimationLogic.AnimResFilePath = vCharModel.AnimPath;
                m_Objanimation = modelTrans.gameObject.GetComponent<Animation>();
                if (!m_Objanimation)
                {
                    m_Objanimation = modelTrans.gameObject.AddComponent<Animation>();
                }
                if (m_Objanimation)
                {
                    m_AnimationLogic.InitState(m_Objanimation.gameObject, null);
                }

                Tab_GroupPoint vData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
                if (null != vData)
                {
                    if (vData.InitAnimId != -1)
                    {
                        Play(vData.InitAnimId);
                    }
                }
            }
        }

        /// <summary>
        /// m_ModelID changes before the table check, so an unknown model id still updates ModelID
        /// but leaves the current model and effects in place. Otherwise effects are cleared and
        /// ObjManager reloads the model asynchronously, finishing in AsycReloadGroupPointModelOver.
        /// </summary>
        public void ReloadModel(int nModelId)
        {
            m_ModelID = nModelId;
            Tab_CharModel vCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(nModelId);
            if (null == vCharModel)
            {
                return;
            }

            ClearEffect();

            ObjManager.ReloadModel(rootObj, vCharModel.ResPath, this, true, vCharModel.Id, ObjManager.AsycReloadGroupPointModelOver);
        }

        /// <summary>
        /// Asynchronous request; the result arrives in OnLoadNameBoard.
        /// </summary>
        private void InitNameBoard()
        {
            ResourceManager.LoadHeadInfoPrefab(426, rootObj, "GroupPointHeadInfo", OnLoadNameBoard);
        }

        /// <summary>
        /// Load callback: an instance that arrives after the root object is gone, or after a board
        /// is already attached, is unloaded, so only the first board is kept.
        /// </summary>
        private void OnLoadNameBoard(GameObject objNameBoard)
        {
            if (!rootObj)
            {
                ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
                return;
            }

            if (m_HeadInfoBoard != null)
            {
                ResourceManager.UnLoadHeadInfoPrefab(objNameBoard);
                return;
            }

            if (null != objNameBoard)
            {
                m_HeadInfoBoard = objNameBoard;
                m_HeadInfo = CheckAndAddComp<GroupPointHeadInfo>(m_HeadInfoBoard);
                if (m_HeadInfo != null)
                {
                    Tab_GroupPoint vGroupPointData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
                    if (null != vGroupPointData)
                    {
                        m_HeadInfo.SetName(vGroupPointData.Name);
                    }
                    m_HeadInfo.SetLifeEndTime(m_lLifeEndTime);
                    m_HeadInfo.UpdateScenePoint(GetScenePoint());
                }
                // ShowNameBoard may hide the board again if head info is masked; the billboard is
                // bound either way.
                ShowNameBoard();

                m_HeadInfo.m_BillBoard = m_HeadInfo.CheckAndAddComp<BillBoard>(objNameBoard);
                m_HeadInfo.m_BillBoard.BindObj = rootObj;
                m_HeadInfo.m_BillBoard.ResetBillBoardPosition();
            }
        }

        /// <summary>
        /// Hides the board when there is no head info or HideMask_HeadInfo is set; otherwise
        /// activates it and refreshes the name, life end time and scene point.
        /// </summary>
        public void ShowNameBoard()
        {
            if (!CanShowNameBoard())
            {
                CloseNameBoard();
                return;
            }

            if (null != m_HeadInfoBoard)
            {
                m_HeadInfoBoard.SetActive(true);
            }

            Tab_GroupPoint vGroupPointData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
            if (null != vGroupPointData)
            {
                m_HeadInfo.SetName(vGroupPointData.Name);
            }
            m_HeadInfo.SetLifeEndTime(m_lLifeEndTime);
            m_HeadInfo.UpdateScenePoint(GetScenePoint());
            
            if (m_HeadInfo.m_BillBoard != null)
            {
                m_HeadInfo.m_BillBoard.ResetBillBoardPosition();
            }
        }

        /// <summary>
        /// Only TuTengMonster rows give points: ParamList[3] when it is positive, otherwise 0; for
        /// example, 5 gives 5 and -2 gives 0. Missing rows and other types give 0.
        /// </summary>
        int GetScenePoint()
        {
            Tab_GroupPoint data = DataInstance<Tab_GroupPoint>.Instance.GetDataById(m_GroupPointId);
            if (null == data)
            {
                return 0;
            }
            int type = data.Type;
            if (type == (int)ELifeSkillType.ELifsSkillType_TuTengMonster)
            {
                if (data.ParamList[3] <= 0)
                {
                    return 0;
                }
                return data.ParamList[3];
            }
            return 0;
        }

        protected bool CanShowNameBoard()
        {
            if (null == m_HeadInfo)
            {
                return false;
            }

            if (Singleton<ObjManager>.Instance.GetHideMask(GameDefine_Globe.HideMask.HideMask_HeadInfo))
            {
                return false;
            }
            return true;
        }

        public void CloseNameBoard()
        {
            if (null != m_HeadInfoBoard)
            {
                m_HeadInfoBoard.SetActive(false);
            }
        }

        /// <summary>
        /// Head height comes from the row's CharModelID, not the current ModelID, so ReloadModel
        /// does not change it; it is 0 when either row is missing.
        /// </summary>
        public float GetDeltaHeight()
        {
            float fDeltaHeight = 0f;
            //先判断本身是否合法
            Tab_GroupPoint vData = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
            if (null != vData)
            {
                Tab_CharModel vCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(vData.CharModelID);
                if (null != vCharModel)
                {
                    fDeltaHeight = vCharModel.HeadInfoHeight;
                }
            }
            return fDeltaHeight;
        }

        public void Play(int animId)
        {
            m_AnimationLogic.Play(animId);
        }

        /// <summary>
        /// Returns the id of the first in-progress mission whose group point matches this point, in
        /// dictionary enumeration order, or -1 when there is none.
        /// </summary>
        public int CheckActive()
        {
            Dictionary<int, MissionUnit>.Enumerator enumerator = GameManager.gameManager.MissionManager.Missions.MissionDict.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int nMissionId = enumerator.Current.Key;
                MissionUnit vMission = enumerator.Current.Value;
                if (vMission.State == (int)(MissionState.MissionState_Doing))
                {
                    if (GameManager.gameManager.MissionManager.GetGroupPointId(nMissionId) == GroupPointId)
                    {
                        return nMissionId;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Does nothing without a table row. Otherwise it enables clicking when the row needs it,
        /// plays the default effect, records the mission and registers the pair with
        /// GroupPointsManager.
        /// </summary>
        public void ActiveMissionGroupPoint(int nMissionId)
        {
            Tab_GroupPoint groupPoint = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
            if (null == groupPoint)
            {
                return;
            }
            if (groupPoint.IsNeedClick)
            {
                SetColliderState(true);
            }
            if (groupPoint.DefaultEffectID != -1)
            {
                PlayEffect(groupPoint.DefaultEffectID);
            }
            m_nMissionId = nMissionId;

            GameManager.gameManager.SceneLogic.GroupPointsManager.AddActiveMissionGroupPointDict(nMissionId, GroupPointId);
        }

        /// <summary>
        /// The mission id is cleared before the table check, so it resets even without a row; when
        /// the row exists, the collider is disabled and the default effect stopped.
        /// </summary>
        public void DeActiveMissionGroupPoint()
        {
            m_nMissionId = -1;
            Tab_GroupPoint groupPoint = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
            if (null == groupPoint)
            {
                return;
            }
            SetColliderState(false);
            if (groupPoint.DefaultEffectID != -1)
            {
                StopEffect(groupPoint.DefaultEffectID);
            }
        }

        /// <summary>
        /// Affects only a CapsuleCollider on the root object; without one this does nothing.
        /// </summary>
        public void SetColliderState(bool bEnable)
        {
            CapsuleCollider cc = rootObj.GetComponent<CapsuleCollider>();
            if (cc)
            {
                cc.enabled = bEnable;
            }
        }

        /// <summary>
        /// Queues the ChatBubble prefab load; nStrId, fLifeTime and bIsShowInChat travel in a
        /// BubbleParam to OnPaoPaoLoad.
        /// </summary>
        public void ShowPaoPao(int nStrId, float fLifeTime = 1.5f, bool bIsShowInChat = true)
        {
            GameManager.gameManager.ABManager.AddLoadTask(new PrefabLoadTask().CreateOne("UI/Story/ChatBubble", OnPaoPaoLoad
                , rootObj, new BubbleParam(nStrId, fLifeTime, bIsShowInChat)));
        }

        private void OnPaoPaoLoad(GameObject instGo, object param1 = null, object param2 = null, object param3 = null)
        {
            StroryChatBubble cb = CheckAndAddComp<StroryChatBubble>(instGo);

            BubbleParam vParam = param1 as BubbleParam;

            // The id is wrapped as a dictionary key, so 12 becomes #{12}.
            string strChatInfo = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + vParam.IdStr + "}");

            Tab_GroupPoint groupPoint = DataInstance<Tab_GroupPoint>.Instance.GetDataById(GroupPointId);
            // Without a table row the bubble instance is left as loaded: not initialised, parented
            // or posted to chat.
            if (null != groupPoint)
            {
                // The bubble sits at the row's Height above the point and is parented at local
                // zero so that it follows the point.
                cb.InitChatBubble(strChatInfo, Camera.main, ObjTransform.gameObject, new Vector3(0.0f, groupPoint.Height, 0.0f));
                cb.SetLifeTime(vParam.LifeTime);
                instGo.transform.parent = ObjTransform;
                instGo.transform.localPosition = Vector3.zero;
                if (vParam.IsShowInChat)
                {
                    //添加到聊天框中.
                    GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.EChannalType_Normal, strChatInfo, groupPoint.Name);
                }
            }
        }

        /// <summary>
        /// Blocks picking when the model matches ParamList[1] and the main player's guild is in the
        /// Red camp, or matches ParamList[2] and the guild is Blue; any other camp or model passes.
        /// For example, ModelID equal to ParamList[1] with a Blue camp returns true.
        /// </summary>
        public bool CanPickUpGuildBattleFlag()
        {
            Obj_MainPlayer m_MainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if(m_MainPlayer == null)
            {
                return false;
            }

            Tab_GroupPoint data = DataInstance<Tab_GroupPoint>.Instance.GetDataById(m_GroupPointId);
            if (null == data)
            {
                return false;
            }

            EGuildBattleCamp tempCamp = GameManager.gameManager.GuildManager.GetGuildBattleCamp(m_MainPlayer.GuildGuid);

            if (ModelID == data.ParamList[1] && tempCamp == EGuildBattleCamp.EGuildBattleCamp_Red)
            {
                return false;
            }
            if (ModelID == data.ParamList[2] && tempCamp == EGuildBattleCamp.EGuildBattleCamp_Blue)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Refuses when the main player's ServerID is already an owner or the owner count has
        /// reached ParamList[1], showing a tip in each case. For example, with ParamList[1] = 2 and
        /// two owners, a third player is refused. Only the tip ids depend on IsInShenShiKuangMai
        /// for the current scene.
        /// </summary>
        public bool CanPickUpTuTeng()
        {
            Obj_MainPlayer m_MainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
            if (m_MainPlayer == null)
            {
                return false;
            }

            Tab_GroupPoint data = DataInstance<Tab_GroupPoint>.Instance.GetDataById(m_GroupPointId);
            if (null == data)
            {
                return false;
            }

            //帮战可以同时摘取
            if (ixlavo.hotfix.Utils.IsInShenShiKuangMai(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
            {
                if (m_Owner.Contains(m_MainPlayer.ServerID))
                {
                    MessageTipManager.ShowTips(4731);
                    return false;
                }
                else if (m_Owner.Count >= data.ParamList[1])
                {
                    MessageTipManager.ShowTips(4730);
                    return false;
                }
            }
            else
            {
                if (m_Owner.Contains(m_MainPlayer.ServerID))
                {
                    MessageTipManager.ShowTips(46320);
                    return false;
                }
                else if (m_Owner.Count >= data.ParamList[1])
                {
                    MessageTipManager.ShowTips(46319);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Once the board has loaded, drives the head info billboard's LateUpdate after the base
        /// update.
        /// </summary>
        public override void LateUpdate()
        {
            base.LateUpdate();
            if (m_HeadInfo != null && m_HeadInfo.m_BillBoard != null)
            {
                m_HeadInfo.m_BillBoard.LateUpdate();
            }
        }
    }
}
