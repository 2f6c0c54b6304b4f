using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Games.Scene;
using Games.LogicObj;

/// <summary>
/// The waypoints the auto search walks through (AutoSearchPosCache, the next one first): on the
/// ground the navigation path's corners to the end point, in the air a straight line at flying
/// height, for a fly bus the bus route of the scene.
/// </summary>
public class AutoSearchPath
{
    //到达路点的距离
    private const float REACH_DISTANCE = 1.0f;

    private List<AutoSearchPoint> m_AutoSearchPosCache = new List<AutoSearchPoint>();
    public List<AutoSearchPoint> AutoSearchPosCache
    {
        get { return m_AutoSearchPosCache; }
    }

    //终点的停止距离
    public float StopRangeCheck { get; set; }

    public void ResetPath()
    {
        m_AutoSearchPosCache.Clear();
        StopRangeCheck = 0;
    }

    /// <summary>
    /// The end point as the only waypoint when it lies in another scene (the scene change takes
    /// the player there); in the current scene the corners of the navigation path to it.
    /// </summary>
    public bool GenerateDetailPath(AutoSearchPoint endPoint)
    {
        m_AutoSearchPosCache.Clear();
        if (null == endPoint)
        {
            return false;
        }
        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (endPoint.SceneID == GameManager.gameManager.RunningScene && null != mainPlayer)
        {
            NavMeshPath path = new NavMeshPath();
            Vector3 vEnd = ActiveScene.GetTerrainPosition(endPoint.Position);
            if (NavMesh.CalculatePath(mainPlayer.Position, vEnd, NavMesh.AllAreas, path))
            {
                Vector3[] corners = path.corners;
                //第一个点是起点
                for (int i = 1; i < corners.Length - 1; i++)
                {
                    m_AutoSearchPosCache.Add(new AutoSearchPoint(endPoint.SceneID, corners[i], endPoint.InstId));
                }
            }
        }
        m_AutoSearchPosCache.Add(endPoint);
        return true;
    }

    //起飞点到终点上空
    public bool GenerateFlyDetailPath(Vector3 vStart, AutoSearchPoint endPoint)
    {
        m_AutoSearchPosCache.Clear();
        if (null == endPoint)
        {
            return false;
        }
        if (endPoint.IsFlyPoint)
        {
            m_AutoSearchPosCache.Add(endPoint);
            return true;
        }
        AutoSearchPoint flyPoint = new AutoSearchPoint(endPoint.SceneID, new Vector3(endPoint.PosX, vStart.y, endPoint.PosZ), endPoint.InstId);
        flyPoint.IsFlyPoint = true;
        m_AutoSearchPosCache.Add(flyPoint);
        return true;
    }

    //飞行船航线: 场景里配置的航线点, 保持当前高度
    public void GenerateFlyBusPath(int nBusIndex, Vector3 vStart)
    {
        m_AutoSearchPosCache.Clear();
        List<Vector3> lstRoute = GameManager.gameManager.ActiveScene.GetFlyBusPath(nBusIndex);
        for (int i = 0; i < lstRoute.Count; i++)
        {
            AutoSearchPoint point = new AutoSearchPoint(GameManager.gameManager.RunningScene, lstRoute[i], -1);
            point.IsFlyPoint = true;
            m_AutoSearchPosCache.Add(point);
        }
    }

    /// <summary>
    /// Hands the ground path to the next waypoint to the mini map, which draws it.
    /// </summary>
    public void GenerateMiniMapLandCache(AutoSearchPoint nextPoint)
    {
        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
        if (null == nextPoint || null == mainPlayer)
        {
            return;
        }
        List<AutoSearchPoint> lstCorner = new List<AutoSearchPoint>();
        NavMeshPath path = new NavMeshPath();
        if (NavMesh.CalculatePath(mainPlayer.Position, ActiveScene.GetTerrainPosition(nextPoint.Position), NavMesh.AllAreas, path))
        {
            Vector3[] corners = path.corners;
            for (int i = 1; i < corners.Length; i++)
            {
                lstCorner.Add(new AutoSearchPoint(nextPoint.SceneID, corners[i], nextPoint.InstId));
            }
        }
        GameManager.gameManager.PlayerDataPool.MiniMapData.OnStartAutoSearch(lstCorner);
    }

    //到达终点: 只剩终点且在停止距离内
    public bool IsFinish(Vector3 vPos)
    {
        if (m_AutoSearchPosCache.Count == 0)
        {
            return true;
        }
        if (m_AutoSearchPosCache.Count > 1)
        {
            return false;
        }
        AutoSearchPoint endPoint = m_AutoSearchPosCache[0];
        if (endPoint.SceneID != GameManager.gameManager.RunningScene)
        {
            return false;
        }
        return GetDistance(vPos, endPoint) <= Mathf.Max(StopRangeCheck, REACH_DISTANCE);
    }

    //到达中间路点
    public bool IsReachPoint(Vector3 vPos)
    {
        if (m_AutoSearchPosCache.Count <= 1)
        {
            return false;
        }
        AutoSearchPoint point = m_AutoSearchPosCache[0];
        return point.SceneID == GameManager.gameManager.RunningScene && GetDistance(vPos, point) <= REACH_DISTANCE;
    }

    private static float GetDistance(Vector3 vPos, AutoSearchPoint point)
    {
        if (point.IsFlyPoint)
        {
            return Vector3.Distance(vPos, point.Position);
        }
        return Vector2.Distance(new Vector2(vPos.x, vPos.z), new Vector2(point.PosX, point.PosZ));
    }
}
