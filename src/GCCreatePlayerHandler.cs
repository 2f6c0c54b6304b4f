/*
 * Handles GC_CREATE_PLAYER in one of two ways, chosen by comparing the message with the
 * EnterSceneCache that GCEnterSceneHandler fills in. When serverId and sceneClass match that
 * cache, the message describes the local player. Its fields go into PlayerDataPool and
 * EnterSceneCache, and the main player is created only when the running scene and cached ids allow
 * it. Any other message is treated as another player. It is dropped unless the running scene is
 * the message's scene and the server id is new; otherwise it becomes an Obj_Init_Data passed to
 * ObjManager as OBJ_OTHERPLAYER. SetCameraPos separately applies camera settings from
 * Tab_MissionCamera row 1.
 */
using System;
using System.Collections.Generic;
using Shark;
using Lidgren.Network;
using Games.GlobeDefine;
using UnityEngine;
using Games.LogicObj;

public class GCCreatePlayerHandler
{
    /// <summary>
    /// Takes all its values from Tab_MissionCamera row 1. If that row is missing, it logs and
    /// returns before touching the camera or firing any event.
    /// </summary>
    public static void SetCameraPos(object obj)
    {
        Tab_MissionCamera data_camera = DataInstance<Tab_MissionCamera>.Instance.GetDataById(1);
        if (data_camera == null)
        {
            Debug.LogError("MissionCamera is null");
            return;
        }
        // The current distance, the desired distance and the helper's last distance all get
        // FDesiredDistance, and the angles are applied immediately, so the camera starts settled
        // rather than easing toward the target.
        CameraLogic.Instance.m_fDistance = data_camera.FDesiredDistance;
        CameraLogicHelper.Instance.SetImmediateAngle(data_camera.FCurXAngle, data_camera.FCurYAngle);

        CameraLogic.Instance.m_fDesiredDistance = data_camera.FDesiredDistance;
        CameraLogicHelper.Instance.SetLastDistance(data_camera.FDesiredDistance);

        // The events fire only after the camera values are written, so anything reacting to them
        // sees the new distance and angles.
        CEventManager.Instance.FireEvent<long, long>(EEventType.ET_SelfDirectSkill, (long)(999999), (long)0);
        CEventManager.Instance.FireEvent(EEventType.ET_CameraAngleCanModify);

        // The NoviceScene component is attached to the game root object only while the
        // SD_XINSHOURUMENG scene is running.
        if (GameManager.gameManager.RunningScene == (int)GameDefine_Globe.SCENE_DEFINE.SD_XINSHOURUMENG)
        {
            GameManager.gameManager.m_NoviceScene = ComponetFactory.Inst.
                    CheckAndCreateComponent<NoviceScene>(GameManager.Instance.rootObj, true);
        }
    }
    public static void Execute(object msg, NetConnection conn)
    {
        GC_CREATE_PLAYER gc = msg as GC_CREATE_PLAYER;
        if (gc == null)
        {
            return;
        }
        Vector3 position = new Vector3(gc.posX, gc.posY, gc.posZ);
        // Both the server id and the scene id must match the values cached at scene entry; a match
        // on only one of them takes the other-player path.
        if (GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneServerID == gc.serverId
            && GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneSceneID == gc.sceneClass)
        {
            // Falls back to role base 1 when nMenPai has no Tab_OccupationBase row. If the
            // resulting role base row is also missing, the method returns without writing anything
            // to the pool.
            int nRoleBaseId = 1;
            Tab_OccupationBase data = DataInstance<Tab_OccupationBase>.Instance.GetDataById(gc.nMenPai);
            if (data != null)
            {
                nRoleBaseId = data.RoleBaseId;
            }
            Tab_RoleBaseAttr tab_RoleBase = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nRoleBaseId);
            if (tab_RoleBase == null)
            {
                return;
            }

            PlayerPreferenceData.RoleName = gc.name;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID = nRoleBaseId;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName = gc.name;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Die = gc.isDie;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.EnterSceneRoleBaseID = nRoleBaseId;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.Guid = gc.guid;
            GameManager.Instance.PlayerDataPool.AttrData.MenPai = gc.nMenPai;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.ShowStarSoul = gc.ShowStarSoulModelIndex;
            // Fields behind a Specified check are left unassigned when absent, so the pool keeps
            // whatever value it held before this message.
            if (gc.XingHunSelectIdSpecified)
            {
                GameManager.Instance.PlayerDataPool.EnterSceneCache.XingHunId = gc.XingHunSelectId;
            }

            if (gc.StarSoulStepLevelSpecified)
            {
                GameManager.Instance.PlayerDataPool.EnterSceneCache.StarSoulStepLevel = gc.StarSoulStepLevel;
            }

            GameManager.Instance.PlayerDataPool.EnterSceneCache.ShouHuId = gc.ShouHuId;
            GameManager.Instance.PlayerDataPool.PkModle = gc.PKModle;
            // The mount id, by contrast, is always assigned: an absent mount becomes -1 instead of
            // keeping the old value.
            if (gc.MountIDSpecified)
            {
                GameManager.gameManager.PlayerDataPool.m_MountId = gc.MountID;
            }
            else
            {
                GameManager.gameManager.PlayerDataPool.m_MountId = -1;
            }
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.MoveSpeed = gc.MoveSpeed;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Force = gc.nCamp;
            GameManager.gameManager.PlayerDataPool.AttrData.Level = gc.nLevel;
            PlayerPreferenceData.LastLevel = gc.nLevel;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.EnterSceneCharModelID = gc.ClothModelID;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.WeaponModelID = gc.WeaponModelID;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.AvatarColorList = gc.AvatarColorInfo;
            GameManager.Instance.PlayerDataPool.VipCost = gc.VipCost;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.Level = gc.nLevel;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.FaceDir = gc.facedir;
            GameManager.Instance.PlayerDataPool.RealmData.BigLevel = (eBigLevel)gc.realmBigLevel;
            GameManager.Instance.PlayerDataPool.RealmData.SmallLevel = (eSmallLevel)gc.realmSmallLevel;
            GameManager.Instance.PlayerDataPool.WingData.WingId = gc.WingId;
            GameManager.Instance.PlayerDataPool.HonorData.CurrentTitleId = gc.TitleId;
            GameManager.Instance.PlayerDataPool.FlyData.Init(gc);
            GameManager.Instance.PlayerDataPool.GuildName = gc.GuildName;
            GameManager.Instance.PlayerDataPool.GuildPosition = gc.GuildPosition;
            GameManager.Instance.PlayerDataPool.PvpCamp = gc.PvpCamp;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.MainBindType = (EObjBindType)gc.bindType;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.MainBindParent = gc.bindparent;
            // Cleared first so the loop below starts from an empty list.
            GameManager.Instance.PlayerDataPool.EnterSceneCache.MainBindChildren.Clear();
            GameManager.Instance.PlayerDataPool.EnterSceneCache.ActiveBloodAwakeId = gc.ActiveBloodAwakenId;
            GameManager.Instance.PlayerDataPool.PartnerGuid = gc.PartnerGuid;
            GameManager.Instance.PlayerDataPool.PartnerName = gc.PartnerName;
            GameManager.Instance.PlayerDataPool.PartnerDate = gc.PartnerDate;
            GameManager.Instance.PlayerDataPool.PartnerMenPai = gc.PartnerMenpai;
            GameManager.Instance.PlayerDataPool.EnterSceneCache.ChangeJobLevel = gc.ChangeJobLevel;
            GameManager.Instance.PlayerDataPool.ChaoFanXunBaoValue = gc.ChaoFanXunBaoValue;
            // Unlike the other-player path, this loop does not pad with -1, so the list holds
            // min(count, 4) entries. For example, two children give two entries.
            for (int i = 0; i < 4; i++)
            {
                if (i < gc.bindchildren.Count)
                {
                    GameManager.Instance.PlayerDataPool.EnterSceneCache.MainBindChildren.Add(gc.bindchildren[i]);
                }
            }
            GameManager.gameManager.PlayerDataPool.BianShenId = gc.BianShenId;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.ServerName = gc.ServerName;
            GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.IsInOtherWorld = gc.IsInOtherWorld;
            
            Debug.Log("Create MainPlayer Position : " + position);
            // The main player is created only if the running scene is the cached scene, both
            // cached ids differ from -1, and the scene is not SD_LOGIN. Otherwise only the pool
            // data above is stored.
            if ((GameManager.gameManager.RunningScene == GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneSceneID)
                && GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneServerID != (long)(-1)
                && (GameManager.gameManager.PlayerDataPool.EnterSceneCache.EnterSceneRoleBaseID != (int)(-1))
                && (GameManager.gameManager.RunningScene) != (int)(GameDefine_Globe.SCENE_DEFINE.SD_LOGIN))
            {
                Singleton<ObjManager>.GetInstance().CreateMainPlayer();

                // Multiplying by 10000 turns millisecond counts into DateTime ticks, which are 100
                // ns each. If the login time and the server time fall on different calendar days,
                // LoginTime moves to the current server time; for example, 23:59 on one day
                // against 00:01 on the next resets it.
                DateTime NetLoginTime = new DateTime(GameManager.gameManager.PlayerDataPool.LoginTime * 10000);
                DateTime NetServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
                if (NetLoginTime.Year != NetServerTime.Year ||
                    NetLoginTime.Month != NetServerTime.Month ||
                    NetLoginTime.Day != NetServerTime.Day)
                {
                    GameManager.gameManager.PlayerDataPool.LoginTime = ServerTimeHelper.CurServerTime;
                }

                LoginData loginData = GameManager.gameManager.m_LoginData;
                // From here on, the account counts as saved.
                if (!loginData.AccData.m_bIsSavedAccount)
                {
                    loginData.AccData.m_bIsSavedAccount = true;
                }

            }
            // Sets the same CanProcessMsg flag that GCEnterSceneHandler clears when a scene change
            // starts, so incoming messages stay paused while loading.
            if (LoadingWindow.IsLoading)	//　是在登录过程中创建
            {
                NetworkSystem.Instance.CanProcessMsg = false;
            }
            // Runs on every main-player message, whether or not CreateMainPlayer was called above.
            GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
            return;
        }

