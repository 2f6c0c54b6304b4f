/*
 * Turns a GC_CREATE_NPC message into an Obj_Init_Data and has ObjManager build an OBJ_NPC
 * character from it. Nothing is built if the message is of another type, has a negative serverId,
 * or names a server id ObjManager already holds. Optional fields are copied only when their
 * Specified flag is set, so unset ones keep the Obj_Init_Data defaults. For world-boss rows of
 * Tab_RoleBaseAttr, the message's damage list goes to the world boss data before the character is
 * created.
 */
using System;
using System.Collections.Generic;
using Shark;
using Lidgren.Network;
using Games.LogicObj;
using Games.GlobeDefine;
using Games;
public class GCCreateMonster
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_CREATE_NPC gc = msg as GC_CREATE_NPC;
        if (gc == null)
        {
            return;
        }
        if (gc.serverId < 0)
        {
            return;
        }

        // Repeated create messages for a live object are dropped here, so the existing object is
        // not replaced or duplicated.
        if (Singleton<ObjManager>.GetInstance().IsObjExist(gc.serverId))
        {
            return;
        }

        Obj_Init_Data init_data = new Obj_Init_Data();
        init_data.m_ServerID = gc.serverId;
        init_data.m_fX = gc.posX;
        init_data.m_fY = gc.posY;
        init_data.m_fZ = gc.posZ;
        init_data.m_RoleBaseID = gc.dataId;
        init_data.m_nLevel = gc.Level;
        if (gc.BornEndTimeSpecified)
        {
            init_data.m_fBornEndTime = gc.BornEndTime;
        }
        init_data.m_Force = gc.curforce;
        init_data.m_StrName = gc.name;
        init_data.m_IsDie = gc.isDie;
        init_data.m_MoveSpeed = gc.movespeed;
        init_data.m_fDir = gc.facedir;
        init_data.m_StealthLev = gc.stealthLeve;
        init_data.m_ModelVisualID = gc.ModelVisualID;
        // ModelVisualID fills both m_ModelVisualID and m_CharModelID; the weapon model comes from
        // its own field.
        init_data.m_CharModelID = gc.ModelVisualID;
        init_data.m_WeaponModelID = gc.WeaponModelID;
        init_data.m_BindType = (EObjBindType)gc.bindType;
        init_data.m_BindParent = gc.bindparent;
        // Emptied first because the loop below appends exactly four entries.
        init_data.m_BindChildren.Clear();
        init_data.m_nHpMax = gc.HpMax;
        init_data.m_nCurHp = gc.CurHp;
        init_data.m_nWorldBossAwardObjId = gc.WorldBossAwardObjId;

        // The skill target is read only inside the skill id check, so a target id sent without a
        // skill id is ignored.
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
        // Owner data is taken only when the name is non-null and OwnerId is neither -1 nor 0. The
        // shown name is "<", then the owner name, then a client dictionary string.
        if (gc.OwnerName != null && gc.OwnerId != -1 && gc.OwnerId != 0)
        {
            init_data.OwnerName = "<" + gc.OwnerName + StrDictionary.GetClientDictionaryString("#{1669063}");
            init_data.OwnerId = gc.OwnerId;
            init_data.OwnerTeamId = gc.OwnerTeamId;
        }

        if (gc.MoveTargetPosXSpecified && gc.MoveTargetPosZSpecified)
        {
            init_data.m_bIsMoving = true;
            init_data.m_TargetMovePos = new UnityEngine.Vector3(gc.MoveTargetPosX, 0, gc.MoveTargetPosZ);
        }

        // Pads or truncates the bind children to four slots, with -1 for empty ones. For example,
        // children [7, 9] give [7, 9, -1, -1], and any entries past the fourth are dropped.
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

        if (gc.CombatStateSpecified)
        {
            init_data.CombatState = (ECombatState)gc.CombatState;
        }

        if (gc.StartAnimaIdSpecified)
        {
            init_data.StartAnimaId = gc.StartAnimaId;
        }

        if (gc.LifeEndTimeSpecified)
        {
            init_data.LifeTime = gc.LifeEndTime;
        }

        if (gc.ParentRolebaseIdSpecified)
        {
            init_data.m_nSubParentRolebaseId = gc.ParentRolebaseId;
        }
        if (gc.KingData != null)
        {
            init_data.m_KingData = gc.KingData;
        }

        // If the dataId has no table row, the world-boss step is skipped and the NPC is still
        // created.
        Tab_RoleBaseAttr tableData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(gc.dataId);
        if (tableData != null && tableData.NpcType == (int)GameDefine_Globe.MONSTER_TYPE.MST_WORLDBOSS)
        {
            if (tableData.WorldBossType > 0)
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.InitCreateNpcDamageList(tableData.WorldBossType, gc.DamageList);
            }
        }

        Singleton<ObjManager>.GetInstance().NewCharacterObj(GameDefine_Globe.OBJ_TYPE.OBJ_NPC, init_data);
    }
}
