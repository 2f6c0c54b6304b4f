/*
 * Gathers what the client needs to set up one scene object: position and facing, ids from several
 * tables, name, guild, team, PK and camp state, HP, links to parent and child objects, and visual
 * extras such as mount, weapon, wings and avatar colors. The constructor runs CleanUp, so a new
 * instance and a recycled one start from the same defaults. Callers then fill in only the fields a
 * given object needs, and CleanUp empties the lists in place rather than replacing them.
 */
#region Usings
using System.Collections.Generic;
using UnityEngine;
using Shark;

#endregion

public class Obj_Init_Data
{
    public float m_fX = 0f;//坐标X
    public float m_fY = 0f;//坐标Y
    public float m_fZ = 0f;//坐标Z
    public float m_fDir = 0;//方向
    public int m_RoleBaseID = -1;//角色编号
    public int m_CharModelID = -1;//模型编号
    public int m_ClientInitID = -1;//客户端对象初始化表编号
    /// <summary>
    /// An int id kept apart from the long m_Guid below; both use -1 as their reset value.
    /// </summary>
    public int m_ServerID = -1;//玩家GUID
    public long m_Guid = -1;
    public int m_Force = -1;
    public string m_StrName = string.Empty;//角色姓名
    public int m_nMenPai = -1;//角色门派
    public int m_nLevel = 0;//角色等级
    public string m_strTitleName = string.Empty;
    public int m_CurTitleID = -1;

    public bool m_isInMainPlayerPKList = false;//是否在主角的PK列表中
    public bool m_IsDie = false;
    public int m_PkModel = -1;//PK模式
    public int m_OwnerObjId = -1;//拥有者ID
    public int m_MountID = -1;//坐骑ID
    public float m_MoveSpeed = 0; // 寻找目标的移动速度
    /// <summary>
    /// CleanUp empties this same list object, so any code still holding a reference to it sees it
    /// emptied too.
    /// </summary>
    public List<int> m_BindChildren = new List<int>();
    public int m_WeaponModelID = -1; //武器模型ID
    public int m_ModelVisualID = -1; //模型变身表格ID

    public int m_WeaponEffectGem = -1;//武器使用宝石类型
    public int m_StealthLev = 0;//隐身等级
    public int m_nOtherVipCost = -1;//玩家消费额度
    public long m_GuildGuid = -1;//帮会Guid
    public string m_GuildName = string.Empty;//玩家帮会名
    public int m_GuildPosition = -1;//玩家帮贡
    /// <summary>
    /// Enum values are stored as ints here, so readers cast them back to EPk_PvpCamp or
    /// EFellowQuality.
    /// </summary>
    public int m_PvpCamp = (int)EPk_PvpCamp.EPPC_None;
    public int m_FellowQuality = (int)EFellowQuality.EFQ_White;
    /// <summary>
    /// With m_BindType this describes the link to a parent object; CleanUp restores -1 and
    /// EOBT_None.
    /// </summary>
    public int m_BindParent = -1;
    public EObjBindType m_BindType = EObjBindType.EOBT_None;
    public bool m_bIsWildEnemyForMainPlayer = false;
    public int m_nLightSkillLevel = 0;//御剑术
    public int m_nShowStarSoul = -1;//是否显示星魂光效
    /// <summary>
    /// A long value despite the f prefix; CleanUp returns it to 0.
    /// </summary>
    public long m_fBornEndTime = 0;//出生效果完成时间
    /// <summary>
    /// CleanUp assigns a new FlyData instead of resetting this one, so a FlyData taken before
    /// CleanUp keeps its old contents.
    /// </summary>
    public FlyData m_FlyData = new FlyData();
    public int m_BianShenId = -1;
    public bool m_bIsMoving = false;//角色是否在移动
    public Vector3 m_TargetMovePos;
    public int m_nTeamId = -1;//队伍id
    public bool m_bInTeamShipNotCanAttaked = false;//角色是否在组队tips中，不可攻击
    public int m_nTeamShipId = -1;//角色组队tips ID
    /// <summary>
    /// The owner fields have no initializer; once the constructor's CleanUp runs, OwnerId and
    /// OwnerTeamId hold -1 and OwnerName holds null.
    /// </summary>
    public string OwnerName;//拥有者姓名
    public long OwnerId;
    public int OwnerTeamId;//拥有者队伍ID

    public int SkillExId = -1;
    public int SkillTargetId = -1;

    public List<int> ImpactList = new List<int> ();
    public List<int> EffectList = new List<int>();
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> m_AvatarColorList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>(); // 人物时装

    //-----------------封魔-----------------
    public int m_nPkValue = 0;//主角pk值
    public ECombatState CombatState = ECombatState.ECS_None; //阵营玩法状态 
    public int ActiveBloodAwakenId = -1; //当前激活的觉醒技

