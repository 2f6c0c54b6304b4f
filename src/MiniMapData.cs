/*
 * Holds the client-side state behind minimap auto-pathing and faction-war travel.
 * OnStartAutoSearch copies a path's corner points into a queue. Update, called repeatedly while
 * auto-search is active, drops the head point once the main player is in range, so the queue and
 * m_intCurrentTargetPointIdx track progress. For the faction-war map, InitShiLiMapData must run
 * first to load transfer and crystal coordinates from client config. StartShiLiMoveTo then tries a
 * direct path and, failing that, FindPossiblePath plans a chain of transfer waypoints that
 * ContinueShiLiPregmentMove issues one per call. Static helpers pick a recommended idle-farming
 * config and map.
 */
using Games.LogicObj;
using Shark;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 小地图相关数据
/// </summary>
public class MiniMapData
{
    /// <summary>
    /// Zone a map coordinate falls in, as classified by CheckPosIndex; FindPossiblePath branches on
    /// the player's zone paired with the target's zone.
    /// </summary>
    private enum EPosIndex
    {
        InRedCamp = 0,
        InBlueCamp,
        InCenterZone,
    };

    /// <summary>
    /// Kind of destination for the current auto-path: Update widens the arrival radius only for
    /// ZTT_NPC, and each AutoSelect callback acts only on its own type.
    /// </summary>
    public enum eZoneTargetType
    {
        ZIT_NONE = -1,
        ZTT_NPC = 0,
        ZTT_MONSTER,
        ZTT_TRANSFER,
        ZTT_MONSTER_MAP,
    };

    /// <summary>
    /// Reads true for 3 seconds of game time after being set true, by comparing Time.time with the
    /// stored timestamp; CheckChangeSceneCondition refuses transfers while it is true. Example: set
    /// at 10.0, it reads true until 13.0.
    /// </summary>
    public bool m_isRequestWorldTrans
    {
        get
        {
            return Time.time - LastRequestWorldTransTime < 3.0f;
        }
        set
        {
            if(value)
            {
                LastRequestWorldTransTime = Time.time;
            }
            else
            {
                LastRequestWorldTransTime = 0;
            }
            
        }
    }

    public List<Vector3> m_currentPathVectorPoint; //暂存当前自动寻路点
    /// <summary>
    /// Incremented by Update each time a point is removed, so it counts points reached; the next
    /// point to reach is always the head of m_currentPathVectorPoint.
    /// </summary>
    public int m_intCurrentTargetPointIdx;         //寻路当前进行的路径点；
    public int m_nShiLiZhanTargetPointIdx;         //势力战寻路当前进行的路径点；

    public Vector3 m_vectTargetPoint;              //当前目标点

    public bool m_bAutoPathing = false;            //是否进入自动寻路

    public Vector3 m_vectLastPathPoint;            //最终寻路点
    
    /// <summary>
    /// Set to the queue length when a search starts and not reduced by Update, so comparing it with
    /// the remaining count gives progress along the path.
    /// </summary>
    public int m_intPathCount = 0;    //path总长

    /// <summary>
    /// Seven bracketed color tags, indexed 0 to 6 by callers.
    /// </summary>
    public static string[] arrColor = new string[]
    {
        "[c4c4c4ff]",
        "[00c200ff]",
        "[399ff6ff]",
        "[c042dcff]",
        "[ff7800ff]",
        "[ff0a0aff]",
        "[ffbd00ff]",
    };
 
    public eZoneTargetType m_targetType;
    /// <summary>
    /// Arrival radius used by Update for the final point of an NPC path, and passed to BuildPath by
    /// StartShiLiMoveTo.
    /// </summary>
    public float m_distOffset = 0.0f;
    public int m_selectedNpcId;

    /// <summary>
    /// Time.time of the last transfer request, or 0 after m_isRequestWorldTrans is set false.
    /// </summary>
    private float LastRequestWorldTransTime = 0.0f;    

    /// <summary>
    /// Ordered x/z waypoints planned by FindPossiblePath; m_nShiLiZhanTargetPointIdx is the next
    /// one to issue.
    /// </summary>
    public List<Vector2> m_shiLiZhanPathList;     //势力战多段寻路点
    public int SceneId;

