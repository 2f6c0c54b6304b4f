/*
 * Holds one team member's display and status data, filled from a server TeamMemberInfo message.
 * CleanUp sets sentinel defaults first, and InitInfo then overwrites them, but only for the
 * optional fields the message marks as present. Callers read and change the fields through plain
 * get/set properties.
 */
using System;
using System.Collections.Generic;
using Shark;

public class TeamMemberUnit
{
    #region Att
    //角色guid
    private Int64 m_lCharGuid;
    public Int64 CharGuid
    {
        get { return m_lCharGuid;}
        set { m_lCharGuid = value;}
    }

    //等級
    private int m_nLevel;
    public int Level
    {
        get { return m_nLevel;}
        set { m_nLevel = value;}
    }

    //门派
    private int m_nMenPai;
    public int MenPai
    {
        get { return m_nMenPai; }
        set { m_nMenPai = value; }
    }

    //角色名字
    private string m_strName;
    public string Name
    {
        get { return m_strName; }
        set { m_strName = value; }
    }

    //vip等级
    private int m_nViplvl;
    public int Viplvl
    {
        get { return m_nViplvl;}
        set { m_nViplvl = value;}
    }

    //阵营
    private int m_nRealm;
    public int Realm
    {
        get { return m_nRealm;}
        set { m_nRealm = value;}
    }

    private bool m_bOnline;
    public bool Online
    {
        get { return m_bOnline;}
        set { m_bOnline = value;}
    }

   

    /// <summary>
    /// InitInfo never sets current or max HP, so they keep the CleanUp values (0 and -1) until
    /// assigned from outside.
    /// </summary>
    private long m_nCurHp;
    public long CurHp
    {
        get { return m_nCurHp;}
        set { m_nCurHp = value;}
    }

    private long m_nMaxHp;
    public long MaxHp
    {
        get { return m_nMaxHp;}
        set { m_nMaxHp = value;}
    }

    private int m_nModelId;
    public int ModelId
    {
        get { return m_nModelId;}
        set { m_nModelId = value;}
    }

    private int m_nWeaponId;
    public int WeaponId
    {
        get { return m_nWeaponId;}
        set { m_nWeaponId = value;}
    }

    //染色信息
    private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> m_AvatarColorInfos;
    /// <summary>
    /// Holds the message's list reference as given, not a copy made here. It is null when the last
    /// message carried no colour change.
    /// </summary>
    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfo
    {
        get { return m_AvatarColorInfos; }
        set { m_AvatarColorInfos = value; }
    }

    //是否在队伍跳转状态
    private bool m_bInTeamShip;
    public bool InTeamShip
    {
        get { return m_bInTeamShip; }
        set { m_bInTeamShip = value; }
    }

    private int m_nSceneClassId;
    public int SceneClassId
    {
        get { return m_nSceneClassId; }
        set { m_nSceneClassId = value; }
    }

    private int m_nSceneInstId;
    public int SceneInstId
    {
        get { return m_nSceneInstId; }
        set { m_nSceneInstId = value; }
    }

    /// <summary>
    /// The backing field is declared further down. CleanUp and InitInfo both reset it to false.
    /// </summary>
    public bool AcceptGoToCopyScene
    {
        get { return m_bAcceptGoToCopyScene; }
        set { m_bAcceptGoToCopyScene = value; }
    }

    private int m_nStarCount;   //主角持星玩家带的明星数量

    public int StarCount
    {
        get { return m_nStarCount; }
        set { m_nStarCount = value; }
    }
    private int m_nWingId;      //主角持星玩家的羽毛id
    public int WingId
    {
        get { return m_nWingId; }
        set { m_nWingId = value; }
    }

    private bool m_bAcceptGoToCopyScene;


    #endregion

    /// <summary>
    /// Runs CleanUp so the sentinel values, such as -1 for guid, sect, model and weapon, are in
    /// place from the start.
    /// </summary>
    public TeamMemberUnit()
    {
        CleanUp();
    }

    public TeamMemberUnit(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vInfo)
    {
        // CleanUp must run before InitInfo. Optional fields that the message leaves out then keep
        // their defaults rather than stale or zero values.
        CleanUp();
        InitInfo(vInfo);
    }

	/// <summary>
	/// 清除所有类存数据
	/// </summary>
    public void CleanUp()
    {
        //角色guid
        m_lCharGuid = -1;

        //角色等級
        m_nLevel = 0;

        //角色名稱
        m_strName = "";

        //門派
        m_nMenPai = -1;

        //Vip等級
        m_nViplvl = 0;

        //角色阵营
        m_nRealm = 0;

        //角色当前血量
        m_nCurHp = 0;

        //角色最大血量
        m_nMaxHp = -1;

        //角色時裝Id
        m_nModelId = -1;

        //角色武器id
        m_nWeaponId = -1;

        m_bOnline = true;

        m_bInTeamShip = false;

        // Goes through the property setter, which just assigns the backing field.
        AvatarColorInfo = null;

        // CleanUp does not touch scene class id, scene instance id, star count or wing id.
        // InitInfo assigns all of them unconditionally, so they are current only after InitInfo.
        m_bAcceptGoToCopyScene = false;

    }

	/// <summary>
	/// 初始化角色基本信息
	/// </summary>
    public void InitInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.TeamMemberInfo vInfo)
    {
        m_lCharGuid = vInfo.UserGuid;
        m_nLevel = vInfo.Level;
        m_nMenPai = vInfo.MenPai;
        m_strName = vInfo.UserName;
        m_nViplvl = vInfo.VipLvl;
        m_nRealm = vInfo.Realm;
        m_nSceneClassId = vInfo.SceneClassId;
        m_nSceneInstId = vInfo.SceneInstId;

        // Model, weapon and online state change only when their Specified flag is set. If the flag
        // is missing, the earlier value stays, for example -1 for the model or true for online.
        if (vInfo.ModelIdSpecified)
            m_nModelId = vInfo.ModelId;

        if (vInfo.WeaponIdSpecified)
            m_nWeaponId = vInfo.WeaponId;

        if (vInfo.OnLineSpecified)
            m_bOnline = vInfo.OnLine;

        // The colour list is replaced only when the message flags a change. An unflagged message
        // keeps the previous list.
        if (vInfo.AvatarColorChange)
        {
            AvatarColorInfo = vInfo.AvatarColorInfo;
        }

        m_nStarCount = vInfo.StarCount;
        m_nWingId = vInfo.WingId;
        m_bAcceptGoToCopyScene = false;
    }
}