        // Other-player messages for a scene other than the running one are ignored.
        if (GameManager.gameManager.RunningScene != gc.sceneClass)
        {
            return;
        }

        if (Singleton<ObjManager>.Instance.IsObjExist(gc.serverId))
        {
            return;
        }
        Obj_Init_Data init_data = new Obj_Init_Data();

        // Uses the same role base fallback as the main-player path; a missing role row means no
        // object is created.
        int nRoleBaseIdOtherPlayer = 1;
        Tab_OccupationBase otherRoleData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(gc.nMenPai);
        if (otherRoleData != null)
        {
            nRoleBaseIdOtherPlayer = otherRoleData.RoleBaseId;
        }
        Tab_RoleBaseAttr tabRoleBaseOtherPlayer = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nRoleBaseIdOtherPlayer);
        if (tabRoleBaseOtherPlayer == null)
        {
            return;
        }

        init_data.m_ServerID = gc.serverId;
        init_data.m_Guid = gc.guid;
        // Only X and Z are set, so m_fY keeps its default even though the message carries posY.
        init_data.m_fX = gc.posX;
        init_data.m_fZ = gc.posZ;
        init_data.m_RoleBaseID = nRoleBaseIdOtherPlayer;

        init_data.m_FlyData.Init(gc);
        init_data.m_nShowStarSoul = gc.ShowStarSoulModelIndex;
        if (gc.XingHunSelectIdSpecified)
        {
            init_data.m_nXingHunId = gc.XingHunSelectId;
        }
        if (gc.StarSoulStepLevelSpecified)
        {
            init_data.m_nStarSoulStepLevel = gc.StarSoulStepLevel;
        }
        init_data.m_StrName = gc.name;
        init_data.m_nMenPai = gc.nMenPai;
        init_data.m_nLevel = gc.nLevel;
        // m_CurTitleID is written again below from TitleId, and that later value is the one kept.
        init_data.m_CurTitleID = gc.CurTitleID;
        init_data.m_IsDie = gc.isDie;
        if (gc.MountIDSpecified)
        {
            init_data.m_MountID = gc.MountID;
        }
        else
        {
            init_data.m_MountID = -1;
        }
        init_data.m_PkModel = gc.PKModle;
        init_data.m_MoveSpeed = gc.MoveSpeed;
        init_data.m_fDir = gc.facedir;
        init_data.m_bIsWildEnemyForMainPlayer = gc.isEnemy2Self;
        init_data.m_nOtherVipCost = gc.VipCost;
        init_data.m_BindType = (EObjBindType)gc.bindType;
        init_data.m_BindParent = gc.bindparent;
        init_data.m_Force = gc.nCamp;
        init_data.m_BindChildren.Clear();
        init_data.m_bigLevel = (eBigLevel)gc.realmBigLevel;
        init_data.m_smallLevel = (eSmallLevel)gc.realmSmallLevel;
        init_data.m_wingId = gc.WingId;
        init_data.m_CurTitleID = gc.TitleId;
        init_data.m_CharModelID = gc.ClothModelID;
        init_data.m_WeaponModelID = gc.WeaponModelID;
        init_data.m_AvatarColorList = gc.AvatarColorInfo;
        init_data.ActiveBloodAwakenId = gc.ActiveBloodAwakenId;
        init_data.m_BianShenId = gc.BianShenId;

        if (gc.MoveTargetPosXSpecified && gc.MoveTargetPosZSpecified)
        {
            init_data.m_bIsMoving = true;
            init_data.m_TargetMovePos = new Vector3(gc.MoveTargetPosX, 0, gc.MoveTargetPosZ);
        }

        // Always gives four bind slots, padding missing children with -1 and dropping any beyond
        // the fourth.
        for (int i = 0; i < 4; i++)
        {
            if (i < gc.bindchildren.Count)
            {
                init_data.m_BindChildren.Add(gc.bindchildren[i]);
            }
            else
            { 
                init_data.m_BindChildren.Add(-1);
            }
        }

        // Team, ship, skill, PK, guild, combat and camp values are copied only when flagged as
        // specified, so unset ones keep the Obj_Init_Data defaults.
        if (gc.TeamIdSpecified)
        {
            init_data.m_nTeamId = gc.TeamId;
        }
        if (gc.InTeamShipNotCanAttackedSpecified)
        {
            init_data.m_bInTeamShipNotCanAttaked = gc.InTeamShipNotCanAttacked;
        }

        if (gc.TeamShipIdSpecified)
        {
            init_data.m_nTeamShipId = gc.TeamShipId;
        }

        if (gc.SkillExIdSpecified)
        {
            init_data.SkillExId = gc.SkillExId;
            if (gc.SkillTargetIdSpecified)
            {
                init_data.SkillTargetId = gc.SkillTargetId;
            }
        }

        if (gc.ImpactId.Count > 0)
        {
            init_data.ImpactList.AddRange(gc.ImpactId);
        }

        if (gc.PkValueSpecified)
        {
            init_data.m_nPkValue = gc.PkValue;
        }
        if (gc.GuildGuidSpecified)
        {
            init_data.m_GuildGuid = gc.GuildGuid;
        }
        if (gc.GuildNameSpecified)
        {
            init_data.m_GuildName = gc.GuildName;
        }
        if (gc.GuildPositionSpecified)
        {
            init_data.m_GuildPosition = gc.GuildPosition;
        }
        if (gc.CombatStateSpecified)
        {
            init_data.CombatState = (ECombatState)gc.CombatState;
        }
        if (gc.PvpCampSpecified)
        {
            init_data.m_PvpCamp = gc.PvpCamp;
        }

        init_data.m_PartnerName = gc.PartnerName;
        init_data.m_PartnerGuid = gc.PartnerGuid;

        init_data.m_ChangeJobLevel = gc.ChangeJobLevel;
        init_data.m_nShouHuId = gc.ShouHuId;
        init_data.m_nStarCount = gc.StarCount;
        init_data.m_ServerName = gc.ServerName;
        init_data.IsInOtherWorld = gc.IsInOtherWorld;

        if (gc.ActivityAvatarIdSpecified)
        {
            init_data.m_nActivityAvatarId = gc.ActivityAvatarId;
        }
        
        Debug.Log("Create OtherPlayer Position : " + position);
        Singleton<ObjManager>.GetInstance().NewCharacterObj(GameDefine_Globe.OBJ_TYPE.OBJ_OTHERPLAYER, init_data);
    }
}