    /// <summary>
    /// Filled by InitTransferPoints; FindPossiblePath treats the _1 and _2 points of each team as
    /// the two linked ends of one transfer.
    /// </summary>
    public Vector2 m_redTransPos_1;
    public Vector2 m_redTransPos_2;
    public Vector2 m_blueTransPos_1;
    public Vector2 m_blueTransPos_2;
    public Vector2 m_redShuiJingPos;
    public Vector2 m_blueShuiJingPos;

    /// <summary>
    /// Runs CleanUp so both lists exist before Update or OnStartAutoSearch touch them.
    /// </summary>
    public MiniMapData()
    {
        CleanUp();
    }

    /// <summary>
    /// Recreates both path lists and zeroes their indices, with SceneId -1 marking no scene; the
    /// transfer and crystal positions keep their values.
    /// </summary>
    public void CleanUp()
    {
        m_currentPathVectorPoint = new List<Vector3>();
        m_intCurrentTargetPointIdx = 0;
        SceneId = -1;
        m_shiLiZhanPathList = new List<Vector2>();
        m_nShiLiZhanTargetPointIdx = 0;
    }

    //==============================================================
    //场景地图数据
    //==============================================================

    /// <summary>
    /// 初始化势力战场景数据
    /// </summary>
    public void InitShiLiMapData()
    {
        // Both loaders read client config by id and must run before FindPossiblePath, which reads
        // the positions they set.
        InitTransferPoints();
        InitShiLiPoints();
    }

    //势力战场景数据：2001-2008
    //2001、2002 = 红队传送点1 x、y
    //2003、2004 = 红队传送点2 x、y
    //2005、2006 = 蓝队传送点1 x、y
    //2007、2008 = 蓝队传送点2 x、y
    private void InitTransferPoints()
    {
        int nCount = 4;
        int nStartId = 2001;
        Tab_ClientConfig tabPosX = null;
        Tab_ClientConfig tabPosY = null;
        // Each iteration reads an x id and the id after it for y: i = 2 gives ids 2005 and 2006
        // for the first blue transfer point.
        for (int i = 0; i < nCount; i++ )
        {
            tabPosX = DataInstance<Tab_ClientConfig>.Instance.GetDataById(nStartId + i * 2);
            tabPosY = DataInstance<Tab_ClientConfig>.Instance.GetDataById(nStartId + i * 2 + 1);
            switch (i)
            {
                case 0: m_redTransPos_1 = new Vector2(tabPosX.Param, tabPosY.Param); break;
                case 1: m_redTransPos_2 = new Vector2(tabPosX.Param, tabPosY.Param); break;
                case 2: m_blueTransPos_1 = new Vector2(tabPosX.Param, tabPosY.Param); break;
                case 3: m_blueTransPos_2 = new Vector2(tabPosX.Param, tabPosY.Param); break;
            }
        }
    }

    //势力战场景数据：2019-2022
    //2019、2020 = 红队水晶地图x、y
    //2021、2022 = 蓝队水晶地图x、y
    private void InitShiLiPoints()
    {
        int nCount = 2;
        int nStartId = 2019;
        Tab_ClientConfig tabPosX = null;
        Tab_ClientConfig tabPosY = null;
        for (int i = 0; i < nCount; i++ )
        {
            tabPosX = DataInstance<Tab_ClientConfig>.Instance.GetDataById(nStartId + i * 2);
            tabPosY = DataInstance<Tab_ClientConfig>.Instance.GetDataById(nStartId + i * 2 + 1);
            if (i == 0)
            {
                m_redShuiJingPos.x = tabPosX.Param; m_redShuiJingPos.y = tabPosY.Param;
            }
            else
            {
                m_blueShuiJingPos.x = tabPosX.Param; m_blueShuiJingPos.y = tabPosY.Param;
            }
        }
    }