    //——————————————————雷劫—————————————————
    public int StartAnimaId = -1;

    public long LifeTime = -1;//生命值
    public long m_nHpMax = 0;//生命上限
    public long m_nCurHp = 0;//当前生命值
    public int m_ChangeJobLevel = 0;// 转职等级


    //-----------乱战 平行世界-----------------
    public string m_PartnerName;
    public long m_PartnerGuid;
    public eBigLevel m_bigLevel;
    public eSmallLevel m_smallLevel;
    public int m_wingId;

    /// <summary>
    /// Without an initializer this would start at 0, but the constructor's CleanUp sets it to -1.
    /// </summary>
    public int m_nWorldBossAwardObjId;

    public int m_nShouHuId;//玩家守护精灵
    public int m_nStarCount = 0;//星座个数
    public int m_nSubParentRolebaseId = -1;//附属类娃娃父RoleBaseID

    //------------------------积分赛（擂台赛）------------------------    
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData m_KingData;

    //----------------------新年活动形象---------------------
    public int m_nActivityAvatarId = -1;


    //天劫任务相关数据
    public string m_ServerName = string.Empty;
    public bool IsInOtherWorld = false;

    public int m_nXingHunId = -1;
    public bool m_nIsChiJiRuMo = false;//赤霄剑入魔
    public int m_nChiJiRankId = 0;
    public int m_nStarSoulStepLevel = 0;

    /// <summary>
    /// Running CleanUp here makes its values the defaults: wherever CleanUp differs from a field
    /// initializer, CleanUp's value is the one a new instance ends up with.
    /// </summary>
    public Obj_Init_Data()
    {
        CleanUp();
    }

    /// <summary>
    /// Restores the defaults so a pooled instance can be reused; lists are cleared rather than
    /// reallocated, so they stay the same objects.
    /// </summary>
    public void CleanUp()
    {
        m_fX = 0f;
        m_fY = 0f;
        m_fZ = 0f;
        m_RoleBaseID = -1;
        m_CharModelID = -1;
        m_ServerID = -1;
        m_Guid = -1;
        m_Force = -1;
        m_ClientInitID = -1;
        m_StrName = string.Empty;
        m_nMenPai = -1;
        m_nLevel = 0;
        m_isInMainPlayerPKList = false;
        m_IsDie = false;
        m_PkModel = -1;
        m_fDir = 0f;
        m_OwnerObjId = -1;
        m_MountID = -1;
        m_MoveSpeed = 0;
        m_ModelVisualID = -1;
        m_WeaponModelID = -1;
        m_WeaponEffectGem = -1;
        m_strTitleName = string.Empty;
        m_CurTitleID = -1;
        m_StealthLev = 0;
        m_nOtherVipCost = -1;
        m_GuildGuid = -1;
        m_GuildName = string.Empty;
        m_GuildPosition = -1;
        m_PvpCamp = (int)EPk_PvpCamp.EPPC_None;
        m_FellowQuality = (int)EFellowQuality.EFQ_White;
        m_BindParent = -1;
        m_BindType = EObjBindType.EOBT_None;
        m_BindChildren.Clear();
        m_bIsWildEnemyForMainPlayer = false;
        m_nLightSkillLevel = 0;
        m_nShowStarSoul = -1;
        m_fBornEndTime = 0;
        m_FlyData = new FlyData();
        m_BianShenId = -1;
        m_bIsMoving = false;

        // m_TargetMovePos, m_bigLevel, m_smallLevel and m_nShouHuId are not reset here and keep
        // their last values across reuse.
        m_PartnerName = null;
        m_PartnerGuid = 0;
        m_wingId = 0;
        m_nStarCount = 0;
        m_KingData = null;
        m_nIsChiJiRuMo = false;
        m_nChiJiRankId = 0;
        m_ChangeJobLevel = 0;
        m_nTeamId = -1;
        m_bInTeamShipNotCanAttaked = false;
        m_nTeamShipId = -1;
        OwnerId = -1;
        OwnerName = null;
        OwnerTeamId = -1;
        SkillExId = -1;
        SkillTargetId = -1;
        ImpactList.Clear();
        EffectList.Clear();
        m_AvatarColorList.Clear();
        m_nPkValue = 0;
        CombatState = ECombatState.ECS_None;
        ActiveBloodAwakenId = -1;
        StartAnimaId = -1;
        LifeTime = -1;
        m_nHpMax = 0;
        m_nCurHp = 0;
        m_nWorldBossAwardObjId = -1;
        m_nSubParentRolebaseId = -1;
        m_nActivityAvatarId = -1;
        m_ServerName = string.Empty;
        IsInOtherWorld = false;
        m_nXingHunId = -1;
        m_nStarSoulStepLevel = 0;
    }
}
