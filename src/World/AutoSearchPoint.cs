/*
 * Every constructor first calls Clean, so any field a constructor does not set keeps Clean's
 * defaults: ids -1, position zero and no fly shoe. The monster list is created once and only
 * cleared or refilled, never replaced, so a reference taken from LstMonsterIds stays valid across
 * Clean and InitMonsterSearch.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A destination of the auto search: scene, scene instance and position, how to change scene to
/// reach it (type, bind id, fly shoe), and the monsters to look for there.
/// </summary>
public class AutoSearchPoint
{
    public int SceneID { get; set; }
    public int InstId { get; set; }
    public float PosX { get; set; }
    public float PosY { get; set; }
    public float PosZ { get; set; }
    public int MissionId { get; set; }

    //切换场景的方式和绑定id
    public int ChangeSenceType { get; set; }
    public int ChangeBindId { get; set; }

    //使用小飞鞋
    public bool IsUseFlyShoe { get; set; }
    public int FlyShoeType { get; set; }

    //空中的点(飞行寻路)
    public bool IsFlyPoint { get; set; }

    //到达后要找的怪物
    private List<int> m_LstMonsterIds = new List<int>();
    public List<int> LstMonsterIds
    {
        get { return m_LstMonsterIds; }
    }

    /// <summary>
    /// Builds a new vector from the three fields on every read, so changing the returned value does
    /// not move the point.
    /// </summary>
    public Vector3 Position
    {
        get { return new Vector3(PosX, PosY, PosZ); }
    }

    public AutoSearchPoint()
    {
        Clean();
    }

    /// <summary>
    /// Only X and Z are given here; PosY stays at the 0 that Clean set.
    /// </summary>
    public AutoSearchPoint(int nSceneId, float fPosX, float fPosZ, int nInstId = -1)
    {
        Clean();
        SceneID = nSceneId;
        PosX = fPosX;
        PosZ = fPosZ;
        InstId = nInstId;
    }

    public AutoSearchPoint(int nSceneId, Vector3 vPos, int nInstId)
    {
        Clean();
        SceneID = nSceneId;
        PosX = vPos.x;
        PosY = vPos.y;
        PosZ = vPos.z;
        InstId = nInstId;
    }

    /// <summary>
    /// PosY comes after the mission id in the parameter list, not beside the other coordinates.
    /// ChangeBindId is not set here and stays -1.
    /// </summary>
    public AutoSearchPoint(int nSceneId, float fPosX, float fPosZ, int nChangeSceneType, int nMissionId, float fPosY,
        bool bUseFlyShoe = false, int nFlyShoeType = 0, int nInstId = -1)
    {
        Clean();
        SceneID = nSceneId;
        PosX = fPosX;
        PosY = fPosY;
        PosZ = fPosZ;
        ChangeSenceType = nChangeSceneType;
        MissionId = nMissionId;
        IsUseFlyShoe = bUseFlyShoe;
        FlyShoeType = nFlyShoeType;
        InstId = nInstId;
    }

    //到达后寻找该怪物
    public void InitMonsterSearch(int nMonsterId)
    {
        // The list is cleared first, so after the call it holds exactly this one id.
        m_LstMonsterIds.Clear();
        m_LstMonsterIds.Add(nMonsterId);
    }

    public void Clean()
    {
        SceneID = -1;
        InstId = -1;
        PosX = 0;
        PosY = 0;
        PosZ = 0;
        MissionId = -1;
        ChangeSenceType = 0;
        ChangeBindId = -1;
        IsUseFlyShoe = false;
        FlyShoeType = 0;
        IsFlyPoint = false;
        m_LstMonsterIds.Clear();
    }
}