    /// <summary>
    /// Does nothing unless auto-search is active. At most one point is dropped per call, so a
    /// player who passes several points between calls clears them over successive calls.
    /// </summary>
    public void Update()
    {
        //确认自动寻路状态
        GameManager gm = GameManager.gameManager;
        if (!gm.AutoSearch.IsAutoSearching)
            return;

        //达到一个路点，去掉该路点
        float dist = 0.4f;
        if (m_currentPathVectorPoint.Count == 1 && m_targetType == eZoneTargetType.ZTT_NPC)
        {
            dist = m_distOffset;
        }
        // The distance is measured in 3D, height included, against the head of the queue.
        if (m_currentPathVectorPoint.Count > 0
            && MainPlayer != null 
            && Vector3.Distance(m_currentPathVectorPoint[0], MainPlayer.ObjTransform.position) < dist)
        {
            m_currentPathVectorPoint.RemoveAt(0);
            ++m_intCurrentTargetPointIdx;
        }
    }

    public void OnStartAutoSearch(List<AutoSearchPoint> corner)
    {
        // The old queue is cleared before copying so stale points never precede the new path; a
        // null or empty corner list leaves the queue empty and the count 0.
        m_currentPathVectorPoint.Clear();
        CopyPathPoints(corner);   //复制一份路径点

        m_intCurrentTargetPointIdx = 0;
        // The count is read through the MiniMapData held by the player data pool.
        m_intPathCount = GameManager.gameManager.PlayerDataPool.MiniMapData.m_currentPathVectorPoint.Count;
    }

    private void CopyPathPoints(List<AutoSearchPoint> corner)
    {
        if (corner == null || corner.Count == 0)
            return;

        for (int i = 0; i < corner.Count; i++)
        {
            m_currentPathVectorPoint.Add(corner[i].Position);
        }
    }

    #region 自动寻路/去打怪成功后
    /// <summary>
    /// 自动寻路到目的地后自动选中NPC
    /// </summary>
    /// <param name="objects"></param>
    public void AutoSelectNpcOnEnd(params object[] objects)
    {
        // Runs as a path-end callback that ignores its arguments and looks the NPC up by
        // m_selectedNpcId, so that field must be set before the path is built.
        if (m_targetType == eZoneTargetType.ZTT_NPC)
        {
            Tab_SceneNpc tabNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(m_selectedNpcId);
            if (tabNpc != null && MainPlayer != null)
            {
                MainPlayer.SelectNcp(tabNpc.DataID);
            }
        }
    }

    /// <summary>
    /// 自动寻路到目的地后自动挂机自动战斗
    /// </summary>
    /// <param name="objects"></param>
    public void AutoSelectMonsterOnEnd(params object[] objects)
    {
        // Selects the monster's scene NPC and starts auto-combat; m_selectedNpcId must be set
        // before the path is built.
        if (m_targetType == eZoneTargetType.ZTT_MONSTER)
        {
            Tab_SceneNpc tabNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(m_selectedNpcId);
            if (tabNpc != null)
            {
                if(MainPlayer != null)
                {
                    MainPlayer.SelectNcp(tabNpc.DataID);
                    MainPlayer.EnterAutoCombat();
                }
            }
            else if (m_selectedNpcId == -2)
            {
                //Npc选不中时，主玩家直接挂机
                MainPlayer.EnterAutoCombat();
            }
        }
    }
    #endregion

    //==============================================================
    //势力战寻路数据 
    //==============================================================

    /// <summary>
    /// 小地图上点击后的寻路动作
    /// </summary>
    /// <param name="targetX"></param>
    /// <param name="targetZ"></param>
    /// <returns></returns>
    public bool StartShiLiMoveTo(float targetX, float targetZ)
    {      
        // The search point keeps height 0; only the clicked x and z matter here.
        AutoSearchPoint target = new AutoSearchPoint(GameManager.gameManager.RunningScene, new Vector3(targetX, 0, targetZ), -1);
        // On a direct path, any multi-segment plan is dropped. Otherwise the event fires and
        // FindPossiblePath may queue transfer waypoints and start the first one, but the method
        // still returns false.
        if (GameManager.gameManager.AutoSearch.BuildPath(target, true, true, m_distOffset,
            new AutoSearch.PathSearchDelegate(ShiLiZhanAutoMoveOnEnd), new object[2]))
        {
            ClearShiLiMove();
            return true;
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.Event_shili_auto_path);
            FindPossiblePath(targetX, targetZ);
        }

        return false;
    }

    /// <summary>
    /// 得到主角对象
    /// </summary>
    private Obj_MainPlayer MainPlayer
    {
        get
        {
            // Looked up from ObjManager on every access rather than cached.
            return Singleton<ObjManager>.GetInstance().MainPlayer;
        }
    }

    /// <summary>
    /// 获取势力战下多段寻路的可行性方案
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private void FindPossiblePath(float x, float y)
    {
        //通过区域设置，判断当前点位置与点击目的地的位置
        EPosIndex posTarget = CheckPosIndex(x, y);
        // The player's zone uses world x and z, matching the x/z convention of the clicked target.
        EPosIndex posNow = CheckPosIndex(MainPlayer.ObjTransform.position.x, MainPlayer.ObjTransform.position.z);

        //判断双向传送的情况
        bool bSuccess = false;
        // Cleared before planning, so a failed plan leaves the list empty and nothing is started.
        m_shiLiZhanPathList.Clear();
        // Same-zone targets plan nothing, since the direct path already failed. In each cross-zone
        // case the NavMesh check runs from the far end of the last transfer queued, and the queue
        // ends with the clicked point. Example: red camp to blue camp queues red _1, then blue _2,
        // then the target, checking reachability from blue _1.
        switch (posNow)
        {
            //点击者所在区域：红队
            case EPosIndex.InRedCamp:
                {
                    switch (posTarget)
                    {
                        case EPosIndex.InRedCamp:
                            break;

                        case EPosIndex.InCenterZone:
                            if (IsCanPathTo(GetVect3(m_redTransPos_2), GetVect3(x, y)))
                            {
                                m_shiLiZhanPathList.Add(m_redTransPos_1);
                                m_shiLiZhanPathList.Add(new Vector2(x, y));
                                bSuccess = true;
                            }
                            break;

                        case EPosIndex.InBlueCamp:
                            if (IsCanPathTo(GetVect3(m_blueTransPos_1), GetVect3(x, y)))
                            {
                                m_shiLiZhanPathList.Add(m_redTransPos_1);
                                m_shiLiZhanPathList.Add(m_blueTransPos_2);
                                m_shiLiZhanPathList.Add(new Vector2(x, y));
                                bSuccess = true;
                            }
                            break;
                    }
                }
                break;

            //点击者所在区域：蓝队
            case EPosIndex.InBlueCamp:
                {
                    switch (posTarget)
                    {
                        case EPosIndex.InRedCamp:
                            if (IsCanPathTo(GetVect3(m_redTransPos_1), GetVect3(x, y)))
                            {
                                m_shiLiZhanPathList.Add(m_blueTransPos_1);
                                m_shiLiZhanPathList.Add(m_redTransPos_2);
                                m_shiLiZhanPathList.Add(new Vector2(x, y));
                                bSuccess = true;
                            }
                            break;

                        case EPosIndex.InCenterZone:
                            if (IsCanPathTo(GetVect3(m_blueTransPos_2), GetVect3(x, y)))
                            {
                                m_shiLiZhanPathList.Add(m_blueTransPos_1);
                                m_shiLiZhanPathList.Add(new Vector2(x,y));
                                bSuccess = true;
                            }
                            break;

                        case EPosIndex.InBlueCamp:
                            break;
                    }
                }
                break;

            //点击者所在区域：中央
            case EPosIndex.InCenterZone:
                {
                    switch (posTarget)
                    {
                        case EPosIndex.InCenterZone:
                            break;

                        case EPosIndex.InRedCamp:
                            if (IsCanPathTo(GetVect3(m_redTransPos_1), GetVect3(x, y)))
                            {
                                m_shiLiZhanPathList.Add(m_redTransPos_2);
                                m_shiLiZhanPathList.Add(new Vector2(x, y));
                                bSuccess = true;
                            }
                            break;

                        case EPosIndex.InBlueCamp:
                            if (IsCanPathTo(GetVect3(m_blueTransPos_1), GetVect3(x, y)))
                            {
                                m_shiLiZhanPathList.Add(m_blueTransPos_2);
                                m_shiLiZhanPathList.Add(new Vector2(x, y));
                                bSuccess = true;
                            }
                            break;
                    }
                }
                break;
        }

        //判断寻路情况
        if (bSuccess)
        {
            // A plan is started from waypoint 0 only when one was built.
            StartShiLiPregmentMove();
        }
    }

    /// <summary>
    /// Lifts a map x/z point onto the terrain so NavMesh.CalculatePath gets a point at ground
    /// height; vecPos.y is used as world z.
    /// </summary>
    private Vector3 GetVect3(Vector2 vecPos)
    {
        float fYPos = GameManager.gameManager.ActiveScene.GetTerrainHeight(new Vector3(vecPos.x, 0, vecPos.y));
        return new Vector3(vecPos.x, fYPos, vecPos.y);
    }

    private Vector3 GetVect3(float x,float z)
    {
        float fYPos = GameManager.gameManager.ActiveScene.GetTerrainHeight(new Vector3(x, 0, z));
        return new Vector3(x, fYPos, z);
    }

    /// <summary>
    /// Reachable only when the NavMesh path is complete and has at least one corner; partial or
    /// invalid paths count as unreachable.
    /// </summary>
    private bool IsCanPathTo(Vector3 from, Vector3 to)
    {
        NavMeshPath path = new NavMeshPath();
        NavMesh.CalculatePath(from, to, NavMesh.AllAreas, path);

        if (path.status == NavMeshPathStatus.PathComplete)
        {
            if (path.corners.Length == 0)
                return false;

            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// 判断点击位置所在区域
    /// </summary>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <returns></returns>
    private EPosIndex CheckPosIndex(float x, float y)
    {
        EPosIndex iRet = EPosIndex.InCenterZone;
        Rect rectRed = new Rect(23f, 163f, 61f, 55f);
        Rect rectBlue = new Rect(164f, 28f, 59f, 54f);
        if (x >= rectRed.x && y <= (rectRed.yMax) && x <= rectRed.xMax && y >= rectRed.y)
        {
            iRet = EPosIndex.InRedCamp;
        }
        else if (x >= rectBlue.x && y <= (rectBlue.yMax) && x <= rectBlue.xMax && y >= rectBlue.y)
        {
            iRet = EPosIndex.InBlueCamp;
        }
        return iRet;
    }

    /// <summary>
    /// 开始势力战内的多段寻路
    /// </summary>
    private void StartShiLiPregmentMove()
    {
        // Resets to the first waypoint and issues it at once.
        m_nShiLiZhanTargetPointIdx = 0;
        ContinueShiLiPregmentMove();
    }

    #region 势力战寻路
    /// <summary>
    /// 清除寻路
    /// </summary>
    public void ClearShiLiMove()
    {
        // Called after a direct path succeeds, so later Continue calls issue nothing.
        m_nShiLiZhanTargetPointIdx = 0;
        m_shiLiZhanPathList.Clear();
    }

    /// <summary>
    /// 继续势力战范围内自动寻路
    /// </summary>
    public void ContinueShiLiPregmentMove()
    {
        // Each call issues the next planned waypoint with zero arrival offset and advances the
        // index; once the index reaches the list count, calls do nothing. The end callback given
        // has an empty body, so the next segment is issued only when this method is called again.
        if (m_nShiLiZhanTargetPointIdx < m_shiLiZhanPathList.Count)
        {
            //移动到目的地
            Vector2 target = m_shiLiZhanPathList[m_nShiLiZhanTargetPointIdx];
            AutoSearchPoint searchPoint = new AutoSearchPoint(GameManager.gameManager.RunningScene, new Vector3(target.x, 0, target.y), -1);
            GameManager.gameManager.AutoSearch.BuildPath(searchPoint, true, true, 0,
                new AutoSearch.PathSearchDelegate(ShiLiZhanAutoMoveOnEnd), new object[2]);
            m_nShiLiZhanTargetPointIdx++;
        }
    }

    public void ShiLiZhanAutoMoveOnEnd(params object[] objects)
    {
    }
    #endregion

    /// <summary>
    /// 判断寻路条件
    /// </summary>
    /// <param name="vSceneClass"></param>
    /// <returns></returns>
    public bool CheckChangeSceneCondition(Tab_SceneClass vSceneClass, bool bNeedTips, int nSceneInstId = -1)
    {
        //死亡后，必须复活才能进行地图传送
        if (MainPlayer != null)
        {
            if (MainPlayer.IsDie())
            {
                if (bNeedTips)
                {
                    MessageTipManager.ShowTips(11004);//"目标死亡无法进行传送。"
                }
                return false;
            }
        }

        if (vSceneClass == null)
            return false;

        //同场景相同实例id（只对动态场景判断）
        if (GameManager.gameManager.RunningScene == vSceneClass.SceneID)
        {
            // With nSceneInstId below 0, any instance of the running scene is refused; otherwise
            // only the current instance is refused.
            if (nSceneInstId < 0 || GameManager.gameManager.PlayerDataPool.CurSceneInstId == nSceneInstId)
            {
                if (bNeedTips)
                {
                    MessageTipManager.ShowTips(11000);
                }
                return false;
            }
        }

        //传送限制等级
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vSceneClass.LevelLimit)
        {
            if (bNeedTips)
            {
                MessageTipManager.ShowTips(11002, ixlavo.hotfix.Utils.GetLvlString(vSceneClass.LevelLimit, true));
            }
            return false;
        }

        // Refused for 3 seconds after a transfer request was recorded.
        if (GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
        {
            return false;
        }

        //主角状态检测
        if(!Singleton<ObjManager>.Instance.MainPlayer.IsCanTransmit(vSceneClass.SceneID))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 获取主玩家当前推荐的挂机配置
    /// </summary>
    /// <returns></returns>
    public static int GetPerfectGuaJiOffLineId()
    {
        //匹配等级
        List<Tab_OfflineReward> list = DataInstance<Tab_OfflineReward>.Instance.GetData().Values.ToList();
        // Scans the offline-reward rows from last to first in the table's enumeration order. It
        // returns the first row with SceneType 0 whose level and PMDefence minimums the player
        // meets, or -1 when none qualifies.
        int iCount = list.Count;
        Tab_OfflineReward tab;
        PlayerData data = GameManager.gameManager.PlayerDataPool;
        for (int i = iCount - 1; i >= 0; i--)
        {
            tab = list[i];
            if (tab.SceneType == 0 && data.MainPlayerBaseAttr.Level >= tab.RecMinLv
                && data.AttrData.PMDefence >= tab.RecMinDef)
            {
                return tab.Id;
            }
        }

        return -1;
    }

    /// <summary>
    /// 获取主玩家当前推荐的挂机地图Id
    /// </summary>
    /// <returns></returns>
    public static int GetPerfectGuaJiSceneId()
    {
        // Returns the Scene of the recommended minimap row, or -1 when there is none.
        Tab_MiniMap tab = GetPerfectGuaJiMiniMapData();
        if (tab != null)
            return tab.Scene;

        return -1;
    }

    /// <summary>
    /// 获取主玩家当前推荐的挂机地图数据
    /// </summary>
    /// <returns></returns>
    public static Tab_MiniMap GetPerfectGuaJiMiniMapData()
    {
        //刷新推荐前使用挂机地图id
        int iPerfectId = GetPerfectGuaJiOffLineId();

        if (iPerfectId == -1)
            return null;

        Dictionary<int, Tab_MiniMap>.Enumerator enm = DataInstance<Tab_MiniMap>.Instance.GetData().GetEnumerator();
        while (enm.MoveNext())
        {
            if (enm.Current.Value.OfflineRewardID == iPerfectId)
                return enm.Current.Value;
        }

        return null;
    }
}
